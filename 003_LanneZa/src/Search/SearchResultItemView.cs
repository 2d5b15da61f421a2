using System.Drawing;
using System.Windows.Forms;

using LanneZa.Mgmt;

namespace LanneZa.Search
{
    /// <summary>
    /// One search result row: the sentence holding the word, the TOC name and the page. The row
    /// keeps the page and the start and end offsets of the hit for the jump. While
    /// mIsResearching is set the row stands for the next batch of results and shows only the
    /// "more results" text; SearchForm clears the flag when it is clicked and asks for the batch
    /// that starts after mEndIndex.
    /// </summary>
    public class SearchResultItemView : Panel
    {
        public bool mIsResearching = false;

        public int m_nPageIndex = 0;
        public int mStartIndex = 0;
        public int mEndIndex = 0;

        string m_strToc = "";
        string m_strSentence = "";

        Font mFontSentence = new Font(ConfigValue.m_defFontface, 10.0f, FontStyle.Regular);
        Font mFontToc = new Font(ConfigValue.m_defFontface, 8.0f, FontStyle.Regular);
        Font mFontResearch = new Font(ConfigValue.m_defFontface, 10.0f, FontStyle.Bold);

        public SearchResultItemView(string strToc, string strSentence, int nPageIndex, int nStartIndex, int nEndIndex, int x, int y, int nWidth, int nHeight)
        {
            m_strToc = (strToc == null) ? "" : strToc;
            m_strSentence = (strSentence == null) ? "" : strSentence;
            m_nPageIndex = nPageIndex;
            mStartIndex = nStartIndex;
            mEndIndex = nEndIndex;

            this.Location = new Point(x, y);
            this.Size = new Size(nWidth, nHeight);

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        public void setResearchingFlag(bool bResearching)
        {
            mIsResearching = bResearching;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Trimming = StringTrimming.EllipsisCharacter;

            if (mIsResearching)
            {
                string strMore = Manager.getInstance().getStringTable(7521);

                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(strMore, mFontResearch, Brushes.Black, new RectangleF(15f, 0f, this.Width - 30, this.Height - 2), sf);
            }
            else
            {
                // For a 388 x 42 row: the sentence at y 4 and the TOC name at y 22 are cut with an
                // ellipsis, the page sits right-aligned beside the TOC name.
                g.DrawString(m_strSentence, mFontSentence, Brushes.Black, new RectangleF(15f, 4f, this.Width - 30, 18f), sf);
                g.DrawString(m_strToc, mFontToc, Brushes.Gray, new RectangleF(15f, 22f, this.Width - 95, 15f), sf);

                StringFormat sfPage = new StringFormat(StringFormatFlags.NoWrap);
                sfPage.Alignment = StringAlignment.Far;
                g.DrawString("p." + m_nPageIndex.ToString(), mFontToc, Brushes.Gray, new RectangleF(this.Width - 80, 22f, 65f, 15f), sfPage);
                sfPage.Dispose();
            }
            sf.Dispose();

            // The separator closes the row, like the other list rows.
            g.FillRectangle(Brushes.LightGray, new Rectangle(15, this.Height - 2, this.Width - 30, 2));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mFontSentence.Dispose();
                mFontToc.Dispose();
                mFontResearch.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
