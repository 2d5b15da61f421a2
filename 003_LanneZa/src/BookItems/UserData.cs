/*
 * Groups TOC, page and node indices, each starting at -1, with data and date strings.
 */
namespace LanneZa.BookItems
{
    class UserData
    {
        public int m_nTocIndex = -1;
        public int m_nPageIndex = -1;
        public int m_nSNodeType = -1;
        public int m_nSIndex = -1;
        public string m_strData = "";
        public string m_strDate = "";

    }
}
