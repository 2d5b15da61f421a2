/*
 * Holds the position, size, text and visibility of one drawable element on a preferences surface
 * and paints it with GDI+. Callers place it through the constructor or setPosStart, hit-test the
 * mouse with isOver and record the result with setOver, then call draw while painting. Subclasses
 * override draw and isOver to change the look or the hit area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    public class PrefObject
    {
        public int mAlign = 1;
        public string mKey = "";
        public string mText = "";
        public int mWidth;
        public int mHeight;
        public int mX;
        public int mY;
        public bool mIsOver;
        public bool mIsShow = true;
        protected bool mIsCalcTextSize;
        protected SizeF mTextSize = new SizeF();
        public Bitmap mDragDropObject;

        public PrefObject()
        { }
        public PrefObject(Bitmap bg, int x, int y, int w, int h)
        {
            this.mDragDropObject = bg;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
        }

        public void setAlign(int nAlign)
        {
            this.mAlign = nAlign;
        }

        public void setText(string strText)
        {
            this.mText = strText;
        }

        public virtual void setKey(string strKey)
        {
            this.mKey = strKey;
        }

        public void setPosStart(int x, int y)
        {
            this.mX = x;
            this.mY = y;
        }


        public void setShow(bool isShow)
        {
            this.mIsShow = isShow;
        }

        /// <summary>
        /// Hit test against the stored box. Rectangle.Contains includes the left and top edges but
        /// not the right and bottom ones, so with mX 10 and mWidth 20, x from 10 to 29 hits and x
        /// 30 misses.
        /// </summary>
        public virtual bool isOver(int x, int y)
        {
            Rectangle overRect = new Rectangle(mX, mY, mWidth, mHeight);
            if (overRect.Contains(x, y))
            {
                return true;
            }
            return false;
        }

        public void setOver(bool isOver)
        {
            mIsOver = isOver;
        }

        /// <summary>
        /// Caches the size of mText as measured in the given font and sets the flag that marks it
        /// as measured.
        /// </summary>
        public void doCalcStringSize(Graphics g, Font font1)
        {
            this.mTextSize = g.MeasureString(mText, font1);
            this.mIsCalcTextSize = true;
        }

        public virtual void draw(Graphics g)
        {
            if (mIsShow)
            {
                g.DrawImage(this.mDragDropObject, this.mX, this.mY, this.mWidth, this.mHeight);
            }
        }
    }
}
