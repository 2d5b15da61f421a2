/*
 * Reads an EPUB OPF package document into an EPubInfo: metadata goes into its BookInfo, and
 * manifest items, CSS paths and spine order go into its EBookResInfo. Both parseInfo overloads
 * load the XML with no resolver and require a root whose local name is package. Each top-level
 * child is then sent to the version 3 or the version 2 parser for metadata, manifest and spine;
 * the guide is read only for version 2. Children are handled in document order. The manifest must
 * therefore come before the spine for the NCX lookup in parseSpine, and before the guide so that
 * the guide's cover fallback can see covers set by the manifest. Any exception ends parsing with
 * false, and values already written into the EPubInfo stay there.
 */
using System;
using System.Xml;

namespace VelbeNia
{
    public class EPubFileOPF : EPubResFile
    {
        public EPubFileOPF() : base() { }

        /// <summary>
        /// Runs the same steps as _parsing, written out in full for a stream source.
        /// </summary>
        public override bool parseInfo(EPubInfo books, System.IO.Stream isInfo)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, DTDs and external entities that the document references are
                // not fetched.
                xmldoc.XmlResolver = null;
                xmldoc.Load(isInfo);

                XmlElement rootNode = xmldoc.DocumentElement;
                string strRootNodeName = getNodeName(rootNode.Name);
                // The prefix is stripped first, so both opf:package and package pass; any other
                // root returns false before anything is written.
                if (!strRootNodeName.Equals("package"))
                    return false;

                //Unique Indentifier
                string indentifier = "2"; //default
                //Version
                string strVersion = "";

