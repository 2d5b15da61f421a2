/*
 * Holds one book's metadata, reading position, bookmarks, highlights, memos and table of contents,
 * and stores each in its own XML file inside a per-book folder that initPath builds from the
 * category and management keys. load reads BookInfo.xml (which also pulls the end date from
 * RO.xml), then BookData.xml, then the thumbnail. loadMetadata then reads BookToc.xml before
 * BookLists.xml, because list entries without a TOC path are repaired from the TOC. Mutators set
 * the dirty flags m_bSaveData and m_bSaveLists, and saveBookData and saveLists write only when
 * flagged, while saveBookInfo and saveBookToc always write. isReadableContent asks the server for
 * a rights object and the server time to decide whether a DRM book may be opened. XML is read with
 * XmlDocument and written by string concatenation, and most I/O failures turn into false or
 * default values rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Security;
using System.Xml;

using System.Drawing;
using System.Drawing.Imaging;

using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;

namespace LanneZa.BookItems
{
    /// <summary>
    /// Each instance maps to one folder under the book path. Constructors that take a key call
    /// initPath, which creates that folder.
    /// </summary>
    public class Book : IDisposable
    {
        /// <summary>
        /// What BookItemGroup finds when it looks for the next volume.
        /// </summary>
        public enum STATUS_NEXT_BOOK
        {
            FIND_BOOK_ERROR = 0,
            FIND_BOOK_DOWNLOADED = 1,
            FIND_BOOK_NOT_DOWNLOADED = 2
        }

        #region Member Variable
        /// <summary>
        /// Owning category; it stays null for the constructors that take no Category argument and
        /// can be changed later with setParent.
        /// </summary>
        public Category m_parent = null;

        public bool mShowBook
        {
            get;
            set;
        }

        public bool IsExist
        {
            get;
            set;
        }

        /// <summary>
        /// Group book that receives setExistContent(true) from this volume; null when the book is
        /// not part of a group.
        /// </summary>
        public BookItemGroup mParentBook;
        public bool mIsGroupBook;
        /// <summary>
        /// Forms the first part of the folder name in initPath and decides between the PC and
        /// normal base path, so it must hold its final value before initPath runs. readBookInfo may
        /// later overwrite it from CateKey without moving the folder.
        /// </summary>
        public string mCategoryKey = "";
        /// <summary>
        /// Filled from the BuyCode element in readBookInfo; saveBookInfo writes no BuyCode element.
        /// </summary>
        public string m_strBuyCode = "1";


        /// <summary>
        /// Dirty flag for BookData.xml. changeBookData sets it and saveBookData clears it after
        /// writing.
        /// </summary>
        protected bool m_bSaveData = false;

        /// <summary>
        /// Decoded from Thumb.png by loadCover. Dispose, loadCover and deleteBookItem each dispose
        /// it and set it to null.
        /// </summary>
        public Bitmap mCoverImage = null;
        public int m_nSortIndex = -1;

        /// <summary>
        /// Date string of the memo most recently added by addMemo. addMemoComment uses it as the
        /// target id, and getHighlightList clears it.
        /// </summary>
        private string m_strTempUserDataId = "";

        public string m_strMgmtKey = "";
        /// <summary>
        /// Key sent with the rights request in getRO and used by RO.readRO and RO.saveRO.
        /// isServiceBook is true whenever it is non-empty.
        /// </summary>
        public string m_strMivaLiaKey = "";
        public string m_strMbrLibSq = "";
        public string m_strAdult = "";
        public string m_strBuyDate = "";
        /// <summary>
        /// Rights end date, taken from RO.xml in readBookInfo or from the server in
        /// isReadableContent. Empty means unknown, and year 9999 means unlimited for isUnLimited.
        /// </summary>
        public string m_strEndDate = "";
        /// <summary>
        /// Only "1" counts as printable in isPrintable.
        /// </summary>
        public string m_strPrintable = "0";
        /// <summary>
        /// "1" marks the content as downloaded; every other value means not downloaded.
        /// </summary>
        protected string m_strExistContent = "0";
        /// <summary>
        /// Content type code. "01" and "02" are image books for isContentType_ImgBook, while the
        /// default "00" is not.
        /// </summary>
        private string m_strContentType = "00";
        /// <summary>
        /// "0" means reverse reading direction and any other value forward. setReadDirection
        /// ignores empty input.
        /// </summary>
        private string m_strReadDirection = "1";
        /// <summary>
        /// Stored as an integer and written to BookInfo.xml as a plain number.
        /// </summary>
        private int mHelpGuideUIVisible = ConfigValue.gHelpGuideUi_InVisible; // 0 : 숨김, 1 : 보임

        public string m_strFileType = "EPUB";
        /// <summary>
        /// "0" means no DRM; isDRM treats every other value as DRM.
        /// </summary>
        private string m_strDRM = "0";
        public string m_strIdentKey = "";

        protected string m_strRegTime = "";

        /// <summary>
        /// Dirty flag for BookLists.xml. It is set by the bookmark, highlight and memo mutators and
        /// cleared by saveLists.
        /// </summary>
        private Boolean m_bSaveLists = false;
        /// <summary>
        /// Reading position restored from BookData.xml (TI, NT, SP, PI); -1 means nothing recorded
        /// yet.
        /// </summary>
        private int m_nTocIndex = -1;
        private int m_nSNodeType = -1;
        private int m_nSPosition = -1;

        private int m_nPageIndex = -1;

        /// <summary>
        /// Last-read time loaded from RT in BookData.xml; _saveBookData writes the current time
        /// instead of this field.
        /// </summary>
        public string m_strRecentTime = "";

        /// <summary>
        /// Spine entries, addressed with 1-based indices by getBookTocPath, getTocTitle and
        /// getTocId.
        /// </summary>
        List<BookToc> m_listToc = new List<BookToc>();
        /// <summary>
        /// NCX entries, searched by getTocTitleByAbsolutePath. A version-1 BookToc.xml puts the
        /// same objects in both lists.
        /// </summary>
        List<BookToc> m_listTocNcx = new List<BookToc>();

        /// <summary>
        /// Bookmarks, highlights and memos persisted in BookLists.xml. Their page index is not
        /// stored in the file and is refilled by the set...Pages methods.
        /// </summary>
        List<BookMark> m_listBookMark = new List<BookMark>();
        List<UserDataEx> m_listHighlight = new List<UserDataEx>();
        List<UserDataEx> m_listMemo = new List<UserDataEx>();

        /// <summary>
        /// Paths of every Catoon/Img entry met while loading a version-2 TOC, in file order.
        /// </summary>
        List<string> mResCatoonImg = new List<string>();
        #endregion

        #region 파일경로 관리
        /// <summary>
        /// Per-book folder ending in "/", set by initPath. Every file path below is built from it.
        /// </summary>
        public string m_strRootPath = "";

        /// <summary>
        /// initPath sets all of these; they stay empty for the constructors that do not call it.
        /// </summary>
        protected string m_strBookInfoFilePath = "";
        protected string m_strBookDataFilePath = "";

        public string m_strCoverFilePath = "";
        protected string m_strThumbFilePath = "";

        private string m_strBookListFilePath = "";
        private string m_strBookTocFilePath = "";
        string m_strROFilePath = "";

        /// <summary>
        /// TOC path recorded by changeBookData and compared in getStartNodeType(string). It is kept
        /// in memory only and not written to BookData.xml.
        /// </summary>
        string m_strTocPath = "";
        /// <summary>
        /// Stored as AbsFilePath in BookInfo.xml and restored by readBookInfo.
        /// </summary>
        string m_strAbsoluteFilePath = "";

        #endregion

        /// <summary>
        /// Defaults to "2". It is overwritten by the constructor argument and by the EPubVer
        /// element in BookInfo.xml.
        /// </summary>
        public string m_strEPubVer = "2";

        public string m_strEPubTocFilePath = "";
        private string m_strIdentifier = "";
        private string m_strIsbn = "";
        /// <summary>
        /// Title and author default to two spaces rather than empty. setAuthor and readBookInfo
        /// keep the author at that placeholder when given empty text, while setTitle stores
        /// whatever it receives.
        /// </summary>
        public string m_strTitle = "  ";
        public string m_strAuthor = "  ";
        public string m_strCompany = "";
        public string m_strPubDate = "";
        public string m_strDescription = "";

        #region temp
        public string mTempDownloadFilePath = "";
        #endregion

        #region Constructor
        /// <summary>
        /// Does not call initPath, so every file path stays empty. load then returns false at once
        /// because File.Exists on an empty path is false.
        /// </summary>
        public Book()
        {
            this.IsExist = false;
        }

        /// <summary>
        /// Sets only the version; as with the parameterless constructor, no paths or folder are
        /// created.
        /// </summary>
        internal Book(string strEPubVer)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
        }

        // MyBookItem
        public Book(string strEPubVer, Category parent, string strKey, string strMivaLiaKey)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_parent = parent;
            this.m_strMgmtKey = strKey;
            this.m_strMivaLiaKey = strMivaLiaKey;
            // initPath runs after the keys are assigned because the folder name is built from
            // them. mCategoryKey is still "" here, so the folder becomes "_" + key.
            initPath();
        }


        // MyBook
        public Book(string strEPubVer, string strKey)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_strMgmtKey = strKey;
            this.m_parent = null;
            // Folder name is "_" + key, since no category key is given.
            initPath();
        }

        // SampleBook
        public Book(string strEPubVer, string strKey, string strCateKey)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_strMgmtKey = strKey;
            this.mCategoryKey = strCateKey;
            this.m_parent = null;
            // The category key is assigned before initPath so that it becomes the folder prefix;
            // for example, category "C" and key "K" give "C_K/". It also decides whether the PC
            // base path is used.
            initPath();
        }

        // MyBookItem
        public Book(string strEPubVer, string strMgmtKey, string strMivaLiaKey, string strCateKey)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_parent = null;
            this.m_strMgmtKey = strMgmtKey;
            this.m_strMivaLiaKey = strMivaLiaKey;
            this.mCategoryKey = strCateKey;
            // Same ordering rule: both keys and the category are set before initPath builds
            // "<category>_<mgmtKey>/".
            initPath();
        }

        // AXBookItem
        public Book(string strEPubVer, string strMivaLiaKey, bool bAxPartner)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            // The folder is named after the MivaLia key. m_strMivaLiaKey itself stays empty, so
            // isServiceBook is false until setIdentKey or readBookInfo sets it.
            this.m_strMgmtKey = strMivaLiaKey; // MivaLia key를 할당해야 함
            this.m_parent = null;
            initPath();
        }

        // CATEGORY
        public Book(string strEPubVer, string strKey, Category parent)
        {
            this.IsExist = false;
            this.m_strEPubVer = strEPubVer;
            this.m_strMgmtKey = strKey;
            this.m_parent = parent;
            // The parent is stored, but the folder name still uses an empty category key.
            initPath();
        }

        /// <summary>
        /// Releases the cover bitmap and empties the cartoon image list. Metadata, TOC and user
        /// data stay in memory, and loadCover can load a new cover afterwards.
        /// </summary>
        public void Dispose()
        {
            if (mCoverImage != null)
            {
                mCoverImage.Dispose();
                mCoverImage = null;
            }

            if (mResCatoonImg != null)
            {
                mResCatoonImg.Clear();
            }
        }

        #endregion



        #region 베타패치한 책으로 변환.
        public string getEPubVer()
        {
            return m_strEPubVer;
        }
        #endregion

        #region 성인도서 여부 확인
        public bool isAdult()
        {
            // Only the exact string "1" marks an adult title; empty and other values are treated
            // as not adult.
            if (m_strAdult.Equals("1") == false)
            {
                return false;
            }
            return true;
        }
        #endregion
        #region 인쇄가능 여부 확인
        public bool isPrintable()
        {
            if (m_strPrintable.Equals("1") == false)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region 원격저작권책 여부 확인
        /// <summary>
        /// Decides whether the book may be opened and returns a ConfigValue.ReadableIndex value as
        /// int. The rights request runs before the DRM check, so even a non-DRM book makes a getRO
        /// call and takes its outPrintable from it. DRM books succeed when the server's end date
        /// has year 9999 or is not earlier than the server time. A missing end date or a failed
        /// time request gives NetworkConnectError, and an expired date after a failed rights fetch
        /// gives DisableReading.
        /// </summary>
        public int isReadableContent(out string outResultMsg, out string outPrintable, Manager mgr)
        {
            outResultMsg = "";

            string serverTime = "";
            // The stored end date is replaced at once, because getRO assigns every out argument.
            // From here on endDate is whatever the server returned, or "".
            string endDate = m_strEndDate;
            string cid = "";

            bool bIsDRM = isDRM(); // 원격지원 여부

            bool isSucc = getRO(out outResultMsg, out cid, out endDate, out serverTime, out outPrintable);
            // Anything but "1", including an empty value from a failed request, is normalised to
            // "0".
            if (outPrintable.Equals("1") == false)
            {
                outPrintable = "0";
            }

            // 원격저작이 아니면 성공
            if (bIsDRM == false)
            {
                // Non-DRM books are readable whatever getRO returned; only outPrintable comes from
                // it.
                return (int)ConfigValue.ReadableIndex.Success;
            }

            // getRO reports success only with a non-empty end date, so when this branch is taken
            // isSucc is false and the method returns NetworkConnectError.
            if (endDate.Equals(""))
            {
                // RO 실패했으면 서버 접속 오류	
                if (isSucc == false)
                {
                    return (int)ConfigValue.ReadableIndex.NetworkConnectError;
                }

                RO.saveRO(mgr, m_strMivaLiaKey, endDate, m_strROFilePath);
            }
            else if (DateTime.Parse(endDate).Year == 9999)
            {
                // Year 9999 marks an unlimited end date, the same rule isUnLimited applies, so no
                // server time is needed.
                return (int)ConfigValue.ReadableIndex.Success;
            }
            else {
                // 서버 시간 획득하여 비교
                if (getServerTime(out outResultMsg, out serverTime) == false)
                {
                    // A limited end date needs the current server time. The serverTime received
                    // from getRO is replaced by this separate request, and if that request fails
                    // the method returns NetworkConnectError.
                    return (int)ConfigValue.ReadableIndex.NetworkConnectError;
                }
            }
            // The server's end date is kept on the object but not written to RO.xml here;
            // saveBookInfo writes it later when it is non-empty.
            m_strEndDate = endDate;

            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read; there is no catch around these calls.
            DateTime serverDateTime = DateTime.Parse(serverTime);
            DateTime endDateTime = DateTime.Parse(endDate);

            // 대상 책이 유료이고 원격 저작일 경우에는 이용기간 동기화 검사
            {
                // DateTime.Compare returns a negative value when the end date is earlier than the
                // server time, and equal times still count as readable. For example, an end date
                // one day before the server time gives -1 and enters the expired branch.
                int nCompare = DateTime.Compare(endDateTime, serverDateTime);

                // 기간에 만료된 원격지원 책
                if (nCompare == -1)
                {
                    outResultMsg = "";
                    cid = "";
                    endDate = "";
                    serverTime = "";

                    if (isSucc == false)
                    {
                        // With a failed rights fetch, the expired result stands and reading is
                        // refused.
                        return (int)ConfigValue.ReadableIndex.DisableReading;
                    }

                    RO.saveRO(mgr, m_strMivaLiaKey, endDate, m_strROFilePath);
                    m_strEndDate = endDate;

                    serverDateTime = DateTime.Parse(serverTime);
                    endDateTime = DateTime.Parse(endDate);

                    {
                        int nCompare2 = DateTime.Compare(endDateTime, serverDateTime);

                        // 기간에 만료된 원격지원 책
                        if (nCompare2 == -1)
                        {
                            return (int)ConfigValue.ReadableIndex.DisableReading;
                        }
                    }
                }
            }


            outResultMsg = "";
            // Reaching here means the end date is not earlier than the server time.
            return (int)ConfigValue.ReadableIndex.Success;
        }

        /// <summary>
        /// Wraps ServerManager.getServerTime. It returns true only for the success code together
        /// with a non-empty value, so callers parse outResultValue only after true.
        /// </summary>
        private bool getServerTime(out string outResultMsg, out string outResultValue)
        {
            outResultValue = "";
            outResultMsg = "";

            EM_ResultCode emResultCode = LanneZa.Mgmt.Protocol.ServerManager.getServerTime(
                out outResultMsg, out outResultValue);

            if (emResultCode == EM_ResultCode.RC_InitCode_Succ && outResultValue.Equals("") == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requests the rights object for m_strMivaLiaKey. It returns true only when the result
        /// code is success and cid, end date and server time are all non-empty; printable may still
        /// be empty. The out values are passed on even when it returns false.
        /// </summary>
        private bool getRO(out string outResultMsg,
            out string outCid, out string outEndDate, out string outServerTime, out string outPrintable)
        {
            outResultMsg = "";
            outCid = "";
            outEndDate = "";
            outServerTime = "";
            outPrintable = "";

            EM_ResultCode emResultCode = LanneZa.Mgmt.Protocol.ServerManager.getRO(
                out outResultMsg, out outCid, out outEndDate,
                out outServerTime, out outPrintable, m_strMivaLiaKey);

            if (emResultCode == EM_ResultCode.RC_InitCode_Succ
                && outCid.Equals("") == false
                && outEndDate.Equals("") == false
                && outServerTime.Equals("") == false)
            {
                return true;
            }

            return false;
        }
        #endregion
        #region 부모 카테고리 설정/획득
        public void setParent(Category parent)
        {
            m_parent = parent;
        }

        public Category getParent()
        {
            return m_parent;
        }
        #endregion
        #region 각종 경로 초기화
        /// <summary>
        /// Builds every per-book file path from one folder and creates that folder. The name is
        /// mCategoryKey + "_" + m_strMgmtKey, so for category "" and key "K" the result is base +
        /// "_K/". The base is ConfigPath.m_defPathBook_PC when the category equals the PC category
        /// key, and ConfigPath.m_defPathBook otherwise.
        /// </summary>
        public virtual void initPath()
        {
            if (mCategoryKey.Equals(ConfigValue.m_defCategoryKey_PC))
            {
                m_strRootPath = ConfigPath.m_defPathBook_PC + mCategoryKey + "_" + m_strMgmtKey + "/";
            }
            else {
                m_strRootPath = ConfigPath.m_defPathBook + mCategoryKey + "_" + m_strMgmtKey + "/";
            }

            // DirectoryInfo.Create also creates missing parent folders, so the base path itself
            // does not have to exist yet.
            DirectoryInfo bookDir = new DirectoryInfo(m_strRootPath);
            if ((bookDir != null) && (bookDir.Exists == false))
            {
                bookDir.Create();
            }

            // All files live side by side in the root folder, so renaming one here changes where
            // load, the save methods and deleteBookItem look.
            m_strBookInfoFilePath = m_strRootPath + "BookInfo.xml";
            m_strBookDataFilePath = m_strRootPath + "BookData.xml";

            m_strCoverFilePath = m_strRootPath + "Cover.png";
            m_strThumbFilePath = m_strRootPath + "Thumb.png";

            m_strBookTocFilePath = m_strRootPath + "BookToc.xml";
            m_strBookListFilePath = m_strRootPath + "BookLists.xml";

            m_strROFilePath = m_strRootPath + "RO.xml";
        }
        #endregion
        #region Cover 로딩
        /// <summary>
        /// Replaces mCoverImage with a bitmap decoded from Thumb.png, not Cover.png. The bytes are
        /// read into memory first, so the Bitmap does not keep the thumbnail file open. Any
        /// failure, including a missing file, leaves mCoverImage null.
        /// </summary>
        public void loadCover()
        {
            // The old bitmap is disposed before decoding, so a failed load leaves no stale image
            // behind.
            if (mCoverImage != null)
            {
                mCoverImage.Dispose();
                mCoverImage = null;
            }

            try
            {
                mCoverImage = new Bitmap(new MemoryStream(File.ReadAllBytes(m_strThumbFilePath)));
            }
            catch (Exception e)
            {
                mCoverImage = null;
            }
        }
        #endregion
        #region 고유 키 획득
        public string getKey()
        {
            return m_strMgmtKey;
        }

        public string getMivaLiaKey()
        {
            return m_strMivaLiaKey;
        }

        /// <summary>
        /// True whenever an MivaLia key is set.
        /// </summary>
        public bool isServiceBook()
        {
            // An empty key means a local book. The AX constructor leaves the key empty until
            // setIdentKey or readBookInfo fills it.
            if (m_strMivaLiaKey.Equals(""))
            {
                return false;
            }

            return true;
        }

        public string getIdentKey()
        {
            return m_strIdentKey;
        }

        /// <summary>
        /// A non-empty MivaLia key makes isServiceBook true and changes the key that getRO,
        /// RO.readRO and RO.saveRO use.
        /// </summary>
        public void setIdentKey(string strIdentKey, string strMivaLiaKey)
        {
            m_strIdentKey = strIdentKey;
            m_strMivaLiaKey = strMivaLiaKey;
        }
        #endregion

        #region 각종 경로 획득
        public string getDefRootPath()
        {
            return m_strRootPath;
        }

        public string getCoverPath()
        {
            return m_strCoverFilePath;
        }

        public string getThumbPath()
        {
            return m_strThumbFilePath;
        }
        #endregion
        #region  set 함수

        public void setAbsoluteFilePath(string strAbsoluteFilePath)
        {
            m_strAbsoluteFilePath = strAbsoluteFilePath;
        }

        public void setDRM(string strDRM)
        {
            m_strDRM = strDRM;
        }

        public string getDRM()
        {
            return m_strDRM;
        }

        /// <summary>
        /// Stores "1" or "0". Only true is forwarded to the parent group, so downloading one volume
        /// marks the group as having content, while clearing a volume leaves the group unchanged.
        /// </summary>
        public virtual void setExistContent(bool bExistContent)
        {
            if (bExistContent)
            {
                m_strExistContent = "1";
            }
            else {
                m_strExistContent = "0";
            }
            if (mParentBook != null)
            {
                // 현재 파일을 다운로드 받아서 변경할 경우에만 변경하도록 처리 
                if (bExistContent == true)
                { // false 이면 true로만 변경 가능
                    mParentBook.setExistContent(bExistContent);
                }
            }
        }

        public void setContentType(string strIPub)
        {
            m_strContentType = strIPub;
        }

        public void setReadDirection(string strReadDirection)
        {
            // Empty input is ignored, so the previous direction (default "1", forward) stays.
            if (strReadDirection.Equals("") == false)
            {
                m_strReadDirection = strReadDirection;
            }
        }

        public void setFileType(string strFileType)
        {
            m_strFileType = strFileType;
        }

        public void setIdentifier(string strIdentifier)
        {
            m_strIdentifier = strIdentifier;
        }

        public void setIsbn(string strIsbn)
        {
            m_strIsbn = strIsbn;
        }

        public void setTitle(string strTitle)
        {
            m_strTitle = strTitle;
        }

        public void setAuthor(string strAuthor)
        {
            // Empty text becomes the two-space placeholder used by the field default and by
            // readBookInfo.
            if (strAuthor.Equals(""))
            {
                m_strAuthor = "  ";
            }
            else {
                m_strAuthor = strAuthor;
            }
        }

        public void setCompany(string strCompany)
        {
            m_strCompany = strCompany;
        }

        public void setPubDate(string strDate)
        {
            m_strPubDate = strDate;
        }

        // 서재 출력용 날짜
        public void setRegTime(string strRegTime)
        {
            m_strRegTime = strRegTime;
        }

        public void setDescription(string strDes)
        {
            m_strDescription = strDes;
        }

        public void setEPubTocFilePath(string strEPubTocFilePath)
        {
            m_strEPubTocFilePath = strEPubTocFilePath;
        }

        public bool isGroup()
        {
            return mIsGroupBook;
        }

        /// <summary>
        /// The base version saves nothing and returns false.
        /// </summary>
        public virtual bool saveChildBook(Manager mgr)
        {
            return false;
        }

        public void setRecentTime(string strRecentTime)
        {
            m_strRecentTime = strRecentTime;
        }
        #endregion
        #region Get 함수
        public string getAbsoluteFilePath()
        {
            return m_strAbsoluteFilePath;
        }

        /// <summary>
        /// True only when an end date is set and its year is 9999; an empty date gives false. A
        /// non-empty date that DateTime.Parse cannot read throws.
        /// </summary>
        public bool isUnLimited()
        {
            if (m_strEndDate.Equals(""))
            {
                return false;
            }

            if (DateTime.Parse(m_strEndDate).Year == 9999)
            {
                return true;
            }

            return false;
        }

        public bool isDRM()
        {
            // Every value except "0" counts as DRM, including an empty string passed to setDRM.
            if (m_strDRM.Equals("0") == false)
            {
                return true;
            }

            return false;
        }

        public bool isExistContent()
        {
            if (m_strExistContent.Equals("1") == true)
            {
                return true;
            }

            return false;
        }

        public string getContentType()
        {
            return m_strContentType;
        }

        public bool isContentType_ImgBook()
        {
            // Both "01" and "02" mark an image book; every other code, including the default "00",
            // does not.
            if (m_strContentType.Equals("01") == true ||
                m_strContentType.Equals("02") == true)
            {
                return true;
            }

            return false;
        }

        public bool isReadDirection_Reverse()
        {
            // Only "0" means reverse; every other value, including an unexpected one, reads
            // forward.
            if (m_strReadDirection.Equals("0") == true)
            { // 0 : 역방향 // 1 : 순방향
                return true;
            }

            return false;
        }

        public string getFileType()
        {
            return m_strFileType;
        }

        public string getIdentifier()
        {
            return m_strIdentifier;
        }

        public string getIsbn()
        {
            return m_strIsbn;
        }

        public string getTitle()
        {
            return m_strTitle;
        }

        public string getAuthor()
        {
            return m_strAuthor;
        }

        public string getCompany()
        {
            return m_strCompany;
        }

        public string getPubDate()
        {
            return m_strPubDate;
        }

        public string getRegTime()
        {
            return m_strRegTime;
        }

        public string getDescription()
        {
            return m_strDescription;
        }

        public int getTocIndex()
        {
            // -1 (never set) maps to 1, the first entry, because TOC indices are 1-based in
            // getBookTocPath.
            if (m_nTocIndex == -1)
            {
                return 1;
            }

            return m_nTocIndex;
        }

        public int getPageIndex()
        {
            return m_nPageIndex;
        }

        public int getStartNodeType()
        {
            return m_nSNodeType;
        }

        /// <summary>
        /// Returns the saved node type only when the caller's TOC path equals the one recorded by
        /// changeBookData, and -1 otherwise. The path is not stored in BookData.xml, so after a
        /// fresh load any non-empty path gets -1 until changeBookData runs.
        /// </summary>
        public int getStartNodeType(string strTocPath)
        {
            if (m_strTocPath.Equals(strTocPath) == true)
            {
                return m_nSNodeType;
            }

            return -1;
        }

        public int getStartPosition()
        {
            return m_nSPosition;
        }

        public string getRecentTime()
        {
            return m_strRecentTime;
        }
        #endregion
        #region 삭제
        /// <summary>
        /// Drops the in-memory cover, then deletes the whole root folder through
        /// Utility.deleteFileAll. Any exception gives false, and the object keeps its fields either
        /// way.
        /// </summary>
        public virtual bool deleteBookItem()
        {
            try
            {
                if (mCoverImage != null)
                {
                    mCoverImage.Dispose();
                    mCoverImage = null;
                }

                Utility.deleteFileAll(m_strRootPath);

            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Load/Save
        /// <summary>
        /// Loads from disk in a fixed order: BookInfo.xml must exist and parse, which also reads
        /// the end date from RO.xml, then BookData.xml, then the thumbnail. A failed step returns
        /// false and leaves the fields read so far assigned. The TOC and user-data lists are not
        /// loaded here; loadMetadata loads them.
        /// </summary>
        public virtual bool load(Manager mgr)
        {
            // BookInfo파일이 존재하는지 확인하고 정상적으로 존재해야만 리턴
            if (File.Exists(m_strBookInfoFilePath) == false)
            {
                return false;
            }

            // BookInfo 로딩
            if (readBookInfo(mgr) == false)
            {
                return false;
            }

            // BookData 로딩
            if (_loadBookData() == false)
            {
                return false;
            }

            // Thumb.png 파일이 있으면 Bitmap 으로 변환
            loadCover();

            return true;
        }

        /// <summary>
        /// TOC first and lists second, because loadLists fills a missing TPath from the TOC index
        /// through getBookTocPath, which returns "" while m_listToc is empty.
        /// </summary>
        public void loadMetadata()
        {
            loadBookToc();
            loadLists();
        }

        /// <summary>
        /// Reads only BookData.xml, BookToc.xml and BookLists.xml. BookInfo.xml, the RO end date
        /// and the cover are skipped, and all results are ignored.
        /// </summary>
        public void load_AX_Partner()
        {
            _loadBookData();
            loadMetadata();

        }

        public Boolean existBookData()
        {
            return Utility.existFile(m_strBookDataFilePath);
        }

        /// <summary>
        /// Writes BookData.xml only when changeBookData marked it dirty. A failed write is retried
        /// once, and the flag is cleared even if the retry also fails, so the position is not
        /// written again until the next changeBookData.
        /// </summary>
        public void saveBookData()
        {
            if (m_bSaveData == true)
            {
                if (_saveBookData() == false)
                {
                    _saveBookData();
                }

                m_bSaveData = false;
            }
        }

        /// <summary>
        /// Same once-retried, flag-driven write for BookLists.xml. It returns true whether or not
        /// anything was written or the write succeeded.
        /// </summary>
        public Boolean saveLists()
        {
            if (m_bSaveLists == true)
            {
                if (_saveLists() == false)
                {
                    _saveLists();
                }

                m_bSaveLists = false;
            }

            return true;
        }
        #endregion
        #region XML 파일 처리부분

        #region BookInfo : 도서정보 담겨 있는 xml 파일 ex) %appdata%/[UUID]/11_000FB8BF0F011601357E/BookInfo.xml
        /// <summary>
        /// Fills the metadata fields from BookInfo.xml. The root must be named Book and have
        /// children, and each known child is matched by name, so element order does not matter and
        /// unknown elements such as Content and FileType are skipped. Any exception, including a
        /// missing or malformed file, returns false before the end date is read.
        /// </summary>
        protected virtual Boolean readBookInfo(Manager mgr)
        {
            try
            {
                XmlDocument myXmlDoc = new XmlDocument();
                // With no resolver, the parser does not fetch external resources that the file
                // refers to.
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load(m_strBookInfoFilePath);

                XmlElement rootNode = myXmlDoc.DocumentElement;
                if (rootNode.Name.Equals("Book") == false)
                {
                    return false;
                }

                // 노드는 있어야 한다.
                if (rootNode.HasChildNodes == false)
                {
                    return false;
                }

                XmlNodeList listEles = rootNode.ChildNodes;
                for (int i = 0; i < listEles.Count; i++)
                {
                    XmlNode childNode = listEles.Item(i);
                    string strChildName = childNode.Name;
                    if (strChildName.Equals("UKey")) // 보안키
                    {
                        // FirstChild is the text or CDATA node and its InnerText is the value. An
                        // empty element has no first child, so the field keeps its previous value;
                        // the same holds for every element below.
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strMivaLiaKey = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("CateKey")) // 카테고리
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            mCategoryKey = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("EPubVer")) // 에펍버전
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strEPubVer = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("EPubTocPath")) // 에펍 tocPath
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strEPubTocFilePath = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("IdentKey")) // 유니크키
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strIdentKey = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("AbsFilePath")) // 책 절대경로
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {

                            m_strAbsoluteFilePath = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("DRM")) // 원격저작여부
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strDRM = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("CType")) // 이미지북여부
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strContentType = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("RD")) // 책방향
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strReadDirection = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("HelpGuideUiVible")) // 책 읽기 방법보기
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            try
                            {
                                // A non-numeric value falls back to hidden instead of failing the
                                // whole read.
                                this.mHelpGuideUIVisible = int.Parse(eleChild.InnerText);
                            }
                            catch (Exception e)
                            {
                                this.mHelpGuideUIVisible = ConfigValue.gHelpGuideUi_InVisible; // 0 : 숨김, 1 : 보임
                            }
                        }
                    }
                    else if (strChildName.Equals("FType")) // 일반 에펍
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strFileType = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Identifier")) // 유니크키
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strIdentifier = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Isbn")) // isbn
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strIsbn = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Title")) // 제목
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strTitle = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Author")) // 작가
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strAuthor = eleChild.InnerText;
                            // Same two-space placeholder rule as setAuthor.
                            if (m_strAuthor.Equals(""))
                            {
                                m_strAuthor = "  ";
                            }
                        }
                    }
                    else if (strChildName.Equals("Company")) // 출판사
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strCompany = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("PubDate")) // 발행일
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strPubDate = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("RegTime")) // 보관함 보관일
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strRegTime = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("BuyDate")) // 구매일
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strBuyDate = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("ExistContent")) // 다운로드 여부
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            // The download state is restored from ExistContent only; the Content
                            // element that saveBookInfo also writes is not read.
                            m_strExistContent = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Des")) // 책설명
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strDescription = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("MbrLibSq")) // 회원도서관 일련번호
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strMbrLibSq = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Adult")) // 성인도서 여부
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strAdult = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("Printable")) // 인쇄가능
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strPrintable = eleChild.InnerText;
                        }
                    }
                    else if (strChildName.Equals("BuyCode")) // 유/무 료 표현
                    {
                        XmlNode eleChild = childNode.FirstChild;
                        if (eleChild != null)
                        {
                            m_strBuyCode = eleChild.InnerText;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }

            // The end date is read with the MivaLia key just loaded from UKey, so this call must
            // come after the loop.
            m_strEndDate = RO.readRO(mgr, m_strMivaLiaKey, m_strROFilePath);
            return true;
        }

        /// <summary>
        /// Builds the XML by string concatenation. Only Title, Author, Company, PubDate and Des are
        /// wrapped in CDATA; the other values are escaped. Exceptions are swallowed and the
        /// method always returns true.
        /// </summary>
        public virtual Boolean saveBookInfo(Manager mgr)
        {
            try
            {
                // File.Create replaces any existing BookInfo.xml, so every save rewrites the file
                // in full.
                FileStream fsBookInfo = File.Create(m_strBookInfoFilePath);
                StreamWriter sWriterInfo = new StreamWriter(fsBookInfo, System.Text.Encoding.UTF8);
                // The root carries grp="0". readBookInfo matches children by name, so the order of
                // elements written here does not matter when reading back.
                sWriterInfo.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Book grp=\"0\"><UKey>");

                // 보안키
                sWriterInfo.Write(SecurityElement.Escape(m_strMivaLiaKey));

                // 카테고리
                sWriterInfo.Write("</UKey><CateKey>");
                sWriterInfo.Write(SecurityElement.Escape(mCategoryKey));

                // 에펍버전
                sWriterInfo.Write("</CateKey><EPubVer>");
                sWriterInfo.Write(SecurityElement.Escape(m_strEPubVer));

                // 에펍 tocPath
                sWriterInfo.Write("</EPubVer><EPubTocPath>");
                sWriterInfo.Write(SecurityElement.Escape(m_strEPubTocFilePath));

                // 유니크키
                sWriterInfo.Write("</EPubTocPath><IdentKey>");
                sWriterInfo.Write(SecurityElement.Escape(m_strIdentKey));

                // 절대 경로
                sWriterInfo.Write("</IdentKey><AbsFilePath>");
                sWriterInfo.Write(SecurityElement.Escape(m_strAbsoluteFilePath));

                // 유니크키
                sWriterInfo.Write("</AbsFilePath><Identifier>");
                sWriterInfo.Write(SecurityElement.Escape(m_strIdentifier));

                // 원격저작여부
                sWriterInfo.Write("</Identifier><DRM>");
                sWriterInfo.Write(SecurityElement.Escape(m_strDRM));

                // 다운로드 여부
                sWriterInfo.Write("</DRM><Content>");
                // The download flag is written twice, as Content here and as ExistContent further
                // down; readBookInfo restores it only from ExistContent.
                sWriterInfo.Write(SecurityElement.Escape(m_strExistContent));

                // 책type
                sWriterInfo.Write("</Content><CType>");
                sWriterInfo.Write(SecurityElement.Escape(m_strContentType));

                // 책방향
                sWriterInfo.Write("</CType><RD>");
                sWriterInfo.Write(SecurityElement.Escape(m_strReadDirection));

                // 책 읽기 방법보기
                sWriterInfo.Write("</RD><HelpGuideUiVible>");
                // Written as a plain integer, which readBookInfo parses back with int.Parse.
                sWriterInfo.Write(mHelpGuideUIVisible.ToString());

                // 일반 에펍
                sWriterInfo.Write("</HelpGuideUiVible><FType>");
                sWriterInfo.Write(SecurityElement.Escape(m_strFileType));

                // isbn
                sWriterInfo.Write("</FType><Isbn>");
                sWriterInfo.Write(SecurityElement.Escape(m_strIsbn));

                // 제목
                sWriterInfo.Write("</Isbn><Title><![CDATA[");
                // Title, author, company, publication date and description go into CDATA, so they
                // may contain < and & without entity escaping.
                sWriterInfo.Write(m_strTitle);

                // 작가
                sWriterInfo.Write("]]></Title><Author><![CDATA[");
                sWriterInfo.Write(m_strAuthor);

                // 출판사
                sWriterInfo.Write("]]></Author><Company><![CDATA[");
                sWriterInfo.Write(m_strCompany);

                // 발행일
                sWriterInfo.Write("]]></Company><PubDate><![CDATA[");
                sWriterInfo.Write(m_strPubDate);

                // 보관함 보관일
                sWriterInfo.Write("]]></PubDate><RegTime>");
                sWriterInfo.Write(SecurityElement.Escape(m_strRegTime));

                // 구매일
                sWriterInfo.Write("</RegTime><BuyDate>");
                sWriterInfo.Write(SecurityElement.Escape(m_strBuyDate));

                // 다운로드 여부
                sWriterInfo.Write("</BuyDate><ExistContent>");
                sWriterInfo.Write(SecurityElement.Escape(m_strExistContent));

                // 책설명
                sWriterInfo.Write("</ExistContent><Des><![CDATA[");
                sWriterInfo.Write(m_strDescription);

                // 회원중심도서관 sq
                sWriterInfo.Write("]]></Des><MbrLibSq>");
                sWriterInfo.Write(SecurityElement.Escape(m_strMbrLibSq));

                // 성인도서 여부
                sWriterInfo.Write("</MbrLibSq><Adult>");
                sWriterInfo.Write(SecurityElement.Escape(m_strAdult));

                // epub type
                sWriterInfo.Write("</Adult><FileType>");
                // FileType repeats m_strFileType, which is already written as FType; readBookInfo
                // reads only FType.
                sWriterInfo.Write(SecurityElement.Escape(m_strFileType));

                // 인쇄가능 여부
                sWriterInfo.Write("</FileType><Printable>");
                sWriterInfo.Write(SecurityElement.Escape(m_strPrintable));

                // root 종료태그
                sWriterInfo.Write("</Printable></Book>");

                sWriterInfo.Flush();

                sWriterInfo.Close();
            }
            catch (Exception e)
            {
            }

            // RO.xml is written only when an end date is known, so saving a book with no end date
            // leaves any existing RO.xml as it is.
            if (m_strEndDate.Equals("") == false)
            {
                RO.saveRO(mgr, m_strMivaLiaKey, m_strEndDate, m_strROFilePath);
            }

            return true;
        }
        #endregion
        #region BookData : 책마다 북마크,밑줄,메모..등 저장 데이
        /// <summary>
        /// Records the reading position only when bThisBookView is true and marks BookData.xml
        /// dirty; the file itself is written by a later saveBookData. The TOC path is kept in
        /// memory only.
        /// </summary>
        public void changeBookData(Boolean bThisBookView,
            int nTocIndex, string strTocPath, int nSNodeType, int nPosition, int nPageIndex)
        {
            if (bThisBookView == false)
            {
                return;
            }

            m_bSaveData = true;

            m_nTocIndex = nTocIndex;
            m_strTocPath = strTocPath;
            m_nSNodeType = nSNodeType;
            m_nSPosition = nPosition;

            m_nPageIndex = nPageIndex;
        }

        private Boolean _loadBookData()
        {
            if (File.Exists(m_strBookDataFilePath) == false)
            {
                // A missing BookData.xml means no saved position, which is not an error; the
                // position fields keep -1.
                return true;
            }

            try
            {
                XmlDocument myXmlDoc = new XmlDocument();
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load(m_strBookDataFilePath);

                XmlElement rootNode = myXmlDoc.DocumentElement;
                // Only a Data root with children is accepted; anything else returns false and load
                // stops there.
                if (rootNode.Name.Equals("Data") == false)
                {
                    return false;
                }

                // 노드는 있어야 한다.
                if (rootNode.HasChildNodes == false)
                {
                    return false;
                }

                XmlNodeList listEles = rootNode.ChildNodes;
                // Each value is parsed as it is met. A non-numeric or empty TI, NT, SP or PI
                // throws, the catch returns false, and the fields parsed before it stay set.
                for (int i = 0; i < listEles.Count; i++)
                {
                    XmlNode childNode = listEles.Item(i);
                    string strChildName = childNode.Name;
                    string strChildValue = "";

                    XmlNode eleChild = childNode.FirstChild;
                    if (eleChild != null)
                    {
                        strChildValue = eleChild.InnerText;
                    }

                    if (strChildName.Equals("TI"))
                    {
                        m_nTocIndex = int.Parse(strChildValue);
                    }
                    else if (strChildName.Equals("NT"))
                    {
                        m_nSNodeType = int.Parse(strChildValue);
                    }
                    else if (strChildName.Equals("SP"))
                    {
                        m_nSPosition = int.Parse(strChildValue);
                    }
                    else if (strChildName.Equals("PI"))
                    {
                        m_nPageIndex = int.Parse(strChildValue);
                    }
                    else if (strChildName.Equals("RT"))
                    {
                        m_strRecentTime = strChildValue;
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
        /// Writes the four position integers and, as RT, the current time from Utility.getDatatime
        /// rather than m_strRecentTime, so each save refreshes the last-read time. For example, TI
        /// 3, NT 1, SP 120 and PI 7 give
        /// &lt;Data&gt;&lt;TI&gt;3&lt;/TI&gt;&lt;NT&gt;1&lt;/NT&gt;&lt;SP&gt;120&lt;/SP&gt;&lt;PI&gt;7&lt;/PI&gt;&lt;RT&gt;…&lt;/RT&gt;&lt;/Data&gt;.
        /// </summary>
        private Boolean _saveBookData()
        {
            try
            {
                FileStream bFile = File.Create(m_strBookDataFilePath);
                StreamWriter sWriter = new StreamWriter(bFile, System.Text.Encoding.UTF8);

                sWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Data><TI>");
                sWriter.Write(m_nTocIndex.ToString());

                sWriter.Write("</TI><NT>");
                sWriter.Write(m_nSNodeType.ToString());

                sWriter.Write("</NT><SP>");
                sWriter.Write(m_nSPosition.ToString());

                sWriter.Write("</SP><PI>");
                sWriter.Write(m_nPageIndex.ToString());

                sWriter.Write("</PI><RT>");
                sWriter.Write(Utility.getDatatime());

                sWriter.Write("</RT></Data>");

                sWriter.Flush();

                sWriter.Close();
                bFile.Close();
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }
        #endregion
        #region BookLists :
        /// <summary>
        /// Rebuilds bookmarks, highlights and memos from BookLists.xml. The lists are cleared
        /// first, so a reload never duplicates entries, and a missing or malformed file leaves them
        /// empty and returns false. Children other than B, H and M are ignored.
        /// </summary>
        public bool loadLists()
        {
            m_listBookMark.Clear();
            m_listHighlight.Clear();
            m_listMemo.Clear();

            try
            {
                XmlDocument myXmlDoc = new XmlDocument();
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load(m_strBookListFilePath);

                XmlElement rootNode = myXmlDoc.DocumentElement;
                if (rootNode.Name.Equals("Lists") == false)
                {
                    return false;
                }

                // 노드는 있어야 한다.
                if (rootNode.HasChildNodes == false)
                {
                    return false;
                }
                // Counts entries whose TPath had to be derived from the TOC. If there are any, the
                // file is rewritten right away so that the repaired paths are stored.
                int nErrors = 0;
                XmlNodeList listEles = rootNode.ChildNodes;
                for (int i = 0; i < listEles.Count; i++)
                {
                    XmlNode childNode = listEles.Item(i);
                    string strChildName = childNode.Name;
                    if (strChildName.Equals("B"))
                    {
                        if (_loadBookmark(childNode) == false)
                        {
                            nErrors++;
                        }
                    }
                    else if (strChildName.Equals("H"))
                    {
                        if (_loadHighlight(childNode) == false)
                        {
                            nErrors++;
                        }
                    }
                    else if (strChildName.Equals("M"))
                    {
                        if (_loadMemo(childNode) == false)
                        {
                            nErrors++;
                        }
                    }
                }
                if (nErrors > 0)
                {
                    _saveLists();
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one bookmark from a B element and always appends it, returning false only when
        /// TPath was empty and had to be derived. A non-numeric TIndex, SType or SIndex throws into
        /// loadLists' catch, which stops loading the remaining entries.
        /// </summary>
        private bool _loadBookmark(XmlNode rootChildNode)
        {
            BookMark bookmark = new BookMark();

            XmlNodeList listEles = rootChildNode.ChildNodes;
            for (int i = 0; i < listEles.Count; i++)
            {
                XmlNode childNode = listEles.Item(i);
                string strChildName = childNode.Name;
                string strChildValue = "";

                XmlNode eleChild = childNode.FirstChild;
                if (eleChild != null)
                {
                    strChildValue = eleChild.InnerText;
                }

                if (strChildName.Equals("TIndex"))
                {
                    bookmark.m_nTocIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("TPath"))
                {
                    // TPath is trimmed so that surrounding whitespace does not break the exact
                    // string comparisons in the info, page and delete methods.
                    strChildValue = strChildValue.Trim();
                    bookmark.m_strTocPath = strChildValue;
                }
                else if (strChildName.Equals("SType"))
                {
                    bookmark.m_nSNodeType = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("SIndex"))
                {
                    bookmark.m_nSIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("Date"))
                {
                    bookmark.m_strDate = strChildValue;
                }
                else if (strChildName.Equals("Data"))
                {
                    bookmark.m_strData = strChildValue;
                }
            }

            bool bRet = true;
            if (bookmark.m_strTocPath.Equals(""))
            {
                // An empty path is rebuilt from the 1-based TOC index; TIndex 2, for example,
                // takes m_listToc[1].m_strHref. With no TOC loaded the result stays "".
                bookmark.m_strTocPath = getBookTocPath(bookmark.m_nTocIndex);
                bRet = false;
            }

            m_listBookMark.Add(bookmark);
            return bRet;
        }

        /// <summary>
        /// Same scheme as _loadBookmark for H elements, adding the end index EIndex.
        /// </summary>
        private bool _loadHighlight(XmlNode rootChildNode)
        {
            UserDataEx highlight = new UserDataEx();

            XmlNodeList listEles = rootChildNode.ChildNodes;
            for (int i = 0; i < listEles.Count; i++)
            {
                XmlNode childNode = listEles.Item(i);
                string strChildName = childNode.Name;
                string strChildValue = "";

                XmlNode eleChild = childNode.FirstChild;
                if (eleChild != null)
                {
                    strChildValue = eleChild.InnerText;
                }

                if (strChildName.Equals("TIndex"))
                {
                    highlight.m_nTocIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("TPath"))
                {
                    strChildValue = strChildValue.Trim();
                    highlight.m_strTocPath = strChildValue;
                }
                else if (strChildName.Equals("SType"))
                {
                    highlight.m_nSNodeType = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("SIndex"))
                {
                    highlight.m_nSIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("Date"))
                {
                    highlight.m_strDate = strChildValue;
                }
                else if (strChildName.Equals("Data"))
                {
                    highlight.m_strData = strChildValue;
                }
                else if (strChildName.Equals("EIndex"))
                {
                    highlight.m_nEIndex = int.Parse(strChildValue);
                }
            }

            bool bRet = true;
            if (highlight.m_strTocPath.Equals(""))
            {
                highlight.m_strTocPath = getBookTocPath(highlight.m_nTocIndex);
                bRet = false;
            }

            m_listHighlight.Add(highlight);
            return bRet;
        }

        /// <summary>
        /// Same scheme for M elements, adding EIndex and the memo's Comment.
        /// </summary>
        private bool _loadMemo(XmlNode rootChildNode)
        {
            UserDataEx memo = new UserDataEx();

            XmlNodeList listEles = rootChildNode.ChildNodes;
            for (int i = 0; i < listEles.Count; i++)
            {
                XmlNode childNode = listEles.Item(i);
                string strChildName = childNode.Name;
                string strChildValue = "";

                XmlNode eleChild = childNode.FirstChild;
                if (eleChild != null)
                {
                    strChildValue = eleChild.InnerText;
                }

                if (strChildName.Equals("TIndex"))
                {
                    memo.m_nTocIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("TPath"))
                {
                    strChildValue = strChildValue.Trim();
                    memo.m_strTocPath = strChildValue;
                }
                else if (strChildName.Equals("SType"))
                {
                    memo.m_nSNodeType = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("SIndex"))
                {
                    memo.m_nSIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("Date"))
                {
                    memo.m_strDate = strChildValue;
                }
                else if (strChildName.Equals("Data"))
                {
                    memo.m_strData = strChildValue;
                }
                else if (strChildName.Equals("EIndex"))
                {
                    memo.m_nEIndex = int.Parse(strChildValue);
                }
                else if (strChildName.Equals("Comment"))
                {
                    memo.m_strComment = strChildValue;
                }
            }

            bool bRet = true;
            if (memo.m_strTocPath.Equals(""))
            {
                memo.m_strTocPath = getBookTocPath(memo.m_nTocIndex);
                bRet = false;
            }

            m_listMemo.Add(memo);
            return bRet;
        }

        /// <summary>
        /// Rewrites BookLists.xml in full: all bookmarks, then all highlights, then all memos
        /// inside one Lists root. loadLists dispatches by element name, so this order does not
        /// affect reading.
        /// </summary>
        private bool _saveLists()
        {
            try
            {
                FileStream fsBmklist = File.Create(m_strBookListFilePath);
                StreamWriter sWriter = new StreamWriter(fsBmklist, System.Text.Encoding.UTF8);
                sWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Lists>");

                _saveBookmark(sWriter);
                _saveHighlight(sWriter);
                _saveMemo(sWriter);

                sWriter.Write("</Lists>");

                sWriter.Flush();

                sWriter.Close();

                sWriter.Close();
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        bool _saveBookmark(StreamWriter sw)
        {
            try
            {
                foreach (BookMark item in m_listBookMark)
                {
                    sw.Write("<B><TIndex>");
                    sw.Write(item.m_nTocIndex.ToString());

                    sw.Write("</TIndex><TPath>");
                    sw.Write(item.m_strTocPath);

                    sw.Write("</TPath><SType>");
                    sw.Write(item.m_nSNodeType.ToString());

                    sw.Write("</SType><SIndex>");
                    sw.Write(item.m_nSIndex.ToString());

                    sw.Write("</SIndex><Date>");
                    sw.Write(item.m_strDate);

                    // Data goes into CDATA; TPath and Date are written as they are.
                    sw.Write("</Date><Data><![CDATA[");
                    sw.Write(item.m_strData);

                    sw.Write("]]></Data></B>");
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        bool _saveHighlight(StreamWriter sw)
        {
            try
            {
                foreach (UserDataEx item in m_listHighlight)
                {
                    sw.Write("<H><TIndex>");
                    sw.Write(item.m_nTocIndex.ToString());

                    sw.Write("</TIndex><TPath>");
                    sw.Write(item.m_strTocPath);

                    sw.Write("</TPath><SType>");
                    sw.Write(item.m_nSNodeType.ToString());

                    sw.Write("</SType><SIndex>");
                    sw.Write(item.m_nSIndex.ToString());

                    sw.Write("</SIndex><Date>");
                    sw.Write(item.m_strDate);

                    sw.Write("</Date><Data><![CDATA[");
                    sw.Write(item.m_strData);

                    // EIndex closes each H entry and is read back by _loadHighlight.
                    sw.Write("]]></Data><EIndex>");
                    sw.Write(item.m_nEIndex.ToString());
                    sw.Write("</EIndex></H>");
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        bool _saveMemo(StreamWriter sw)
        {
            try
            {
                foreach (UserDataEx item in m_listMemo)
                {
                    sw.Write("<M><TIndex>");
                    sw.Write(item.m_nTocIndex.ToString());

                    sw.Write("</TIndex><TPath>");
                    sw.Write(item.m_strTocPath);

                    sw.Write("</TPath><SType>");
                    sw.Write(item.m_nSNodeType.ToString());

                    sw.Write("</SType><SIndex>");
                    sw.Write(item.m_nSIndex.ToString());

                    sw.Write("</SIndex><Date>");
                    sw.Write(item.m_strDate);

                    sw.Write("</Date><Data><![CDATA[");
                    sw.Write(item.m_strData);

                    sw.Write("]]></Data><EIndex>");
                    sw.Write(item.m_nEIndex.ToString());

                    // The comment text is wrapped in CDATA like Data.
                    sw.Write("</EIndex><Comment><![CDATA[");
                    sw.Write(item.m_strComment);

                    sw.Write("]]></Comment></M>");
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }
        #endregion
        #region Bookmark
        public int getBookMarkPageIndex(int nLocationIndex)
        {
            try
            {
                // An index outside the list throws ArgumentOutOfRangeException, which is caught
                // and turned into page 1.
                return m_listBookMark[nLocationIndex].m_nPageIndex;
            }
            catch (Exception e)
            {
            }
            return 1;
        }

        public List<BookMark> getBookMarkList()
        {
            return m_listBookMark;
        }

        /// <summary>
        /// Marks the lists dirty even when the bookmark already exists. A duplicate is one with the
        /// same TOC path and page index; otherwise the bookmark is appended and the list is
        /// re-sorted by TOC index, then page.
        /// </summary>
        public void addBookMark(int nTocIndex, string strTocPath,
            int nSNodeType, int nSIndex, string strData, int nPageIndex)
        {
            m_bSaveLists = true;

            if (this.isHasBookMark(nTocIndex, strTocPath, nPageIndex) == true)
            {
                return;
            }

            m_listBookMark.Add(new BookMark(nTocIndex, strTocPath, nSNodeType,
                                nSIndex, strData, nPageIndex));

            sortBookMark();
        }

        /// <summary>
        /// Appends without a duplicate check or sorting, leaving the page index to whatever the
        /// BookMark constructor sets.
        /// </summary>
        public void addBookMark(int nTocIndex, string strTocPath,
            int nSNodeType, int nSIndex, string strData)
        {
            m_bSaveLists = true;

            m_listBookMark.Add(new BookMark(nTocIndex, strTocPath, nSNodeType,
                                nSIndex, strData));
        }

        /// <summary>
        /// Builds a comma-separated list of {type:N,pos:M} for bookmarks whose TOC path equals
        /// strTocPath, matching on the path alone. For example, two matches with type 1 pos 10 and
        /// type 3 pos 42 give "{type:1,pos:10}, {type:3,pos:42}", and no match gives "".
        /// </summary>
        public string getBookMarkInfo(int nTocIndex, string strTocPath)
        {
            string strInfo = "";

            if (m_listBookMark.Count < 1)
            {
                return strInfo;
            }

            foreach (BookMark item in m_listBookMark)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    if (strInfo.Equals("") == true)
                    {
                        strInfo = "{type:" + item.m_nSNodeType
                            + ",pos:" + item.m_nSIndex + "}";
                    }
                    else {
                        strInfo = strInfo + ", {type:" + item.m_nSNodeType
                            + ",pos:" +
                            item.m_nSIndex + "}";
                    }
                }
            }

            return strInfo;
        }

        /// <summary>
        /// Assigns pages in list order to the bookmarks whose path matches: the i-th match gets
        /// listMSG[i]. A non-numeric value or a too-short array gives -1, so three matches with
        /// {"4","x"} end up with pages 4, -1 and -1. The array is expected in the same order
        /// getBookMarkInfo walks the list.
        /// </summary>
        public void setBookMarkPages(int nTocIndex, string strTocPath, string[] listMSG)
        {
            int i = 0;

            foreach (BookMark item in m_listBookMark)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    try
                    {
                        item.m_nPageIndex = int.Parse(listMSG[i]);
                    }
                    catch (Exception e)
                    {
                        item.m_nPageIndex = -1;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Removes the first bookmark with a matching path and page, then returns at once.
        /// Returning right after Remove keeps the foreach enumerator from moving over a changed
        /// list, which would throw InvalidOperationException. The dirty flag is set only when
        /// something was removed.
        /// </summary>
        public void deleteBookMark(int nTocIndex, string strTocPath, int nPageIndex)
        {
            foreach (BookMark item in m_listBookMark)
            {
                if (strTocPath.Equals(item.m_strTocPath) && nPageIndex == item.m_nPageIndex)
                {
                    m_listBookMark.Remove(item);
                    m_bSaveLists = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The user-data id is the entry's date string; the first bookmark whose m_strDate equals
        /// it is removed.
        /// </summary>
        public void deleteBookMark(string strUserDataId)
        {
            foreach (BookMark item in m_listBookMark)
            {
                if (strUserDataId.Equals(item.m_strDate))
                {
                    m_listBookMark.Remove(item);
                    m_bSaveLists = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Uses the same path-and-page rule that addBookMark and deleteBookMark apply.
        /// </summary>
        public Boolean isHasBookMark(int nTocIndex, string strTocPath, int nPageIndex)
        {
            foreach (BookMark item in m_listBookMark)
            {
                if (strTocPath.Equals(item.m_strTocPath) && nPageIndex == item.m_nPageIndex)
                {
                    return true;
                }
            }

            return false;
        }

        // 목차 순서, 페이지 순서로 정렬
        public class SortBookMark : IComparer<BookMark>
        {
            /// <summary>
            /// Orders by TOC index, then page index, and returns 0 when both are equal. List.Sort
            /// is not stable, so equal entries may change their relative order on each sort.
            /// </summary>
            public int Compare(BookMark object1, BookMark object2)
            {
                int net = 0;
                if (object1.m_nTocIndex > object2.m_nTocIndex)
                {
                    net = 1;
                }
                else if (object1.m_nTocIndex < object2.m_nTocIndex)
                {
                    net = -1;
                }
                else if (object1.m_nPageIndex > object2.m_nPageIndex)
                {
                    net = 1;
                }
                else if (object1.m_nPageIndex < object2.m_nPageIndex)
                {
                    net = -1;
                }

                return net;
            }
        }

        private void sortBookMark()
        {
            SortBookMark comparer = new SortBookMark();
            m_listBookMark.Sort(comparer);
        }
        #endregion
        #region Highlight
        public int getHighlightPageIndex(int nLocationIndex)
        {
            try
            {
                // Out-of-range positions are caught and give page 1, as for bookmarks.
                return m_listHighlight[nLocationIndex].m_nPageIndex;
            }
            catch (Exception e)
            {
            }
            return 1;
        }

        public List<UserDataEx> getHighlightList()
        {
            // Clears the id of the memo last added, so a following addMemoComment no longer
            // targets that memo.
            m_strTempUserDataId = "";
            return m_listHighlight;
        }

        /// <summary>
        /// Appends without a duplicate check, marks the lists dirty and re-sorts by TOC index, then
        /// page. deleteHighlight later matches ids against the entry's m_strDate.
        /// </summary>
        public void addHighlight(int nTocIndex, string strTocPath,
            int nSIndex, int nEIndex, int nPageIndex, string strData, string strDate)
        {
            m_bSaveLists = true;

            m_listHighlight.Add(new UserDataEx(nTocIndex, strTocPath, nSIndex,
                                   nEIndex, nPageIndex, strData, strDate));

            sortHighlight();
        }

        // 목차 순서, 페이지 순서로 정렬
        public class SortHiglight : IComparer<UserDataEx>
        {
            public int Compare(UserDataEx object1, UserDataEx object2)
            {
                int net = 0;
                if (object1.m_nTocIndex > object2.m_nTocIndex)
                {
                    net = 1;
                }
                else if (object1.m_nTocIndex < object2.m_nTocIndex)
                {
                    net = -1;
                }
                else if (object1.m_nPageIndex > object2.m_nPageIndex)
                {
                    net = 1;
                }
                else if (object1.m_nPageIndex < object2.m_nPageIndex)
                {
                    net = -1;
                }

                return net;
            }
        }

        private void sortHighlight()
        {
            SortHiglight comparer = new SortHiglight();
            m_listHighlight.Sort(comparer);
        }

        /// <summary>
        /// Same order-based page assignment as setBookMarkPages: the i-th matching highlight gets
        /// listMSG[i], or -1 if that entry is missing or not numeric.
        /// </summary>
        public void setHighlightPages(int nTocIndex, string strTocPath, string[] listMSG)
        {
            int i = 0;

            foreach (UserDataEx item in m_listHighlight)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    try
                    {
                        item.m_nPageIndex = int.Parse(listMSG[i]);
                    }
                    catch (Exception e)
                    {
                        item.m_nPageIndex = -1;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Removes the first highlight whose date string equals the id and returns right away, for
        /// the same enumeration reason as deleteBookMark.
        /// </summary>
        public void deleteHighlight(string strUserDataId)
        {
            foreach (UserDataEx item in m_listHighlight)
            {
                if (strUserDataId.Equals(item.m_strDate))
                {
                    m_bSaveLists = true;

                    m_listHighlight.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Same {type:N,pos:M} format and path-only matching as getBookMarkInfo, applied to
        /// highlights.
        /// </summary>
        public string getHighlightInfo(int nTocIndex, string strTocPath)
        {
            string strInfo = "";

            foreach (UserDataEx item in m_listHighlight)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    if (strInfo.Equals("") == true)
                    {
                        strInfo = "{type:" + item.m_nSNodeType
                            + ",pos:" +
                            item.m_nSIndex + "}";
                    }
                    else {
                        strInfo = strInfo + ", {type:" +
                            item.m_nSNodeType + ",pos:" + item.m_nSIndex + "}";
                    }
                }
            }

            return strInfo;
        }
        #endregion
        #region memo
        public int getMemoPageIndex(int nLocationIndex)
        {
            try
            {
                return m_listMemo[nLocationIndex].m_nPageIndex;
            }
            catch (Exception e)
            {
            }
            return 1;
        }

        public List<UserDataEx> getMemoList()
        {
            return m_listMemo;
        }

        /// <summary>
        /// Besides appending and sorting, it remembers strDate in m_strTempUserDataId, so that an
        /// addMemoComment call that follows attaches its comment to this memo.
        /// </summary>
        public void addMemo(int nTocIndex, string strTocPath,
            int nSIndex, int nEIndex, int nPageIndex, string strData, string strDate)
        {
            m_bSaveLists = true;
            m_strTempUserDataId = strDate;

            m_listMemo.Add(new UserDataEx(nTocIndex, strTocPath, nSIndex,
                                   nEIndex, nPageIndex, strData, strDate));

            sortMemo();
        }

        /// <summary>
        /// Sets the comment of the first memo whose date equals the id remembered by addMemo. If
        /// none matches, for example after getHighlightList cleared the id, nothing changes and the
        /// dirty flag is left as it was.
        /// </summary>
        public void addMemoComment(string strComment)
        {
            foreach (UserDataEx item in m_listMemo)
            {
                if (m_strTempUserDataId.Equals(item.m_strDate))
                {
                    m_bSaveLists = true;

                    item.m_strComment = strComment;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the comment of the first memo with the given date, or "" when none matches.
        /// </summary>
        public string getMemoComment(string strDate)
        {
            foreach (UserDataEx item in m_listMemo)
            {
                if (strDate.Equals(item.m_strDate))
                {
                    return item.m_strComment;
                }
            }
            return "";
        }

        // 목차 순서, 페이지 순서로 정렬
        public class SortMemo : IComparer<UserDataEx>
        {
            public int Compare(UserDataEx object1, UserDataEx object2)
            {
                int net = 0;
                if (object1.m_nTocIndex > object2.m_nTocIndex)
                {
                    net = 1;
                }
                else if (object1.m_nTocIndex < object2.m_nTocIndex)
                {
                    net = -1;
                }
                else if (object1.m_nPageIndex > object2.m_nPageIndex)
                {
                    net = 1;
                }
                else if (object1.m_nPageIndex < object2.m_nPageIndex)
                {
                    net = -1;
                }

                return net;
            }
        }

        private void sortMemo()
        {
            SortMemo comparer = new SortMemo();
            m_listMemo.Sort(comparer);
        }

        /// <summary>
        /// Same order-based page assignment for memos whose path matches.
        /// </summary>
        public void setMemoPages(int nTocIndex, string strTocPath, string[] listMSG)
        {
            int i = 0;

            foreach (UserDataEx item in m_listMemo)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    try
                    {
                        item.m_nPageIndex = int.Parse(listMSG[i]);
                    }
                    catch (Exception e)
                    {
                        item.m_nPageIndex = -1;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Removes the first memo with that date id and returns at once.
        /// </summary>
        public void deleteMemo(string strUserDataId)
        {
            foreach (UserDataEx item in m_listMemo)
            {
                if (strUserDataId.Equals(item.m_strDate))
                {
                    m_bSaveLists = true;
                    m_listMemo.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Same {type:N,pos:M} listing for memos.
        /// </summary>
        public string getMemoInfo(int nTocIndex, string strTocPath)
        {
            string strInfo = "";
            foreach (UserDataEx item in m_listMemo)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    if (strInfo.Equals("") == true)
                    {
                        strInfo = "{type:" + item.m_nSNodeType
                            + ",pos:" +
                            item.m_nSIndex + "}";
                    }
                    else {
                        strInfo = strInfo + ", {type:" +
                            item.m_nSNodeType + ",pos:" + item.m_nSIndex + "}";
                    }
                }
            }

            return strInfo;
        }

        /// <summary>
        /// Lists highlights first, then memos, for one TOC path, each as {type:"HIGHLIGHT" or
        /// "MEMO", id:"date", startPos:S, endPos:E}. For example, one highlight with id d1 spanning
        /// 5 to 9 and one memo with id d2 spanning 12 to 20 give {type:"HIGHLIGHT", id:"d1",
        /// startPos:5, endPos:9}, {type:"MEMO", id:"d2", startPos:12, endPos:20}.
        /// </summary>
        public string getHighlightMemoInfo(string strTocPath)
        {
            string strInfo = "";

            foreach (UserDataEx item in m_listHighlight)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    if (strInfo.Equals("") == true)
                    {
                        strInfo = "{type:\"HIGHLIGHT\", id:\"" + item.m_strDate
                            + "\", startPos:"
                            + item.m_nSIndex + ", endPos:" + item.m_nEIndex + "}";
                    }
                    else {
                        strInfo = strInfo + ", {type:\"HIGHLIGHT\", id:\"" + item.m_strDate
                           + "\", startPos:"
                           + item.m_nSIndex + ", endPos:" + item.m_nEIndex + "}";
                    }
                }
            }

            foreach (UserDataEx item in m_listMemo)
            {
                if (strTocPath.Equals(item.m_strTocPath))
                {
                    if (strInfo.Equals(""))
                    {
                        strInfo = "{type:\"MEMO\", id:\"" + item.m_strDate
                            + "\", startPos:"
                            + item.m_nSIndex + ", endPos:" + item.m_nEIndex + "}";
                    }
                    else {
                        strInfo = strInfo + ", {type:\"MEMO\", id:\"" + item.m_strDate
                           + "\", startPos:"
                           + item.m_nSIndex + ", endPos:" + item.m_nEIndex + "}";
                    }
                }
            }

            return strInfo;
        }
        #endregion
        #region BookToc
        /// <summary>
        /// Appends a spine entry, splitting the href at '#' into the file part and the fragment.
        /// </summary>
        public void addBookToc(int nDepth, string strId, string strHref, string strTitle)
        {
            BookToc item = new BookToc();

            try
            {
                item.m_strDepth = nDepth.ToString();
            }
            catch (Exception e)
            {
                item.m_strDepth = "1";
            }

            item.m_strId = strId;
            item.m_strTitle = strTitle;

            int i = 0;
            // "ch1.xhtml#sec2" gives href "ch1.xhtml" and fragment "sec2". With no '#' the
            // fragment keeps the BookToc default, and for "a#b#c" everything after the second part
            // is dropped.
            string[] arrayHref = strHref.Split(new char[] { '#' });
            foreach (string item2 in arrayHref)
            {
                if (i == 0)
                {
                    item.m_strHref = item2;
                }
                else if (i == 1)
                {
                    item.m_strFrag = item2;
                    break;
                }

                i++;
            }

            m_listToc.Add(item);
        }

        /// <summary>
        /// Same parsing as addBookToc, but the entry goes to the NCX list.
        /// </summary>
        public void addBookTocNcx(int nDepth, string strId, string strHref, string strTitle)
        {
            BookToc item = new BookToc();

            try
            {
                item.m_strDepth = nDepth.ToString();
            }
            catch (Exception e)
            {
                item.m_strDepth = "1";
            }

            item.m_strId = strId;
            item.m_strTitle = strTitle;

            int i = 0;
            string[] arrayHref = strHref.Split(new char[] { '#' });
            foreach (string item2 in arrayHref)
            {
                if (i == 0)
                {
                    item.m_strHref = item2;
                }
                else if (i == 1)
                {
                    item.m_strFrag = item2;
                    break;
                }

                i++;
            }

            m_listTocNcx.Add(item);
        }

        /// <summary>
        /// Reloads both TOC lists and the cartoon image list from BookToc.xml. The root must be
        /// List with children, and a version attribute other than "2", including a missing one for
        /// which GetAttribute returns "", switches to the older flat format. Version 2 files keep
        /// separate Spine and Ncx sections.
        /// </summary>
        public bool loadBookToc()
        {
            m_listToc.Clear();
            m_listTocNcx.Clear();
            // The cartoon image list is cleared only here. It is refilled only by loadBookTocList,
            // so a version-1 file leaves it empty.
            mResCatoonImg.Clear();

            try
            {
                XmlDocument myXmlDoc = new XmlDocument();
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load(m_strBookTocFilePath);

                XmlElement rootNode = myXmlDoc.DocumentElement;
                if (rootNode.Name.Equals("List") == false)
                {
                    return false;
                }

                // 노드는 있어야 한다.
                if (rootNode.HasChildNodes == false)
                {
                    return false;
                }

                string strVersion = rootNode.GetAttribute("version");
                if (strVersion.Equals("2") == false)
                {
                    return loadBookToc_v1(rootNode); // 버젼 2가 아니면 예전 버전으로 인식
                }

                XmlNodeList listEles = rootNode.ChildNodes;
                for (int i = 0; i < listEles.Count; i++)
                {
                    XmlNode childNode = listEles.Item(i);
                    string strChildName = childNode.Name;
                    if (strChildName.Equals("Spine")) // 목차
                    {
                        // Cartoon images from both the Spine and the Ncx sections are appended to
                        // mResCatoonImg, so an image listed in both appears twice.
                        loadBookTocList(childNode, m_listToc);
                    }
                    else if (strChildName.Equals("Ncx"))
                    {
                        loadBookTocList(childNode, m_listTocNcx);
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
        /// Older format with Item elements directly under List. Each entry is added to both lists
        /// as the same object, so a change made through one list shows in the other.
        /// </summary>
        bool loadBookToc_v1(XmlElement rootNode)
        {
            m_listToc.Clear();
            m_listTocNcx.Clear();

            try
            {
                if (rootNode.Name.Equals("List") == false)
                {
                    return false;
                }

                // 노드는 있어야 한다.
                if (rootNode.HasChildNodes == false)
                {
                    return false;
                }

                XmlNodeList listEles = rootNode.ChildNodes;
                for (int i = 0; i < listEles.Count; i++)
                {
                    XmlNode childNode = listEles.Item(i);
                    string strChildName = childNode.Name;
                    if (strChildName.Equals("Item"))
                    {
                        BookToc toc = new BookToc();

                        XmlNodeList listEles2 = childNode.ChildNodes;
                        for (int j = 0; j < listEles2.Count; j++)
                        {
                            XmlNode childNode2 = listEles2.Item(j);
                            string strChildName2 = childNode2.Name;
                            string strChildValue2 = "";

                            XmlNode eleChild = childNode2.FirstChild;
                            if (eleChild != null)
                            {
                                strChildValue2 = eleChild.InnerText;
                            }

                            if (strChildName2.Equals("Dep"))
                            {
                                toc.m_strDepth = strChildValue2;
                            }
                            else if (strChildName2.Equals("Id"))
                            {
                                toc.m_strId = strChildValue2;
                            }
                            else if (strChildName2.Equals("Href"))
                            {
                                toc.m_strHref = strChildValue2;
                            }
                            else if (strChildName2.Equals("Frag"))
                            {
                                toc.m_strFrag = strChildValue2;
                            }
                            else if (strChildName2.Equals("Title"))
                            {
                                toc.m_strTitle = strChildValue2;
                            }
                        }

                        m_listToc.Add(toc);
                        m_listTocNcx.Add(toc);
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
        /// Parses the Item children of a Spine or Ncx section into BookToc entries and appends them
        /// to the given list. Catoon/Img values are attached to the entry through addResImg and
        /// also collected book-wide in mResCatoonImg, in file order.
        /// </summary>
        void loadBookTocList(XmlNode rootNode, List<BookToc> listTocList)
        {
            XmlNodeList listEles = rootNode.ChildNodes;
            for (int i = 0; i < listEles.Count; i++)
            {
                XmlNode childNode = listEles.Item(i);
                string strChildName = childNode.Name;
                if (strChildName.Equals("Item"))
                {
                    BookToc toc = new BookToc();

                    XmlNodeList listEles2 = childNode.ChildNodes;
                    for (int j = 0; j < listEles2.Count; j++)
                    {
                        XmlNode childNode2 = listEles2.Item(j);
                        string strChildName2 = childNode2.Name;
                        string strChildValue2 = "";

                        XmlNode eleChild = childNode2.FirstChild;
                        if (eleChild != null)
                        {
                            strChildValue2 = eleChild.InnerText;
                        }

                        if (strChildName2.Equals("Dep"))
                        {
                            toc.m_strDepth = strChildValue2;
                        }
                        else if (strChildName2.Equals("Id"))
                        {
                            toc.m_strId = strChildValue2;
                        }
                        else if (strChildName2.Equals("Href"))
                        {
                            toc.m_strHref = strChildValue2;
                        }
                        else if (strChildName2.Equals("Frag"))
                        {
                            toc.m_strFrag = strChildValue2;
                        }
                        else if (strChildName2.Equals("Title"))
                        {
                            toc.m_strTitle = strChildValue2;
                        }
                        else if (strChildName2.Equals("Catoon"))
                        {
                            XmlNodeList listEles3 = childNode2.ChildNodes;
                            for (int k = 0; k < listEles3.Count; k++)
                            {
                                XmlNode childNode3 = listEles3.Item(k);
                                string strChildName3 = childNode3.Name;
                                string strChildValue3 = "";

                                XmlNode eleChild2 = childNode3.FirstChild;
                                if (eleChild2 != null)
                                {
                                    strChildValue3 = eleChild2.InnerText;
                                }

                                if (strChildName3.Equals("Img"))
                                {
                                    toc.addResImg(strChildValue3);
                                    mResCatoonImg.Add(strChildValue3);
                                }
                            }
                        }
                    }
                    listTocList.Add(toc);
                }
            }
        }

        /// <summary>
        /// Retries a failed write once and returns true whatever the outcome.
        /// </summary>
        public bool saveBookToc()
        {
            if (_saveBookToc() == false)
            {
                _saveBookToc();
            }

            return true;
        }

        private bool _saveBookToc()
        {
            try
            {
                FileStream fsBookToc = File.Create(m_strBookTocFilePath);
                StreamWriter sWriter = new StreamWriter(fsBookToc, System.Text.Encoding.UTF8);
                // Always written as version 2 with separate Spine and Ncx sections, so a book
                // loaded from a version-1 file is stored in the newer format on its next save.
                sWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><List version=\"2\">");

                // 목차
                sWriter.Write("<Spine>");
                foreach (BookToc toc in m_listToc)
                {
                    toc.saveToc(sWriter);
                }
                sWriter.Write("</Spine>");
                sWriter.Write("<Ncx>");
                foreach (BookToc toc in m_listTocNcx)
                {
                    toc.saveToc(sWriter);
                }
                sWriter.Write("</Ncx>");
                sWriter.Write("</List>");

                sWriter.Flush();

                sWriter.Close();
                fsBookToc.Close();
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        public Boolean isPrevtToc(int nTocIndex)
        {
            // True for any index above 0: 1 gives true and 0 gives false.
            if (nTocIndex <= 0)
            {
                return false;
            }

            return true;
        }

        public Boolean isNextToc(int nTocIndex)
        {
            // True while the index does not exceed the spine count; with 5 entries, 5 gives true
            // and 6 gives false.
            if (nTocIndex <= m_listToc.Count)
            {
                return true;
            }

            return false;
        }

        public string getBookTocPath(int nTocIndex) // 인덱스는 1부터 시작하고 배열은 0부터 시작 이므로 -1 처리
        {
            // Index 1 reads m_listToc[0]. An index of 0 or one past the end throws
            // ArgumentOutOfRangeException, which is caught and yields "".
            nTocIndex--;

            try
            {
                return m_listToc[nTocIndex].m_strHref;
            }
            catch (Exception e)
            {
            }

            return "";
        }

        /// <summary>
        /// Same 1-based lookup, also returning the fragment after '#'; an out-of-range index sets
        /// both results to "".
        /// </summary>
        public string getBookTocPath(int nTocIndex, out string sbFragment)
        {
            nTocIndex--;

            try
            {
                BookToc toc = m_listToc[nTocIndex];
                sbFragment = toc.m_strFrag;
                return toc.m_strHref;
            }
            catch (Exception e)
            {
            }
            sbFragment = "";
            return "";
        }

        public List<BookToc> getTocList()
        {
            return m_listToc;
        }

        public List<BookToc> getTocListNcx()
        {
            return m_listTocNcx;
        }

        /// <summary>
        /// 1-based title lookup; an out-of-range index gives "".
        /// </summary>
        public string getTocTitle(int nTocIndex)
        {
            nTocIndex--;

            try
            {
                return m_listToc[nTocIndex].m_strTitle;
            }
            catch (Exception e)
            {
            }

            return "";
        }

        /// <summary>
        /// Searches the NCX list, not the spine, for the first entry whose href contains
        /// strAbsolutePath as a substring; no match gives "".
        /// </summary>
        public string getTocTitleByAbsolutePath(string strAbsolutePath)
        {
            try
            {
                for (int i = 0; i < m_listTocNcx.Count; i++)
                {
                    if (m_listTocNcx[i].m_strHref.IndexOf(strAbsolutePath) >= 0)
                    {
                        return m_listTocNcx[i].m_strTitle;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return "";
        }

        /// <summary>
        /// Searches the spine the other way round: the first entry whose href occurs inside
        /// strAbsolutePath wins, and its 1-based position is returned. For example, a path ending
        /// in "/ch2.xhtml" with hrefs "ch1.xhtml" and "ch2.xhtml" returns 2. An empty href matches
        /// every path because IndexOf("") is 0.
        /// </summary>
        public int getTocIndexByAbsolutePath(string strAbsolutePath)
        {
            try
            {
                for (int i = 1; i <= m_listToc.Count; i++)
                {
                    if (strAbsolutePath.IndexOf(m_listToc[i - 1].m_strHref) >= 0)
                    {
                        return i;
                    }
                }
            }
            catch (Exception e)
            {
            }

            // No match returns 1, the same value as a match on the first entry.
            return 1;
        }

        /// <summary>
        /// 1-based id lookup; an out-of-range index gives "".
        /// </summary>
        public string getTocId(int nTocIndex)
        {
            nTocIndex--;

            try
            {
                return m_listToc[nTocIndex].m_strId;
            }
            catch (Exception e)
            {
            }

            return "";
        }
        #endregion
        #region 이미지 추출
        /// <summary>
        /// Asks each spine entry to extract its images into the book folder; NCX entries are not
        /// visited.
        /// </summary>
        public void extractResImg()
        {
            foreach (BookToc item in m_listToc)
            {
                item.extractResImgFromFile(m_strRootPath);
            }
        }

        /// <summary>
        /// DRM variant: each spine entry gets the manager and this book along with the root folder.
        /// </summary>
        public void extractResDrmImg(Manager mgr)
        {
            foreach (BookToc item in m_listToc)
            {
                item.extractResImgFromDrmFile(mgr, this, m_strRootPath);
            }
        }

        public int getResCatoonImgSize()
        {
            return mResCatoonImg.Count;
        }

        /// <summary>
        /// Index into the collected cartoon images; an out-of-range index is caught and gives "".
        /// </summary>
        public string getResCatoonImgPath(int nIndex)
        {
            try
            {
                return mResCatoonImg[nIndex];
            }
            catch (Exception e)
            {
            }

            return "";
        }
        #endregion

        #endregion

    }
}
