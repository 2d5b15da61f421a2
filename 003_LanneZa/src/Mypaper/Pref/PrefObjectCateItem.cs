/*
 * A category row in a preference list, drawn and hit-tested at a row pitch of 27 pixels from its
 * base position and its index. It wraps a UserCategoryItem, which supplies the drawn name and
 * receives the book operations. Hover and selection come from flags the caller sets. When the
 * inherited show flag is false, the row is drawn as a dragged copy at the last drag position,
 * clamped to a band. isUpDown compares a drag point with the row's midpoint to decide whether a
 * drop goes above or below.
 */
using System.Drawing;
using System.Collections.Generic;

using LanneZa.BookItems;
using LanneZa.BookItemsUser;

namespace LanneZa.Mypaper.Pref
{
    class PrefObjectCateItem : PrefObject
    {
        /// <summary>
        /// The index is stored, but drawing and hit testing use the index passed to each call
        /// instead.
        /// </summary>
        private int mIndex;

        private bool mIsSelected = false;
        private bool mIsSelecting = false;
        private bool mIsDown = false;
        private Bitmap mBgImage;

        private UserCategoryItem mUserCategoryItem;

        private int mDragX;
        private int mDragY;


        public PrefObjectCateItem(int nIndex, Bitmap btnNormal, int x, int y, int w, int h, UserCategoryItem userCategoryItem)
        {
            mIndex = nIndex;
            mBgImage = btnNormal;

            // These position and size fields come from the PrefObject base class.
            mX = x;
            mY = y;
            mWidth = w;
            mHeight = h;


            mUserCategoryItem = userCategoryItem;
        }

        public void setIndex(int nIndex)
        {
            mIndex = nIndex;
        }

        public int getIndex()
        {
            return mIndex;
        }

        public UserCategoryItem getUserCategoryItem()
        {
            return mUserCategoryItem;
        }

        public void setSelect(bool bSelected)
        {
            mIsSelected = bSelected;
        }

        public void setSelecting(bool bSelected)
        {
            mIsSelecting = bSelected;
        }

        public bool isSelecting()
        {
            return mIsSelecting;
        }


        public void setDown(bool isDown)
        {
            mIsDown = isDown;
        }

        public bool isDown()
        {
            return mIsDown;
        }


        public bool isOver(int x, int y, int nIndex)
        {
            // Row top is mY + index * 27; with mY 300 and index 2 the row starts at 354 and spans
            // mHeight pixels.
            int nTempY = mY + (nIndex * 27);

            Rectangle rect = new Rectangle(mX, nTempY, mWidth, mHeight);

            if (rect.Contains(x, y))
            {
                return true;
            }

            return false;
        }


        public void setDragPos(int x, int y)
        {
            mDragX = x;
            mDragY = y;
        }

        public int isUpDown(PrefObjectCateItem dragItem, int moveX, int moveY, int nIndex)
        {
            // The dragged row compared with itself gives 0, meaning no move.
            if (dragItem == this)
            {
                return 0;
            }

            // 13 is roughly half the 27-pixel pitch. With mY 300 and index 2 the midpoint is 367:
            // a moveY of 367 or less returns -1 (above) and anything greater returns 1 (below).
            int nTempY = mY + (nIndex * 27) + 13;
            if (moveY <= nTempY)
            {
                return -1;
            }

            return 1;
        }

        public override void draw(Graphics g)
        {
            // The one-pixel separator sits at offset 26, the last pixel before the next row starts
            // at 27.
            g.DrawImage(mBgImage, mX, mY + 26, mWidth, 1);

            Font font = new Font("Malgun Gothic", 10);
            SolidBrush brush = new SolidBrush(Color.Black);

            g.DrawString(mText, font, brush, new Point(mX + 11, mY + 5));
        }


        public void draw(Graphics g, int nIndex)
        {
            // 고정카테고기
            if (mIsShow == true)
            {
                int nTempY = mY + (nIndex * 27);

                // The highlight fill covers the whole row when the pointer is over it or it is
                // selected.
                if (mIsOver || mIsSelected)
                {
                    SolidBrush brush = new SolidBrush(Color.BurlyWood);
                    g.FillRectangle(brush, mX, nTempY, mWidth, mHeight);
                }

                // The background bitmap is drawn as the one-pixel separator at the bottom of the
                // row.
                g.DrawImage(mBgImage, mX, nTempY + 26, mWidth, 1);

                Font font = new Font("Malgun Gothic", 11);
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Near;
                format.Alignment = StringAlignment.Center;

                g.DrawString(mUserCategoryItem.getName(), font, Brushes.Black, new Rectangle(mX, nTempY + 5, mWidth, mHeight - 5), format);
            }
            // Drag카테고리
            else
            {
                int nTempY = mDragY;
                // The drag position is clamped into the band from 317 to 506; for example, 600
                // becomes 506 and 200 becomes 317.
                if (nTempY < 317)
                {
                    nTempY = 317;
                }
                else if (nTempY > 506)
                {
                    nTempY = 506;
                }

                g.DrawImage(mBgImage, mX, nTempY + 26, mWidth, 1);

                Font font = new Font("Malgun Gothic", 11);
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Far;
                format.Alignment = StringAlignment.Center;

                g.DrawString(mUserCategoryItem.getName(), font, Brushes.Black, new Rectangle(mX, nTempY + 5, mWidth, mHeight - 5), format);
            }
        }

        /// <summary>
        /// Each book operation returns whatever the wrapped UserCategoryItem reports.
        /// </summary>
        public bool addBookFront(Book book)
        {
            return mUserCategoryItem.addFront(book);
        }

        public bool insertBook(int nInsertIndex, Book book)
        {
            return mUserCategoryItem.insertBook(nInsertIndex, book);
        }

        public bool deleteBook(Book delBook)
        {
            return mUserCategoryItem.deleteBook(delBook);
        }

        public List<UserBookItem> getList()
        {
            return mUserCategoryItem.getList();
        }

        public void saveUserCategoryItem()
        {
            mUserCategoryItem.saveBookItem();
        }
    }
}
