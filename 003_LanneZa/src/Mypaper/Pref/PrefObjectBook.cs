using System.Drawing;

using LanneZa.BookItems;
using LanneZa.BookItemsUser;
using LanneZa.Mgmt;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// A book cover on the category tab, either in the web shelf list (draw) or in the selected
    /// category's page (drawLocalPaper). Selection is two flags: selected (kept after the release)
    /// and selecting (set by the press, turned into selected or dropped on the release).
    /// </summary>
    class PrefObjectBook : PrefObject
    {
        public Book mBook = null;
        private Manager mMgr = null;

        private bool mIsSelected = false;
        private bool mIsSelecting = false;

        public PrefObjectBook(Book book, Manager mgr, int x, int y, int w, int h)
        {
            this.mBook = book;
            this.mMgr = mgr;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            if (book != null)
            {
                this.mText = book.getTitle();
                this.mKey = book.m_strMivaLiaKey;
            }
        }

        /// <summary>
        /// A book of a user category; the cover shown is its shelf book.
        /// </summary>
        public PrefObjectBook(UserBookItem bookItem, Manager mgr, int x, int y, int w, int h)
            : this((bookItem == null) ? null : bookItem.mBook, mgr, x, y, w, h)
        {
        }

        public bool isSelected()
        {
            return mIsSelected;
        }

        public void setSelect(bool isSelect)
        {
            mIsSelected = isSelect;
        }

        public bool isSelecting()
        {
            return mIsSelecting;
        }

        public void setSelecting(bool isSelecting)
        {
            mIsSelecting = isSelecting;
        }

        /// <summary>
        /// A book of the web shelf list.
        /// </summary>
        public override void draw(Graphics g)
        {
            if (!mIsShow)
                return;

            drawBook(g);
        }

        /// <summary>
        /// A book of the selected category's page. It looks the same as a web shelf book; the
        /// category tab draws the insertion marks between these books itself.
        /// </summary>
        public void drawLocalPaper(Graphics g)
        {
            if (!mIsShow)
                return;

            drawBook(g);
        }

        /// <summary>
        /// The cover (or the no-cover image with the title on it) inside the cover frame; a
        /// selected book gets the panel's green frame, a pointed one a thin frame.
        /// </summary>
        private void drawBook(Graphics g)
        {
            Rectangle rect = new Rectangle(mX, mY, mWidth, mHeight);

            if (mBook != null && mBook.mCoverImage != null)
            {
                g.DrawImage(mBook.mCoverImage, rect);
            }
            else
            {
                Image noCover = (mMgr != null) ? mMgr.imgNoCover : null;
                if (noCover != null)
                {
                    g.DrawImage(noCover, rect);
                }
                else
                {
                    g.FillRectangle(Brushes.White, rect);
                }

                // Without a cover the title is written on the blank cover, wrapped and cut.
                Font font = new Font(ConfigValue.m_defFontface, 8, FontStyle.Bold, GraphicsUnit.Point);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(mText, font, Brushes.Black, new Rectangle(mX + 4, mY + 4, mWidth - 8, mHeight - 8), format);
            }

            g.DrawImage(Properties.Resources.PP_BookCover, rect);

            if (mIsSelected || mIsSelecting)
            {
                Pen pen = new Pen(Color.FromArgb(255, 130, 181, 23), 3.0f);
                g.DrawRectangle(pen, new Rectangle(mX - 1, mY - 1, mWidth + 1, mHeight + 1));
            }
            else if (mIsOver)
            {
                Pen pen = new Pen(Color.FromArgb(255, 130, 181, 23), 1.0f);
                g.DrawRectangle(pen, new Rectangle(mX - 1, mY - 1, mWidth + 1, mHeight + 1));
            }
        }
    }
}
