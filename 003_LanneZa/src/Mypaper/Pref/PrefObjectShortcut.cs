using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// One shortcut slot on the common tab's bar (65x65 at x = 51 + 74 * index). A slot holds a
    /// category (name and key) or is free (key "empty", the free-slot image). A category dragged
    /// from the list above highlights the slot under the pointer (mIsOver) and is dropped into it;
    /// a filled slot has a delete mark in its top-right corner.
    /// </summary>
    class PrefObjectShortcut : PrefObject
    {
        /// <summary>
        /// Size of the delete mark, drawn inside the slot's top-right corner.
        /// </summary>
        protected int mDeleteSize = 16;
        protected int mIndex;

        public PrefObjectShortcut(Bitmap bg, int x, int y, int w, int h, int nIndex, string strName, string strKey)
        {
            this.mDragDropObject = bg;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mIndex = nIndex;
            this.mText = strName;
            this.mKey = strKey;
        }

        /// <summary>
        /// A drop or a delete changes the key; the slot's image follows it.
        /// </summary>
        public override void setKey(string strKey)
        {
            base.setKey(strKey);

            if (strKey.Equals("empty"))
            {
                this.mDragDropObject = Properties.Resources.PP_Shortcut_Empty;
            }
            else
            {
                this.mDragDropObject = Properties.Resources.PP_Shortcut_Full;
            }
        }

        /// <summary>
        /// Free slots have nothing to delete.
        /// </summary>
        public virtual bool isDeletable()
        {
            return !this.mKey.Equals("empty");
        }

        /// <summary>
        /// Whether a dragged category may be dropped here, so the pointer over it shows the drop
        /// frame.
        /// </summary>
        public virtual bool isDropTarget()
        {
            return true;
        }

        /// <summary>
        /// True when (x, y) is on the delete mark of a slot that can be deleted.
        /// </summary>
        public virtual bool isOverDelete(int x, int y)
        {
            if (!mIsShow || !isDeletable())
            {
                return false;
            }

            Rectangle r = getDeleteRect();
            if (r.Contains(x, y))
            {
                return true;
            }
            return false;
        }

        protected Rectangle getDeleteRect()
        {
            return new Rectangle(mX + mWidth - mDeleteSize, mY, mDeleteSize, mDeleteSize);
        }

        public override void draw(Graphics g)
        {
            if (!mIsShow)
                return;

            if (this.mDragDropObject != null)
            {
                g.DrawImage(this.mDragDropObject, mX, mY, mWidth, mHeight);
            }

            // Drop target under the dragged category: the same green frame as the panel's other
            // drop marks.
            if (mIsOver && isDropTarget())
            {
                Pen pen = new Pen(Color.FromArgb(255, 130, 181, 23), 3.0f);
                g.DrawRectangle(pen, new Rectangle(mX, mY, mWidth - 1, mHeight - 1));
            }

            // The name is centred in the slot, wrapped, and cut with an ellipsis when too long.
            Font font = new Font("Malgun Gothic", 8);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            Brush brush = this.mKey.Equals("empty") ? Brushes.Gray : Brushes.Black;
            g.DrawString(this.mText, font, brush, new Rectangle(mX + 3, mY + mDeleteSize, mWidth - 6, mHeight - mDeleteSize - 3), format);

            if (isDeletable())
            {
                g.DrawImage(Properties.Resources.PP_Shortcut_Delete, getDeleteRect());
            }
        }
    }
}
