namespace LanneZa.BookItems
{
    /// <summary>
    /// A highlight or memo: its chapter, its character range, its page, the text it covers, its
    /// date (also its id) and, for a memo, the comment.
    /// </summary>
    public class UserDataEx
    {
        public int m_nTocIndex = -1;
        public int m_nPageIndex = -1;
        public int m_nSNodeType = -1;
        public int m_nSIndex = -1;
        public int m_nEIndex = -1;
        public string m_strTocPath = "";
        public string m_strData = "";
        public string m_strDate = "";
        public string m_strComment = "";

        public UserDataEx()
        {
        }

        public UserDataEx(int nTocIndex, string strTocPath, int nSIndex, int nEIndex, int nPageIndex, string strData, string strDate)
        {
            m_nTocIndex = nTocIndex;
            m_strTocPath = strTocPath;
            m_nSIndex = nSIndex;
            m_nEIndex = nEIndex;
            m_nPageIndex = nPageIndex;
            m_strData = strData;
            m_strDate = strDate;
        }
    }
}
