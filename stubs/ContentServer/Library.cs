// Part of the book service stand-in (see Program.cs): reads library.xml, the service's data
// (categories, books, group products, users and what each holds, the notice).

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ContentServer
{
    /// <summary>
    /// The service's data, read from library.xml in the data folder: categories, the catalogue
    /// (single books and group products with their volumes), the users with what each holds, and
    /// the notice. It is read again for every request, so a changed file is answered at once.
    /// </summary>
    public class Library
    {
        public string m_strFolder = "";
        public string m_strNotiTitle = "";
        public string m_strNotiSummary = "";
        public string m_strNotiUrl = "";

        public List<LibCategory> m_listCategory = new List<LibCategory>();
        public Dictionary<string, LibProduct> m_mapProduct = new Dictionary<string, LibProduct>();
        public Dictionary<string, LibGroup> m_mapGroup = new Dictionary<string, LibGroup>();
        public Dictionary<string, LibUser> m_mapUser = new Dictionary<string, LibUser>();

        public static Library load(string strFolder)
        {
            Library lib = new Library();
            lib.m_strFolder = strFolder;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Path.Combine(strFolder, "library.xml"));

            XmlElement root = doc.DocumentElement;
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if (elem == null)
                {
                    continue;
                }

                if (elem.Name.Equals("Notice"))
                {
                    lib.m_strNotiTitle = elem.GetAttribute("title");
                    lib.m_strNotiSummary = elem.GetAttribute("summary");
                    lib.m_strNotiUrl = elem.GetAttribute("url");
                }
                else if (elem.Name.Equals("Categories"))
                {
                    foreach (XmlElement cate in elem.GetElementsByTagName("Category"))
                    {
                        LibCategory c = new LibCategory();
                        c.m_strKey = cate.GetAttribute("key");
                        c.m_strName = cate.GetAttribute("name");
                        c.m_strOrder = cate.GetAttribute("order");
                        c.m_strSvcSq = cate.GetAttribute("svcSq");
                        lib.m_listCategory.Add(c);
                    }
                }
                else if (elem.Name.Equals("Products"))
                {
                    foreach (XmlElement prod in elem.GetElementsByTagName("Product"))
                    {
                        LibProduct p = new LibProduct();
                        p.m_strCid = prod.GetAttribute("cid");
                        p.m_strFileType = prod.GetAttribute("type");
                        p.m_strFile = prod.GetAttribute("file");
                        p.m_bDrm = prod.GetAttribute("drm").Equals("1");
                        p.m_strCover = prod.GetAttribute("cover");
                        p.m_strAdult = attrOr(prod, "adult", "0");
                        p.m_strTitle = prod.GetAttribute("title");
                        p.m_strAuthor = prod.GetAttribute("author");
                        p.m_strPublisher = prod.GetAttribute("publisher");
                        p.m_strPubDate = prod.GetAttribute("pubDate");
                        p.m_strDescription = prod.GetAttribute("description");
                        foreach (XmlElement toc in prod.GetElementsByTagName("Toc"))
                        {
                            p.m_listToc.Add(new string[] { attrOr(toc, "dep", "1"), toc.GetAttribute("page"), toc.InnerText });
                        }
                        lib.m_mapProduct[p.m_strCid] = p;
                    }
                }
                else if (elem.Name.Equals("Groups"))
                {
                    foreach (XmlElement grp in elem.GetElementsByTagName("Group"))
                    {
                        LibGroup g = new LibGroup();
                        g.m_strGrpProdSq = grp.GetAttribute("grpProdSq");
                        g.m_strFileType = grp.GetAttribute("type");
                        g.m_strTitle = grp.GetAttribute("title");
                        g.m_strAuthor = grp.GetAttribute("author");
                        g.m_strPublisher = grp.GetAttribute("publisher");
                        g.m_strCover = grp.GetAttribute("cover");
                        g.m_strAdult = attrOr(grp, "adult", "0");
                        foreach (XmlElement vol in grp.GetElementsByTagName("Volume"))
                        {
                            g.m_listVolume.Add(vol.GetAttribute("cid"));
                        }
                        lib.m_mapGroup[g.m_strGrpProdSq] = g;
                    }
                }
                else if (elem.Name.Equals("Users"))
                {
                    foreach (XmlElement usr in elem.GetElementsByTagName("User"))
                    {
                        lib.m_mapUser[usr.GetAttribute("id")] = loadUser(usr);
                    }
                }
            }

            return lib;
        }

        /// <summary>
        /// The user when the id exists and the password matches, else null.
        /// </summary>
        public LibUser findUser(string strId, string strPwd)
        {
            LibUser user = findUser(strId);
            if (user == null || !user.m_strPwd.Equals(strPwd))
            {
                return null;
            }

            return user;
        }

        public LibUser findUser(string strId)
        {
            LibUser user = null;
            if (strId == null || !m_mapUser.TryGetValue(strId, out user))
            {
                return null;
            }

            return user;
        }

        public LibProduct findProduct(string strCid)
        {
            LibProduct prod = null;
            if (strCid == null || !m_mapProduct.TryGetValue(strCid, out prod))
            {
                return null;
            }

            return prod;
        }

        public LibGroup findGroup(string strGrpProdSq)
        {
            LibGroup grp = null;
            if (strGrpProdSq == null || !m_mapGroup.TryGetValue(strGrpProdSq, out grp))
            {
                return null;
            }

            return grp;
        }

        /// <summary>
        /// Full path of a file named in the data (forward slashes), kept inside the data folder.
        /// </summary>
        public string getDataPath(string strRelative)
        {
            if (strRelative == null || strRelative.Equals("") || strRelative.Contains(".."))
            {
                return "";
            }

            return Path.Combine(m_strFolder, strRelative.Replace('/', Path.DirectorySeparatorChar));
        }

        private static LibUser loadUser(XmlElement usr)
        {
            LibUser u = new LibUser();
            u.m_strId = usr.GetAttribute("id");
            u.m_strPwd = usr.GetAttribute("pwd");
            u.m_strNickName = usr.GetAttribute("nick");
            u.m_strPaperName = usr.GetAttribute("paperName");

            foreach (XmlNode node in usr.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                if (elem == null)
                {
                    continue;
                }

                if (elem.Name.Equals("Book"))
                {
                    u.m_listBook.Add(loadHolding(elem, ""));
                }
                else if (elem.Name.Equals("GrpBook"))
                {
                    LibGroupHolding gh = new LibGroupHolding();
                    gh.m_strGrpProdSq = elem.GetAttribute("grpProdSq");
                    gh.m_strCateKey = elem.GetAttribute("cate");
                    gh.m_strBuyCode = attrOr(elem, "buyCode", "1");
                    gh.m_strBuyDate = elem.GetAttribute("buyDate");
                    foreach (XmlElement vol in elem.GetElementsByTagName("Book"))
                    {
                        gh.m_listVolume.Add(loadHolding(vol, gh.m_strCateKey));
                    }
                    u.m_listGroup.Add(gh);
                }
            }

            return u;
        }

        private static LibHolding loadHolding(XmlElement elem, string strDefCateKey)
        {
            LibHolding h = new LibHolding();
            h.m_strCid = elem.GetAttribute("cid");
            h.m_strMbrLibSq = elem.GetAttribute("mbrLibSq");
            h.m_strCateKey = attrOr(elem, "cate", strDefCateKey);
            h.m_strBuyDate = elem.GetAttribute("buyDate");
            h.m_strEndDate = attrOr(elem, "endDate", LibHolding.m_defNoEndDate);
            h.m_strPrintable = attrOr(elem, "printable", "0");

            return h;
        }

        private static string attrOr(XmlElement elem, string strName, string strDefault)
        {
            if (!elem.HasAttribute(strName))
            {
                return strDefault;
            }

            return elem.GetAttribute(strName);
        }
    }

    public class LibCategory
    {
        public string m_strKey = "";
        public string m_strName = "";
        public string m_strOrder = "";
        public string m_strSvcSq = "";
    }

    /// <summary>
    /// One book of the catalogue. m_strFileType is "EPUB" (text or image book; the EPUB's own
    /// metadata tells which) or "PDF"; m_strFile and m_strCover are paths inside the data folder.
    /// m_listToc holds { dep, page, title } for the book-info reply of a PDF.
    /// </summary>
    public class LibProduct
    {
        public string m_strCid = "";
        public string m_strFileType = "EPUB";
        public string m_strFile = "";
        public bool m_bDrm = false;
        public string m_strCover = "";
        public string m_strAdult = "0";
        public string m_strTitle = "";
        public string m_strAuthor = "";
        public string m_strPublisher = "";
        public string m_strPubDate = "";
        public string m_strDescription = "";
        public List<string[]> m_listToc = new List<string[]>();
    }

    /// <summary>
    /// A group product: one shelf entry standing for its volumes (content ids, in order).
    /// </summary>
    public class LibGroup
    {
        public string m_strGrpProdSq = "";
        public string m_strFileType = "EPUB";
        public string m_strTitle = "";
        public string m_strAuthor = "";
        public string m_strPublisher = "";
        public string m_strCover = "";
        public string m_strAdult = "0";
        public List<string> m_listVolume = new List<string>();
    }

    /// <summary>
    /// One book a user holds. An end date in year 9999 means no end; an earlier one is a rental.
    /// </summary>
    public class LibHolding
    {
        public const string m_defNoEndDate = "9999-12-31 23:59:59";

        public string m_strCid = "";
        public string m_strMbrLibSq = "";
        public string m_strCateKey = "";
        public string m_strBuyDate = "";
        public string m_strEndDate = m_defNoEndDate;
        public string m_strPrintable = "0";

        public bool isEnded(DateTime now)
        {
            DateTime end;
            if (!DateTime.TryParse(m_strEndDate, System.Globalization.CultureInfo.InvariantCulture,
                                   System.Globalization.DateTimeStyles.None, out end))
            {
                return false;
            }

            return end < now;
        }
    }

    /// <summary>
    /// A group product a user holds, with the volumes bought so far (m_listVolume).
    /// m_strBuyCode "1" is owned, anything else a rental.
    /// </summary>
    public class LibGroupHolding
    {
        public string m_strGrpProdSq = "";
        public string m_strCateKey = "";
        public string m_strBuyCode = "1";
        public string m_strBuyDate = "";
        public List<LibHolding> m_listVolume = new List<LibHolding>();
    }

    public class LibUser
    {
        public string m_strId = "";
        public string m_strPwd = "";
        public string m_strNickName = "";
        public string m_strPaperName = "";
        public List<LibHolding> m_listBook = new List<LibHolding>();
        public List<LibGroupHolding> m_listGroup = new List<LibGroupHolding>();

        /// <summary>
        /// The holding of a content id, whether a single book or a bought volume of a group.
        /// </summary>
        public LibHolding findHolding(string strCid)
        {
            foreach (LibHolding h in m_listBook)
            {
                if (h.m_strCid.Equals(strCid))
                {
                    return h;
                }
            }

            foreach (LibGroupHolding gh in m_listGroup)
            {
                foreach (LibHolding h in gh.m_listVolume)
                {
                    if (h.m_strCid.Equals(strCid))
                    {
                        return h;
                    }
                }
            }

            return null;
        }

        public LibGroupHolding findGroupHolding(string strGrpProdSq)
        {
            foreach (LibGroupHolding gh in m_listGroup)
            {
                if (gh.m_strGrpProdSq.Equals(strGrpProdSq))
                {
                    return gh;
                }
            }

            return null;
        }
    }
}
