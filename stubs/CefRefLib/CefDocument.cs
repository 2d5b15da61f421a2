// Stand-in for the browser engine: the loaded chapter as the stand-in control keeps it. The HTML
// is reduced to its text (tags dropped, head/script/style skipped, entities decoded, white space
// collapsed, one '\n' between blocks); element ids and link ranges are remembered as character
// offsets into that text. Every location the control reports (pages, selections, search hits,
// user data) is an offset into m_strText.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace CefRefLib.UI
{
    internal class CefDocument
    {
        internal class CefLink
        {
            public int m_nStart;
            public int m_nEnd;
            public string m_strHref;
        }

        private static readonly Regex m_regAttr = new Regex("([\\w:.-]+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s\"'>]+))");

        private static readonly string[] m_arrBlockTags = new string[] {
            "html", "body", "p", "div", "br", "hr", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li",
            "dl", "dt", "dd", "table", "tr", "blockquote", "pre", "section", "article", "header", "footer",
            "aside", "nav", "figure", "figcaption", "address" };

        private static readonly string[] m_arrSkipTags = new string[] { "head", "script", "style", "title" };

        public string m_strText = "";
        public Dictionary<string, int> m_dicIds = new Dictionary<string, int>();
        public List<CefLink> m_listLinks = new List<CefLink>();

        public static CefDocument parse(string strHtml)
        {
            CefDocument doc = new CefDocument();
            StringBuilder sb = new StringBuilder();
            string strHref = null;
            int nLinkStart = 0;
            int n = strHtml == null ? 0 : strHtml.Length;
            int i = 0;

            while (i < n)
            {
                if (strHtml[i] != '<')
                {
                    int nNext = strHtml.IndexOf('<', i);
                    if (nNext < 0) nNext = n;
                    appendText(sb, WebUtility.HtmlDecode(strHtml.Substring(i, nNext - i)));
                    i = nNext;
                    continue;
                }

                if (string.CompareOrdinal(strHtml, i, "<!--", 0, 4) == 0)
                {
                    int nEnd = strHtml.IndexOf("-->", i + 4, StringComparison.Ordinal);
                    i = nEnd < 0 ? n : nEnd + 3;
                    continue;
                }

                // Find the '>' that closes the tag, stepping over quoted attribute values.
                int j = i + 1;
                char chQuote = '\0';
                while (j < n)
                {
                    char ch = strHtml[j];
                    if (chQuote != '\0')
                    {
                        if (ch == chQuote) chQuote = '\0';
                    }
                    else if (ch == '"' || ch == '\'')
                    {
                        chQuote = ch;
                    }
                    else if (ch == '>')
                    {
                        break;
                    }
                    j++;
                }
                string strTag = strHtml.Substring(i + 1, Math.Min(j, n) - i - 1);
                i = j + 1;

                if (strTag.StartsWith("!") || strTag.StartsWith("?"))
                {
                    continue;
                }

                bool bClose = strTag.StartsWith("/");
                bool bSelfClose = strTag.EndsWith("/");
                string strName = getTagName(strTag);

                if (!bClose && !bSelfClose && Array.IndexOf(m_arrSkipTags, strName) >= 0)
                {
                    int nEnd = strHtml.IndexOf("</" + strName, i, StringComparison.OrdinalIgnoreCase);
                    nEnd = nEnd < 0 ? -1 : strHtml.IndexOf('>', nEnd);
                    i = nEnd < 0 ? n : nEnd + 1;
                    continue;
                }

                if (Array.IndexOf(m_arrBlockTags, strName) >= 0)
                {
                    breakBlock(sb);
                }

                if (bClose)
                {
                    if (strName.Equals("a") && strHref != null)
                    {
                        if (sb.Length > nLinkStart)
                        {
                            CefLink link = new CefLink();
                            link.m_nStart = nLinkStart;
                            link.m_nEnd = sb.Length;
                            link.m_strHref = strHref;
                            doc.m_listLinks.Add(link);
                        }
                        strHref = null;
                    }
                    continue;
                }

                foreach (Match m in m_regAttr.Matches(strTag))
                {
                    string strAttr = m.Groups[1].Value.ToLowerInvariant();
                    string strValue = WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value
                        : (m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value));

                    if (strAttr.Equals("id") || (strAttr.Equals("name") && strName.Equals("a")))
                    {
                        if (!doc.m_dicIds.ContainsKey(strValue))
                        {
                            doc.m_dicIds[strValue] = sb.Length;
                        }
                    }
                    else if (strAttr.Equals("href") && strName.Equals("a") && !bSelfClose)
                    {
                        strHref = strValue;
                        nLinkStart = sb.Length;
                    }
                }
            }

            // Drop the trailing white space; ids that pointed past the end point at the end.
            int nLength = sb.Length;
            while (nLength > 0 && (sb[nLength - 1] == ' ' || sb[nLength - 1] == '\n'))
            {
                nLength--;
            }
            doc.m_strText = sb.ToString(0, nLength);

            return doc;
        }

        private static string getTagName(string strTag)
        {
            int k = strTag.StartsWith("/") ? 1 : 0;
            int nStart = k;
            while (k < strTag.Length && (char.IsLetterOrDigit(strTag[k]) || strTag[k] == ':' || strTag[k] == '-'))
            {
                k++;
            }
            return strTag.Substring(nStart, k - nStart).ToLowerInvariant();
        }

        private static void appendText(StringBuilder sb, string strText)
        {
            foreach (char ch in strText)
            {
                if (ch == ' ' || ch == '\t' || ch == '\r' || ch == '\n' || ch == '\f')
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != ' ' && sb[sb.Length - 1] != '\n')
                    {
                        sb.Append(' ');
                    }
                }
                else
                {
                    sb.Append(ch);
                }
            }
        }

        private static void breakBlock(StringBuilder sb)
        {
            if (sb.Length > 0 && sb[sb.Length - 1] == ' ')
            {
                sb.Length = sb.Length - 1;
            }
            if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
            {
                sb.Append('\n');
            }
        }

        /// <summary>
        /// The offset where the element with this id starts, or -1.
        /// </summary>
        public int findId(string strId)
        {
            int nOffset;
            if (strId != null && m_dicIds.TryGetValue(strId, out nOffset))
            {
                return Math.Min(nOffset, m_strText.Length);
            }
            return -1;
        }

        public CefLink getLinkAt(int nOffset)
        {
            foreach (CefLink link in m_listLinks)
            {
                if (nOffset >= link.m_nStart && nOffset < link.m_nEnd)
                {
                    return link;
                }
            }
            return null;
        }

        /// <summary>
        /// The text around [nStart, nEnd) within its paragraph, for a search result row.
        /// </summary>
        public string getSentence(int nStart, int nEnd)
        {
            int nFrom = Math.Max(0, nStart - 30);
            int nParagraph = m_strText.LastIndexOf('\n', Math.Max(0, nStart - 1));
            if (nParagraph >= nFrom) nFrom = nParagraph + 1;

            int nTo = Math.Min(m_strText.Length, nEnd + 50);
            int nParagraphEnd = m_strText.IndexOf('\n', nEnd);
            if (nParagraphEnd >= 0 && nParagraphEnd < nTo) nTo = nParagraphEnd;

            return m_strText.Substring(nFrom, Math.Max(0, nTo - nFrom));
        }

        /// <summary>
        /// The address a click on the link gives: an address with a scheme stays as it is, a
        /// relative one is made absolute against the folder the chapter was loaded from, as
        /// "file:///" + path with '/' separators; "#id" alone, a place in the loaded chapter,
        /// gives "file:///#id".
        /// </summary>
        public static string resolveHref(string strHref, string strBaseFolder)
        {
            if (Regex.IsMatch(strHref, "^[a-zA-Z][a-zA-Z0-9+.-]+:"))
            {
                return strHref;
            }

            string strFragment = "";
            int nHash = strHref.IndexOf('#');
            if (nHash >= 0)
            {
                strFragment = strHref.Substring(nHash);
                strHref = strHref.Substring(0, nHash);
            }
            if (strHref.Length == 0)
            {
                return "file:///" + strFragment;
            }

            string strBase = (strBaseFolder == null ? "" : strBaseFolder).Replace('\\', '/');
            string strPath = strHref.StartsWith("/") ? strHref : strBase + "/" + strHref;

            List<string> listPart = new List<string>();
            foreach (string strPart in strPath.Split('/'))
            {
                if (strPart.Length == 0 || strPart.Equals("."))
                {
                    continue;
                }
                if (strPart.Equals(".."))
                {
                    if (listPart.Count > 0) listPart.RemoveAt(listPart.Count - 1);
                    continue;
                }
                listPart.Add(strPart);
            }

            return "file:///" + string.Join("/", listPart.ToArray()) + strFragment;
        }
    }
}
