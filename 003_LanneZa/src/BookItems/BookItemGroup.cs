/*
 * Represents a group of books as one folder: BookInfo.xml holds the group's own metadata and
 * CBList.xml lists the keys of its child books. The key-taking constructors set the keys and
 * category, then call initPath, which builds every file path from those two values. saveBookInfo
 * and saveChildBook write the two XML files by hand. load reads them back in a fixed order:
 * readBookInfo fills the fields and resets the child list, then loadCover runs, then loadChildBook
 * rebuilds a Book for each listed key and attaches it through addChildBook. The lookup and
 * navigation methods walk m_listChild, either by key or by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

namespace LanneZa.BookItems
{
    /// <summary>
    /// Group variant of Book whose children are complete Book objects kept in m_listChild, in the
    /// order they were read or added.
    /// </summary>
    public class BookItemGroup : Book
    {
        /// <summary>
        /// nextChildBook relies on this order. The parameterless constructor leaves the list null
        /// until readBookInfo succeeds; addChildBook called before that returns false through its
        /// catch.
        /// </summary>
        protected List<Book> m_listChild;
        public string mGrpProdSq = "";  //그룹아이템 구분코드
        /// <summary>
        /// Kept as text and written unchanged into the BookCount element; "0" stays when no count
        /// is supplied.
        /// </summary>
        public string m_strBookCount = "0"; //그룹아이템에서의 도서수
        public string m_strChildBookFilePath = ""; //하위도서 리스트 파일경로

        /// <summary>
        /// Sets only the group flag. Unlike the other two constructors, it creates no child list
        /// and computes no paths.
        /// </summary>
        public BookItemGroup()
        {
            this.mIsGroupBook = true;
        }

        //다운로드 때만, 로컬에서 로드할때는 load를 사용할 것
        public BookItemGroup(string strEPubVer, string strGrpProdSq, string strCateKey)
        {
            this.mIsGroupBook = true;
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_parent = null;
            // Both keys take the group code, so the folder name and the key searched by
            // existChildBook-style lookups are the same value for a group.
            this.m_strMgmtKey = strGrpProdSq;
            this.m_strMivaLiaKey = strGrpProdSq;
            this.m_listChild = new List<Book>();
            this.mGrpProdSq = strGrpProdSq;
            this.mCategoryKey = strCateKey;
            // Must stay last, because the folder name is built from mCategoryKey and m_strMgmtKey;
            // called earlier, it would use their previous values.
            this.initPath();
        }
        //서재 json으로 받아왔을때 직접 사용한다
        public BookItemGroup(string strEPubVer, string strGrpProdSq, string strBookCount, string strBuyCode, string strCategoryKey)
        {
            // Same setup as the download constructor, plus the book count and buy code that
            // saveBookInfo later writes out.
            this.mIsGroupBook = true;
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_parent = null;
            this.m_strMgmtKey = strGrpProdSq;
            this.m_strMivaLiaKey = strGrpProdSq;
            this.m_listChild = new List<Book>();
            this.mGrpProdSq = strGrpProdSq;
            this.m_strBookCount = strBookCount;
            this.m_strBuyCode = strBuyCode;
            this.mCategoryKey = strCategoryKey;
            this.initPath();
        }

        public override void initPath()
        {
            // Example: category "C1" and key "G9" give the folder m_defPathBook + "C1_G9/", which
            // holds BookInfo.xml, BookData.xml, Cover.png, Thumb.png and CBList.xml.
            this.m_strRootPath = Mgmt.ConfigPath.m_defPathBook + mCategoryKey + "_" + m_strMgmtKey + "/";
            // The folder is created immediately, so each constructor that calls initPath leaves a
            // directory on disk before anything is saved.
            if (!Directory.Exists(this.m_strRootPath)) Directory.CreateDirectory(this.m_strRootPath);
            this.m_strBookInfoFilePath = this.m_strRootPath + "BookInfo.xml";
            this.m_strBookDataFilePath = this.m_strRootPath + "BookData.xml";
            this.m_strCoverFilePath = this.m_strRootPath + "Cover.png";
            this.m_strThumbFilePath = this.m_strRootPath + "Thumb.png";
            this.m_strChildBookFilePath = this.m_strRootPath + "CBList.xml";
        }

        //bookInfo에 필요한 최소필드를 기록한다.
        public override bool saveBookInfo(Mgmt.Manager mgr)
        {
            try
            {
                // File.Create truncates any existing BookInfo.xml, so every save rewrites the
                // whole file from the current field values.
                FileStream fs = File.Create(this.m_strBookInfoFilePath);
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");                                         //그룹코드(GBKey)가면저 나오는 것을 감안해서 검색한다.
                sw.Write("<Book grp=\"1\"><GBKey>"); sw.Write(this.mGrpProdSq); sw.Write("</GBKey>");           //그룹 도서 코드
                sw.Write("<CateKey>"); sw.Write(this.mCategoryKey); sw.Write("</CateKey>");                    //로컬 카테고리 코드
                // Title, Author and Company are wrapped in CDATA; every other value is written as
                // raw text, exactly as stored in its field.
                sw.Write("<Title><![CDATA[");sw.Write(this.m_strTitle);sw.Write("]]></Title>");                 //도서 제목
                sw.Write("<Author><![CDATA["); sw.Write(this.m_strAuthor); sw.Write("]]></Author>");            //도서 저자
                sw.Write("<Company><![CDATA["); sw.Write(this.m_strCompany); sw.Write("]]></Company>");         //도서 출판사
                // Holds "1" or "0" when the value was set through setExistContent.
                sw.Write("<Content>"); sw.Write(this.m_strExistContent); sw.Write("</Content>");                //도서 데이터가 있는지 여부
                sw.Write("<RegTime>"); sw.Write(this.m_strRegTime); sw.Write("</RegTime>");                    //등록일
                sw.Write("<BuyDate>"); sw.Write(this.m_strBuyDate); sw.Write("</BuyDate>");                    //구매일
                sw.Write("<Adult>"); sw.Write(this.m_strAdult); sw.Write("</Adult>");                          //성인 도서 판단
                sw.Write("<BuyCode>"); sw.Write(this.m_strBuyCode); sw.Write("</BuyCode>");                    //구매 코드
                sw.Write("<BookCount>"); sw.Write(this.m_strBookCount); sw.Write("</BookCount>");              //그룹도서에서 도서수
                sw.Write("<FType>"); sw.Write(this.m_strFileType); sw.Write("</FType>");                        //파일형식(epub, pdf 등)
                sw.Write("</Book>"); sw.Flush(); sw.Close();
            }
            catch (System.Exception)
            {
            }
            return true;
        }

        //xml파일에서 정보로드
        public override bool load(Mgmt.Manager mgr)
        {
            //정보파일이 없으면 실패
            if (!File.Exists(this.m_strBookInfoFilePath)) return false;
            //파일 읽고 정보채우기
            if (!this.readBookInfo(mgr)) return false;
            //커버 로드하기
            this.loadCover();
            //하위도서 읽어오기
            this.loadChildBook(mgr);
            // Cover and child loading results are not checked. Once the info file has been read,
            // load reports success even when CBList.xml is absent and the group ends up with no
            // children.
            return true;
        }

        /// <summary>
        /// Stores the flag as "1" or "0" and then rewrites BookInfo.xml through the Manager
        /// singleton, so each call costs a full file write.
        /// </summary>
        public override void setExistContent(bool bExistContent)
        {
            if (bExistContent) this.m_strExistContent = "1";
            else this.m_strExistContent = "0";
            Mgmt.Manager mgr = Mgmt.Manager.getInstance();
            this.saveBookInfo(mgr);
        }

        /// <summary>
        /// Rebuilds the children from CBList.xml. The root must be ChildBook with at least one
        /// child node. Returns false for a missing file, a wrong or empty root, or any exception;
        /// children added before an exception stay in the list.
        /// </summary>
        private bool loadChildBook(Mgmt.Manager mgr)
        {
            //파일 체크
            if (!File.Exists(this.m_strChildBookFilePath)) return false;
            //파일 읽기
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(this.m_strChildBookFilePath);
                XmlElement elem = xdoc.DocumentElement;
                if (!elem.Name.Equals("ChildBook")) return false;
                if (!elem.HasChildNodes) return false;
                XmlNodeList baseNodeList = elem.ChildNodes;

                int i;
                XmlNode tNode;
                String sTag;
                String sValue;
                XmlNode tempNode;

                for (i = 0; i < baseNodeList.Count; i++)
                {
                    tNode = baseNodeList.Item(i);
                    sTag = tNode.Name;
                    sValue = "";

                    // Only UKey elements produce books; any other element is ignored.
                    if (sTag.Equals("UKey"))
                    {
                        sValue = "";
                        tempNode = tNode.FirstChild;
                        // An empty UKey element has no FirstChild, so sValue stays empty and a
                        // Book with an empty key is still created and added.
                        if (tempNode != null) sValue = tempNode.InnerText;

                        // The key is passed for both key arguments, matching the m_strMivaLiaKey
                        // value that saveChildBook writes. The result of book.load is not checked,
                        // so a child whose files are missing is still added to the group.
                        Book book = new Book("2", sValue, sValue, this.mCategoryKey);
                        book.load(mgr);

                        this.addChildBook(book); 
                    }
                }//for each book tag       

            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        //그룹도서 코드가 있는지 여부를 알아본다.
        public bool isDownloadGroupBookInfo()
        {
            // Returns true exactly when mGrpProdSq is non-empty; the counts computed inside do not
            // affect the result.
            if (!this.mGrpProdSq.Equals(""))
            {
                int nChildCount = this.m_listChild.Count;
                int nBookCount = 0;
                try { nBookCount = Int32.Parse(this.m_strBookCount); }
                catch (System.Exception) { }
                return true;
            }
            return false;
        }

        //그룹도서 하의도서 정보를 저장한다.
        public override bool saveChildBook(Mgmt.Manager mgr)
        {
            try
            {
                // Writes one UKey per child in list order, which is the order loadChildBook
                // restores. An empty list produces an empty ChildBook root, and loadChildBook
                // rejects that root.
                FileStream fs = File.Create(this.m_strChildBookFilePath);
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><ChildBook grp=\"1\">");
                foreach (Book book in this.m_listChild)
                {
                    sw.Write("<UKey>"); sw.Write(book.m_strMivaLiaKey); sw.Write("</UKey>");
                }
                sw.Write("</ChildBook>"); sw.Flush(); sw.Close();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        //xml 파일을 읽어서 bookinfo객체를 채움
        protected override bool readBookInfo(Mgmt.Manager mgr)
        {
            //파일 읽기
            try
            {
                // Accepts only a Book root that has children. Each recognised tag sets one field
                // and unknown tags are ignored. An empty element keeps the field's previous value,
                // because FirstChild is null.
                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(this.m_strBookInfoFilePath);
                XmlElement elem = xdoc.DocumentElement;
                if (!elem.Name.Equals("Book")) return false;
                if (!elem.HasChildNodes) return false;
                XmlNodeList baseNodeList = elem.ChildNodes;

                int i;
                XmlNode tNode;
                String sTag;
                XmlNode tempNode;

                for (i = 0; i < baseNodeList.Count; i++)
                {
                    tNode = baseNodeList.Item(i);
                    sTag = tNode.Name;
                    // UKey, EPubVer and MbrLibSq are read here but saveBookInfo does not write
                    // them, so when loading a file this class wrote, those fields keep the values
                    // they had before.
                    if (sTag.Equals("UKey"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strMivaLiaKey = tempNode.InnerText;
                    }
                    else if (sTag.Equals("CateKey"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.mCategoryKey = tempNode.InnerText;
                    }
                    else if (sTag.Equals("EPubVer"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strEPubVer = tempNode.InnerText;
                    }
                    else if (sTag.Equals("Title"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strTitle = tempNode.InnerText;
                    }
                    else if (sTag.Equals("Author"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null)
                        {
                            this.m_strAuthor = tempNode.InnerText;
                            if (m_strAuthor.Equals("")) this.m_strAuthor = "  ";
                        }
                        //공백이 없으면 결과값이 0가 나와서 둘 사이에 공간 하나를 두었습니다.
                    }
                    else if (sTag.Equals("Company"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strCompany = tempNode.InnerText;
                    }
                    else if (sTag.Equals("Content"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strExistContent = tempNode.InnerText;
                    }
                    else if (sTag.Equals("RegTime"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strRegTime = tempNode.InnerText;
                    }
                    else if (sTag.Equals("BuyDate"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strBuyDate = tempNode.InnerText;
                    }
                    else if (sTag.Equals("MbrLibSq"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strMbrLibSq = tempNode.InnerText;
                    }
                    else if (sTag.Equals("Adult"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strAdult = tempNode.InnerText;
                    }
                    else if (sTag.Equals("GBKey"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.mGrpProdSq = tempNode.InnerText;
                    }
                    else if (sTag.Equals("BuyCode"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strBuyCode = tempNode.InnerText;
                    }
                    else if (sTag.Equals("BookCount"))
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strBookCount = tempNode.InnerText;
                    }
                    if (sTag.Equals("FType"))   //파일형식 읽기(epub, pdf 등) for pdf control load
                    {
                        tempNode = tNode.FirstChild;
                        if (tempNode != null) this.m_strFileType = tempNode.InnerText;
                    }
                }//for each attribute

            }
            catch (System.Exception)
            {
                return false;
            }
            // After a successful read the child list is replaced with an empty one. load therefore
            // has to call loadChildBook afterwards, or the group would have no children.
            this.m_listChild = new List<Book>();
            return true;
        }

        //상품키가 같은 Book객체가 있으면 이것을 리턴하고 없으면 null을 리턴한다.
        public Book existChildBook(String strUPaperKey)
        {
            // Linear scan with a case-sensitive ordinal comparison on m_strMivaLiaKey. The first
            // match wins, so when keys are duplicated the later entries are never returned.
            foreach (Book book in this.m_listChild)
            {
                if (book.m_strMivaLiaKey.Equals(strUPaperKey))
                {
                    return book;
                }
            }
            return null;
        }
        public bool addChildBook(Book childBook)
        {
            try
            {
                //부모 book을 추가한다 이것에 의해 descriptor가 경로를 찾을 수 있다.
                childBook.mParentBook = this;
                // No duplicate check is made, so the same book or key can be added more than once.
                this.m_listChild.Add(childBook);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public List<Book> getChildBookList()
        {
            return this.m_listChild;
        }
        public Book getBookByUPaperKey(String strUPaperKey)
        {
            // Same search as existChildBook: it returns the first child with an equal key, or
            // null.
            foreach (Book book in this.m_listChild)
            {
                if (book.m_strMivaLiaKey.Equals(strUPaperKey))
                {
                    return book;
                }
            }
            return null;
        }
        public bool clearChildBook()
        {
            try
            {
                this.m_listChild.Clear();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Does the same as clearChildBook: it empties the list without calling deleteBookItem on
        /// the children or touching any files.
        /// </summary>
        public bool removeChildBook()
        {
            try
            {
                this.m_listChild.Clear();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        //하위도서 중에서 현재 도서의 다음의 도서를 리턴한다
        /*다음단위를 나타내는 변수, 
         * 0->찾지 못했음, 
         * 1->찾았고 다운로드 됨, 
         * 2->찾았고 다운로드 안됨*/
        public Book nextChildBook(out int nStatus, Book currentBook)
        {
            // Children are compared by reference. Example with children A, B, C: passing B sets
            // the flag while visiting B, and the next iteration returns C. Passing C, or a book
            // not in the list, leaves book null and reports FIND_BOOK_ERROR.
            nStatus = (int)Book.STATUS_NEXT_BOOK.FIND_BOOK_ERROR;
            bool bStartNextBook = false;
            Book book = null;
            foreach (Book tbook in this.m_listChild)
            {
                if (bStartNextBook)
                {
                    book = tbook;
                    break;
                }
                if (tbook == currentBook) bStartNextBook = true;
            }
            if (book == null)
            {
                nStatus = (int)Book.STATUS_NEXT_BOOK.FIND_BOOK_ERROR;
                return null;
            }
            // A child with an empty m_strMbrLibSq is reported as not downloaded; any other value
            // counts as downloaded.
            if (book.m_strMbrLibSq.Equals(""))
            {
                nStatus = (int)Book.STATUS_NEXT_BOOK.FIND_BOOK_NOT_DOWNLOADED;
                return book;
            }
            else
            {
                nStatus = (int)Book.STATUS_NEXT_BOOK.FIND_BOOK_DOWNLOADED;
                return book;
            }
        }

        /// <summary>
        /// Joins seven '#'-separated fields in the order given in the comment below. The service
        /// field is read from m_parent, which both key-taking constructors set to null, so m_parent
        /// has to be assigned before this is called.
        /// </summary>
        public string getBasketInfo(Mgmt.Manager mgr)
        {
            //아이디#비번#DRM버전#프로토콜버전#팩키지사이트#팩키지키(상품키)#구매코드

            string sBasketInfo = mgr.MivaliaId + "#" + mgr.MivaliaPwd + "#" + Mgmt.ConfigValue.m_defDrmVer + "#" + Mgmt.ConfigValue.m_defProtocolVer + "#" + this.m_parent.m_strSvcSq + "#";

            sBasketInfo += this.mGrpProdSq + "#" + this.m_strBuyCode;

            return sBasketInfo;
        }

        /// <summary>
        /// Releases the cover image, calls deleteBookItem on each child, then empties the list.
        /// What each child's call removes is decided by that child's own deleteBookItem.
        /// </summary>
        public override bool deleteBookItem()
        {
            //커버이미지 해지
            if (mCoverImage != null)
            {
                mCoverImage.Dispose();
                mCoverImage = null;
            }
            foreach (Book book in m_listChild)
            {
                book.deleteBookItem();
            }
            m_listChild.Clear();
            return true;
        }
    }

}
