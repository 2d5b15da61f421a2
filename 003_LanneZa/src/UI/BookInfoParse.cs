/*
 * Fills a Book from an XML string whose root element must be named Book. parse loads the text,
 * then walks the root's direct children: MetaData nodes go to parseMetaData, Manifest nodes to
 * parseManifest and Spine nodes to parseSpine. Those handlers write fields on the Book and append
 * table-of-contents entries as each element is met. A failure midway therefore leaves the Book
 * partly filled while parse reports false. Element names are matched case-sensitively, and unknown
 * names at any level are skipped.
 */
using System;
using System.Xml;
using LanneZa.BookItems;
using LanneZa.Mgmt;

namespace LanneZa.UI
{
    public class BookInfoParse
    {
        /// <summary>
        /// Returns false when the text is not well-formed XML, when the root is not named Book, or
        /// when a handler throws. The handlers' own bool results are ignored, so only exceptions
        /// turn into false here.
        /// </summary>
        public bool parse(Book bookItem, string strBookInfo)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver set, loading does not fetch external DTDs or entities that the text
            // refers to.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.LoadXml(strBookInfo);
            }
            catch (System.Exception)
            {
                return false;
            }

            XmlElement xmlElement = xmlDocument.DocumentElement;
            if (!xmlElement.Name.Equals("Book"))
            {
                return false;
            }

            try
            {
                XmlNodeList listBook = xmlElement.ChildNodes;
                for (int i = 0; i < listBook.Count; ++i)
                {
                    XmlNode item = listBook.Item(i);

                    if (item.Name.Equals("MetaData"))
                    {
                        this.parseMetaData(bookItem, item);
                    }   // if
                    else if (item.Name.Equals("Manifest"))
                    {
                        this.parseManifest(bookItem, item);
                    }   // else if
                    else if (item.Name.Equals("Spine"))
                    {
                        this.parseSpine(bookItem, item);
                    }   // else if
                }   // for

            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the text of known child elements into the Book. A repeated element overwrites the
        /// earlier value, so the last one wins. Each value comes from the element's first child, so
        /// an empty element such as &lt;Title/&gt; leaves the field unchanged.
        /// </summary>
        private bool parseMetaData(Book bookItem, XmlNode metadataChildNode)
        {
            XmlNodeList metadataChildNodeList = metadataChildNode.ChildNodes;
            if (metadataChildNodeList == null)
            {
                return false;
            }

            for (int i = 0; i < metadataChildNodeList.Count; ++i)
            {
                XmlNode item = metadataChildNodeList.Item(i);
                String strName = item.Name;
                if (strName.Equals("Cid"))
                {
                    XmlNode cidNode = item.FirstChild;
                    if (cidNode != null)
                    {
                        bookItem.m_strIdentKey = cidNode.InnerText;
                    }   // if
                }   // if
                else if (strName.Equals("Title"))
                {
                    XmlNode titleNode = item.FirstChild;
                    if (titleNode != null)
                    {
                        bookItem.m_strTitle = titleNode.InnerText;
                    }   // if
                }   // else if
                else if (strName.Equals("Author"))
                {
                    XmlNode authorNode = item.FirstChild;
                    if (authorNode != null)
                    {
                        bookItem.m_strAuthor = authorNode.InnerText;
                    }   // if
                }   // else if
                else if (strName.Equals("Company"))
                {
                    XmlNode companyNode = item.FirstChild;
                    if (companyNode != null)
                    {
                        bookItem.m_strCompany = companyNode.InnerText;
                    }   // if
                }   // else if
                else if (strName.Equals("PubDate"))
                {
                    XmlNode pubDateNode = item.FirstChild;
                    if (pubDateNode != null)
                    {
                        bookItem.m_strPubDate = pubDateNode.InnerText;
                    }   // if
                }   // else if
                else if (strName.Equals("Des"))
                {
                    XmlNode desNode = item.FirstChild;
                    if (desNode != null)
                    {
                        bookItem.m_strDescription = desNode.InnerText;
                    }   // if
                }   // else if
                else if (strName.Equals("Drm"))
                {
                    XmlNode drmNode = item.FirstChild;
                    if (drmNode != null)
                    {
                        String strDrm = drmNode.InnerText.Trim();
                        // Drm is trimmed and then compared exactly with "0", so " 0 " turns DRM
                        // off. Any other text, for example "00" or "false", selects the configured
                        // default DRM version.
                        if (strDrm.Equals("0"))
                        {
                            bookItem.setDRM("0");
                        }   // if
                        else
                        {
                            bookItem.setDRM(ConfigValue.m_defDrmVer);
                        }   // else
                    }   // if
                }   // else if
            }   // for

            return true;
        }

        /// <summary>
        /// Accepts the Manifest node and returns true without reading it or changing the Book.
        /// </summary>
        private bool parseManifest(Book bookItem, XmlNode metadataChildNode)
        {
            return true;
        }

        /// <summary>
        /// Appends one table-of-contents entry per Item child, in document order, and passes an
        /// empty string as the second argument of addBookToc.
        /// </summary>
        private bool parseSpine(Book bookItem, XmlNode metadataChildNode)
        {
            XmlNodeList metadataChildNodeList = metadataChildNode.ChildNodes;
            if (metadataChildNodeList == null)
            {
                return false;
            }

            for (int i = 0; i < metadataChildNodeList.Count; ++i)
            {
                XmlNode item = metadataChildNodeList.Item(i);
                String strName = item.Name;
                if (strName.Equals("Item"))
                {
                    XmlNodeList itemChildList = item.ChildNodes;
                    if (itemChildList != null)
                    {
                        // Defaults for an Item that lacks a child: empty page index, empty title
                        // and depth 0. A repeated child overwrites the earlier value.
                        String strPageIndex = "";
                        String strTOC = "";
                        int nDEP = 0;

                        for (int j = 0; j < itemChildList.Count; ++j)
                        {
                            XmlNode itemChild = itemChildList.Item(j);
                            String sName = itemChild.Name;
                            if (sName.Equals("Dep"))
                            {
                                String sValue = itemChild.InnerText.Trim();
                                try
                                {
                                    // A Dep that is present but not a valid Int32 becomes depth 1;
                                    // this covers "two", an empty element, or a number that
                                    // overflows. A missing Dep stays 0, and " 3 " parses to 3
                                    // after Trim.
                                    nDEP = Int32.Parse(sValue);
                                }
                                catch (System.Exception)
                                {
                                    nDEP = 1;
                                }   // catch
                            }   // if
                            else if (sName.Equals("PageIndex"))
                            {
                                // Page index and title are kept untrimmed, unlike Dep.
                                strPageIndex = itemChild.InnerText;
                            }   // else if
                            else if (sName.Equals("Title"))
                            {
                                strTOC = itemChild.InnerText;
                            }   // else if
                        }   // for

                        // An entry is added even when the Item had none of the recognised
                        // children, in which case it carries depth 0 and empty strings.
                        bookItem.addBookToc(nDEP, "", strPageIndex, strTOC);
                    }   // if
                }   // if
            }   // for

            return true;
        }
    }
}
