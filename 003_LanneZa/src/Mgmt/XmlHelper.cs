/*
 * Reads page text and strips a leading XML declaration and then a leading DOCTYPE, so the
 * remainder can be passed to XmlDocument.LoadXml. getHtmlContent takes a file path, and
 * getHtmlContentByHtmlString takes text already in memory, such as decrypted content. Both run
 * deletePI before deleteDocType, because the declaration comes first in a document and the DOCTYPE
 * becomes the leading markup only once the declaration is gone.
 */
using System;
using System.Text;
using System.IO;

namespace LanneZa.Mgmt
{
    public class XmlHelper
    {

        /// <summary>
        /// Reads the file as UTF-8. A missing file, a read error and empty content all return "",
        /// so callers cannot tell these cases apart.
        /// </summary>
        public String getHtmlContent(String strFilePath)
        {
            String strContent = "";
            if (Utility.existFile(strFilePath))
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(strFilePath, System.Text.Encoding.UTF8);
                    strContent = sr.ReadToEnd();
                    sr.Close();
                }
                catch (Exception e)
                {
                    string strError = e.Message;
                    // If the StreamReader constructor threw, sr is still null and Close throws;
                    // the inner catch absorbs that.
                    try
                    {
                        sr.Close();
                    }
                    catch (Exception) { }
                    strContent = "";
                }
            }
            else
            {
                return "";
            }

            if (strContent.Equals(""))
            {
                return "";
            }

            strContent = deletePI(strContent);
            strContent = deleteDocType(strContent);

            return strContent;
        }

        public String getHtmlContentByHtmlString(String strHtmlContent)
        {
            strHtmlContent = deletePI(strHtmlContent);
            strHtmlContent = deleteDocType(strHtmlContent);
            return strHtmlContent;
        }

        /// <summary>
        /// Skips every character up to the first '&lt;' and inspects only that one. If the
        /// characters after it mark a '&lt;?' declaration, everything through the first "?&gt;" in
        /// the string is cut. Text of six characters or fewer is returned unchanged. Example:
        /// "&lt;?xml version=\"1.0\"?&gt;&lt;html/&gt;" becomes "&lt;html/&gt;".
        /// </summary>
        private String deletePI(String strHtmlContent)
        {
            //remove PI
            bool bFindPI = false;
            int nCurPos = 0;
            char cCurChar;
            bool bRunLoop = true;

            while (bRunLoop && strHtmlContent.Length > 6 && nCurPos < strHtmlContent.Length)
            {
                cCurChar = strHtmlContent[nCurPos];
                if (cCurChar >= '\u0020')
                {
                    if (cCurChar == '\u003c')
                    {
                        char cc = strHtmlContent[nCurPos + 1];
                        if (cc != '\u003f' ||
                            ('\u0078' != strHtmlContent[nCurPos + 2] &&
                             ('\u006d' != strHtmlContent[nCurPos + 3] &&
                             '\u006c' != strHtmlContent[nCurPos + 4])))
                        {
                            bRunLoop = false;
                            break;
                        }
                        else
                        {
                            bFindPI = true;
                            bRunLoop = false;
                            break;
                        }
                    }
                    else
                    {
                        ++nCurPos;
                    }

                }
                else
                {
                    ++nCurPos;
                }
            }

            if (bFindPI == true)
            {
                int p = strHtmlContent.IndexOf("?>");
                p += 2;
                strHtmlContent = strHtmlContent.Substring(p, strHtmlContent.Length - p);
            }

            return strHtmlContent;
        }

        /// <summary>
        /// Same scan as deletePI, but the first '&lt;' must be followed by '!' and then 'd' or 'D';
        /// if so, everything through the first '&gt;' is removed. A leading comment such as
        /// "&lt;!--" or an ordinary tag leaves the text unchanged. Example: "\n&lt;!DOCTYPE
        /// html&gt;&lt;html&gt;" becomes "&lt;html&gt;", because the newline is below U+0020 and is
        /// skipped.
        /// </summary>
        private String deleteDocType(String strHtmlContent)
        {
            //remove DocType
            bool bFindPI = false;
            int nCurPos = 0;
            bool bRunLoop = true;
            while (bRunLoop && strHtmlContent.Length > 6 && nCurPos < strHtmlContent.Length)
            {
                char cCurChar = strHtmlContent[nCurPos];
                if (cCurChar >= '\u0020')
                {
                    if (cCurChar == '\u003c')
                    {
                        char c = strHtmlContent[nCurPos + 1];
                        if (c != '\u0021')
                        {
                            bRunLoop = false;
                            break;
                        }

                        if ('d' == strHtmlContent[nCurPos + 2])
                        {
                            bFindPI = true;
                            bRunLoop = false;
                            break;
                        }
                        else if ('D' != strHtmlContent[nCurPos + 2])
                        {
                            bRunLoop = false;
                            break;
                        }
                        else
                        {
                            bFindPI = true;
                            bRunLoop = false;
                            break;
                        }
                    }
                    else
                    {
                        ++nCurPos;
                    }
                }
                else
                {
                    ++nCurPos;
                }
            }

            if (bFindPI == true)
            {
                int p = strHtmlContent.IndexOf(">");
                p++;
                strHtmlContent = strHtmlContent.Substring(p, strHtmlContent.Length - p);
            }

            return strHtmlContent;
        }




    }
}
