using System;
using System.Drawing;
using System.Drawing.Imaging;

using LanneZa.BookItems;
using LanneZa.Mgmt;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// The book being dragged on the category tab (one for the web shelf list, one for the
    /// category's page). init picks the pressed book; setPosStart moves the pointer position;
    /// once isStartDragable reports a real move the panel calls setDragable(true) and the ghost
    /// cover follows the pointer, with the number of books carried when more than one.
    /// </summary>
    class PrefObjectBookDrag : PrefObject
    {
        public Book mBook = null;

        /// <summary>
        /// Distance from the press point that turns a press into a drag.
        /// </summary>
        private int mStartDragGap = 5;

        private int mMoveBookCnt = 0;
        private bool mIsDragable = false;

        /// <summary>
        /// The pressed book's place, and the press point when initDown gave one.
        /// </summary>
        private Rectangle mStartRect = new Rectangle();
        private bool mIsDown = false;
        private int mDownX;
        private int mDownY;

        public PrefObjectBookDrag()
        {
        }

        /// <summary>
        /// Picks the pressed book and starts from its place and size.
        /// </summary>
        public void init(Book book, int x, int y, int w, int h)
        {
            this.mBook = book;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mStartRect = new Rectangle(x, y, w, h);
            this.mIsDragable = false;
            this.mIsDown = false;
            if (this.mMoveBookCnt < 1) { this.mMoveBookCnt = 1; }
        }

        /// <summary>
        /// The press point; a drag then starts mStartDragGap pixels away from it.
        /// </summary>
        public void initDown(int x, int y)
        {
            this.mDownX = x;
            this.mDownY = y;
            this.mIsDown = true;
        }

        public void setMoveBookCnt(int nCnt)
        {
            this.mMoveBookCnt = nCnt;
        }

        public bool isDragable()
        {
            return mIsDragable;
        }

        public void setDragable(bool isDragable)
        {
            this.mIsDragable = isDragable;
        }

        /// <summary>
        /// True when a book is held and the pointer (the last setPosStart) has moved far enough:
        /// mStartDragGap pixels from the press point, or, without a press point, out of the
        /// pressed book. A press and release in place stays a click.
        /// </summary>
        public bool isStartDragable()
        {
            if (mBook == null)
            {
                return false;
            }

            if (mIsDown)
            {
                if (Math.Abs(mX - mDownX) > mStartDragGap || Math.Abs(mY - mDownY) > mStartDragGap)
                {
                    return true;
                }
                return false;
            }

            return !mStartRect.Contains(mX, mY);
        }

        /// <summary>
        /// Drops the book and every drag state; called on each press and release.
        /// </summary>
        public void clear()
        {
            this.mBook = null;
            this.mMoveBookCnt = 0;
            this.mIsDragable = false;
            this.mIsDown = false;
        }

        /// <summary>
        /// Only while dragging: the cover, half transparent, centred on the pointer, and a count
        /// badge when several books are carried.
        /// </summary>
        public override void draw(Graphics g)
        {
            if (!mIsShow || !mIsDragable || mBook == null)
                return;

            Rectangle rect = new Rectangle(mX - mWidth / 2, mY - mHeight / 2, mWidth, mHeight);

            Image img = mBook.mCoverImage;
            if (img == null)
            {
                img = Manager.getInstance().imgNoCover;
            }

            if (img != null)
            {
                ColorMatrix cm = new ColorMatrix();
                cm.Matrix33 = 0.6f;
                ImageAttributes ia = new ImageAttributes();
                ia.SetColorMatrix(cm);
                g.DrawImage(img, rect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
            }
            else
            {
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(150, 255, 255, 255)))
                {
                    g.FillRectangle(sb, rect);
                }
            }

            Pen pen = new Pen(Color.FromArgb(255, 130, 181, 23), 2.0f);
            g.DrawRectangle(pen, rect);

            if (mMoveBookCnt > 1)
            {
                Rectangle badge = new Rectangle(rect.Right - 12, rect.Top - 8, 20, 20);
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(255, 130, 181, 23)))
                {
                    g.FillEllipse(sb, badge);
                }
                Font font = new Font("Malgun Gothic", 8, FontStyle.Bold);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(mMoveBookCnt.ToString(), font, Brushes.White, badge, format);
            }
        }
    }
}
