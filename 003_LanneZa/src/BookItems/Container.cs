/*
 * Keeps the list of shelf categories and persists it to an XML file in the category folder, named
 * after the BPaper key. load must run first. It creates the folder and a default file if needed,
 * puts a PC category built from config values at index 0, and adds one category per valid Category
 * element. It then has every category load its book info and hands the non-PC books and the PC
 * shelf's list to the user category manager. Deletions remove a book from a category and rewrite
 * either that category or the whole shelf file; search and listing calls fan out to every category
 * in list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LanneZa.Mgmt;
using System.Xml;
using LanneZa.BookItemsUser;

namespace LanneZa.BookItems
{
    public class Container : IDisposable
    {
        private bool m_bSave;

        /// <summary>
        /// Set by load; save and saveCategories write to this path, so they depend on load having
        /// run.
        /// </summary>
        private String mBPaperFilePath = "";

        /// <summary>
        /// After load, index 0 is always the PC category, because _loadCategory adds it before
        /// reading the file.
        /// </summary>
        private List<Category> m_listBCategory;

        public Container()
        {
            m_listBCategory = new List<Category>();
        }

        //Resource Release
        public void Dispose()
        {
            // clear disposes and removes every category, so the container holds none until load
            // runs again.
            clear();
        }

        public void clear()
        {
            foreach (Category category in m_listBCategory)
            {
                category.Dispose();
            }
            m_listBCategory.Clear();
        }

        public void setSave(bool bSave)
        {
            m_bSave = bSave;
        }

        public void load(Mgmt.Manager manager, LanneZa.BookItemsUser.UserCategoryMgr userCategoryMgr)
        {
            if (!Directory.Exists(ConfigPath.m_defPathCategory))
            {
                Directory.CreateDirectory(ConfigPath.m_defPathCategory);
            }

            mBPaperFilePath = ConfigPath.m_defPathCategory + ConfigValue.m_defBPaperKey + ".xml";
            // A freshly created file holds only the default tag; write errors are swallowed, and
            // load carries on to parse whatever is there.
            if (Utility.existFile(mBPaperFilePath) == false)
            {
                try
                {
                    FileStream fileStram = File.Create(mBPaperFilePath);
                    StreamWriter sw = new StreamWriter(fileStram, Encoding.UTF8);
                    sw.Write(ConfigValue.m_defBPaperTag);
                    sw.Flush();
                    sw.Close();
                }
                catch (Exception exp)
                {
                    string strError = exp.ToString();                    
                }
            }

            // _loadCategory returns 0 only when the file cannot be parsed. By then the PC category
            // is already in the list, so this adds a second, unconfigured CategoryB after it.
            if (_loadCategory(m_listBCategory, mBPaperFilePath, manager) == 0)
            {
                try
                {
                    CategoryB newCategory = new CategoryB(this);
                    m_listBCategory.Add(newCategory);
                }
                catch (Exception exp)
                {
                    string strError = exp.ToString();                    
                }
            }
            // Book info is loaded only after every category exists, one category at a time in list
            // order.
            _loadBookInfo(m_listBCategory, manager);

            List<Book> bookListOnWebPaper = new List<Book>();
            refreshBookListOnMyPaper(bookListOnWebPaper);

            if (userCategoryMgr != null)
            {
                // Index 0 is the PC category here, because load always leaves it at the front.
                userCategoryMgr.load(bookListOnWebPaper, m_listBCategory[0].getBookItemList());
            }            
        }

        /// <summary>
        /// Returns how many categories it added. The PC category is never read from the file: it is
        /// built from config values, loaded and added first, and counts as 1. For example, a file
        /// with two valid Category elements yields 3, and a root not named Categories yields 1. A
        /// file that fails to parse yields 0, although the PC category stays added.
        /// </summary>
        private int _loadCategory(List<Category> listCategory, String strFilePath, Mgmt.Manager manager)
        {
            int nItemCategoryCount = 0;
            Category GroupCategory = new CategoryB(this);

            GroupCategory.setSvcSq("");
            GroupCategory.setName(ConfigValue.m_defCategoryName_PC);
            GroupCategory.setCode(ConfigValue.m_defCategoryKey_PC);
            GroupCategory.initPath();
            GroupCategory.load();

            listCategory.Add(GroupCategory);
            ++nItemCategoryCount;

            XmlDocument xDoc = new XmlDocument();
            try
            {
                xDoc.Load(strFilePath);
            }
            catch (Exception e)
            {
                string strError = e.Message;
                return 0;
            }

            XmlElement root = xDoc.DocumentElement;
            if (root.Name.Equals("Categories") == false)
            {
                return nItemCategoryCount;
            }

            XmlNodeList nodeCategories = root.ChildNodes;
            for (int i = 0; i < nodeCategories.Count; i++)
            {
                XmlNode xNode = nodeCategories.Item(i);
                String strTagName = xNode.Name;

                // PName is copied to the manager, whose mPaperName is later passed back to
                // saveCategories by the deleteBook overloads.
                if (strTagName.Equals("PName"))
                {
                    manager.mPaperName = xNode.InnerText;
                }

                if (strTagName.Equals("Category"))
                {
                    Category newCategory = new CategoryB(this);

                    XmlNodeList categoryChildList = xNode.ChildNodes;
                    // A category is added and counted only when _loadBooks accepts it.
                    if (_loadBooks(newCategory, categoryChildList))
                    {
                        listCategory.Add(newCategory);
                        ++nItemCategoryCount;
                    }
                }
            }

            return nItemCategoryCount;
        }

        /// <summary>
        /// Applies child elements in document order. A Code equal to the PC key rejects the whole
        /// category at once: fields already set are dropped, no later children are read, and
        /// initPath and load are skipped. This way the file cannot add a second PC category next to
        /// the built-in one.
        /// </summary>
        private bool _loadBooks(Category newCategory, XmlNodeList categoryChildNodeList)
        {
            for (int j = 0; j < categoryChildNodeList.Count; j++)
            {
                XmlNode xChildNode = categoryChildNodeList.Item(j);
                String strChildTagName = xChildNode.Name;

                switch (strChildTagName)
                {
                    case "SvcSq":
                        {
                            newCategory.setSvcSq(xChildNode.InnerText);
                        }
                        break;
                    case "Name":
                        {
                            newCategory.setName(xChildNode.InnerText);
                        }
                        break;
                    case "Code":
                        {
                            string strTempCodeName = xChildNode.InnerText;
                            if (strTempCodeName.Equals(ConfigValue.m_defCategoryKey_PC))
                            {
                                return false;
                            }
                            newCategory.setCode(xChildNode.InnerText);
                        }
                        break;
                    case "Books":
                        {
                            XmlNodeList bookNode = xChildNode.ChildNodes;
                            for (int k = 0; k < bookNode.Count; k++)
                            {
                                XmlNode xBook = bookNode.Item(k);
                                String strBookTag = xBook.Name;

                                if (xBook.Name.Equals("Book"))
                                {
                                    // key, cate and grp are read without null checks, so every
                                    // Book element must carry all three attributes.
                                    XmlNode xBookKey = xBook.Attributes.GetNamedItem("key");
                                    String strBookKey = xBookKey.Value;

                                    XmlNode xBookCate = xBook.Attributes.GetNamedItem("cate");
                                    String strBookCate = xBookCate.Value;

                                    XmlNode xBookGrp = xBook.Attributes.GetNamedItem("grp");
                                    String strBookGroup = xBookGrp.Value;

                                    // A grp of "1" builds a BookItemGroup; any other value builds
                                    // a plain Book.
                                    if (strBookGroup.Equals("1"))
                                    {
                                        newCategory.addBook(new BookItemGroup("2", strBookKey, strBookCate));
                                    }
                                    else
                                    {
                                        newCategory.addBook(new Book("2", strBookKey, strBookCate));
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            // Paths are set up only after the code is known, following the same setCode, initPath,
            // load order as the PC category.
            newCategory.initPath();
            newCategory.load();

            return true;
        }

        private void _loadBookInfo(List<Category> listCategory, Mgmt.Manager mgr)
        {
            foreach (Category category in listCategory)
            {
                category.load(mgr);
            }
        }

        public List<Category> getBPaper()
        {
            return m_listBCategory;
        }

        /// <summary>
        /// Sums the book items of every category, the PC shelf included. Example: lists of 3, 2 and
        /// 4 books give 9.
        /// </summary>
        public int getBPaperSize()
        {
            int nCount = 0;
            for (int i = 0; i < m_listBCategory.Count; ++i)
            {
                nCount += m_listBCategory[i].getBookItemList().Count;
            }
            return nCount;
        }

        public int getCategorySize()
        {
            return m_listBCategory.Count;
        }

        /// <summary>
        /// Returns the first category whose Type equals the key, or null when none does.
        /// </summary>
        public Category getCategory(String strKey)
        {
            foreach (Category category in m_listBCategory)
            {
                if (category.Type.Equals(strKey))
                {
                    return category;
                }
            }
            return null;
        }

        /// <summary>
        /// An out-of-range index is swallowed and yields null, unlike getBPaperCategory, which lets
        /// the indexer throw.
        /// </summary>
        public Category getCategory(int orderIndex)
        {
            try
            {
                return m_listBCategory[orderIndex];
            }
            catch (Exception e)
            {
                string strError = e.Message;
            }
            return null;
        }

        public Category getBPaperCategory(int nIndex)
        {
            return m_listBCategory[nIndex];
        }

        /// <summary>
        /// Writes each category's name (in CDATA) and code under an empty PName, with no SvcSq or
        /// books. Each category's own save runs inside the loop, before the shelf file is written,
        /// so category files are saved even if writing the shelf file then fails. Returns false on
        /// any exception and leaves m_bSave as it was.
        /// </summary>
        public bool save()
        {
            FileStream fileStream = null;
            StreamWriter sw = null;
            try
            {
                String strCategories = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Categories>";
                strCategories = (strCategories == null) ? "" : strCategories;
                strCategories += "<PName>";

                strCategories += "</PName>";

                foreach (Category item in m_listBCategory)
                {
                    strCategories += "<Category>";
                    strCategories += "<Name><![CDATA[";
                    strCategories += item.getName();
                    strCategories += "]]></Name>";
                    strCategories += "<Code>";
                    strCategories += item.getCode();
                    strCategories += "</Code>";
                    strCategories += "</Category>";

                    item.save();
                }
                strCategories += "</Categories>";

                // File.Create truncates the existing shelf file before the new text is written.
                fileStream = File.Create(mBPaperFilePath);
                sw = new StreamWriter(fileStream, Encoding.UTF8);
                sw.Write(strCategories);
                sw.Flush();
                sw.Close();

                m_bSave = false;
            }
            catch (IOException e)
            {
                string strError = e.Message;
                return false;
            }
            catch (Exception e)
            {
                string strError = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The paper name is written with XML escaping. Each category writes itself
        /// through the shared writer, so a category must leave the stream positioned inside
        /// Categories.
        /// </summary>
        public bool saveCategories(String strPaperName)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            try
            {
                // The file is truncated before any category writes, so an exception partway
                // through leaves a partial shelf file and returns false.
                fileStream = File.Create(mBPaperFilePath);
                streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
                streamWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Categories>");
                streamWriter.Write("<PName>");
                streamWriter.Write(System.Security.SecurityElement.Escape(strPaperName));
                streamWriter.Write("</PName>");
                foreach (Category category in m_listBCategory)
                {
                    category.saveCategory(streamWriter);
                }
                streamWriter.Write("</Categories>");
                streamWriter.Flush();
                streamWriter.Close();

                m_bSave = false;
            }
            catch (Exception e)
            {
                string strError = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the book from the first category that holds it, then rewrites the shelf file
        /// with the manager's paper name; the save result is not returned.
        /// </summary>
        public void deleteBook(Book delBook)
        {
            List<Category> categories = m_listBCategory;
            _deleteBook(delBook, categories);

            saveCategories(Manager.getInstance().mPaperName);
        }

        /// <summary>
        /// Saves only that category (the PC shelf in its own form); the shelf file is not rewritten.
        /// </summary>
        public bool deleteBook(Book delBook, int nCategoryIndex) //for View
        {
            // nCategoryIndex is not range-checked; an invalid index throws from the indexer.
            Category delBookCategory = m_listBCategory[nCategoryIndex];
            if (delBookCategory.deleteBook(delBook))
            {
                if (delBookCategory.getCode().Equals(ConfigValue.m_defCategoryKey_PC))
                    return delBookCategory.savePC();
                return delBookCategory.save();
            }

            return false;
        }

        public bool deleteBook(Book delBook, Category ca) //for View
        {
            // Unlike the index overload, this always uses save(), even when ca is the PC category.
            if (ca.deleteBook(delBook))
            {
                return ca.save();
            }

            return false;
        }

        public void deleteBook(List<Mypaper.BookItemView> listDelView)
        {
            List<Category> categories = m_listBCategory;

            // Each view's book is removed from the first category holding it; the shelf file is
            // rewritten once, after all removals.
            foreach (Mypaper.BookItemView item in listDelView)
            {
                _deleteBook(item.mBook, categories);
            }

            saveCategories(Manager.getInstance().mPaperName);
        }

        /// <summary>
        /// Stops at the first category that reports a deletion, so a book listed in two categories
        /// loses only its first entry. Returns false when no category held it.
        /// </summary>
        private bool _deleteBook(Book delBook, List<Category> listCategory)
        {
            foreach (Category category in listCategory)
            {
                if (category.deleteBook(delBook))
                {
                    return true;
                }
            }
            return false;
        }

        public void searchBookTitle(List<Book> listResult, String strWord)
        {
            foreach (Category category in m_listBCategory)
            {
                category.searchBookTitle(listResult, strWord);
            }
        }

        public void getBook(List<Book> listResult)
        {
            foreach (Category category in m_listBCategory)
            {
                category.getBook(listResult);
            }
        }

        /// <summary>
        /// Index 1 does not mean the second category: it builds a new list of the books of every
        /// non-PC category. Any other index returns that category's getBookItemList result, and an
        /// out-of-range index or other exception returns null. Example: with PC, A (2 books) and B
        /// (1 book), index 1 returns the 3 books of A and B, and index 0 returns the PC list.
        /// </summary>
        public List<Book> getBookList(int nCategoryIndex)
        {
            List<Book> returnList;

            try
            {
                if (nCategoryIndex == 1)
                {
                    returnList = new List<Book>();
                    foreach (Category category in m_listBCategory)
                    {
                        if (category.getCode().Equals(ConfigValue.m_defCategoryKey_PC))
                        {
                            continue;
                        }
                        category.getBook(returnList);
                    }
                }
                else
                {
                    returnList = m_listBCategory[nCategoryIndex].getBookItemList();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return returnList;
        }

        /// <summary>
        /// Clears the given list and refills it with the books of every non-PC category in list
        /// order. Exceptions are swallowed, leaving whatever was added so far.
        /// </summary>
        private void refreshBookListOnMyPaper(List<Book> bookListOnWebPaper)
        {
            if (bookListOnWebPaper != null)
            {
                bookListOnWebPaper.Clear();
            }

            try
            {
                foreach (Category category in m_listBCategory)
                {
                    if (category.getCode().Equals(ConfigValue.m_defCategoryKey_PC))
                    {
                        continue;
                    }
                    category.getBook(bookListOnWebPaper);
                }
            }
            catch (Exception)
            {
            }
        }



    }
}
