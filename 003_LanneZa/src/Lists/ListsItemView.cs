/*
 * Paints one list row as a custom panel: either a table-of-contents entry, or an entry with a
 * delete icon, data text, date and an optional comment. A caller first fills the row through
 * initToc, initBookMark or a setData overload. These store the position, size, index and text in
 * fields, which OnPaint later reads to choose the layout. Data strings containing the app-data
 * file URL prefix keep only the name returned by Mgmt.Utility.extractFileName. getIndex lets the
 * owner map a row back to its source position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanneZa.Lists
{
    public class ListsItemView : Panel
    {
        /// <summary>
        /// Left x of all drawn text, clear of the delete icon at x 20; initToc leaves it alone, so
        /// table-of-contents rows use 60 unless an earlier call changed it.
        /// </summary>
        int m_nDeletePosRight = 60;

        /// <summary>
        /// Once true, OnPaint draws only the table-of-contents name; no method here resets it.
        /// </summary>
        bool m_bToc = false;
        /// <summary>
        /// Only the nine-argument setData sets it; the eight-argument overload leaves any earlier
        /// value in place.
        /// </summary>
        bool m_bComment = false;

        Rectangle m_rtView = new Rectangle(0, 0, 0, 0);

        string m_strTocName = "";
        string m_strData = "";
        string m_strDate = "";
        string m_strComment = "";

        int m_nWidth;
        int m_nHeight;

        int m_nIndex;

        /// <summary>
        /// When true, OnPaint fills the whole panel black before drawing the row.
        /// </summary>
        bool m_bDown = false;

        public void initToc(int sx, int sy, int nWidth, int nHeight, int nIndex, string strTocName)
        {
            m_bToc = true;
            m_rtView = new Rectangle(sx, sy, nWidth, nHeight);
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            m_nIndex = nIndex;

            m_strTocName = strTocName;
        }
        public void initBookMark(int nDeletePosRight, int sx, int sy, int nWidth, int nHeight, int nIndex, string strData, string strDate)
        {
            m_nDeletePosRight = nDeletePosRight;
            m_rtView = new Rectangle(sx, sy, nWidth, nHeight);
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            m_nIndex = nIndex;

            // A match anywhere in the string counts, not only at its start.
            int n = strData.IndexOf("file:///data/data/com.belsarix.upaper", 0);
            if (n > -1)
                m_strData = Mgmt.Utility.extractFileName(strData);
            else
                m_strData = strData;
           
            m_strDate = strDate;
        }
        public void setData(int nDeletePosRight, int sx, int sy, int nWidth, int nHeight, int nIndex, string strData, string strDate)
        {
            m_nDeletePosRight = nDeletePosRight;
            m_rtView = new Rectangle(sx, sy, nWidth, nHeight);
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            m_nIndex = nIndex;

            int n = strData.IndexOf("file:///data/data/com.belsarix.upaper", 0);
            if (n > -1)
                m_strData = Mgmt.Utility.extractFileName(strData);
            else
                m_strData = strData;

            m_strDate = strDate;
        }
        public void setData(int nDeletePosRight, int sx, int sy, int nWidth, int nHeight, int nIndex, string strData, string strDate, string strComment)
        {
            m_nDeletePosRight = nDeletePosRight;
            m_bComment = true;
            m_rtView = new Rectangle(sx, sy, nWidth, nHeight);
            m_nWidth = nWidth;
            m_nHeight = nHeight;
            m_nIndex = nIndex;

            int n = strData.IndexOf("file:///data/data/com.belsarix.upaper", 0);
            if (n > -1)
                m_strData = Mgmt.Utility.extractFileName(strData);
            else
                m_strData = strData;
            m_strDate = strDate;
            m_strComment = strComment;
        }
        public int getIndex()
        {
            return m_nIndex;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            Font fontBigger = new Font("Malgun Gothic", 14);
            Font fontBig = new Font("Malgun Gothic", 12);
            Font fontNormal = new Font("Malgun Gothic", 10);

            SolidBrush blackBrush = new SolidBrush(Color.Black);
          
            // Table-of-contents rows draw their name at y 20 and return early, without the icon,
            // data, date or separator.
            if (m_bToc)
            {
                g.DrawString(m_strTocName, fontBigger, blackBrush, new Point(m_nDeletePosRight, 20));
                return;
            }

            if (m_bDown)
                 g.FillRectangle(blackBrush, new Rectangle(0, 0, this.Width, this.Height)); 

            g.DrawImage(Properties.Resources.List_Delete, 20, 25);

            // Without a comment, data sits at y 10 and date at y 30; with one, the comment takes y
            // 30 and the date moves to y 50.
            if (!m_bComment)
            {
                
                SolidBrush redBrush = new SolidBrush(Color.Red);

                g.DrawString(m_strData, fontBig, redBrush, m_nDeletePosRight, 10);
                g.DrawString(m_strDate, fontNormal, redBrush, m_nDeletePosRight, 30);
            }
            else
            {
                
                SolidBrush redBrush = new SolidBrush(Color.Red);

                g.DrawString(m_strData, fontBig, redBrush, m_nDeletePosRight, 10);
                g.DrawString(m_strComment, fontNormal, redBrush, m_nDeletePosRight, 30);
                g.DrawString(m_strDate, fontNormal, redBrush, m_nDeletePosRight, 50);
            }

            // Separator two pixels high from x 20 to the right edge, placed by the stored height
            // rather than the panel's current Height; a height of 80 gives rows 78 and 79.
            g.FillRectangle(blackBrush, new Rectangle(20, m_nHeight - 2, this.Width - 20, 2)); 
        }
    }
}
