/*
 * Draws one category item. Nothing is drawn while mIsShow is false. Otherwise the text is drawn
 * centered in the item's rectangle, and the background bitmap is drawn only while mIsOver is set.
 * Position, size, text and key come from the constructor, and the visibility and hover flags are
 * inherited from PrefObject.
 */
using System.Drawing;
using System.Drawing.Imaging;
using LanneZa.Mgmt;
using LanneZa.BookItems;

// 책선반 아이템
namespace LanneZa.Mypaper.Pref
{
    class PrefObjectCategory : PrefObject
    {
        public PrefObjectCategory(Bitmap bg, int x, int y, int w, int h, string strText, string strKey)
        {
            mDragDropObject = bg;

            mX = x;
            mY = y;
            mWidth = w;
            mHeight = h;

            mText = strText;

            mKey = strKey;
        }

        public override void draw(Graphics g)
        {
            if (!mIsShow)
                return;

            if (mIsOver)
            {
                g.DrawImage(mDragDropObject, mX, mY, mWidth, mHeight);
            }

            Font StringFont = new Font("Malgun Gothic", 12);

            // Create string formatting options.
            StringFormat format = new StringFormat();

            // Center the text vertically within the rectangle.
            format.LineAlignment = StringAlignment.Center;

            // Center the text horizontally within the rectangle.
            format.Alignment = StringAlignment.Center;

            // The text box is inset 5 pixels on each side, so a 100-pixel-wide item centers its
            // text within 90 pixels at full height.
            g.DrawString(mText, StringFont,Brushes.Black, 
                new Rectangle(mX + 5, mY, mWidth-10, mHeight), format);
        }


    }
}
