/*
 * Holds one bookmark position: a table-of-contents index and path, a node type and index with its
 * text, a page index and a timestamp. The fields are public and are set directly by the
 * constructors or by setPageIndex.
 */
namespace LanneZa.BookItems
{
    using LanneZa.Mgmt;


    public class BookMark
    {
        /// <summary>
        /// A value of -1 in an index field means not set. The parameterless constructor leaves
        /// every index at -1, and the five-argument constructor leaves the page index at -1.
        /// </summary>
        public int m_nTocIndex = -1;
        public int m_nPageIndex = -1;

        public int m_nSNodeType = -1;
        public int m_nSIndex = -1;
        public string m_strData = "";
        public string m_strDate = "";

        public string m_strTocPath = "";

        public BookMark()
        {

        }

        public BookMark( int nTocIndex, string strTocPath, int nSNodeType, int nSIndex, string strData, int nPageIndex )
        {
            m_nTocIndex = nTocIndex;
            m_strTocPath = strTocPath;

            m_nSNodeType = nSNodeType;
            m_nSIndex = nSIndex;
            m_strData = strData;

            m_nPageIndex = nPageIndex;

            // A new bookmark is stamped with the current time from Utility. The seven-argument
            // overload below takes the date exactly as given instead.
            m_strDate = Utility.getDatatime();
        }
        public BookMark(int nTocIndex, string strTocPath, int nSNodeType, int nSIndex, string strData, int nPageIndex, string strDate)
        {
            m_nTocIndex = nTocIndex;
            m_strTocPath = strTocPath;

            m_nSNodeType = nSNodeType;
            m_nSIndex = nSIndex;
            m_strData = strData;

            m_nPageIndex = nPageIndex;

            m_strDate = strDate;
        }
        /// <summary>
        /// m_nPageIndex stays at -1 until setPageIndex is called.
        /// </summary>
        public BookMark(int nTocIndex, string strTocPath, int nSNodeType, int nSIndex, string strData)
        {
            m_nTocIndex = nTocIndex;
            m_strTocPath = strTocPath;

            m_nSNodeType = nSNodeType;
            m_nSIndex = nSIndex;
            m_strData = strData;

            m_strDate = Utility.getDatatime();
        }

        

        public void setPageIndex(int nPageIndex)
        {
            m_nPageIndex = nPageIndex;
        }
    }
}