                // The identifier keeps its default when the package has no unique-identifier
                // attribute, and the metadata parsers compare each identifier element's id against
                // it. The version stays empty when there is no version attribute, which selects
                // the version 2 parsers.
                XmlAttributeCollection atts = rootNode.Attributes;
                if (atts != null)
                {
                    XmlNode att;
                    att = atts.GetNamedItem("unique-identifier");
                    if (att != null)
                    {                      
                        indentifier = att.Value;
                    }
                    att = atts.GetNamedItem("version");
                    if (att != null)
                    {
                        strVersion = att.Value;
                        // Any version string containing the character 3, such as 3.0, becomes
                        // exactly "3", which the dispatch below tests for; a value such as 2.0
                        // keeps its text and goes to the version 2 parsers.
                        if ( strVersion.IndexOf("3") >= 0)
                            strVersion = "3";
                    }
                }
                XmlNodeList childNodes = rootNode.ChildNodes;
                // Children with other names, including text and comment nodes, match no branch and
                // are skipped.
                for (int i = 0; i < childNodes.Count; i++)
                {
                    XmlNode node = childNodes.Item(i);
                    string name = node.Name;
                    name = getNodeName(name);
                    
                    if (name.Equals("metadata"))
                    {
                        if (strVersion.Equals("3"))
                            parseMetaData_V3(node, books, indentifier);
                        else
                            parseMetaData(node, books, indentifier);
                    }
                    else if (name.Equals("manifest"))
                    {
                        if (strVersion.Equals("3"))
                            parseManifest_V3(node, books);
                        else
                            parseManifest(node, books);
                    }
                    else if (name.Equals("spine"))
                    {
                        if (strVersion.Equals("3"))
                            parseSpine_V3(node, books);
                        else
                            parseSpine(node, books);
                    }
                    else if (name.Equals("guide"))
                    {
                        // Version 3 packages skip the guide, so their cover and thumbnail paths
                        // come only from the manifest.
                        if (!strVersion.Equals("3"))
                            parseGuide(node, books);
                    }
                }
            }
            catch (Exception e)
            {
                // Partial results already stored in books remain after a false return.
                return false;
            }
            return true;

        }
        /// <summary>
        /// Loads the document from a file path or URL and hands the root to _parsing; a load or
        /// parse failure returns false.
        /// </summary>
        public override bool parseInfo(EPubInfo bookInfo, string strFilePath)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(strFilePath);

                XmlElement rootNode = xmldoc.DocumentElement;
                return _parsing(bookInfo, rootNode);
            }
            catch (Exception e)
            {
            }
            return false;
        }

        /// <summary>
        /// Checks the root and dispatches its children exactly as the stream overload does; keep
        /// the two in step when changing either one.
        /// </summary>
        private bool _parsing(EPubInfo books, XmlElement rootNode)
        {
            try
            {              
                string strRootNodeName = getNodeName(rootNode.Name);
                if (!strRootNodeName.Equals("package"))
                    return false;

                //Unique Indentifier
                string indentifier = "2"; //default
                //Version
                string strVersion = "";

                XmlAttributeCollection atts = rootNode.Attributes;
                if (atts != null)
                {
                    XmlNode att;
                    att = atts.GetNamedItem("unique-identifier");
                    if (att != null)
                    {
                        indentifier = att.Value;
                    }
                    att = atts.GetNamedItem("version");
                    if (att != null)
                    {
                        strVersion = att.Value;
                        if (strVersion.IndexOf("3") >= 0)
                            strVersion = "3";
                    }
                }
                XmlNodeList childNodes = rootNode.ChildNodes;
                for (int i = 0; i < childNodes.Count; i++)
                {
                    XmlNode node = childNodes.Item(i);
                    string name = node.Name;
                    name = getNodeName(name);

                    if (name.Equals("metadata"))
                    {
                        if (strVersion.Equals("3"))
                            parseMetaData_V3(node, books, indentifier);
                        else
                            parseMetaData(node, books, indentifier);
                    }
                    else if (name.Equals("manifest"))
                    {
                        if (strVersion.Equals("3"))
                            parseManifest_V3(node, books);
                        else
                            parseManifest(node, books);
                    }
                    else if (name.Equals("spine"))
                    {
                        if (strVersion.Equals("3"))
                            parseSpine_V3(node, books);
                        else
                            parseSpine(node, books);
                    }
                    else if (name.Equals("guide"))
                    {
                        if (!strVersion.Equals("3"))
                            parseGuide(node, books);
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;

        }


        /// <summary>
        /// Returns the part after the first colon: "dc:title" gives "title", "opf:package" gives
        /// "package", and a name without a colon comes back unchanged.
        /// </summary>
        private string getNodeName(string strName)
        {
            int nPos = strName.IndexOf(":");
            if (nPos < 0)
                return strName;
            return strName.Substring(nPos + 1,strName.Length - (nPos+1));
        }
        /// <summary>
        /// Fills BookInfo from version 2 metadata. Each recognised element overwrites its field, so
        /// when there are two creator elements the later one wins. Text is taken from the first
        /// child's InnerText, so an element with no children leaves its field unchanged.
        /// </summary>
        private void parseMetaData(System.Xml.XmlNode metadataChildNode, EPubInfo books, string strUniqueIdentifier)
        {
            BookInfo bookInfo = books.getBookInfo();
            XmlNodeList childNode = metadataChildNode.ChildNodes;
            if (childNode == null)
                return;
            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = node.Name;
                name = getNodeName(name);

                if (name.Equals("title"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strTitle = value.InnerText;
                }
                else if (name.Equals("creator"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strCreator = value.InnerText;

                }
                else if (name.Equals("description"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strDescription = value.InnerText;
                }
                else if (name.Equals("publisher"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strPublisher = value.InnerText;
                }
                else if (name.Equals("date"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                    {
                        bookInfo.m_strDate = value.InnerText;
                    }
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        // The attribute is looked up by its qualified name, so it is found only
                        // when it carries the opf prefix.
                        XmlNode att = atts.GetNamedItem("opf:event");
                        if (att != null)
                        {
                            bookInfo.m_strDateEvent = att.Value;
                        }
                    }
                }
                else if (name.Equals("meta"))
                {
                    // Any meta element that has a child node overwrites m_strDate with that
                    // child's Value, even a date set by an earlier date element; a self-closing
                    // meta leaves the date alone.
                    XmlNode value = node.FirstChild;
                    if (value != null)
                    {
                        bookInfo.m_strDate = value.Value;
                    }
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("name");
                        if (att != null)
                        {
                            string type = att.Value;
                            // Only the ebook_type and ReadDirection names are read, and their
                            // content attribute is stored as given.
                            if (type.Equals("ebook_type"))
                            {
                                att = atts.GetNamedItem("content");
                                if (att != null)
                                {
                                    bookInfo.m_strType = att.Value;
                                }
                            }
                            else if (type.Equals("ReadDirection"))
                            {
                                att = atts.GetNamedItem("content");
                                if (att != null)
                                {
                                    bookInfo.m_strReadDirection = att.Value;
                                }
                            }
                        }
                    }
                }
                else if (name.Equals("identifier"))
                {
                    // One identifier element can fill two sets of fields: the main identity when
                    // its id equals the package unique-identifier, and one scheme slot chosen by
                    // opf:scheme.
                    XmlAttributeCollection atts = node.Attributes;
                    string strXmlId = "";
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("id");
                        if (att != null)
                        {
                            strXmlId = att.Value;
                        }
                    }
                    if (strXmlId.Equals(strUniqueIdentifier))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdent = value.InnerText;
                            bookInfo.m_strIdentId = strUniqueIdentifier;
                        }
                    }
                    string scheme = "";
                    if (atts != null)
	                {
                        XmlNode att = atts.GetNamedItem("opf:scheme");
                        if (att != null)
                        {
                            scheme = att.Value;
                        }
	                }

                    // The scheme test ignores case, so both isbn and ISBN match, while the stored
                    // scheme keeps the case used in the file.
                    if ( scheme.ToUpper().Equals("ISBN"))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdentISBN = value.InnerText;
                        }
                        if (atts != null)
                        {
                            XmlNode att = atts.GetNamedItem("id");
                            if (att != null)
                            {
                                bookInfo.m_strIdentISBNId = att.Value;
                            }
                        }
                        // This is set even when the element has no text child, so the scheme field
                        // can be filled while the ISBN value stays unset.
                        bookInfo.m_strIdentISBNScheme = scheme;

                    }
                    else if ( scheme.ToUpper().Equals("GUID"))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdentGuid = value.InnerText;
                        }
                        if (atts != null)
                        {
                            XmlNode att = atts.GetNamedItem("id");
                            if (att != null)
                            {
                                bookInfo.m_strIdentGuidId = att.Value;
                            }
                        }
                        bookInfo.m_strIdentGuidScheme = scheme;
                    }
                    else if ( scheme.ToUpper().Equals("UUID"))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdentUUID = value.InnerText;
                        }
                        if (atts != null)
                        {
                            XmlNode att = atts.GetNamedItem("id");
                            if (att != null)
                            {
                                bookInfo.m_strIdentUUIDId = att.Value;
                            }
                        }
                        bookInfo.m_strIdentUUIDScheme = scheme;

                    }
                }
            }
        }
        /// <summary>
        /// Works like parseMetaData, except that it marks the book as version 3 and takes m_strDate
        /// from a meta only while no date is set. As a result, a date element's text wins over meta
        /// text whatever order they appear in.
        /// </summary>
        private void parseMetaData_V3(System.Xml.XmlNode metadataChildNode, EPubInfo books,
            string strUniqueIdentifier)
        {
            BookInfo bookInfo = books.getBookInfo();
            // This is set before the null check, so even an empty metadata element marks the book
            // as version 3.
            bookInfo.m_strVer = "3";

            XmlNodeList childNode = metadataChildNode.ChildNodes;
            if (childNode == null)
                return;
            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = node.Name;
                name = getNodeName(name);

                if (name.Equals("title"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strTitle = value.InnerText;
                }
                else if (name.Equals("creator"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strCreator = value.InnerText;

                }
                else if (name.Equals("description"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strDescription = value.InnerText;
                }
                else if (name.Equals("publisher"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                        bookInfo.m_strPublisher = value.InnerText;
                }
                else if (name.Equals("date"))
                {
                    XmlNode value = node.FirstChild;
                    if (value != null)
                    {
                        bookInfo.m_strDate = value.InnerText;
                    }
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("opf:event");
                        if (att != null)
                        {
                            bookInfo.m_strDateEvent = att.Value;
                        }

                    }
                }
                else if (name.Equals("meta"))
                {
                    // A meta element's first child fills m_strDate only while no date is set yet.
                    XmlNode value = node.FirstChild;
                    if (value != null && String.IsNullOrEmpty(bookInfo.m_strDate))
                    {
                        bookInfo.m_strDate = value.Value;
                    }
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("name");
                        if (att != null)
                        {
                            string type = att.Value;
                            if (type.Equals("ebook_type"))
                            {
                                att = atts.GetNamedItem("content");
                                if (att != null)
                                {
                                    bookInfo.m_strType = att.Value;
                                }
                            }
                            else if (type.Equals("ReadDirection"))
                            {
                                att = atts.GetNamedItem("content");
                                if (att != null)
                                {
                                    bookInfo.m_strReadDirection = att.Value;
                                }
                            }
                        }
                    }
                }
                else if (name.Equals("identifier"))
                {
                    XmlAttributeCollection atts = node.Attributes;
                    string strXmlId = "";
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("id");
                        if (att != null)
                        {
                            strXmlId = att.Value;
                        }
                    }
                    if (strXmlId.Equals(strUniqueIdentifier))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdent = value.InnerText;
                            bookInfo.m_strIdentId = strUniqueIdentifier;
                        }
                    }
                    string scheme = "";
                    if (atts != null)
                    {
                        // As in version 2, the scheme is read from the attribute by its qualified
                        // name opf:scheme.
                        XmlNode att = atts.GetNamedItem("opf:scheme");
                        if (att != null)
                        {
                            scheme = att.Value;
                        }
                    }

                    if (scheme.ToUpper().Equals("ISBN"))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdentISBN = value.InnerText;
                        }
                        if (atts != null)
                        {
                            XmlNode att = atts.GetNamedItem("id");
                            if (att != null)
                            {
                                bookInfo.m_strIdentISBNId = att.Value;
                            }
                        }
                        bookInfo.m_strIdentISBNScheme = scheme;

                    }
                    else if (scheme.ToUpper().Equals("GUID"))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdentGuid = value.InnerText;
                        }
                        if (atts != null)
                        {
                            XmlNode att = atts.GetNamedItem("id");
                            if (att != null)
                            {
                                bookInfo.m_strIdentGuidId = att.Value;
                            }
                        }
                        bookInfo.m_strIdentGuidScheme = scheme;
                    }
                    else if (scheme.ToUpper().Equals("UUID"))
                    {
                        XmlNode value = node.FirstChild;
                        if (value != null)
                        {
                            bookInfo.m_strIdentUUID = value.InnerText;
                        }
                        if (atts != null)
                        {
                            XmlNode att = atts.GetNamedItem("id");
                            if (att != null)
                            {
                                bookInfo.m_strIdentUUIDId = att.Value;
                            }
                        }
                        bookInfo.m_strIdentUUIDScheme = scheme;

                    }
                }
            }
        }
        /// <summary>
        /// Registers each version 2 manifest item with the resource info and classifies it by id
        /// and media type. CSS hrefs are collected. Image items whose id contains cover or thumnail
        /// set the cover paths, and an item whose id contains ncx becomes the NCX path. Items
        /// without attributes and children that are not item elements are skipped.
        /// </summary>
        private void parseManifest(XmlNode manifestNode, EPubInfo books)
        {
            EBookResInfo bookRes = books.getBookRes();
            XmlNodeList childNode = manifestNode.ChildNodes;
            if (childNode == null)
                return;
            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = getNodeName(node.Name);
                if (name.Equals("item"))
                {
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        BookItem bookItem = bookRes.createBookItem();

                        XmlNode att;
                        att = atts.GetNamedItem("id");
                        if (att != null)
                            bookItem.strId = att.Value;
                        att = atts.GetNamedItem("href");
                        // Hrefs are URL-decoded before storage, so chapter%201.xhtml is kept as
                        // "chapter 1.xhtml", and every later lookup by href uses the decoded form.
                        if (att != null)
                            bookItem.strHref = MivaLiaUtility.urlDecode(att.Value);
                        att = atts.GetNamedItem("media-type");
                        if (att != null)
                            bookItem.strMediaType = att.Value;

                        // The item is added before it is classified, so a duplicate id throws here
                        // and the whole parse returns false.
                        bookRes.addItem(bookItem);
                        if (bookItem.strMediaType.Equals("text/css"))
                        {
                            bookRes.addCSSPath(bookItem.strHref);
                        }

                        // The id test ignores case and matches substrings, so ids such as
                        // CoverImage and book-cover both count. The branches are exclusive and
                        // tried in this order, so an id containing both cover and ncx is treated
                        // only as a cover.
                        string strIDLower = bookItem.strId.ToLower();
                        if (strIDLower.IndexOf("cover") != -1)
                        {
                            // Only JPEG, PNG and GIF qualify; when several items match, the last
                            // one in the manifest sets the path.
                            if (bookItem.strMediaType.Equals("image/jpeg") ||
                                bookItem.strMediaType.Equals("image/png") ||
                                bookItem.strMediaType.Equals("image/gif"))
                            {
                                BookInfo bookInfo = books.getBookInfo();
                                bookInfo.m_strCoverPath = bookItem.strHref;
                            }
                        }
                        else if (strIDLower.IndexOf("thumnail") != -1)
                        {
                            if (bookItem.strMediaType.Equals("image/jpeg") ||
                                bookItem.strMediaType.Equals("image/png") ||
                                bookItem.strMediaType.Equals("image/gif"))
                            {
                                BookInfo bookInfo = books.getBookInfo();
                                bookInfo.m_strCoverThumnailPath = bookItem.strHref;
                            }
                        }
                        else if (strIDLower.IndexOf("ncx") != -1)
                        {
                            books.setEPubResPath_NCX(bookItem.strHref);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// The version 3 counterpart classifies items by their properties attribute instead of by
        /// id. cover-image sets both the cover and thumbnail paths to the same href, and nav with
        /// the XHTML media type sets the table-of-contents path. No NCX path is recorded here.
        /// </summary>
        private void parseManifest_V3(XmlNode manifestNode, EPubInfo books)
        {
            EBookResInfo bookRes = books.getBookRes();
            XmlNodeList childNode = manifestNode.ChildNodes;
            if (childNode == null)
                return;
            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = getNodeName(node.Name);
                if (name.Equals("item"))
                {
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        BookItem bookItem = bookRes.createBookItem();

                        XmlNode att;
                        att = atts.GetNamedItem("id");
                        if (att != null)
                            bookItem.strId = att.Value;
                        att = atts.GetNamedItem("properties");
                        if (att != null)
                            bookItem.strProperties = att.Value;
                        att = atts.GetNamedItem("href");
                        if (att != null)
                            bookItem.strHref = MivaLiaUtility.urlDecode(att.Value);
                        att = atts.GetNamedItem("media-type");
                        if (att != null)
                            bookItem.strMediaType = att.Value;

                        bookRes.addItem(bookItem);
                        if (bookItem.strMediaType.Equals("text/css"))
                        {
                            bookRes.addCSSPath(bookItem.strHref);
                        }

                        // The whole lowercased value must equal the keyword, so a properties list
                        // such as "cover-image svg" matches neither branch.
                        string strLowerProp = bookItem.strProperties.ToLower();
                        if (strLowerProp.Equals("cover-image"))
                        {
                            if (bookItem.strMediaType.Equals("image/jpeg") ||
                                bookItem.strMediaType.Equals("image/png") ||
                                bookItem.strMediaType.Equals("image/gif"))
                            {
                                BookInfo bookInfo = books.getBookInfo();
                                bookInfo.m_strCoverPath = bookItem.strHref;
                                bookInfo.m_strCoverThumnailPath = bookItem.strHref;
                            }
                        }
                        else if (strLowerProp.Equals("nav"))
                        {
                            if (bookItem.strMediaType.Equals("application/xhtml+xml"))
                            {
                                // store TOC.
                                BookInfo bookInfo = books.getBookInfo();
                                bookInfo.m_strTocPath = bookItem.strHref;
                            }
                        }
                    }
                }
            }

        }
        
        
        /// <summary>
        /// Parses a version 2 spine: it falls back to the toc attribute for the NCX path, then
        /// records itemrefs in document order.
        /// </summary>
        private void parseSpine(XmlNode spineNode, EPubInfo books)
        {
            EBookResInfo bookRes = books.getBookRes();

            // The spine's toc attribute is used only while no NCX file name is known yet.
            if (books.m_strFileNameNCX.Equals(""))
            {
                XmlAttributeCollection atts = spineNode.Attributes;
                if (atts != null)
                {
                    XmlNode att = atts.GetNamedItem("toc");
                    if (att != null)
                    {
                        // The id must already have been registered by parseManifest. An unknown id
                        // returns null, reading its href then throws, and parseInfo returns false.
                        BookItem bookItem = bookRes.getItem(att.Value);
                        books.setEPubResPath_NCX(bookItem.strHref);
                    }
                }
            }

            XmlNodeList childNode = spineNode.ChildNodes;
            if (childNode == null)
                return;
            // Play orders start at 0 and increase only for itemrefs that have an idref, so they
            // stay gap-free, as the EBookResInfo spine loops require. For itemrefs a, one without
            // idref, then b, the orders are 0 and 1.
            int nPlayOrder = 0;

            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = getNodeName(node.Name);
                if (name.Equals("itemref"))
                {
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("idref");
                        if (att != null)
                            bookRes.addSpine(nPlayOrder++, att.Value);
                    }
                }
            }

        }
        /// <summary>
        /// Numbers itemrefs the same way as parseSpine, with no NCX fallback from the toc
        /// attribute.
        /// </summary>
        private void parseSpine_V3(XmlNode spineNode, EPubInfo books)
        {
            EBookResInfo bookRes = books.getBookRes();

            XmlNodeList childNode = spineNode.ChildNodes;
            if (childNode == null)
                return;
            int nPlayOrder = 0;

            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = getNodeName(node.Name);
                if (name.Equals("itemref"))
                {
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("idref");
                        if (att != null)
                            bookRes.addSpine(nPlayOrder++, att.Value);
                    }
                }
            }

        }
        
        /// <summary>
        /// Uses guide references only as a fallback for the cover and thumbnail paths. A path
        /// already set by the manifest is never replaced, and within the guide the first matching
        /// reference wins.
        /// </summary>
        private void parseGuide(XmlNode guideNode, EPubInfo books)
        {
            BookInfo bookInfo = books.getBookInfo();

            XmlNodeList childNode = guideNode.ChildNodes;
            if (childNode == null)
                return;

            for (int i = 0; i < childNode.Count; i++)
            {
                XmlNode node = childNode.Item(i);
                string name = getNodeName(node.Name);
                if (name.Equals("reference"))
                {
                    XmlAttributeCollection atts = node.Attributes;
                    if (atts != null)
                    {
                        XmlNode att = atts.GetNamedItem("type");
                        if (att != null)
                        {
                            string type = att.Value;
                            string strLowerType = type.ToLower();
                            // The tests ignore case, match substrings and are tried in order, so a
                            // type containing both cover and thum fills only the cover path.
                            if (strLowerType.IndexOf("cover") != -1)
                            {
                                if (bookInfo.m_strCoverPath.Length == 0)
                                {
                                    att = atts.GetNamedItem("href");
                                    // The href is stored as written, without the URL decoding that
                                    // manifest hrefs get.
                                    if (att != null)
                                        bookInfo.m_strCoverPath = att.Value;
                                }
                            }
                            else if (strLowerType.IndexOf("thum") != -1)
                            {
                                if (bookInfo.m_strCoverThumnailPath.Length == 0)
                                {
                                    att = atts.GetNamedItem("href");
                                    if (att != null)
                                        bookInfo.m_strCoverThumnailPath = att.Value;
                                }
                            }
                        }
                    }
                }
            }

        }
        
    }
}
