/*
 * Shows one comic page at a time in a PictureBox. The image for OpenBookInfo.PageIndex is read
 * from disk, or decrypted in memory through Data9 for DRM books, then scaled down to fit the panel
 * and drawn centered by OnPaint. InitializeComponent must run first, because it binds the Book and
 * creates the OpenBookInfo that most other methods read and write; setParent must run before any
 * path that calls back into the CatoonViewerForm. Reading position is run as a state machine:
 * page, TOC and list-jump methods set m_emUserAction and build UPAPER_ script commands, and
 * browser_UPaperMessage handles each reply type according to that action and m_emOpenTocAction.
 * Opening a TOC resolves stored bookmarks, highlights and memos in that order before the page is
 * settled, and mIsTocLoading blocks a second TOC load while one is in progress.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanneZa.Viewer;
using LanneZa.Mgmt;
using UData9Lib;
using LanneZa.BookItems;

using CefRefLib.UI;

namespace LanneZa.Viewer
{
	public class ImgContentPanel : PictureBox
	{
        /*********************************************************************
         * 
         * Member Variables
         * 
         *********************************************************************/
        protected string mId = "";

        /// <summary>
        /// Created anew for each resize reply in browser_UPaperMessage; Timer_Tick stops it and
        /// detaches its handler on the first tick, so it acts as a one-shot.
        /// </summary>
        protected System.Windows.Forms.Timer m_Timer;
        /// <summary>
        /// Owning viewer form, set by setParent. nextPage(), prevPage() and several message
        /// branches use it without a null check, so it must be set before those paths run.
        /// </summary>
        protected CatoonViewerForm mParent;

        public int m_nX;
        public int m_nY;

        public int m_nViewerWidth = 918;
        public int m_nViewerHeight = 612;

        /// <summary>
        /// Current step of the navigation state machine. browser_UPaperMessage and
        /// _getCalcPageIndex branch on it to decide what a reply means. It starts at Prepare_Book
        /// so the first INIT_PAGE_COMPLETED is treated as opening the book.
        /// </summary>
        protected EM_UserAction m_emUserAction = EM_UserAction.Prepare_Book;
        /// <summary>
        /// Records which chained per-TOC lookup is in flight (bookmark, highlight, memo or paging).
        /// The MSG_FROM_FORM branch reads it to know which stored list a reply belongs to.
        /// </summary>
        protected EM_OpenTocAction m_emOpenTocAction;

        /// <summary>
        /// Set by movePage(int, int, int) after it adds a search highlight. Both _cmdMovePage
        /// overloads check it and clear the highlight before the next move.
        /// </summary>
        protected bool m_bSearchHighlight = false;

        /// <summary>
        /// The book being shown. It supplies page image paths, TOC paths, the DRM flag and the
        /// stored bookmark, highlight and memo data.
        /// </summary>
        protected Book m_BookItem;
        /// <summary>
        /// Reading position, TOC and selection state for the open book. It is created fresh by each
        /// InitializeComponent call and shared with the parent form through getOpenBookInfo and
        /// changeBookMarkInfo.
        /// </summary>
        protected OpenBookInfo m_OpenBookInfo;

        /// <summary>
        /// Set when a resize finishes initialising. It tells Timer_Tick to ask for the page total
        /// instead of reloading the page image.
        /// </summary>
        protected bool mIsChangePageView = false;
        protected bool m_bLoadFirstDrm = true;
        /// <summary>
        /// When true, pages are shown in pairs and page indices are snapped to the odd left page
        /// (1, 3, 5 ...). cmdPageingToDoublePageView is what sets it to a caller's value.
        /// </summary>
        protected bool m_bDoublePageView = false;

        /// <summary>
        /// Scaled page bitmap drawn by OnPaint. The panel owns it, and the previous bitmap is
        /// disposed whenever a new one replaces it.
        /// </summary>
        private Image mCatoonImage = null;
        /// <summary>
        /// Guards _loadToc against re-entry. _loadContent and _msgGetMemo clear it, and
        /// isChangablePage reports it.
        /// </summary>
        private bool mIsTocLoading = false;

        /// <summary>
        /// Pairs with m_TimerLoadingImgStop so that only one 300 ms loading-stop timer runs at a
        /// time.
        /// </summary>
        private bool mIsLoadingImgStopTimer = false;
        private System.Windows.Forms.Timer m_TimerLoadingImgStop;

        private bool mIsLoadingImg = false;
        /// <summary>
        /// Animated image handed to ImageAnimator.StopAnimate by stopLoadImage; OnFrameChanged is
        /// the frame callback registered for it.
        /// </summary>
        private Bitmap mLoadImage = null;
        private string imagePath;
        /*********************************************************************
         * 
         * Constructor
         * 
         *********************************************************************/
        public ImgContentPanel() : base()
		{

        }
        /*********************************************************************
         * 
         * Set & Get
         * 
         *********************************************************************/
        public void setParent(CatoonViewerForm parent)
        {
            // Must be called before nextPage(), prevPage() or any message branch that reaches
            // mParent.
            mParent = parent;
            return;
        }


        /*********************************************************************
         * 
         * Override Method
         * 
         *********************************************************************/
        protected override void DestroyHandle()
        {
            base.DestroyHandle();
            return;
        }
        /*********************************************************************
         * 
         * Public Method
         * 
         *********************************************************************/
        public void close()
        {
        }

        public void setDoublePageView(bool bDoublePageView)
        {
            m_bDoublePageView = false;
            return;
        }

        public bool isDoublePageView()
        {
            return m_bDoublePageView;
        }
        /*********************************************************************
         * 
         * Public Virtual Method
         * 
         *********************************************************************/
        public virtual void InitializeComponent(Book book)
        {
            mId = Manager.getInstance().MivaliaId;

            m_OpenBookInfo = new OpenBookInfo();
            m_OpenBookInfo.init();

            m_BookItem = book;

            int pageTotalSize = m_BookItem.getResCatoonImgSize();
            int nPageIndex = m_BookItem.getPageIndex();
            if (nPageIndex < 0)
            {
                nPageIndex = 0;
            }
            if (nPageIndex >= pageTotalSize)
            {
                nPageIndex = pageTotalSize - 1;
            }

            m_OpenBookInfo.PageIndex = nPageIndex;
            m_OpenBookInfo.PageTotalSize = pageTotalSize;

            CreateBrowserControl();

            return;
        }
        /*********************************************************************/
        public virtual void InitializeComponent(Book book, int nTocIndex)
        {
            mId = Manager.getInstance().MivaliaId;

            m_OpenBookInfo = new OpenBookInfo();
            m_OpenBookInfo.init();

            m_BookItem = book;
            m_OpenBookInfo.setTocIndex(nTocIndex);

            string strTocFragment;
            String strTocPath = m_BookItem.getBookTocPath(m_OpenBookInfo.TocIndex, out strTocFragment);

            m_OpenBookInfo.setTocTitle(m_BookItem.getTocTitleByAbsolutePath(strTocPath));
            m_OpenBookInfo.TocEPubPath = strTocPath;

            string strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;
            m_OpenBookInfo.TocUrl = strTocUrl;

            CreateBrowserControl();
        }
        /*********************************************************************/
        protected void CreateBrowserControl()
        {          
            // Runs at the end of both InitializeComponent overloads, after m_BookItem is assigned,
            // because it reads the book's DRM flag.
            createLoadImage();

            if (m_BookItem.isDRM())
            {
                m_bLoadFirstDrm = true;
            }
            else
            {
                m_bLoadFirstDrm = true;
            }

            return;
        }
        /*********************************************************************
        * 
        * Event
        * 
        *********************************************************************/
        #region "Event"

        /*****************************************************
         * 
         * Browser Event
         * 
         *****************************************************/

        protected void browser_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The parent form reads and passes back this OpenBookInfo, for example through
        /// changeBookMarkInfo, so page and selection state stay in one place.
        /// </summary>
        public OpenBookInfo getOpenBookInfo()
        {
            return m_OpenBookInfo;
        }

        /*********************************************************************
         *	Browser Message
         *********************************************************************/

        private void browser_StatusMessage(object sender, StatusMessageEventArgs e)
        {
            CefWebBrowser browser = (CefWebBrowser)sender;
        }

        private void browser_KeyEvent(object sender, CefRefLib.UI.KeyEventArgs e)
        {
        }

        private void browser_ConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
        }

        private void browser_IsLoadingEnd(object sender, EventArgs e)
        {
        }

        /*********************************************************************
        * 
        * Timer
        * 
        *********************************************************************/
        protected void Timer_Tick(Object sender, EventArgs e)
        {
            // The timer is stopped and its handler detached before any work, so one
            // INIT_PAGE_COMPLETED during a resize produces exactly one tick.
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)sender;
            timer.Stop();
            timer.Tick -= Timer_Tick;

            // Resize path: the flag is cleared first, so a later tick without a pending resize
            // falls through to reloading the page image.
            if (mIsChangePageView)
            {
                mIsChangePageView = false;

                _cmdGetTotalPageSize();
                return;
            }

            // Otherwise the image for the current PageIndex is reloaded, decrypted if the book is
            // DRM.
            _loadContent(m_BookItem.isDRM());

            return;
        }

        /*********************************************************************/
        protected void browser_UPaperMessage(object sender, EventArgs e)
        {
            // Central dispatcher for replies to the UPAPER_ commands. Each MsgType branch updates
            // OpenBookInfo and, depending on m_emUserAction, starts the next step. A book open
            // therefore moves from INIT_PAGE_COMPLETED through the bookmark, highlight and memo
            // lookups answered as MSG_FROM_FORM, then on to fragment and location replies. The
            // cast throws if another EventArgs type is raised.
            UPaperMessageEventArgs umeA = (UPaperMessageEventArgs)e;

            if (umeA.MsgType == EM_UPaperMessageType.INIT_PAGE_COMPLETED)
            {
                // A resize reply resets the action to Prepare_Book and defers 300 ms through
                // Timer_Tick. That tick then requests the page total rather than handling the
                // reply here.
                if (m_emUserAction == EM_UserAction.Prepare_ResizePageView)
                {
                    m_emUserAction = EM_UserAction.Prepare_Book;
                    mIsChangePageView = true;
                    m_Timer = new System.Windows.Forms.Timer();
                    m_Timer.Interval = 300;
                    m_Timer.Tick += new EventHandler(Timer_Tick);
                    m_Timer.Start();
                    return;
                }
                else
                {
                    // Normal open: starts the 300 ms timer that ends the loading state and records
                    // the total from IntData1. For a fresh open (Prepare_Book) it also takes the
                    // saved page from the book.
                    startLoadImgStartTimer();
                    int nTotalPageSize = umeA.IntData1;
                    m_OpenBookInfo.PageTotalSize = nTotalPageSize;

                    if (m_emUserAction == EM_UserAction.Prepare_Book)
                    {
                        m_OpenBookInfo.PageIndex = m_BookItem.getPageIndex();
                    }

                    m_emOpenTocAction = EM_OpenTocAction.Open_PageLocation;

                    // Starts the chain. Each step either builds a page lookup, whose MSG_FROM_FORM
                    // reply continues the chain, or moves straight to the next step when the book
                    // has nothing stored for this TOC.
                    _msgGetBookMark();
                }
            }
            else if (umeA.MsgType == EM_UPaperMessageType.GET_LOCATION_COMPLETED)
            {
                // Location reply after a resize: IntData1 becomes the page, with a floor of 1. The
                // view is then moved there and the loading timer started.
                if (m_emUserAction == EM_UserAction.Prepare_ResizePageView)
                {
                    m_OpenBookInfo.PageIndex = umeA.IntData1;
                    if (m_OpenBookInfo.PageIndex <= 0)
                    {
                        m_OpenBookInfo.PageIndex = 1;
                    }

                    m_emUserAction = EM_UserAction.Open_Location;

                    movePage();

                    startLoadImgStartTimer();
                }
                else
                {
                    if (m_emUserAction == EM_UserAction.Prepare_Book)
                    {
                        // Snaps to the left page of a pair: (n-1)/2*2+1 maps 1→1, 2→1, 3→3, 4→3. A
                        // reply of 0 gives (-1)/2 = 0 with C# truncation, so also 1.
                        if (m_bDoublePageView)
                        {
                            int nPageIndex = ((umeA.IntData1 - 1) / 2) * 2 + 1;
                            m_OpenBookInfo.PageIndex = nPageIndex;
                        }
                        else
                        {
                            m_OpenBookInfo.PageIndex = umeA.IntData1;
                        }
                    }

                    // Pages in this branch are 1-based, so zero or negative replies become 1.
                    if (m_OpenBookInfo.PageIndex <= 0)
                    {
                        m_OpenBookInfo.PageIndex = 1;
                    }

                    m_emUserAction = EM_UserAction.Open_Location;

                    _cmdGetPageInfo();
                }
            }
            else if (umeA.MsgType == EM_UPaperMessageType.MSG_FROM_FORM)
            {
                // StrData1 holds a comma-separated list for the list currently being resolved. An
                // empty string means no entries, and storing is skipped.
                string strMsgType = umeA.StrData1;

                // m_emOpenTocAction names the lookup this reply answers. Each case stores its
                // result and starts the next lookup, in the fixed order bookmark, highlight, memo,
                // fragment.
                switch (m_emOpenTocAction)
                {
                    case EM_OpenTocAction.Open_GetBookMark:
                        if (!strMsgType.Equals(""))
                        {
                            m_BookItem.setBookMarkPages(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, strMsgType.Split(','));
                        }

                        _msgGetHighlight();
                        return;
                    case EM_OpenTocAction.Open_GetHighlight:
                        if (!strMsgType.Equals(""))
                        {
                            m_BookItem.setHighlightPages(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, strMsgType.Split(','));
                        }

                        _msgGetMemo();
                        return;
                    case EM_OpenTocAction.Open_GetMemo:
                        if (!strMsgType.Equals(""))
                        {
                            m_BookItem.setMemoPages(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, strMsgType.Split(','));
                        }

                        if (!_msgGetTocFragment())
                        {
                            return;
                        }
                        break;
                    default:
                        return;
                }
             }
             else if (umeA.MsgType == EM_UPaperMessageType.SEARCH_PAGE_BY_FRAGMENT)
             {
                 // _getCalcPageIndex turns the fragment's page in IntData1 into the page to show
                 // for the pending action. For example, Move_PrevToc ignores IntData1 and takes
                 // the last page.
                 m_OpenBookInfo.PageIndex = _getCalcPageIndex(umeA.IntData1);

                 switch (m_emUserAction)
                 {
                     // Opening the book: the page is now settled, so the action switches to
                     // Open_Location and location info is requested.
                     case EM_UserAction.Prepare_Book:
                         m_emUserAction = EM_UserAction.Open_Location;

                         if (m_OpenBookInfo.PageIndex == -1)
                         {
                             _cmdGetPageInfo(1);
                         }
                         else
                         {
                             _cmdGetPageInfo();
                         }
                         return;
                     // TOC moves and fragment jumps after a TOC load: the new content is already
                     // loaded, so only location info is requested.
                     case EM_UserAction.Move_NextToc:
                     case EM_UserAction.Move_PrevToc:
                     case EM_UserAction.ViewTocFragment:
                         m_emUserAction = EM_UserAction.Open_Location;
                         _cmdGetPageInfo();
                         return;
                     // Fragment inside the current TOC: nothing was reloaded, so the view is moved
                     // to the page before its info is requested.
                     case EM_UserAction.ViewTocPageFragment:
                         _cmdMovePage(m_OpenBookInfo.PageIndex);
                         _cmdGetPageInfo();
                         return;
                     default:
                         break;
                 }
             }
             else if (umeA.MsgType == EM_UPaperMessageType.MSG_FROM_FORM2)
             {
                 // StrData2 carries the key given to _cmdGetPageInfo. 'BookMark_DP_Right' is the
                 // key addBookMark_Right uses in double-page view to fetch the right page's node
                 // data.
                 string msgType = umeA.StrData2;
                 if (msgType.Equals("BookMark_DP_Right"))
                 {
                     // Only code 200 adds the right-page bookmark. The parent's bookmark display
                     // is refreshed either way.
                     if (umeA.ErrorCode == 200)
                     {
                         /*해당 코드도 이벤트에 속하지만, 페이지 이동에 대한 부분을 한번에 처리하기 위해 */
                         /*북마크 모양 및 메뉴 표시 부분만 CatoonViewerForm에 위치시키고 */
                         /*왼쪽 부부은 기존 것과 공유하고 */
                         /*오른쪽은 이곳에서 asynch하게 처리하는 것*/
                         addBookMark_DP_Right(umeA.IntData1, umeA.IntData2, umeA.StrData1);
                     }

                     mParent.changeBookMarkInfo(m_bDoublePageView, m_OpenBookInfo);
                     mParent.showBookMark(m_bDoublePageView);
                 }
                 else
                 {
                     // Any other key is a page-info reply: the node is stored, then the reading
                     // position is saved through changeBookData.
                     m_OpenBookInfo.NodeType = umeA.IntData1;
                     m_OpenBookInfo.NodePosition = umeA.IntData2;
                     m_OpenBookInfo.NodeData = umeA.StrData1;

                     m_BookItem.changeBookData(true, m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.NodeType, m_OpenBookInfo.NodePosition, m_OpenBookInfo.PageIndex);

                     // Page turns have already moved the view in _nextPage and _prevPage. Every
                     // other action finishes through _initOpenPageDone, which moves to the page
                     // and resets the parent's track bar.
                     if (m_emUserAction == EM_UserAction.Move_NextPage || m_emUserAction == EM_UserAction.Move_PrevPage)
                     {

                     }
                     else
                     {
                         m_emUserAction = EM_UserAction.Open_TocFragment;
                         _initOpenPageDone();
                     }

                     mParent.changeBookMarkInfo(m_bDoublePageView, m_OpenBookInfo);
                     mParent.showBookMark(m_bDoublePageView);
                 }
             }
             else if (umeA.MsgType == EM_UPaperMessageType.SEARCH_TEXT)
             {
                 // Search results are passed unchanged to the parent form's doAddingSearchResult.
                 int code = umeA.ErrorCode;
                 int resultIndex = umeA.IntData1;
                 int resultSize = umeA.IntData2;
                 int startIndex = umeA.IntData3;
                 string value = umeA.StrData1;

                 mParent.doAddingSearchResult(code, resultIndex, resultSize, startIndex, value);

             }
             else if (umeA.MsgType == EM_UPaperMessageType.INIT_SELECTION_LISTENER_COMPLETED)
             {

             }
             else if (umeA.MsgType == EM_UPaperMessageType.EXECUTE_ANCHOR)
             {
                 // Link activation is handed to the parent form with the anchor text from
                 // StrData1.
                 mParent.executeAnchor(umeA.StrData1);
             }
             else if (umeA.MsgType == EM_UPaperMessageType.RETURN_SELECTION)
             {
                 // Keeps the latest selection range and text in OpenBookInfo;
                 // RETURN_MSG_CLEARSELECTION resets them.
                 m_OpenBookInfo.SelectionStartIndex = umeA.IntData1;
                 m_OpenBookInfo.SelectionEndIndex = umeA.IntData2;
                 m_OpenBookInfo.SelectionText = umeA.StrData1;
             }
             else if (umeA.MsgType == EM_UPaperMessageType.RETURN_MSG_CLEARSELECTION)
             {
                 m_OpenBookInfo.initSelection();
             }
             else if (umeA.MsgType == EM_UPaperMessageType.RETURN_TOUCHSTART_INFO)
             {
                 // A touch on an existing highlight or memo: its id and range are stored in
                 // OpenBookInfo before the parent's highlight menu or memo form is shown.
                 if (umeA.StrData1.Equals("HIGHLIGHT"))
                 {
                     m_OpenBookInfo.SelectionId     = umeA.StrData2;
                     m_OpenBookInfo.SelectionStartIndex = umeA.IntData1;
                     m_OpenBookInfo.SelectionEndIndex = umeA.IntData2;

                     this.mParent.showMenu_Highlight(umeA.IntData1, umeA.IntData2);

                 }
                 else if (umeA.StrData1.Equals("MEMO"))
                 {
                     m_OpenBookInfo.SelectionId = umeA.StrData2;
                     m_OpenBookInfo.SelectionStartIndex = umeA.IntData1;
                     m_OpenBookInfo.SelectionEndIndex = umeA.IntData2;

                     this.mParent.showMemoForm(false);
                 }
             }
             else if (umeA.MsgType == EM_UPaperMessageType.INIT_BOOK_COMPLETED)
             {
                 // The script reports a book boundary. HOME/PREV and END/NEXT are routed to the
                 // parent form's prevPage and nextPage, so the form performs the turn.
                 if (umeA.StrData1.Equals("HOME") || umeA.StrData1.Equals("PREV"))
                 {
                     prevPage();
                 }
                 else if (umeA.StrData1.Equals("END") || umeA.StrData1.Equals("NEXT"))
                 {
                     nextPage();
                 }
             }
             else if (umeA.MsgType == EM_UPaperMessageType.REFRESH_PAGING)
             {
                 // Repagination: the new total is recorded and the whole bookmark, highlight and
                 // memo chain is rerun under Prepare_ResizePageView. Under that action
                 // _msgGetTocFragment only looks up the stored start node.
                 m_OpenBookInfo.PageTotalSize = umeA.IntData1;

                 m_emOpenTocAction = EM_OpenTocAction.Open_PageLocation;
                 m_emUserAction = EM_UserAction.Prepare_ResizePageView;

                 _msgGetBookMark();
             }
        }
        #endregion

        /// <summary>
        /// Last step of an open: marks Open_Done, moves the view to PageIndex and, if a parent is
        /// set, resets its track bar to the total and the current page.
        /// </summary>
        protected void _initOpenPageDone()
        {
            m_emUserAction = EM_UserAction.Open_Done;
            _cmdMovePage();

            if (mParent != null)
            {
                mParent.setTrackBarInit(m_OpenBookInfo.PageTotalSize,m_OpenBookInfo.PageIndex);
            }
        }

        /// <summary>
        /// Maps a fragment's page to the page to show for the pending action. Fragment actions take
        /// the fragment page, ViewToc and forward moves start at 1, backward moves take the last
        /// page, list views look up the stored item's page, and the remaining actions keep the
        /// current page. The result is floored at 1 and snapped to the odd left page in double-page
        /// view; for example, Move_PrevToc with PageTotalSize 10 gives 10, then 9.
        /// </summary>
        protected int _getCalcPageIndex(int nFragmentIndex)
        {
            int pageIndex = m_OpenBookInfo.PageIndex;

            switch (m_emUserAction)
            {
                case EM_UserAction.Open_TocFragment:
                    pageIndex = nFragmentIndex;
                    break;
                case EM_UserAction.ViewTocFragment:
                    pageIndex = nFragmentIndex;
                    break;
                case EM_UserAction.ViewTocPageFragment:
                    pageIndex = nFragmentIndex;
                    break;
                case EM_UserAction.ViewToc:
                case EM_UserAction.Move_NextPage:
                case EM_UserAction.Move_NextToc:
                    pageIndex = 1;
                    break;
                case EM_UserAction.Move_PrevPage:
                case EM_UserAction.Move_PrevToc:
                    pageIndex = m_OpenBookInfo.PageTotalSize;
                    break;
                case EM_UserAction.ViewListsBookmark:
                    // List jumps use the ListsIndex stored by changingTocByLists.
                    pageIndex = m_BookItem.getBookMarkPageIndex(m_OpenBookInfo.ListsIndex);
                    break;
                case EM_UserAction.ViewListsHighlight:
                    pageIndex = m_BookItem.getHighlightPageIndex(m_OpenBookInfo.ListsIndex);
                    break;
                case EM_UserAction.ViewListsMemo:
                    pageIndex = m_BookItem.getMemoPageIndex(m_OpenBookInfo.ListsIndex);
                    break;
                case EM_UserAction.Prepare_Book:
                case EM_UserAction.Open_Location:
                case EM_UserAction.Open_Done:
                case EM_UserAction.Move_Page:
                case EM_UserAction.Set_BookMark:
                case EM_UserAction.Set_Highlight:
                case EM_UserAction.Set_Memo:
                case EM_UserAction.View:
                default:
                    break;
            }

            // Keeps the index 1-based, which also covers a fragment reply or list lookup of 0 or
            // less.
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }

            if (m_bDoublePageView)
            {
                int nPageIndex = ((pageIndex - 1) / 2) * 2 + 1;
                pageIndex = nPageIndex;
            }
            return pageIndex;
        }

        /// <summary>
        /// First step of the per-TOC chain. An empty stored string skips the round trip and goes
        /// straight to highlights; otherwise the lookup's reply comes back as MSG_FROM_FORM with
        /// Open_GetBookMark.
        /// </summary>
        protected void _msgGetBookMark()
        {
            m_emOpenTocAction = EM_OpenTocAction.Open_GetBookMark;

            String strMultiPageInfo = m_BookItem.getBookMarkInfo(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath);
            if (strMultiPageInfo.Equals(""))
            {
                _msgGetHighlight();
            }
            else
            {
                _cmdGetPageIndex(strMultiPageInfo);
            }
        }

        /// <summary>
        /// Same pattern for highlights: with none stored for this TOC, the chain continues with
        /// memos.
        /// </summary>
        protected void _msgGetHighlight()
        {
            m_emOpenTocAction = EM_OpenTocAction.Open_GetHighlight;

            String strMultiPageInfo = m_BookItem.getHighlightInfo(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath);
            if (strMultiPageInfo.Equals(""))
            {
                _msgGetMemo();
            }
            else
            {
                _cmdGetPageIndex(strMultiPageInfo);
            }
        }
        protected void _msgGetMemo()
        {
            // From here the TOC counts as loaded, so isChangablePage allows page turns again while
            // the memo and fragment steps finish.
            mIsTocLoading = false;

            m_emOpenTocAction = EM_OpenTocAction.Open_GetMemo;

            // Memos are the last stored list; with none stored, the chain goes directly to the
            // fragment step.
            String strMultiPageInfo = m_BookItem.getMemoInfo(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath);
            if (strMultiPageInfo.Equals(""))
            {
                _msgGetTocFragment();
            }
            else
            {
                _cmdGetPageIndex(strMultiPageInfo);
            }
        }

        /// <summary>
        /// Chooses how to find the first page once the lists are resolved. On a fresh open, a
        /// stored start node is used first, then the TOC fragment, then the calculated page. After
        /// a resize only the start node is used, and for other actions the fragment or calculated
        /// page is used. Returns false only when it has already requested page info itself;
        /// otherwise it returns true, whether it built a lookup or, after a resize without a start
        /// node, did nothing.
        /// </summary>
        protected bool _msgGetTocFragment()
        {
            if (m_emUserAction == EM_UserAction.Prepare_Book)
            {
                // A start node type of -1 is treated as having no saved position.
                if (m_BookItem.getStartNodeType() != -1)
                {
                    _cmdGetPageIndex(m_BookItem.getStartNodeType(), m_BookItem.getStartPosition());
                    return true;
                }

                if (m_OpenBookInfo.TocFragment.Equals(""))
                {
                    // With no fragment, the page comes from _getCalcPageIndex(0). Under
                    // Prepare_Book that keeps the current PageIndex, floored at 1 and snapped for
                    // double-page view.
                    m_OpenBookInfo.PageIndex = _getCalcPageIndex(0);
                    m_emUserAction = EM_UserAction.Open_Location; 
                    
                    if (m_OpenBookInfo.PageIndex == -1)
                    {
                        _cmdGetPageInfo(1);
                    }
                    else
                    {
                        _cmdGetPageInfo();
                    }
                    return false;
                }

                _cmdGetPageByFragment(m_OpenBookInfo.TocFragment);
                return true;
            }
            else
            {
                if (m_emUserAction == EM_UserAction.Prepare_ResizePageView)
                {
                    if (m_BookItem.getStartNodeType() != -1)
                    {
                        _cmdGetPageIndex(m_BookItem.getStartNodeType(), m_BookItem.getStartPosition());
                        return true;
                    }
                }
                else
                {
                    if (m_OpenBookInfo.TocFragment.Equals(""))
                    {
                        m_OpenBookInfo.PageIndex = _getCalcPageIndex(0);
                        m_emUserAction = EM_UserAction.Open_Location;
                        
                        if (m_OpenBookInfo.PageIndex == -1)
                        {
                            _cmdGetPageInfo(1);
                        }
                        else
                        {
                            _cmdGetPageInfo();
                        }
                        return false;
                    }

                    _cmdGetPageByFragment(m_OpenBookInfo.TocFragment);
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Arms the resize path: later INIT_PAGE_COMPLETED, GET_LOCATION_COMPLETED and
        /// fragment-step handling treat the replies as a resize rather than an open.
        /// </summary>
        public void cmdPageingToResizePageView()
        {
            m_emUserAction = EM_UserAction.Prepare_ResizePageView;
        }

        /// <summary>
        /// Sets the view mode and arms the resize path together, so the next page initialisation
        /// works out the position for the new mode.
        /// </summary>
        public void cmdPageingToDoublePageView(bool bDoublePageView)
        {
            m_emUserAction = EM_UserAction.Prepare_ResizePageView;
            m_bDoublePageView = bDoublePageView;
        }


        public void cmdPaging()
        {
            _cmdPaging();
        }
        
        /// <summary>
        /// Builds UPAPER_INIT_PAGE from the panel size, the preference script, every highlight and
        /// memo stored for this TOC path, and the title, and marks the paging step in
        /// m_emOpenTocAction.
        /// </summary>
        protected void _cmdPaging()
        {
            m_emOpenTocAction = EM_OpenTocAction.Open_Paging;

			string pageScript = Manager.getInstance().mData9Script;
            string pref = Manager.getInstance().getPreference().getPrefScript();
            string totalHighlightMemo = m_BookItem.getHighlightMemoInfo(m_OpenBookInfo.TocEPubPath);

            // The title goes inside a single-quoted script literal, so apostrophes are written as
            // &#39;. Example: Tom's becomes Tom&#39;s.
            string tocTitle = (m_OpenBookInfo.TocTitle).Replace("'", "&#39;");

            // The preference value is inserted as raw script and the highlight/memo data inside
            // '[...]', so both must already be valid script text.
            string script2 = "javascript:UPAPER_INIT_PAGE(" + this.Width.ToString() + "," + this.Height.ToString() + ",160," + pref + ", '[" + totalHighlightMemo + "]', '" + tocTitle + "');";

        }
        /*************************************************************/
        protected void _cmdMovePage()
        {
            // A search highlight set by movePage(int, int, int) is removed before any move.
            if (m_bSearchHighlight)
            {
                m_bSearchHighlight = false;
                _cmdRemoveSearchHighlight();
            }

            // In double-page view an even page is moved to as its odd partner (page 4 shows 3),
            // while PageIndex itself keeps its value.
            int nOffPage = m_OpenBookInfo.PageIndex;
            if (isDoublePageView())
            {
                if (nOffPage % 2 == 0)
                {
                    nOffPage--;
                }
            }

            String strScript = "javascript: UPAPER_MOVE_PAGE(" + nOffPage + "); ";
        }

        /// <summary>
        /// Moves to the given page exactly as passed, with no double-page snapping and no change to
        /// PageIndex.
        /// </summary>
        protected void _cmdMovePage(int nPageIndex)
        {
            if (m_bSearchHighlight)
            {
                m_bSearchHighlight = false;
                _cmdRemoveSearchHighlight();
            }

            String strScript = "javascript: UPAPER_MOVE_PAGE(" + nPageIndex + "); ";
        }

        /// <summary>
        /// Builds the fragment lookup; the fragment text is placed between single quotes exactly as
        /// given.
        /// </summary>
        public void _cmdGetPageByFragment(String strFragment)
        {
            String strScript = "javascript:UPAPER_GET_PAGE_BY_FRAGMENT( '" + strFragment + "' );";
        }

        /// <summary>
        /// Page lookup by node type and position, which _msgGetTocFragment uses for the book's
        /// stored start node.
        /// </summary>
        protected void _cmdGetPageIndex(int nSNodeType, int nSPosition)
        {
            String strScript = "javascript:UPAPER_GET_PAGE( " + nSNodeType + ", " + nSPosition + ");";
        }
        protected void _cmdGetTotalPageSize()
        {
        }

        /// <summary>
        /// The stored list string is wrapped in '[...]' to form a JSON array inside a quoted script
        /// literal.
        /// </summary>
        protected void _cmdGetPageIndex(String strMultiPageInfo)
        {
            //bookMark 정보의 JSONString을 보낸다 - 해당 정보에 맞는 PageIndex를 구한다
            String strScript = "javascript:UPAPER_GET_PAGES( '[" + strMultiPageInfo + "]' );";
        }

        /// <summary>
        /// Location request for the current PageIndex with the key 'PI'. Replies come back with
        /// their key in StrData2, which the MSG_FROM_FORM2 branch uses to route them.
        /// </summary>
        protected void _cmdGetPageInfo()
        {
            String strScript = "javascript:UPAPER_GET_LOCATION( " + m_OpenBookInfo.PageIndex + ", 'PI' );";
        }

        protected void _cmdGetPageInfo(int nPageIndex)
        {
            String strScript = "javascript:UPAPER_GET_LOCATION( " + nPageIndex + ", 'PI' );";
        }

        protected void _cmdGetPageInfo(int nPageIndex, String strKey)
        {
            String strScript = "javascript:UPAPER_GET_LOCATION( " + nPageIndex + ",'" + strKey + "' );";
        }

        /// <summary>
        /// Builds the preference update from the current preference script; doChangingPreference
        /// arms the resize path before calling it.
        /// </summary>
        protected void _cmdApplyPreference()
        {
            String strPreferenceJSString = Manager.getInstance().getPreference().getPrefScript();

            String strScript = "javascript:UPAPER_SET_CONFIGS( " + strPreferenceJSString + " );";
        }
        /************************************************
         *     search
         ************************************************/
        protected void _cmdAddSearchHighlight(int highlightStartIndex, int highlightEndIndex )
        {
            String strScript = "javascript:UPAPER_ADD_SEARCH_HIGHLIGHT( " + highlightStartIndex + "," + highlightEndIndex + " );";
        }

        protected void _cmdRemoveSearchHighlight()
        {
            m_bSearchHighlight = false;
        }

        public void cmdSearch(String strWord, int nSearchItemSize)
        {
            // The first search starts at result index 0 and marks ViewSearch_Start. The overload
            // below continues from a later index without changing the action.
            m_emUserAction = EM_UserAction.ViewSearch_Start;
            String strScript = "javascript:UPAPER_SEARCH_TEXT( '" + strWord + "', 0, " + nSearchItemSize + " );";
        }

        public void cmdSearch(String strWord, int nSearchItemSize, int nStartIndex)
        {
            String strScript = "javascript:UPAPER_SEARCH_TEXT( '" + strWord + "', " + nStartIndex + ", " + nSearchItemSize + " );";
        }

        public void cmdAddList(EM_ListsType emListType, String strDataId, int nStartIdx, int nEndIdx)
        {
            if (emListType == EM_ListsType.Highlight)
            {
                // The list type picks the tag, 'HIGHLIGHT' or 'MEMO'; any other type builds
                // nothing.
                String strScript = "javascript:UPAPER_ADD_USERDATA( 'HIGHLIGHT', '" + strDataId + "', " + nStartIdx + "," + nEndIdx + ");";
            }
            else if(emListType == EM_ListsType.Memo)
            {
                String strScript = "javascript:UPAPER_ADD_USERDATA( 'MEMO', '" + strDataId + "', " + nStartIdx + "," + nEndIdx + ");";
            }
        }

        public void cmdDeleteList(EM_ListsType emListType, int nTocIndex, String strDateKey)
        {
            // Bookmarks are only removed from the book. Highlights and memos also build a removal
            // command, but only when they belong to the TOC now shown; the book entry is deleted
            // in every case.
            if (emListType == EM_ListsType.BookMark)
            {
                m_BookItem.deleteBookMark(strDateKey);
            }
            else if (emListType == EM_ListsType.Highlight)
            {
                if (nTocIndex == m_OpenBookInfo.TocIndex)
                {
                    String strScript = "javascript:UPAPER_REMOVE_USERDATA( 'HIGHLIGHT', '" + strDateKey + "' );";
                }
                m_BookItem.deleteHighlight(strDateKey);
            }
            else if (emListType == EM_ListsType.Memo)
            {
                if (nTocIndex == m_OpenBookInfo.TocIndex)
                {
                    String strScript = "javascript:UPAPER_REMOVE_USERDATA( 'MEMO', '" + strDateKey + "' );";
                }
                m_BookItem.deleteMemo(strDateKey);
            }
        }
        /*************************************************************/
        public void cmdClearSelection()
        {
        }
        /*************************************************************/
        protected int _getCalcPageByPageViewType(int nCurrentPageIndex)
        {
            // Snaps to the left page of a pair in double-page view (6 → 5, 5 → 5); in single view
            // the page is returned unchanged.
            int nPageIndex = 1;
            if (m_bDoublePageView)
            {
                int nPageIndex2 = ((nCurrentPageIndex - 1) / 2) * 2 + 1;
                nPageIndex = nPageIndex2;
            }
            else
            {
                nPageIndex = nCurrentPageIndex;
            }

            return nPageIndex;
        }
        public void movePage()
        {
            _cmdMovePage();
        }

        public void movePage(int nPageIndex)
        {
            _cmdMovePage(nPageIndex);
        }

        /// <summary>
        /// With isChangePageIndex the page is stored and then double-page snapping applies during
        /// the move. Without it the page is shown as given and PageIndex keeps its old value.
        /// </summary>
        public void movePage(int nPageIndex, bool isChangePageIndex)
        {
            if (isChangePageIndex)
            {
                m_OpenBookInfo.PageIndex = nPageIndex;
                _cmdMovePage();
            }
            else
            {
                _cmdMovePage(nPageIndex);
            }
        }

        /// <summary>
        /// Search-result jump: stores the snapped page, moves there, then adds the highlight. The
        /// flag makes the next move remove that highlight.
        /// </summary>
        public void movePage(int nPageIndex, int nHighlightStartIndex, int nHighlightEndIndex)
        {
            m_OpenBookInfo.PageIndex = _getCalcPageByPageViewType(nPageIndex);

            _cmdMovePage();
            _cmdAddSearchHighlight(nHighlightStartIndex, nHighlightEndIndex);

            m_bSearchHighlight = true;
        }


        /*************************************************************/

        protected void nextPage()
        {
            // Forwards to the parent form; the INIT_BOOK_COMPLETED branch uses this for END and
            // NEXT.
            mParent.nextPage();
        }

        /// <summary>
        /// Returns PageIndex after the move, or the unchanged index if the move was refused.
        /// </summary>
        public int nextPage(bool bDoublePageView)
        {
            if (!bDoublePageView)
            {
                _nextPage();
            }
            else
            {
                _nextPagePer2Page();
            }
            return m_OpenBookInfo.PageIndex;
        }

        protected bool _nextPage()
        {
            // PageTotalSize is treated as exclusive here: with 10 pages, a move from index 9 is
            // refused.
            if (m_OpenBookInfo.PageIndex + 1 >= m_OpenBookInfo.PageTotalSize)
            {
                MessageBox.Show("마지막 페이지 입니다. ", "Confirm", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Order matters: PageIndex is updated and the view moved, and Move_NextPage is set
            // before the info request, so the reply is handled as a page turn; the page is then
            // saved.
            m_OpenBookInfo.PageIndex += 1;
            _cmdMovePage();
            m_emUserAction = EM_UserAction.Move_NextPage;
            _cmdGetPageInfo();

            m_BookItem.changeBookData(true, 1, "", 1, 1, m_OpenBookInfo.PageIndex);

            return true;
        }

        protected bool _nextPagePer2Page()
        {
            // At the last pair the next TOC is opened instead. If there is none, the view is moved
            // back to the current page.
            if (m_OpenBookInfo.PageIndex + 1 >= m_OpenBookInfo.PageTotalSize)
            {
                Bitmap bitmapThisPage = null;

                bool result = _nextToc(m_OpenBookInfo.TocIndex, bitmapThisPage);
                if (!result)
                {
                    _cmdMovePage();
                }
            }
            else
            {
                // Advances by a pair: 1 → 3 → 5.
                m_OpenBookInfo.PageIndex += 2;
                _cmdMovePage();
                m_emUserAction = EM_UserAction.Move_NextPage;
                _cmdGetPageInfo();
            }

            return true;
        }

        public bool isChangablePage()
        {
            // False while a TOC load is in progress, so callers can hold page turns until
            // _msgGetMemo or _loadContent clears the flag.
            if (mIsTocLoading)
            {
                return false;
            }
            return true;
        }

        protected void prevPage()
        {
            mParent.prevPage();
        }

        public int prevPage(bool bDoublePageView)
        {
            if (!bDoublePageView)
            {
                _prevPage();
            }
            else
            {
                _prevPagePer2Page();
            }
            return m_OpenBookInfo.PageIndex;
        }

        protected bool _prevPage()
        {
            if (m_OpenBookInfo.PageIndex <= 0)
            {
                MessageBox.Show("첫 페이지 입니다.", "Confirm", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Same order as _nextPage: the action is set before the info request so the reply is
            // handled as a page turn.
            m_OpenBookInfo.PageIndex -= 1;

            _cmdMovePage();
            m_emUserAction = EM_UserAction.Move_PrevPage;

            _cmdGetPageInfo();

            m_BookItem.changeBookData(true, 1, "", 1, 1, m_OpenBookInfo.PageIndex);

            return true;
        }

        protected bool _prevPagePer2Page()
        {
            // At page 1 or below the previous TOC is entered. _getCalcPageIndex then places
            // Move_PrevToc on that TOC's last page.
            if (m_OpenBookInfo.PageIndex <= 1)
            {
                Bitmap bitmapThisPage = null;

                bool result = _prevToc(m_OpenBookInfo.TocIndex, bitmapThisPage);
                if (!result)
                {
                    _cmdMovePage();
                }

            }
            else
            {
                // Steps back by a pair: 5 → 3 → 1.
                m_OpenBookInfo.PageIndex -= 2;
                _cmdMovePage();
                m_emUserAction = EM_UserAction.Move_PrevPage;
                _cmdGetPageInfo();
            }

            return true;
        }

        /// <summary>
        /// Walks forward through TOC entries until one points at a content path other than the one
        /// shown, skipping entries that share a file. For example, from entry 2, if entries 3 and 4
        /// share the current path and 5 differs, entry 5 is loaded. Returns false, after a message
        /// box, when no later entry exists.
        /// </summary>
        protected bool _nextToc(int nCurTocIndex, Bitmap bitmapThisPage)
        {
            int nCurrentTocIndex = nCurTocIndex;
            int nNewIndex = nCurrentTocIndex;

            bool isNew = true;

            while (isNew)
            {
                if (m_BookItem.isNextToc(nNewIndex + 1))
                {
                    nNewIndex++;

                    String strNewTocPath = m_BookItem.getBookTocPath(nNewIndex);
                    if (!strNewTocPath.Equals(m_OpenBookInfo.TocEPubPath))
                    {
                        String strNewTocUrlPath = "file:///" + m_BookItem.getDefRootPath() + strNewTocPath;
                        // Passes -1 and empty values to changeBookData and clears TocFragment, so
                        // _msgGetTocFragment falls back to _getCalcPageIndex for the new TOC.
                        m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                        m_OpenBookInfo.TocFragment = "";

                        _loadToc(m_BookItem.isDRM(), strNewTocUrlPath, strNewTocPath, nNewIndex);
                        // PageIndex 1 and Move_NextToc are set after _loadToc returns;
                        // _getCalcPageIndex later maps Move_NextToc to page 1 as well.
                        m_OpenBookInfo.PageIndex = 1;
                        m_emUserAction = EM_UserAction.Move_NextToc;

                        return true;
                    }
                }
                else
                {
                    MessageBox.Show("마지막 페이지 입니다. ", "Confirm", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            m_emUserAction = EM_UserAction.Move_NextToc;

            return true;
        }

        /// <summary>
        /// Backward mirror of _nextToc. PageIndex is not set here; Move_PrevToc makes
        /// _getCalcPageIndex pick the last page later.
        /// </summary>
        public bool _prevToc(int nCurTocIndex, Bitmap bitmapThisPage)
        {
            int nCurrentTocIndex = nCurTocIndex;
            int nNewIndex = nCurrentTocIndex;

            bool isNew = true;

            while (isNew)
            {
                if (m_BookItem.isPrevtToc(nNewIndex - 1))
                {
                    nNewIndex--;

                    String strNewTocPath = m_BookItem.getBookTocPath(nNewIndex);
                    if (!strNewTocPath.Equals(m_OpenBookInfo.TocEPubPath))
                    {
                        String strNewTocUrlPath = "file:///" + m_BookItem.getDefRootPath() + strNewTocPath;
                        m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                        m_OpenBookInfo.TocFragment = "";

                        _loadToc(m_BookItem.isDRM(), strNewTocUrlPath, strNewTocPath, nNewIndex);
                        m_emUserAction = EM_UserAction.Move_PrevToc;

                        return true;
                    }
                }
                else
                {
                    MessageBox.Show("첫 페이지 입니다.", "Confirm", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            m_emUserAction = EM_UserAction.Move_PrevToc;

            return true;
        }

        public void changeToc(int nTocIndex)
        {
            _changeToc(nTocIndex);
        }

        public void changeToc(int nTocIndex, String strFragment)
        {
            _changeToc(nTocIndex, strFragment);
        }

        /// <summary>
        /// Jumps to a stored bookmark, highlight or memo. In the content file already shown, the
        /// item's page is looked up directly and moved to; otherwise the file is loaded, and
        /// _getCalcPageIndex later looks the page up through ListsIndex.
        /// </summary>
        public void changingTocByLists(int nTocIndex, int nListsIndex, EM_UserAction userAction)
        {
            m_OpenBookInfo.setTocIndex(nTocIndex);
            m_OpenBookInfo.ListsIndex = nListsIndex;

            String strTocFragment;
            String strTocPath = m_BookItem.getBookTocPath(nTocIndex, out strTocFragment);

            m_OpenBookInfo.setTocTitle(m_BookItem.getTocTitleByAbsolutePath(strTocPath));

            m_emUserAction = userAction;
            if (strTocPath.Equals(m_OpenBookInfo.TocEPubPath))
            {
                int nPageIndex = m_OpenBookInfo.PageIndex;
                if (userAction == EM_UserAction.ViewListsHighlight)
                {
                    nPageIndex = m_BookItem.getHighlightPageIndex(m_OpenBookInfo.ListsIndex);
                }
                else if (userAction == EM_UserAction.ViewListsBookmark)
                {
                    nPageIndex = m_BookItem.getBookMarkPageIndex(m_OpenBookInfo.ListsIndex);
                }
                else if (userAction == EM_UserAction.ViewListsMemo)
                {
                    nPageIndex = m_BookItem.getMemoPageIndex(m_OpenBookInfo.ListsIndex);
                }

                m_OpenBookInfo.PageIndex = nPageIndex;

                _cmdMovePage();

                // In double-page view an even page is stored as its odd partner after the move (8
                // becomes 7), matching what _cmdMovePage shows.
                if (isDoublePageView())
                {
                    if (nPageIndex % 2 == 0)
                    {
                        m_OpenBookInfo.PageIndex = nPageIndex - 1;
                    }
                }
                // Move_NextPage makes the coming page-info reply skip _initOpenPageDone, since the
                // view has already moved.
                m_emUserAction = EM_UserAction.Move_NextPage;
                _cmdGetPageInfo();
            }
            else
            {
                m_emUserAction = userAction;

                String strNewTocUrlPath = "file:///" + m_BookItem.getDefRootPath() + strTocPath;
                m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                _loadToc(m_BookItem.isDRM(), strNewTocUrlPath, strTocPath, nTocIndex);
            }
        }


        /// <summary>
        /// Opens a TOC entry from the contents. A different content file is loaded under ViewToc
        /// when the entry has no fragment, or ViewTocFragment when it has one. Within the same file
        /// the fragment is looked up directly under ViewTocPageFragment.
        /// </summary>
        protected void _changeToc(int nTocIndex)
        {
            String strTocFragment;
            String strTocPath = m_BookItem.getBookTocPath(nTocIndex, out strTocFragment);
            bool bFindFragment = true;

            // An empty fragment means the TOC entry has none. ViewToc later makes
            // _getCalcPageIndex start at page 1.
            if (strTocFragment.Equals(""))
            {
                bFindFragment = false;
                m_emUserAction = EM_UserAction.ViewToc;
            }

            // Both halves test the same path comparison for either bFindFragment value, so the
            // condition is true exactly when the path differs from the one shown.
            if ((!bFindFragment) && (!strTocPath.Equals(m_OpenBookInfo.TocEPubPath)) || (bFindFragment) && (!strTocPath.Equals(m_OpenBookInfo.TocEPubPath)))
            {
                if (bFindFragment)
                {
                    m_emUserAction = EM_UserAction.ViewTocFragment;
                }

                m_OpenBookInfo.TocFragment = strTocFragment;

                String strNewTocUrlPath = "file:///" + m_BookItem.getDefRootPath() + strTocPath;
                m_BookItem.changeBookData(true,-1, "", -1, -1, -1);
                _loadToc(m_BookItem.isDRM(), strNewTocUrlPath, strTocPath, nTocIndex);
            }
            else
            {
                // Same file, so nothing is reloaded: the SEARCH_PAGE_BY_FRAGMENT reply under this
                // action moves to the page and requests its info.
                m_emUserAction = EM_UserAction.ViewTocPageFragment;
                _cmdGetPageByFragment(strTocFragment);
            }
        }

        /// <summary>
        /// Like _changeToc(int) but with an explicit fragment, so it always uses one of the two
        /// fragment actions.
        /// </summary>
        protected void _changeToc(int nTocIndex, String strFragment)
        {
            m_bLoadFirstDrm = true;

            String strTocPath = m_BookItem.getBookTocPath(nTocIndex);

            m_OpenBookInfo.TocFragment = strFragment;
            if (m_OpenBookInfo.TocEPubPath.Equals(strTocPath))
            {
                m_emUserAction = EM_UserAction.ViewTocPageFragment;

                _cmdGetPageByFragment(strFragment);
            }
            else
            {               
                m_emUserAction = EM_UserAction.ViewTocFragment;
                String strNewTocUrlPath = "file:///" + m_BookItem.getDefRootPath() + strTocPath;
                m_BookItem.changeBookData(true,-1, "", -1, -1, -1);
                _loadToc(m_BookItem.isDRM(), strNewTocUrlPath, strTocPath, nTocIndex);
            }
        }

        /// <summary>
        /// Switches the shown content to another TOC. The call is ignored while a load is in
        /// progress; otherwise the URL, path, index and title are recorded in OpenBookInfo before
        /// the page image is loaded. _loadContent clears mIsTocLoading at the end.
        /// </summary>
        protected void _loadToc(bool bDRM, String strTocUri, String strTocPath, int nTocIndex)
        {
            if (mIsTocLoading == true)
            {
                return;
            }
            mIsTocLoading = true;

            moveBrowserHiddenPosition();
            createLoadImage();

            m_OpenBookInfo.TocUrl = strTocUri;
            m_OpenBookInfo.TocEPubPath = strTocPath;

            m_OpenBookInfo.setTocIndex(nTocIndex);
            m_OpenBookInfo.setTocTitle(m_BookItem.getTocTitleByAbsolutePath(strTocPath));

            _loadContent(bDRM);
        }

        public void loadContent(bool bDrm)
        {
            _loadContent(bDrm);
        }

        protected void _loadContent(bool bDrm)
        {
            // DRM books are decrypted in memory and other books are read from their file; both
            // paths pick the image by PageIndex.
            if (bDrm)
            {
                _loadContentDrm();
            }
            else
            {
                _loadContent_NonDrm();
            }
            // Cleared after either path returns, including when no image path was found.
            mIsTocLoading = false;
        }

        protected void _loadContent_NonDrm()
        {
            
                // An empty path means no image for this page index, and the current image stays on
                // screen.
                string strTocPath = m_BookItem.getResCatoonImgPath(m_OpenBookInfo.PageIndex);
                if (strTocPath.Equals(""))
                    return;

                _loadContentImg(strTocPath);
            
        }

        protected void _loadContentDrm()
        {
            Manager mg = Manager.getInstance();

            string ident = m_BookItem.getDRM();

            string securityKey = "";
            // The rights key is built from the book's DRM id, the user id, the book's key and the
            // device id, and is returned through securityKey.
            Data9.getRightsKey(out securityKey, ident, this.mId, m_BookItem.m_strIdentKey, mg.mDeviceID);
            string strTocPath = m_BookItem.getResCatoonImgPath(m_OpenBookInfo.PageIndex);

            byte[] data = null;

			// A result of -1 is reported to the user as a damaged book; any other result is
			// treated as image bytes in data.
			int nRet = Data9.decryptFileToByte(out data, strTocPath, securityKey);
            if (-1 != nRet)
            {
                // The bytes are copied into a stream rewound to 0 so Image.FromStream reads from
                // the start. The stream is disposed only after the bitmap has been copied out.
                var stream = new MemoryStream();
                stream.Write(data, 0, data.Length);
                stream.Position = 0;

                _loadContentImg(stream);
                stream.Dispose();
            }
            else
            {
        System.Windows.Forms.MessageBox.Show("전자책이 손상되어 읽기에 실패했습니다. 삭제후 다시 받아주세요.", "전자책 열기 실패");              
            }
        }

        /// <summary>
        /// Scales a page to fit the panel by a whole percentage and stores the result in
        /// mCatoonImage. The divisor is the larger of the width and height ratios in percent,
        /// rounded up. Example: a 1000x600 image on 918x612 gives 109 and 99, so 109 is used and
        /// the page becomes 917x550.
        /// </summary>
        protected void _loadContentImg(MemoryStream imgStream)
        {
            Image img = Image.FromStream(imgStream);

            int nComp = 0;
            // A panel Width or Height of 0 would divide by zero, so the panel needs a size before
            // any page is loaded.
            int nWidth = (img.Width * 100 + this.Width - 1) / this.Width;
            int nHeight = (img.Height * 100 + this.Height - 1) / this.Height;

            if (nWidth >= nHeight)
            {
                nComp = nWidth;
            }
            else
            {
                nComp = nHeight;
            }

            // Clamping to 100 means a page is never enlarged. Example: a 500x400 image on 918x612
            // gives 55 and 66, is raised to 100, and is kept at 500x400.
            if (nComp < 100)
            {
                nComp = 100;
            }

            int nComImageWidth = 0;
            int nComImageHeight = 0;
            // The percent above is rounded up, so the scaled size never exceeds the panel it was
            // computed for. This lets OnPaint draw the bitmap at 1:1 without clipping.
            nComImageWidth = (img.Width * 100) / (nComp);
            nComImageHeight = (img.Height * 100) / (nComp);

            // The new bitmap has exactly the computed size, and the source is resampled into it
            // with bicubic interpolation.
            Bitmap bitmap = new Bitmap(nComImageWidth, nComImageHeight);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            Rectangle destinationRectangle = new Rectangle(0, 0, nComImageWidth, nComImageHeight);

            graphics.DrawImage(
                img,
                destinationRectangle,
                0,
                0,
                img.Width,
                img.Height,
                System.Drawing.GraphicsUnit.Pixel
                );

            graphics.Dispose();
            img.Dispose();

            // The new bitmap is assigned before the old one is disposed, so OnPaint never sees a
            // disposed image. Invalidate then queues the repaint.
            Image oldImage = mCatoonImage;
            mCatoonImage = bitmap;
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Uses the same scaling as the stream overload. The file is read fully into memory first,
        /// so the decoded image does not hold the file open.
        /// </summary>
        protected void _loadContentImg(String strImageFilePath)
        {
            Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(strImageFilePath)));

            int nComp = 0;
            int nWidth = (img.Width * 100 + this.Width - 1) / this.Width;
            int nHeight = (img.Height * 100 + this.Height - 1) / this.Height;

            if (nWidth >= nHeight)
            {
                nComp = nWidth;
            }
            else
            {
                nComp = nHeight;
            }

            if (nComp < 100)
            {
                nComp = 100;
            }

            int nComImageWidth = 0;
            int nComImageHeight = 0;
            nComImageWidth = (img.Width * 100) / (nComp);
            nComImageHeight = (img.Height * 100) / (nComp);

            Bitmap bitmap = new Bitmap(nComImageWidth, nComImageHeight);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            Rectangle destinationRectangle = new Rectangle(0, 0, nComImageWidth, nComImageHeight);

            graphics.DrawImage(
                img,
                destinationRectangle,
                0,
                0,
                img.Width,
                img.Height,
                GraphicsUnit.Pixel
                );

            graphics.Dispose();
            img.Dispose();

            Image oldImage = mCatoonImage;
            mCatoonImage = bitmap;
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Saves a bookmark for the current (left) page using the node data stored by the last
        /// page-info reply. Line breaks become spaces, with CRLF replaced first so it yields one
        /// space rather than two.
        /// </summary>
        public void addBookMark_Left()
        {
            String NodeData = m_OpenBookInfo.NodeData.Replace("\r\n", " ");
            NodeData = NodeData.Replace("\n", " ");
            m_BookItem.addBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.NodeType, m_OpenBookInfo.NodePosition, NodeData, m_OpenBookInfo.PageIndex);
        }

        /// <summary>
        /// In double-page view the right page's node data is not known yet, so a location request
        /// for PageIndex+1 with the key 'BookMark_DP_Right' is built; its reply calls
        /// addBookMark_DP_Right. In single view it saves the same way as addBookMark_Left.
        /// </summary>
        public void addBookMark_Right()
        {
            if (m_bDoublePageView)
            {
                _cmdGetPageInfo(m_OpenBookInfo.PageIndex + 1, "BookMark_DP_Right");
            }
            else
            {
                String NodeData = m_OpenBookInfo.NodeData.Replace("\r\n", " ");
                NodeData = NodeData.Replace("\n", " ");
                m_BookItem.addBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.NodeType, m_OpenBookInfo.NodePosition, NodeData, m_OpenBookInfo.PageIndex);
            }
        }

        /// <summary>
        /// Stores the bookmark on PageIndex+1 using the node type, position and text from that
        /// reply.
        /// </summary>
        protected void addBookMark_DP_Right(int nNodeType, int nNodePosition, String strNodeData)
        {
            String NodeData = strNodeData.Replace("\r\n", " ");
            NodeData = NodeData.Replace("\n", " ");
            m_BookItem.addBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, nNodeType, nNodePosition, NodeData, m_OpenBookInfo.PageIndex + 1);
        }

        public void deleteBookMark_Left()
        {
            m_BookItem.deleteBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.PageIndex);
        }

        /// <summary>
        /// The right side is PageIndex+1 only in double-page view; in single view it is the same
        /// page as the left.
        /// </summary>
        public void deleteBookMark_Right()
        {
            if (m_bDoublePageView)
            {
                m_BookItem.deleteBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, (m_OpenBookInfo.PageIndex + 1));
            }
            else
            {
                m_BookItem.deleteBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.PageIndex);
            }
        }

        /// <summary>
        /// Arms the resize path before applying preferences, so later page initialisation replies
        /// are handled as a resize.
        /// </summary>
        public void doChangingPreference()
        {
            m_emUserAction = EM_UserAction.Prepare_ResizePageView;

            _cmdApplyPreference();
        }

        /// <summary>
        /// Resizes the panel. The next loaded page is scaled to the new size; the image already
        /// shown keeps its size and is recentered by OnPaint.
        /// </summary>
        public void setViewerSize(int nWidth, int nHeight)
        {       
            this.Size = new Size(nWidth, nHeight);
            
            moveBrowserHiddenPosition();
            createLoadImage();
        }

        private void createLoadImage()
        {

        }

        /// <summary>
        /// Starts at most one 300 ms timer; a call while one is pending does nothing.
        /// </summary>
        private void startLoadImgStartTimer()
        {
            if (mIsLoadingImgStopTimer)
            {
                return;
            }

            mIsLoadingImgStopTimer = true;

            m_TimerLoadingImgStop = new System.Windows.Forms.Timer();
            m_TimerLoadingImgStop.Interval = 300;
            m_TimerLoadingImgStop.Tick += new EventHandler(Timer_LoadingImgStopTick);
            m_TimerLoadingImgStop.Start();
        }

        /// <summary>
        /// The flag check ignores ticks after the first. The timer is stopped and its handler
        /// detached, then the browser start position is applied and the loading animation stopped.
        /// </summary>
        protected void Timer_LoadingImgStopTick(Object sender, EventArgs e)
        {
            if (mIsLoadingImgStopTimer)
            {
                mIsLoadingImgStopTimer = false;

                m_TimerLoadingImgStop.Stop();
                m_TimerLoadingImgStop.Tick -= Timer_LoadingImgStopTick;

                moveBrowserStartPosition();

                stopLoadImage();
            }

        }

        private delegate void moveBrowserHiddenPositionCallback();
        /// <summary>
        /// When called from another thread, the call is marshalled to the control's thread through
        /// Invoke.
        /// </summary>
        public void moveBrowserHiddenPosition()
        {
            if (this.InvokeRequired)
            {
                moveBrowserHiddenPositionCallback d = new moveBrowserHiddenPositionCallback(moveBrowserHiddenPosition);
                this.Invoke(d, new Object[] { });
            }
        }

        private delegate void moveBrowserStartPositionCallback();
        public void moveBrowserStartPosition()
        {
            if (this.InvokeRequired)
            {
                moveBrowserStartPositionCallback d = new moveBrowserStartPositionCallback(moveBrowserStartPosition);
                this.Invoke(d, new Object[] { });
            }
        }

        /// <summary>
        /// Stops the frame callbacks for mLoadImage, so OnFrameChanged no longer repaints the
        /// panel, and clears the loading flag.
        /// </summary>
        private void stopLoadImage()
        {
            ImageAnimator.StopAnimate(mLoadImage, new EventHandler(this.OnFrameChanged));
            mIsLoadingImg = false;
        }

        /// <summary>
        /// Draws the scaled page centered. A page larger than the panel, for example after a
        /// shrink, gets negative offsets and is cropped evenly on both sides. Example: 500x400 on
        /// 918x612 is drawn at (209, 106).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            if (mCatoonImage != null)
            {
                int imgX = (this.Width - mCatoonImage.Width) / 2;
                int imgY = (this.Height - mCatoonImage.Height) / 2;
                g.DrawImage(mCatoonImage, new Point(imgX, imgY));
            }
        }

        /// <summary>
        /// ImageAnimator frame callback; each frame change triggers a repaint.
        /// </summary>
        private void OnFrameChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void showMenu()
        {

        }
    }
}
