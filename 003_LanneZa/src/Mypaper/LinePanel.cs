/*
 * A Panel that does all of its own painting, double-buffered and repainted on every resize, which
 * keeps custom drawing from flickering.
 */
using System.Windows.Forms;

namespace LanneZa.Mypaper
{
    public class LinePanel : Panel
    {
        public LinePanel()
            : base()
        {
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

    }
}
