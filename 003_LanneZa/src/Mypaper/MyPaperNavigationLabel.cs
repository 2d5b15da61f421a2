using System.Windows.Forms;

namespace LanneZa.Mypaper
{
    /// <summary>
    /// One entry of the shelf's page strip. nIndex is the page the label leads to; 0 marks an
    /// inert arrow that Navigation_MouseClick ignores.
    /// </summary>
    public class MyPaperNavigationLabel : Label
    {
        public int nIndex;

        /// <summary>
        /// A page number label: the text is the page number itself.
        /// </summary>
        public MyPaperNavigationLabel(int nPageIndex)
        {
            this.nIndex = nPageIndex;
            this.Text = nPageIndex.ToString();
        }

        /// <summary>
        /// An arrow label (" << ", " < ", " > ", " >> ") that leads to nPageIndex.
        /// </summary>
        public MyPaperNavigationLabel(int nPageIndex, string strText)
        {
            this.nIndex = nPageIndex;
            this.Text = strText;
        }
    }
}
