/*
 * Keeps the user's own book categories together with the two book lists handed in by load, one for
 * the web shelf and one for local books. load makes sure the category folder and file exist,
 * writing a default category document when the file is missing; loadCategory then parses each
 * Category element into a UserCategoryItem. The add, edit, delete and reorder methods work by
 * index on the in-memory list and do not write the category file. saveCategory writes the whole
 * list back, retrying once on failure. UserBookItem pairs a Book with three string flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

namespace LanneZa.BookItemsUser
{
    public class UserCategoryMgr
    {
        /// <summary>
        /// load replaces both lists by reference, so the getters return the caller's own list
        /// objects.
        /// </summary>
        private List<BookItems.Book> mBookListOnWebPaper = new List<BookItems.Book>();  //서재에서 임시결과
        private List<BookItems.Book> mBookListOnPCPaper = new List<BookItems.Book>();  //로컬결과
        /// <summary>
        /// Positions in this list are the indexes taken by getBookListOnCategory, editCategoryItem,
        /// deleteCategoryItem and changeCategoryItem, and _saveCategory writes categories in this
        /// order.
        /// </summary>
        private List<UserCategoryItem> mCategoryList = new List<UserCategoryItem>(); //카테고리 리스트
        public UserCategoryMgr() { }

        public List<UserCategoryItem> getCagetoryList()
        {
            return this.mCategoryList;
        }

        public List<BookItems.Book> getBookListOnPCPaper()
        {
            return mBookListOnPCPaper;
        }

        public List<BookItems.Book> getBookListOnWebPaper()
        {
            return this.mBookListOnWebPaper;
        }

        /// <summary>
        /// An out-of-range index is caught and yields an empty list instead of an exception.
        /// Otherwise the Book of each UserBookItem is copied into a new list in category order.
        /// </summary>
        public List<BookItems.Book> getBookListOnCategory(int nIndex)
        {
            List<BookItems.Book> retBookList = new List<BookItems.Book>();
            List<UserBookItem> categoryBookList = null;

            try
            {
                categoryBookList = this.mCategoryList[nIndex].getList();
            }
            catch (Exception)
            {
                categoryBookList = null;
            }

            if (categoryBookList != null)
            {
                foreach (UserBookItem bookItem in categoryBookList)
                {
                    retBookList.Add(bookItem.mBook);
                }
            }
            return retBookList;
        }

        public BookItems.Book getBookMatchedWebPaper(string strUPaperKey)
        {
            foreach (BookItems.Book book in this.mBookListOnWebPaper)
            {
                if (book.m_strMivaLiaKey.Equals(strUPaperKey))
                {
                    return book;
                }
            }
            return null;
        }

        //카테고리에 대한 인덱스를 찾아 리턴해준다.
        public int getIndexOnCategory(string strCode)
        {
            for (int i = 0; i < this.mCategoryList.Count; i++)
            {
                UserCategoryItem cateItem = this.mCategoryList[i];
                if (cateItem.getCode().Equals(strCode)) return i;
            }
            return -1;
        }

        /*********************서재/로컬카테고리 도서 제어 부분**************************/
        public void load(List<BookItems.Book> bookListOnWebPaper, List<BookItems.Book> bookListOnPCPaper)
        {
            // The old lists are cleared before the references are replaced, so the caller must
            // pass list objects other than the ones currently held, or those would be emptied.
            if (this.mBookListOnWebPaper != null) this.mBookListOnWebPaper.Clear();
            if (this.mBookListOnPCPaper != null) this.mBookListOnPCPaper.Clear();
            this.mBookListOnWebPaper = bookListOnWebPaper;
            this.mBookListOnPCPaper = bookListOnPCPaper;

            if (!Directory.Exists(Mgmt.ConfigPath.mUserCategoryPath)) Directory.CreateDirectory(Mgmt.ConfigPath.mUserCategoryPath);
            // When the category file is missing, the default document from ConfigValue is written
            // first so loadCategory has something to parse. A failed write is ignored, and
            // loadCategory's own load then fails and returns false.
            if (!Mgmt.Utility.existFile(Mgmt.ConfigPath.mUserCategoryFile))
            {
                try
                {
                    FileStream fs = File.Create(Mgmt.ConfigPath.mUserCategoryFile);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                    sw.Write(Mgmt.ConfigValue.mUserDefCategory);
                    sw.Flush(); sw.Close();
                }
                catch (System.Exception)
                {
                }
            }

            this.loadCategory();
        }

        private bool loadCategory()  //카테고리 읽기
        {
            // The list is cleared first, so a missing or unreadable file leaves no categories at
            // all.
            this.mCategoryList.Clear();
            //파일 읽기
            XmlDocument xdoc = new XmlDocument();
            try
            {
                xdoc.Load(Mgmt.ConfigPath.mUserCategoryFile);
            }
            catch (System.Exception)
            {
                return false;
            }

            XmlElement elem = xdoc.DocumentElement;
            // A root other than Categories also returns false with an empty list. Non-Category
            // children are skipped, and entries that loadCategoryItem rejects with null are
            // dropped.
            if (!elem.Name.Equals("Categories")) return false;
            XmlNodeList categoryNodeList = elem.ChildNodes;
            for (int i = 0; i < categoryNodeList.Count; i++)
            {
                XmlNode node = categoryNodeList.Item(i);
                string str = node.Name;
                if (str.Equals("Category"))
                {
                    XmlNodeList childNode = node.ChildNodes;

                    UserCategoryItem cateItem = loadCategoryItem(childNode);
                    if (cateItem != null) this.mCategoryList.Add(cateItem);
                }
            }
            return true;
        }

        /// <summary>
        /// If Name or Code repeats, the last value wins. Both must be non-empty or the entry is
        /// dropped. A code equal to mUserDefCategoryCode_All creates a UserCategoryItemAll; any
        /// other code creates a UserCategoryItemNormal.
        /// </summary>
        private UserCategoryItem loadCategoryItem(XmlNodeList categoryChildNodeList)
        {
            string categoryName = "";
            string categoryCode = "";

            for (int i = 0; i < categoryChildNodeList.Count; i++)
            {
                XmlNode node = categoryChildNodeList.Item(i);
                string str = node.Name;

                switch (str)
                {
                    case "Name":
                        categoryName = node.InnerText;
                        break;
                    case "Code":
                        categoryCode = node.InnerText;
                        break;
                }
            }

            if ((categoryCode.Equals("")) || (categoryName.Equals(""))) return null;
            UserCategoryItem cateItem = null;

            if (categoryCode.Equals(Mgmt.ConfigValue.mUserDefCategoryCode_All)) cateItem = new UserCategoryItemAll(this);
            else cateItem = new UserCategoryItemNormal(this);

            cateItem.setName(categoryName);
            cateItem.setCode(categoryCode);
            cateItem.load();

            return cateItem;
        }

        /// <summary>
        /// The new category gets a fresh code from Utility.getKey and is inserted at the given
        /// index; List.Insert throws outside 0..Count. Nothing is written until saveCategory runs.
        /// </summary>
        public UserCategoryItem addCategoryItem(int nInsertIndex, string strCategoryName)
        {
            UserCategoryItem cateItem = new UserCategoryItemNormal(this);
            cateItem.setName(strCategoryName);
            cateItem.setCode(Mgmt.Utility.getKey());
            this.mCategoryList.Insert(nInsertIndex, cateItem);
            return cateItem;
        }

        /// <summary>
        /// Renames by index; an invalid index is caught and returns false.
        /// </summary>
        public bool editCategoryItem(int nCategoryIndex, string strCategoryName)
        {
            try
            {
                UserCategoryItem cateItem = this.mCategoryList[nCategoryIndex];
                cateItem.setName(strCategoryName);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike editCategoryItem, an out-of-range index throws here. The entry is removed from
        /// the list only if the item's own delete returns true.
        /// </summary>
        public bool deleteCategoryItem(int nDeleteIndex)
        {
            UserCategoryItem cateItem = this.mCategoryList[nDeleteIndex];

            if (!cateItem.delete())
            {
                return false;
            }
            return this.mCategoryList.Remove(cateItem);
        }

        /// <summary>
        /// Swaps two categories; returns false without changes when both indexes are equal.
        /// </summary>
        public bool changeCategoryItem(int nMoveIndex, int nTargetIndex)
        {
            if (nMoveIndex == nTargetIndex) return false;
            UserCategoryItem itemMove = this.mCategoryList[nMoveIndex];
            UserCategoryItem itemTarget = this.mCategoryList[nTargetIndex];

            // Both branches remove the two items, then insert at the lower index first so the
            // higher index is still in range. Example: [A,B,C,D] with move 3 and target 1.
            // Removing D and B leaves [A,C]; inserting D at 1 gives [A,D,C]; inserting B at 3
            // gives [A,D,C,B]. B and D have swapped places.
            if (nMoveIndex > nTargetIndex)
            {
                this.mCategoryList.Remove(itemMove);
                this.mCategoryList.Remove(itemTarget);
                this.mCategoryList.Insert(nTargetIndex, itemMove);
                this.mCategoryList.Insert(nMoveIndex, itemTarget);
            }
            else
            {
                this.mCategoryList.Remove(itemMove);
                this.mCategoryList.Remove(itemTarget);
                this.mCategoryList.Insert(nMoveIndex, itemTarget);
                this.mCategoryList.Insert(nTargetIndex, itemMove);
            }
            return true;
        }

        //카테고리 정보를 저장한다.
        public void saveCategory()
        {
            // A failed write is retried once; a second failure is not reported to the caller.
            if (!this._saveCategory())
            {
                this._saveCategory();
            }
        }
        private bool _saveCategory()
        {
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                //카테고리 정보 저장준비
                String xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Categories>";
                // The whole document is built as a string before File.Create truncates the file,
                // so an exception while building leaves the previous file as it was.
                foreach (UserCategoryItem cateItem in this.mCategoryList)
                {
                    xml += "<Category><Name>";
                    // Names are XML-escaped so characters such as < or & survive the round trip;
                    // codes are written unescaped.
                    xml += System.Security.SecurityElement.Escape(cateItem.getName());
                    xml += "</Name><Code>";
                    xml += cateItem.getCode();
                    xml += "</Code></Category>";
                }
                xml += "</Categories>";

                //카테고리 파일 생성
                fs = File.Create(Mgmt.ConfigPath.mUserCategoryFile);
                sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.Write(xml);
                sw.Flush(); sw.Close();
            }
            catch (System.Exception)
            {
                //정보 저장중 문제발생
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds a Book with three string flags stored exactly as passed; the field comments give the
    /// meanings of "0" and "1".
    /// </summary>
    public class UserBookItem
    {
        public BookItems.Book mBook;
        public string mIsGrp = "0"; //0:도서, 1:그룹도서
        public string mCate = "0"; //0:일반, 1:임시
        public string mKey = "0"; //로그인 계정 키정보

        public UserBookItem(BookItems.Book book, String strIsGrp, String strCate, String strKey)
        {
            this.mBook = book;
            this.mIsGrp = strIsGrp;
            this.mCate = strCate;
            this.mKey = strKey;
        }
    }
}
