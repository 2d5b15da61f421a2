namespace LanneZa.Mgmt
{
    /// <summary>
    /// Classifies a link the reader clicked: "file:///#f" is a fragment of the open chapter,
    /// "file:///...x.html#f" another chapter, any other file or address something to hand on.
    /// </summary>
    class UtilLandmark
    {
        private string m_strUri = "";
        private string m_strPath = "";
        private string m_strFragmentId = "";

        public void parsing(string strUri)
        {
            m_strUri = strUri;
            m_strPath = strUri;
            m_strFragmentId = "";

            if (isFileProtocol())
                m_strPath = strUri.Substring("file:///".Length);

            int n = m_strPath.IndexOf('#');
            if (n > -1)
            {
                m_strFragmentId = m_strPath.Substring(n + 1);
                m_strPath = m_strPath.Substring(0, n);
            }
        }

        public bool isFileProtocol()
        {
            return m_strUri.ToLower().StartsWith("file:///");
        }

        public EM_LinkType getLinkType()
        {
            string strPath = m_strPath.ToLower();

            if (strPath.Equals(""))
                return EM_LinkType.LinkType_HtmlInner;

            if (strPath.EndsWith(".html") || strPath.EndsWith(".htm") || strPath.EndsWith(".xhtml") || strPath.EndsWith(".xml"))
                return EM_LinkType.LinkType_HtmlOutter;

            return EM_LinkType.LinkType_Etc;
        }

        public string getFragmentId()
        {
            return m_strFragmentId;
        }
    }
}
