/*
 * An insertion marker for placing a book between its neighbours. Callers test the pointer with
 * isOver, record the result with setOver, then call draw, which outlines the marker only while it
 * is marked as hovered. getInsertableIndex gives the list position a drop at this marker would
 * use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mypaper;
namespace LanneZa.Mypaper.Pref
{
    public class InsertLocalBook
    {
        private bool mIsOver = false;
        private int mInsertableIndex = 0;

        private int mWidth = 20;
        private int mHeight = 86;

        private int mx = 0;
        private int my = 0;

        public InsertLocalBook(int nInsertableIndex, int x, int y, int w, int h)
        {
            mInsertableIndex = nInsertableIndex;
            mx = x;
            my = y;
            mWidth = w;
            mHeight = h;
        }

        public int getInsertableIndex()
        {
            return mInsertableIndex;
        }

        public bool isOver(int x, int y)
        {
            // The hit area is wider than the drawn box: it starts 30 px left of x and is always 80
            // px wide. For x 100 it covers 70 to 149, since Rectangle.Contains excludes the right
            // edge.
            Rectangle r = new Rectangle(mx - 30, my, 80, mHeight);
            if (r.Contains(x, y))
            {
                return true;
            }
            return false;
        }
        public void setOver(bool isOver)
        {
            mIsOver = isOver;
        }
        public void draw(Graphics g)
        {
            if (!mIsOver)
                return;

            // Draws a green outline, 4 px wide, around the stored box.
            Pen pen = new Pen(Color.FromArgb(255, 130, 181, 23), 4.0f);
            g.DrawRectangle(pen, new Rectangle(mx, my, mWidth, mHeight));
        }
    }
}
