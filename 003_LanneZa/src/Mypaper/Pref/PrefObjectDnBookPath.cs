/*
 * A preference button that stretches its image over its box and centres its text on it in 10 point
 * Malgun Gothic.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    class PrefObjectDnBookPath : PrefObject
    {
        Bitmap mImgHover;
        Bitmap mImgDown;

        public PrefObjectDnBookPath(Bitmap bg, int x, int y, int w, int h, string strText)
        {
            this.mDragDropObject = bg;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mText = strText;
        }

        /// <summary>
        /// Unlike the base draw, this one does not check mIsShow, and it creates a new Font and
        /// StringFormat on every call.
        /// </summary>
        public override void draw(Graphics g)
        {
            g.DrawImage(this.mDragDropObject, this.mX, this.mY, this.mWidth, this.mHeight);
            Font defFont = new Font("Malgun Gothic", 10);
            System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat();
            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Alignment = StringAlignment.Center;
            g.DrawString(this.mText, defFont, System.Drawing.Brushes.Black, new Rectangle(mX, mY, mWidth, mHeight), drawFormat);
        }
    }
}
