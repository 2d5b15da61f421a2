/*
 * A WinForms Label that also carries a path and a fragment string, set through the two-argument
 * constructor, and paints exactly like a plain Label.
 */
namespace LanneZa.Toc
{
    using System.Windows.Forms;

    public class UxLabel : Label
    {
        public string m_strPath;
        public string m_strFrag;

        public UxLabel() { }
        public UxLabel(string strPath, string strFrag)
        {
            m_strPath = strPath;
            m_strFrag = strFrag;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
