/*
 * Paints the image given to setImage at the top-left corner, unscaled, and draws nothing extra
 * while no image is set.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanneZa.Viewer.UI
{
    public class HardCoverPanel : Panel
    {
        private Image m_imgHc;

        public void setImage(Image imgHc)
        {
            m_imgHc = imgHc;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            if (m_imgHc != null)
            {
                g.DrawImage(m_imgHc, 0, 0);
            }
        }
    }
}
