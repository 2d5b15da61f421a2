/*
 * Holds an ordered list of Book objects for one category and keeps it in a small XML file whose
 * path initPath derives from Type. load reads Book elements back, creating a BookItemGroup when
 * grp is "1" and a plain Book otherwise. save, savePC, saveBookList and saveCategory write the
 * same list in slightly different shapes and update m_bSave. A sync pass goes in order:
 * initExistBook clears every IsExist flag, existBook or existGrpBook marks the books still
 * present, and getDeleteBook or deleteBook collects the ones left unmarked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using LanneZa.Mgmt;

namespace LanneZa.BookItems
{
    public class Category : IDisposable
    {
        protected Container     m_parent;
        /// <summary>
        /// Set to true by addBook, addBookItem, removeBookItem and any failed file write. Set to
        /// false by a successful save, savePC or saveCategory.
        /// </summary>
        protected bool          m_bSave;

        public string Type { get; set; }

        public int Order { get; set; }

        protected string        m_strCode = "";
        protected string        m_strName = "";
        public    string        m_strSvcSq = "";
        /// <summary>
        /// Empty until initPath runs, so load, the file-writing methods and delete all depend on
        /// initPath being called first.
        /// </summary>
        protected string        m_strFilePath = "";

        /// <summary>
        /// Book order here is the order written to disk. moveBookItem, addBookItem and sortIndex
        /// change it.
        /// </summary>
        protected List<Book>    m_listItem = new List<Book>();

        //------------------------------
        // constructor
        //------------------------------
        protected Category()
        {
            Type = "";
        }

        /// <summary>
        /// strOrder becomes the code and strKey becomes Type. The code therefore starts out
        /// separate from the Type that initPath uses.
        /// </summary>
        protected Category(Container parent, string strName, string strOrder, string strKey)
        {
            m_strName   = strName;
            Type = strKey;
            m_strCode   = strOrder;

            m_parent    = parent;
        }

        protected Category(Container parent)
        {
            Type = "";
            m_parent = parent;
        }

        //------------------------------
        // destructor
        //------------------------------
        public void Dispose()
        {
            // Each book is disposed before the list is emptied, so this category must be the only
            // owner of the books it holds.
            foreach (Book itBook in m_listItem)
            {
                itBook.Dispose();
            }
            m_listItem.Clear();
        }

        //------------------------------
        // get/set
        //------------------------------

        public Container getParent()
        {
            return m_parent;
        }

        public void initPath()
        {
            // The PC category key goes to its own fixed user file. Every other Type maps into the
            // category folder, so Type "12" gives m_defPathCategory + "12.xml".
            if (Type.Equals(ConfigValue.m_defCategoryKey_PC))
            {
                 m_strFilePath = ConfigPath.m_UserCategoryPCFile;
                 return;
            }

            m_strFilePath = ConfigPath.m_defPathCategory + Type + ".xml";
        }

        public void setSave(bool bSave)
        {
            m_bSave = bSave;
        }

        public int getSize()
        {
            return m_listItem.Count;
        }

        public string getName()
        {
            return m_strName;
        }

        public void setName(string strName)
        {
            m_strName = strName;
        }

        public void setSvcSq(string strSvcSq)
        {
            m_strSvcSq = strSvcSq;
        }

        public string getCode()
        {
            return m_strCode;
        }

        public void setCode(string strCode)
        {
            m_strCode = strCode;
            // Type is kept equal to the code, so a later initPath call builds the file path from
            // the new code.
            Type = strCode;
        }

        //------------------------------
        // etc. method
        //------------------------------
        public virtual bool load(Manager manager)
        {
            // Base version reports failure. Derived categories override it to load with the
            // manager.
            return false;
        }

        public bool existBook(string strUPaperKey, string strCategoryKey)
        {
            // Only the first book whose key and category key both match is flagged as existing.
            // Duplicates later in the list keep their current IsExist value.
            foreach (Book itBook in m_listItem)
            {
                if (itBook.m_strMivaLiaKey.Equals(strUPaperKey) &&
                    itBook.mCategoryKey.Equals(strCategoryKey))
                {
                    itBook.IsExist = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same match and IsExist marking as existBook, but it returns the matched book so the
        /// caller can work with it, or null when nothing matches.
        /// </summary>
        public Book existGrpBook(string strUPaperKey, string strCategoryKey)
        {
            foreach (Book itBook in m_listItem)
            {
                if (itBook.m_strMivaLiaKey.Equals(strUPaperKey) &&
                    itBook.mCategoryKey.Equals(strCategoryKey))
                {
                    itBook.IsExist = true;
                    return itBook;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear scan by identifier key. The first match wins, and null means not found.
        /// </summary>
        public Book getBookByIdentKey(string strKey)
        {
            foreach (Book itBook in m_listItem)
            {
                if (itBook.m_strIdentKey.Equals(strKey))
                {
                    return itBook;
                }
            }

            return null;
        }

        public Book getBookByUPaperKey(string strKey)
        {
            foreach (Book itBook in m_listItem)
            {
                if (itBook.m_strMivaLiaKey.Equals(strKey))
                {
                    return itBook;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends the root path of every book not flagged by existBook during the current pass.
        /// The return value is false in every case, so callers read the result from listDelPath.
        /// </summary>
        public bool getDeleteBook(List<string> listDelPath)
        {
            foreach (Book itBook in m_listItem)
            {
                if (!itBook.IsExist)
                {
                    listDelPath.Add(itBook.m_strRootPath);
                }
            }

            return false;
        }

        public void initExistBook()
        {
            // A category whose code is "0" is skipped here and in deleteBook, so its books keep
            // their flags and are never swept.
            if (m_strCode.Equals("0"))
            {
                return;
            }

            foreach (Book itBook in m_listItem)
            {
                itBook.IsExist = false;
            }
        }

        public void deleteBook(List<Book> listDelPath)
        {
            if (m_strCode.Equals("0"))
            {
                return;
            }
            int nSize = m_listItem.Count - 1;

            // Walking from the end means removing an item does not shift the indexes still to be
            // visited.
            for (int i = nSize;i >= 0;i --)
            {
                Book itBook = m_listItem[i];
                // Group and plain books take the same path. Each one left unmarked goes to
                // listDelPath and is removed from this category, but it is not disposed or deleted
                // here.
                if (itBook.isGroup())
                {
                    if (!itBook.IsExist)
                    {
                        listDelPath.Add(itBook);
                        m_listItem.Remove(itBook);
                    }
                }
                else
                {
                    if (!itBook.IsExist)
                    {
                        listDelPath.Add(itBook);
                        m_listItem.Remove(itBook);
                    }
                }
            }
        }

        //------------------------------
        // get/set
        //------------------------------
        public List<Book> getBookItemList()
        {
            // Returns the live list, not a copy, so callers that change it change this category
            // directly.
            return m_listItem;
        }

        public int getEBookSize()
        {
            return m_listItem.Count;
        }

        public void sortIndex()
        {
            SortBookIndex sortBookIndex = new SortBookIndex();
            // List.Sort is not stable, so books with the same m_nSortIndex may come out in any
            // order relative to each other.
            m_listItem.Sort(sortBookIndex);
        }

        public bool load()
        {
            // A missing file, unparsable XML and a root other than Books all return false. Books
            // added before a later failure stay in the list.
            if (!Utility.existFile(m_strFilePath))
            {
                return false;
            }

            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs.
            xDoc.XmlResolver = null;

            try
            {
                xDoc.Load(m_strFilePath);
            }
            catch (System.Exception)
            {
                return false;
            }

            System.Xml.XmlElement xRoot = xDoc.DocumentElement;

            if (!xRoot.Name.Equals("Books"))
            {
                return false;
            }

            System.Xml.XmlNodeList xChildNodes = xRoot.ChildNodes;

            for (int i = 0; i < xChildNodes.Count; i++)
            {
                System.Xml.XmlNode node = xChildNodes.Item(i);
                string strName = node.Name;

                // Child nodes other than Book are ignored.
                if (strName.Equals("Book"))
                {
                    // Any missing attribute defaults to "0". A book without a grp attribute
                    // therefore loads as a plain Book.
                    string strKey  = "0";
                    string strCate = "0";
                    string strChild = "0";

                    System.Xml.XmlNode nodeKey = node.Attributes.GetNamedItem(
                        "key");
                    if (nodeKey != null)
                    {
                        strKey = nodeKey.Value;
                    }
                    System.Xml.XmlNode nodeCate = node.Attributes.GetNamedItem(
                        "cate");
                    if (nodeCate != null)
                    {
                        strCate = nodeCate.Value;
                    }
                    System.Xml.XmlNode nodeChild = node.Attributes.GetNamedItem(
                        "grp");
                    if (nodeChild != null)
                    {
                        strChild = nodeChild.Value;
                    }

                    if (strChild.Equals("1"))
                    {
                        // Books enter through addBook, so each one gets this category as parent
                        // and m_bSave becomes true even right after a clean load.
                        this.addBook(new BookItemGroup("2", strKey, strCate));
                    }
                    else
                    {
                        this.addBook(new Book("2", strKey, strCate));
                    }
                }
            }

            return true;
        }

        public bool save()
        {   
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // File.Create replaces any existing file, so the old contents are gone as soon as
                // writing starts.
                fs = File.Create(m_strFilePath);
                sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<Books>");

                foreach (Book itBook in m_listItem)
                {
                    sw.Write("<Book key=\"");
                    // Keys and category keys are written as they are, without escaping, unlike the
                    // name in saveCategory(StreamWriter).
                    sw.Write(itBook.m_strMivaLiaKey);
                    sw.Write("\" cate=\"");
                    sw.Write(itBook.mCategoryKey);
                    sw.Write("\" grp=\"");
                    if (itBook.mIsGroupBook)
                    {
                        sw.Write("1");
                    }
                    else
                    {
                        sw.Write("0");
                    }
                    sw.Write("\" />");
                }

                sw.Write("</Books>");
                sw.Flush();
                sw.Close();
                m_bSave = false;
            }
            catch (System.Exception)
            {
                try
                {
                    // The cleanup calls may themselves throw, for example when sw was never
                    // created, so each one is wrapped and ignored.
                    sw.Flush();
                }
                catch (System.Exception)
                {
                }
                try
                {
                    sw.Close();
                }
                catch (System.Exception)
                {
                }
                // After a failed write the category stays marked as needing a save.
                m_bSave = true;
                return false;
            }
            return true;
        }

        public bool savePC()
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                fs = File.Create(m_strFilePath);
                sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<Books>");

                foreach (Book itBook in m_listItem)
                {
                    sw.Write("<Book key=\"");
                    // Differs from save only here: the key written is m_strMgmtKey, not
                    // m_strMivaLiaKey. load reads it back into the same key position.
                    sw.Write(itBook.m_strMgmtKey);
                    sw.Write("\" cate=\"");
                    sw.Write(itBook.mCategoryKey);
                    sw.Write("\" grp=\"");
                    if (itBook.mIsGroupBook)
                    {
                        sw.Write("1");
                    }
                    else
                    {
                        sw.Write("0");
                    }
                    sw.Write("\" />");
                }

                sw.Write("</Books>");
                sw.Flush();
                sw.Close();
                m_bSave = false;
            }
            catch (System.Exception)
            {
                try
                {
                    sw.Flush();
                }
                catch (System.Exception)
                {
                }
                try
                {
                    sw.Close();
                }
                catch (System.Exception)
                {
                }
                m_bSave = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a Category fragment into a writer the caller already opened and will close. There
        /// is no XML declaration, and m_bSave is left unchanged.
        /// </summary>
        public virtual void saveCategory(StreamWriter sw)
        {
            sw.Write("<Category>" +
            "<Name>" + System.Security.SecurityElement.Escape(Manager.getInstance().mPaperName) + "</Name>" +
            "<Code>LCode</Code>" +
            "<Books>");

            foreach (Book itBook in m_listItem)
            {
                sw.Write("<Book key=\"");
                sw.Write(itBook.m_strMivaLiaKey);
                sw.Write("\" cate=\"");
                sw.Write(itBook.mCategoryKey);
                sw.Write("\" grp=\"");
                if (itBook.mIsGroupBook)
                {
                    sw.Write("1");
                }
                else
                {
                    sw.Write("0");
                }
                sw.Write("\" />");
            }

            sw.Write("</Books>" +
                     "</Category>");
        }

        /// <summary>
        /// Writes a full Categories document holding a single Category element named with the PC
        /// category name. load reads only a Books root, so this file shape is not readable by load.
        /// </summary>
        public bool saveCategory()
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                fs = File.Create(m_strFilePath);
                sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<Categories>" +
                "<PName>" + ConfigValue.m_defCategoryName_PC + "</PName>" +
                "<Category>" +
                "<Name>" + ConfigValue.m_defCategoryName_PC + "</Name>" +
                "<Code>LCode</Code>" +
                "<Books>");

                foreach (Book itBook in m_listItem)
                {
                    sw.Write("<Book key=\"");
                    sw.Write(itBook.m_strMivaLiaKey);
                    sw.Write("\" cate=\"");
                    sw.Write(itBook.mCategoryKey);
                    sw.Write("\" grp=\"");
                    if (itBook.mIsGroupBook)
                    {
                        sw.Write("1");
                    }
                    else
                    {
                        sw.Write("0");
                    }
                    sw.Write("\" />");
                }

                sw.Write("</Books>" +
                         "</Category>" +
                         "</Categories>");
                sw.Flush();
                sw.Close();
                m_bSave = false;
            }
            catch (System.Exception)
            {
                try
                {
                    sw.Flush();
                }
                catch (System.Exception)
                {
                }
                try
                {
                    sw.Close();
                }
                catch (System.Exception)
                {
                }
                m_bSave = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same Books format as save(), but m_bSave is left unchanged on success. A failure
        /// sets it and returns false, as save() does.
        /// </summary>
        public bool saveBookList()
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                fs = File.Create(m_strFilePath);
                sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<Books>");

                foreach (Book itBook in m_listItem)
                {
                    sw.Write("<Book key=\"");
                    sw.Write(itBook.m_strMivaLiaKey);
                    sw.Write("\" cate=\"");
                    sw.Write(itBook.mCategoryKey);
                    sw.Write("\" grp=\"");
                    if (itBook.mIsGroupBook)
                    {
                        sw.Write("1");
                    }
                    else
                    {
                        sw.Write("0");
                    }
                    sw.Write("\" />");
                }

                sw.Write("</Books>");
                sw.Flush();
                sw.Close();
            }
            catch (System.Exception)
            {
                try
                {
                    sw.Flush();
                }
                catch (System.Exception)
                {
                }
                try
                {
                    sw.Close();
                }
                catch (System.Exception)
                {
                }
                m_bSave = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Base hook always reports the key as present. Derived categories override it together
        /// with _addIdentifierKey.
        /// </summary>
        protected virtual bool _isHasIdentKey(Manager manager ,
                                              string strIdentKey)
        {
            return true;
        }

        protected virtual void _addIdentifierKey(Manager manager, 
                                                 string strIdentKey, 
                                                 string strUPaperKey)
        {
        }

        /// <summary>
        /// A key made only of '0' and '-' characters is rejected. For example "00-000" reduces to
        /// "" and is invalid, while "01-0" reduces to "1" and is valid.
        /// </summary>
        protected bool isValidateKey(string strIdentKey)
        {
            string strCheckKey = strIdentKey;
            strCheckKey = strCheckKey.Replace("0", "");
            strCheckKey = strCheckKey.Replace("-", "");
            if (strCheckKey.Equals(""))
            {
                return false;
            }
            return true;
        }
        //------------------------------
        // get/set
        //------------------------------
        public void   moveBookItem(Category resBookCategory)
        {
            // Books are set to this category as parent but are not removed from resBookCategory's
            // list.
            List<Book> listRes = resBookCategory.getBookItemList();
            
            foreach (Book itBook in listRes)
            {
                itBook.setParent(this);
                // Inserting each book at the front reverses the source order, so source books A,
                // B, C end up leading this list as C, B, A.
                m_listItem.Insert(0, itBook);
            }
        }

        public bool   delete()
        {
            try
            {
                // Returns false only when the delete call throws. The in-memory list is left as it
                // is.
                Utility.deleteFileAll(m_strFilePath);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        
        public void removeBookItem(Book deleteItem)
        {
            m_listItem.Remove(deleteItem);

            // The change is written at once through saveCategory(), which on success sets m_bSave
            // back to false. Unlike deleteBook, the book's own deleteBookItem is not called.
            m_bSave = true;
            saveCategory();
        }

        public bool deleteBook(Book deleteItem)
        {
            // The second attempt runs only when the first one throws. A book that is not in the
            // list still counts as success.
            return _deleteBook(deleteItem) || _deleteBook(deleteItem);
        }
        
        private bool _deleteBook(Book deleteItem)
        {
            try
            {
                // deleteBookItem runs only when the book was actually in this list.
                bool bDelete = m_listItem.Remove(deleteItem);
                if (bDelete)
                {
                    deleteItem.deleteBookItem();
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        public void addBook(Book addBook)
        {
            addBook.setParent(this);
            m_listItem.Add(addBook);
            m_bSave = true;
        }

        public void addBookItem(int nIndex, Book addItem)
        {
            addItem.setParent(this);
            // Insert throws ArgumentOutOfRangeException when nIndex is below 0 or above the
            // current count.
            m_listItem.Insert(nIndex, addItem);

            m_bSave = true;
        }

        public void searchBookTitle(List<Book> listResult ,
                                    string             strWord)
        {
            foreach (Book itBook in m_listItem)
            {
                // The match is case-sensitive and culture-sensitive. An empty search word matches
                // every title, since IndexOf returns 0 for it.
                if (itBook.getTitle().IndexOf(strWord) >= 0)
                {
                    listResult.Add(itBook);
                }
            }
        }

        public void getBook(List<Book> listResult)
        {
            // Appends to listResult without clearing it, so results from several categories can
            // build up in one list.
            foreach (Book itBook in m_listItem)
            {
                listResult.Add(itBook);
            }
        }

        public class SortBookIndex : IComparer<Book>
        {
            /// <summary>
            /// Orders books by ascending m_nSortIndex, and equal indexes compare as 0. For example,
            /// indexes 5 and 3 give 1, so the book with index 3 sorts first.
            /// </summary>
            public int Compare(Book object1 , Book object2)
            {
                int nComp = 0;

                if (object1.m_nSortIndex > object2.m_nSortIndex) {
                    nComp = 1;
                } else if (object1.m_nSortIndex < object2.m_nSortIndex) {
                    nComp = -1;
                } else if (object1.m_nSortIndex > object2.m_nSortIndex) {
                    nComp = 1;
                } else if (object1.m_nSortIndex < object2.m_nSortIndex) {
                    nComp = -1;
                }

                return nComp;
            }
        }
    }
}
