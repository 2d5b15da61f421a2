using System.Drawing;
using System.Windows.Forms;

namespace LanneZa.Toc
{
    /// <summary>
    /// One cell of a TOC list. TocForm places one above and one below each entry label as its
    /// margins; the one below (made with true) draws the line that closes the entry. m_strPath and
    /// m_strFrag name the chapter and fragment the cell leads to when it is clicked.
    /// </summary>
    public class TocListItemView : Panel
    {
        public string m_strPath = "";
        public string m_strFrag = "";

        bool m_bUnderLine = false;

        public TocListItemView()
        {
            initStyle();
        }

        /// <summary>
        /// With true the cell draws a 1 px light gray line along its bottom edge.
        /// </summary>
        public TocListItemView(bool bUnderLine)
        {
            m_bUnderLine = bUnderLine;
            initStyle();
        }

        private void initStyle()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!m_bUnderLine)
            {
                return;
            }

            // For example, a 360 x 10 cell fills row 9 from x 0 to 359.
            e.Graphics.FillRectangle(Brushes.LightGray, new Rectangle(0, this.Height - 1, this.Width, 1));
        }
    }
}
