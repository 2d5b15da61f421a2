/*
 * Draws one row of a custom list at fixed pixel positions: a title line, a light-gray date line
 * beneath it and a gray separator rule. The control does all of its own painting.
 */
using System.Windows.Forms;
using System.Drawing;

using LanneZa.Mgmt;
using LanneZa.BookItems;

namespace LanneZa.Lists
{
    public class ItemPanel : Panel
    {
        public int m_nIndex;
        string mData1 = "가나다라마바사아자차카타파하가나다라마바사아자";
        string mData2 = "";
        string mDate = "2012년 02월 11일 03:55:00";

        Font font12 = new Font("Malgun Gothic", 10.0f, FontStyle.Regular);
        Font font10 = new Font("Malgun Gothic", 8.0f, FontStyle.Regular);

        public ItemPanel(int nIndex, string data1, string date)
        {
            m_nIndex = nIndex;
            mData1 = data1;
            mDate = date;

            // User painting with double buffering, with all painting done in WM_PAINT, lets the
            // row redraw without flicker, and ResizeRedraw repaints it on every resize.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        public ItemPanel(int nIndex, string data1, string data2, string date)
        {
            m_nIndex = nIndex;
            mData1 = data1;
            mData2 = data2;
            mDate = date;

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // Text taller than the 17 px box is clipped, so the title never runs into the date
            // line at y 20.
            g.DrawString(mData1, font12, System.Drawing.Brushes.Black, new RectangleF(64f, 4f, 324.0f, 17f));
            g.DrawString(mDate, font10, System.Drawing.Brushes.LightGray, new RectangleF(64f, 20f, 324.0f, 17f));
            // A 2 px rule at y 40, spanning x 15 to 403, separates this row from the next.
            g.FillRectangle(System.Drawing.Brushes.LightGray, new Rectangle(15, 40, 388, 2));
        }
    }
}
