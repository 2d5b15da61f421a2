using System.Drawing;
using System.Windows.Forms;

namespace LanneZa.Toc
{
    /// <summary>
    /// Host panel of the side lists (TOC, lists, search results, reader preferences). It paints
    /// double buffered and lets the mouse wheel scroll the list under the cursor: the wheel goes to
    /// the focused control (the search box, a button) and bubbles up to this host, which hands it
    /// to the scrolling child below the mouse, or scrolls itself when it scrolls.
    /// </summary>
    public class TocListView : Panel
    {
        // One wheel notch moves one 42 px row of the lists.
        int m_nScrollStep = 42;

        public TocListView()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollableControl list = findScrollList(this, Control.MousePosition);
            if (list == null)
            {
                base.OnMouseWheel(e);
                return;
            }

            // AutoScrollPosition reads negative and is set positive. A positive delta (wheel up)
            // moves towards the top; the setter clamps to the scroll range.
            Point pos = list.AutoScrollPosition;
            int nNotch = e.Delta / 120;
            if (nNotch == 0)
            {
                nNotch = (e.Delta > 0) ? 1 : -1;
            }
            int nY = -pos.Y - nNotch * m_nScrollStep;
            if (nY < 0)
            {
                nY = 0;
            }
            list.AutoScrollPosition = new Point(-pos.X, nY);

            HandledMouseEventArgs handled = e as HandledMouseEventArgs;
            if (handled != null)
            {
                handled.Handled = true;
            }
        }

        /// <summary>
        /// The deepest visible child that scrolls vertically and holds the screen point, or null.
        /// </summary>
        private ScrollableControl findScrollList(Control parent, Point ptScreen)
        {
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                Control child = parent.Controls[i];
                if (!child.Visible)
                {
                    continue;
                }

                Rectangle rtChild = child.RectangleToScreen(child.ClientRectangle);
                if (!rtChild.Contains(ptScreen))
                {
                    continue;
                }

                ScrollableControl inner = findScrollList(child, ptScreen);
                if (inner != null)
                {
                    return inner;
                }

                ScrollableControl list = child as ScrollableControl;
                if (list != null && list.AutoScroll && list.VerticalScroll.Visible)
                {
                    return list;
                }
            }

            return null;
        }
    }
}
