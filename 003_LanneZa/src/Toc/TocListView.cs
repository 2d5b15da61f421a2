using System.Windows.Forms;

namespace LanneZa.Toc
{
    /// <summary>
    /// Host panel of the side lists (TOC, lists, search results, reader preferences). It paints
    /// double buffered.
    /// </summary>
    public class TocListView : Panel
    {
        public TocListView()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }
    }
}
