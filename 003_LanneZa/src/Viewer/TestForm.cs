/*
 * An empty test form whose panel paint handler does nothing beyond the designer layout.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security;

namespace LanneZa.Viewer
{
    public partial class TestForm : Form
    {
        public TestForm()
        {
            InitializeComponent();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
