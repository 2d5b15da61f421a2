/*
 * A two-state preference button that draws one of two images, each with its matching caption
 * centred in the same box. setToggle changes the state and isToggle0 reads it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    class PrefObjectToggleBtn : PrefObject
    {
        Bitmap mImg0;
        Bitmap mImg1;
        public string mText1 = "";
        /// <summary>
        /// The state read by draw; true selects the second image and the second caption.
        /// </summary>
        public bool mIsSelect0;

        public PrefObjectToggleBtn(Bitmap btn0, Bitmap btn1, bool isSelect0, int x, int y, int w, int h, string strText0, string strText1)
        {
            this.mImg0 = btn0;
            this.mImg1 = btn1;
            this.mIsSelect0 = isSelect0;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mText = strText0;
            this.mText1 = strText1;
        }

        public void setToggle(bool isToggle0)
        {
            this.mIsSelect0 = isToggle0;
        }

        public bool isToggle0()
        {
            return mIsSelect0;
        }

        /// <summary>
        /// When mIsSelect0 is true, draw uses the second pair, mImg1 with mText1. When it is false,
        /// draw uses mImg0 with mText, which the constructor fills from strText0. mIsShow is not
        /// checked here.
        /// </summary>
        public override void draw(Graphics g)
        {
            Font defFont = new Font("Malgun Gothic", 10);
            System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat();
            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Alignment = StringAlignment.Center;

            if (this.mIsSelect0)
            {
                g.DrawImage(this.mImg1, this.mX, this.mY, this.mWidth, this.mHeight);
                g.DrawString(this.mText1, defFont, System.Drawing.Brushes.Black, new Rectangle(mX, mY, mWidth, mHeight), drawFormat);
            }
            else
            {
                g.DrawImage(this.mImg0, this.mX, this.mY, this.mWidth, this.mHeight);
                g.DrawString(this.mText, defFont, System.Drawing.Brushes.Black, new Rectangle(mX, mY, mWidth, mHeight), drawFormat);
            }
        }
    }
}
