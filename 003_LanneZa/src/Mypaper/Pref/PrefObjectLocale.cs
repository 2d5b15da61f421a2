/*
 * Draws a preference row with a background image in its own rectangle and caption text inset 11
 * and 5 pixels. A button image is always drawn at the fixed square (615, 93, 25×25). Hit-testing
 * checks only that same fixed square, so the row's position and size never affect isOver.
 */
using System;
using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    class PrefObjectLocale:PrefObject
    {
        private Bitmap mImgBtn = null;

        public PrefObjectLocale(Bitmap bg, Bitmap btn, int x, int y, int w, int h, string strText)
        {
            this.mDragDropObject = bg;
            
            this.mImgBtn = btn;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mText = strText;
        }
        override public bool isOver(int x, int y)
        {
            Rectangle r = new Rectangle(615, 93, 25, 25);
            if (r.Contains(x, y))
            {
                return true;
            }
            return false;
        }

        override public void draw(Graphics g)
        {
            g.DrawImage(mDragDropObject, mX, mY, mWidth, mHeight);
            g.DrawImage(mImgBtn, 615, 93, 25, 25);

            Font f = new Font("Malgun Gothic", 10);
            SolidBrush sb = new SolidBrush(Color.Black);
            g.DrawString(mText, f, sb, new Point(mX+11, mY+5));

        }
       
    }
}
