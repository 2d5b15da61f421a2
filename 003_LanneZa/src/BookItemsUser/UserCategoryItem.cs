/*
 * Keeps one user-defined book category. The category is an ordered list of UserBookItem entries,
 * read from and written to an XML file named after the category code. setCode must run before
 * load, saveBookItem or UserCategoryItemNormal.delete, because it is what sets the file path; with
 * no path, load leaves the category empty. load parses the Book elements, resolves each key to a
 * Book through the manager's UserCategoryMgr and inserts the matches in file order, and
 * saveBookItem writes the list back with the same key, cate and grp attributes.
 * UserCategoryItemAll fills itself from the book container and its edit methods all return false,
 * while UserCategoryItemNormal can also delete its file.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LanneZa;
using LanneZa.BookItems;
using System.IO;

using LanneZa.Mgmt;
using System.Xml;

namespace LanneZa.BookItemsUser
{
    public class UserCategoryItem
    {
        protected UserCategoryMgr mParent;

        protected string mName = "";
        protected string mCode = "";
        /// <summary>
        /// Stays empty until setCode runs; load and UserCategoryItemNormal.delete both treat the
        /// empty string as "no file".
        /// </summary>
        protected string mFilePath = "";

        /// <summary>
        /// Order matters: index 0 is the front, and the file is saved and reloaded in this order.
        /// </summary>
        protected List<UserBookItem> mBookList = new List<UserBookItem>();

        public UserCategoryItem()
        {
        }

        public UserCategoryItem(UserCategoryMgr parent)
        {
            mParent = parent;
        }

        public void setName(string strName)
        {
            mName = strName;
        }
        public void setCode(string strCode)
        {
            mCode = strCode;
            // For example, code "abc" gives mUserCategoryPath followed by \abc.xml, so the file
            // path changes whenever the code does.
            mFilePath = ConfigPath.mUserCategoryPath + "\\" + mCode + ".xml";
        }
        public string getName()
        {
            return mName;
        }
        public string getCode()
        {
            return mCode;
        }

        public virtual bool addFront(Book book)
        {
            // Duplicates are judged by key only, so one book cannot appear twice in the same
            // category.
            if (exist(book.m_strMivaLiaKey))
                return false;

            // The group flag is stored as the string "1" or "0", the same form that is saved in
            // the grp attribute.
            mBookList.Insert(0, new UserBookItem(book, book.isGroup() ? "1" : "0", book.mCategoryKey, book.m_strMivaLiaKey));
            return true;
        }

        public virtual bool insertBook(int nInsertIndex, Book book)
        {
            if (exist(book.m_strMivaLiaKey))
                return false;

            // An index equal to Count is accepted and appends; with three books, index 3 adds at
            // the end and index 4 is refused.
            if (nInsertIndex > mBookList.Count)
                return false;

            mBookList.Insert(nInsertIndex, new UserBookItem(book, book.isGroup() ? "1" : "0",book.mCategoryKey, book.m_strMivaLiaKey));
            return true;
        }

        public virtual bool deleteBook(Book delBook)
        {
            foreach (UserBookItem book in mBookList)
            {
                // Matches by reference to the Book object rather than by key, and removes only the
                // first match.
                if (book.mBook == delBook)
                {
                    mBookList.Remove(book);
                    // Returning straight after Remove keeps the foreach from advancing over the
                    // changed list, which would otherwise throw.
                    return true;
                }
            }

            return false;
        }
        
        public virtual bool load()
        {
            // With no code set there is nothing to read, and this counts as success.
            if (mFilePath.Equals(""))
                return true;

            //폴더 유무 확인
            if (!Directory.Exists(ConfigPath.mUserCategoryPath))
            {
                Directory.CreateDirectory(ConfigPath.mUserCategoryPath);
            }

            //파일 유무 확인
            if (!Utility.existFile(mFilePath))
                return true;

            //각 콘텐츠 로드
            return loadBookItem();
        }
        private bool loadBookItem()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                doc.Load(mFilePath);
            }
            catch (Exception)
            {
                // Unreadable or malformed XML fails the whole load and leaves the list as it was.
                return false;
            }

            XmlElement root = doc.DocumentElement;
            // A file whose root element is not Books is rejected without reading any entries.
            if (!root.Name.Equals("Books"))
                return false;

            Manager mgr = Manager.getInstance();
            UserCategoryMgr userMgr = mgr.mUserCategoryMgr;

            int nBookIndex = 0;
            XmlNodeList voList = root.ChildNodes;
            for (int index = 0; index < voList.Count; index++) //최상위 레벨 -> voList.Count : Element Child Node의 갯수.
            {
                XmlNode vo = voList.Item(index);
                string voName = vo.Name;

                //카테고리 정보 로드
                if (voName.Equals("Book"))
                {
                    XmlAttributeCollection attes = vo.Attributes;

                    if (attes != null)
                    {
                        string strMivaLiaKey = "";
                        XmlNode node = null;

                        // If the key attribute is absent, the empty key is still passed to the
                        // lookup.
                        node = attes.GetNamedItem("key");
                        if (node != null)
                        {
                            strMivaLiaKey = node.Value;
                        }
                        node = attes.GetNamedItem("cate");
                        if (node != null)
                        {
                            string strTemp = node.Value;
                        }
                        node = attes.GetNamedItem("grp");
                        if (node != null)
                        {
                            string strTemp = node.Value;
                        }

                        // Only keys the manager can resolve become entries; the other Book
                        // elements are dropped and will be missing from the next save.
                        Book book = userMgr.getBookMatchedWebPaper(strMivaLiaKey);
                        if (book != null)
                        {
                            // nBookIndex advances only after a matched book, so entries keep their
                            // file order.
                            insertBook(nBookIndex, book);
                            nBookIndex++;
                        }
                    } //end of if
                } //end of if
            } //end of for

            // Returns true even when no Book element matched.
            return true;
        }

        public virtual bool delete()
        {
            // The base category reports that it cannot be deleted; the subclasses override this.
            return false;
        }

        public virtual void saveBookItem()
        {
            // A failed write is retried once; the outcome of the retry is not reported.
            if (!_saveBookItem())
            {
                _saveBookItem();
            }
        }
        private bool _saveBookItem()
        {
            FileStream fs = null;
            StreamWriter sw = null;
            string strBuffer;
            try
            {
                // The attribute names and their order mirror what loadBookItem reads back.
                strBuffer = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Books>";
                foreach (UserBookItem userBook in mBookList)
                {
                    strBuffer += "<Book key=\"";
                    strBuffer += userBook.mKey;
                    strBuffer += "\" cate=\"";
                    strBuffer += userBook.mCate;
                    strBuffer += "\" grp=\"";
                    strBuffer +=userBook.mIsGrp;
                    strBuffer +="\" />";
                }
                strBuffer += "</Books>";

                // File.Create overwrites any existing file, so the saved list fully replaces the
                // old contents.
                fs = File.Create(mFilePath);
                sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.Write(strBuffer);
                sw.Flush();
                sw.Close(); 
            }
            catch (Exception)
            {
                // Any exception during the write becomes false, which lets saveBookItem retry.
                return false;
            }

            return true;
        }

        public virtual bool exist(string strMivaLiaKey)
        {
            foreach (UserBookItem userBook in mBookList)
            {
                // Compares against the key on the wrapped Book, not the entry's own mKey.
                if (userBook.mBook.m_strMivaLiaKey.Equals(strMivaLiaKey))
                    return true;
            } 
            return false;
        }

        public List<UserBookItem> getList()
        {
            // Returns the live list, not a copy, so a caller's edits change this category and what
            // the next save writes.
            return mBookList;
        }
    }

    /// <summary>
    /// A category listing every book in the container; it has no file and its edit methods do
    /// nothing.
    /// </summary>
    class UserCategoryItemAll : UserCategoryItem
    {
        public UserCategoryItemAll() : base()
        {
        }
        public UserCategoryItemAll(UserCategoryMgr parent) : base(parent)
        {
        }

        public override bool load()
        {
            Manager mgr = Manager.getInstance();
            List<Book> bookList = new List<Book>();
            mgr.getBookContainer().getBook(bookList);

            foreach (Book book in bookList)
            {
                // Appends to any entries already present, in the order the container returns them.
                mBookList.Add(new UserBookItem(book, book.isGroup() ? "1" : "0", book.mCategoryKey, book.m_strMivaLiaKey));
            }

            return true;
        }

        public override bool addFront(Book book)
        {
            // The contents of this category come only from the container, so every edit method
            // returns false.
            return false;
        }

        public override bool insertBook(int nInsertIndex, Book book)
        {
            return false;
        }

        public override bool deleteBook(Book delBook)
        {
            return false;
        }
        public override bool delete()
        {
            return false;
        }
    }
    class UserCategoryItemNormal : UserCategoryItem
    {
        public UserCategoryItemNormal() : base()
        {
        }
        public UserCategoryItemNormal(UserCategoryMgr parent) : base(parent)
        {
        }

        /// <summary>
        /// Removes the backing file if a code was set and reports success either way; the in-memory
        /// list is kept.
        /// </summary>
        public override bool delete()
        {
            if (!mFilePath.Equals(""))
                Utility.deleteFile(mFilePath);

            return true;
        }
    }
}
