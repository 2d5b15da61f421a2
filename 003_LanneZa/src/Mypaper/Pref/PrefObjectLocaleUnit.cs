/*
 * Draws one selectable option whose background image appears only while mIsOver is set, acting as
 * a hover highlight. Its text is either centered in the option's rectangle or placed at the fixed
 * x 445 on the row's top edge. The key passed in is stored in mKey alongside the text.
 */
using System;
using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    class PrefObjectLocaleUnit:PrefObject
    {
        private bool mIsAlignCenter;

        public PrefObjectLocaleUnit(Bitmap bg, int x, int y, int w, int h, string strText, String strKey, bool isAlignCenter = false)
        {
            this.mDragDropObject = bg;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mText = strText;
            this.mKey = strKey;
            this.mIsAlignCenter = isAlignCenter;
        }
  
        override public void draw(Graphics g)
        {
            if (mIsOver)
            {
                g.DrawImage(mDragDropObject, mX, mY, mWidth, mHeight);
            }

            if (mIsAlignCenter)
            {
                Font f = new Font("Malgun Gothic", 9);
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                g.DrawString(mText, f, Brushes.Black, new Rectangle(mX, mY, mWidth, mHeight), sf);
            }
            else
            {
                Font f = new Font("Malgun Gothic", 9);
                SolidBrush sb = new SolidBrush(Color.Black);
                // Left-aligned text ignores mX and mWidth, and only mY moves it, so every such row
                // lines up at x 445.
                g.DrawString(mText, f, sb, new Point(445, mY));
            }
            

        }
       
    }

}
