using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// A text box of the settings panel: the image stretched to the box with the text on it, left
    /// aligned and centred vertically, cut with an ellipsis when too long (the download folder).
    /// With an empty text it serves as a hit area only (the open language list).
    /// </summary>
    class PrefObjectLabel : PrefObject
    {
        public PrefObjectLabel(Bitmap bg, int x, int y, int w, int h, string strText)
        {
            this.mDragDropObject = bg;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mText = (strText == null) ? "" : strText;
        }

        public override void draw(Graphics g)
        {
            if (!mIsShow)
                return;

            if (this.mDragDropObject != null)
            {
                g.DrawImage(this.mDragDropObject, this.mX, this.mY, this.mWidth, this.mHeight);
            }

            Font defFont = new Font("Malgun Gothic", 9);
            StringFormat drawFormat = new StringFormat(StringFormatFlags.NoWrap);
            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Alignment = StringAlignment.Near;
            drawFormat.Trimming = StringTrimming.EllipsisPath;
            // Inset 8 px on each side so the text stays inside the box's frame.
            g.DrawString(this.mText, defFont, Brushes.Black, new Rectangle(mX + 8, mY, mWidth - 16, mHeight), drawFormat);
        }
    }
}
