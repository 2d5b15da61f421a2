/*
 * Shows one content document of a Book inside an embedded CefWebBrowser and drives a paging script
 * in that page by sending UPAPER_* script calls, with the replies arriving later through
 * browser_UPaperMessage. Two fields act as a state machine that picks the next call when each
 * reply comes in: m_emUserAction holds what the user asked for, and m_emOpenTocAction holds which
 * lookup is pending. Opening a document runs these steps in order: load end, a short timer,
 * content injection, paging setup, total page count, the bookmark, highlight and memo page
 * lookups, a position lookup, and finally the page move. While this runs, the browser sits
 * off-screen to the left and the panel paints an animated loading image until a 300 ms timer moves
 * the browser back. Page turns, table-of-contents jumps, search, selection, bookmark and
 * preference changes enter the same chain from the public methods and report back to the parent
 * UViewerForm.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.IO;

using CefRefLib;
using CefRefLib.UI;
using System.Drawing.Imaging;


using UData9Lib;

using LanneZa.Mgmt;
using LanneZa.BookItems;
using LanneZa.Viewer;

namespace LanneZa.Viewer
{
	public class UContentPanel : Panel
	{
        /// <summary>
        /// Win32 block transfer between device contexts. In this class only CaptureControl calls
        /// it, to copy the browser's on-screen pixels into a bitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        /// <summary>
        /// User id read from the Manager at initialization. It is one input to the DRM rights key,
        /// and an empty value makes _loadContentDrm show an error page instead of decrypting.
        /// </summary>
        protected String mId = "";

        public int m_nX = 0;
        public int m_nY = 0;
        public int m_nViewerWidth = 918;
        public int m_nViewerHeight = 612;

        /// <summary>
        /// One-shot timer created anew for each use: 200 ms after the first load end, and 300 ms
        /// after a page-count reply during a resize. Timer_Tick stops it on its first tick.
        /// </summary>
        protected System.Windows.Forms.Timer m_Timer = null;

        protected UViewerForm mParent = null;

        protected bool m_bDoublePageView = false;

        /// <summary>
        /// Says which lookup the next GetTextfromRange reply belongs to. The bookmark, highlight
        /// and memo page lists are requested in that order, and each step sets this field before
        /// sending its query.
        /// </summary>
        protected EM_OpenTocAction m_emOpenTocAction = EM_OpenTocAction.Open_PageLocation;

        /// <summary>
        /// Current user action. The UPaper message handler reads it to choose the next step, and
        /// _getCalcPageIndex reads it to choose the target page. It starts as Prepare_Book for the
        /// first opening.
        /// </summary>
        protected EM_UserAction m_emUserAction = EM_UserAction.Prepare_Book;
        
        /// <summary>
        /// When true, the next load end does not start paging; it schedules _loadContent through
        /// m_Timer instead. CreateBrowserControl and _changeToc(int, String) set it, and
        /// browser_IsLoadingEnd clears it.
        /// </summary>
        protected bool m_bLoadFirstDrm = true;
        /// <summary>
        /// Set after movePage draws a search highlight, so that the next _cmdMovePage removes the
        /// highlight before moving.
        /// </summary>
        protected bool m_bSearchHighlight = false;

        protected Book m_BookItem = null;

        protected OpenBookInfo m_OpenBookInfo = null;

        protected CefBrowserSettings browserSettings;
        protected CefWebBrowser browser;

        /// <summary>
        /// Set when a page-count reply arrives during a resize. The following Timer_Tick then asks
        /// for the total page count again instead of reloading content.
        /// </summary>
        protected bool mIsChangePageView = false;

        /// <summary>
        /// 목차 중복 로딩 방지
        /// </summary>
        private bool mIsTocLoading = false;

        /// <summary>
        /// Guards startLoadImgStartTimer so that only one reveal timer is pending at a time. The
        /// timer's first tick clears it.
        /// </summary>
        private bool mIsLoadingImgStopTimer = false;
        private System.Windows.Forms.Timer m_TimerLoadingImgStop = null;

        /////////////////////////////////////////////////////////
        // loading image
        private bool mIsLoadingImg = false;
        /// <summary>
        /// Animated loading image, taken once from resources. OnPaint draws it while mIsLoadingImg
        /// is set.
        /// </summary>
        private Bitmap mLoadImage = null;
        private string imagePath;

        public void setParent(UViewerForm parent)
        {
            mParent = parent;
        }

        public CefWebBrowser getBrowser()
        {
            return browser;
        }

        /// <summary>
        /// When CEF does not run its own message-loop thread, this posts WM_QUIT to the current
        /// thread's queue after the handle is destroyed. A message loop pumping on this thread can
        /// then end with the panel.
        /// </summary>
        protected override void DestroyHandle()
        {
            base.DestroyHandle();
            if (!Cef.CurrentSettings.MultiThreadedMessageLoop)
            {
                NativeMethods.PostQuitMessage(0);
            }
        }

        public void close()
        {
            browser.Close();
        }

        public void setDoublePageView(bool bDoublePageView)
        {
            m_bDoublePageView = bDoublePageView;
        }

        public bool isDoublePageView()
        {
            return m_bDoublePageView;
        }

        public virtual void InitializeComponent(Book book)
        {
            mId = Manager.getInstance().MivaliaId;

            m_OpenBookInfo = new OpenBookInfo();
            m_OpenBookInfo.init();

            m_BookItem = book;

            int nTocIndex = m_BookItem.getTocIndex();
            m_OpenBookInfo.setTocIndex(nTocIndex);

            String strTocUrl = "";

            String strPath = "";

            String strTocPath = m_BookItem.getBookTocPath(m_OpenBookInfo.TocIndex, out strPath);
            
            m_OpenBookInfo.setTocTitle(m_BookItem.getTocTitleByAbsolutePath(strTocPath));

            m_OpenBookInfo.TocEPubPath = strTocPath;

            String strPathFull = m_BookItem.getDefRootPath() + strTocPath;

            strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;

            m_OpenBookInfo.TocUrl = strTocUrl;

            browserSettings = new CefBrowserSettings();            
            browserSettings.FileAccessFromFileUrlsAllowed = true;
            browserSettings.DragDropDisabled = true;
            
            CreateBrowserControl();
        }

        /// <summary>
        /// Does the same preparation as the one-argument overload, but opens the given
        /// table-of-contents index instead of the one stored in the book.
        /// </summary>
        public virtual void InitializeComponent(Book book, int nTocIndex)
        {
            mId = Manager.getInstance().MivaliaId;

            m_OpenBookInfo = new OpenBookInfo();
            m_OpenBookInfo.init();

            m_BookItem = book;
            
            m_OpenBookInfo.setTocIndex(nTocIndex);

            String strTocUrl = "";

            String strPath = "";

            String strTocPath = m_BookItem.getBookTocPath(m_OpenBookInfo.TocIndex, out strPath);            
            m_OpenBookInfo.setTocTitle(m_BookItem.getTocTitleByAbsolutePath(strTocPath));

            m_OpenBookInfo.TocEPubPath = strTocPath;

            String strPathFull = m_BookItem.getDefRootPath() + strTocPath;

            strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;

            m_OpenBookInfo.TocUrl = strTocUrl;

            browserSettings = new CefBrowserSettings();
            browserSettings.FileAccessFromFileUrlsAllowed = true;
            browserSettings.DragDropDisabled = true;
            
            CreateBrowserControl();
        }

        /// <summary>
        /// Starts the loading animation, creates the browser and wires its events. For a DRM book,
        /// the rights key is derived from the DRM string, user id, book ident key and device id,
        /// and handed to the browser with setData9. The browser has the panel's size but is placed
        /// one panel width to the left. It stays out of view, and the painted loading image shows,
        /// until moveBrowserStartPosition runs.
        /// </summary>
        protected void CreateBrowserControl()
        {
            createLoadImage();

            if (m_BookItem.isDRM() == true)
            {
                String strRightKey = "";
                var manager = Manager.getInstance();

                String strDRM = m_BookItem.getDRM();

                int rtCode = Data9.getRightsKey(out strRightKey, strDRM, mId, m_BookItem.m_strIdentKey, manager.mDeviceID );

                browser = new CefWebBrowser(browserSettings);
                browser.setData9( strRightKey, strDRM);

                m_bLoadFirstDrm = true;
            }
            else
            {
                browser = new CefWebBrowser(browserSettings);
                m_bLoadFirstDrm = true;
            }

            browser.Dock = DockStyle.None;
            browser.Location = new Point(-this.Size.Width, 0);

            browser.Size = new Size(this.Size.Width, this.Size.Height);

            browser.BackColor = Color.White;

            // IsLoadingEnd drives content injection and paging setup, and UPaperMessage receives
            // every reply from the paging script.
            browser.StatusMessage += new EventHandler<StatusMessageEventArgs>(browser_StatusMessage);

            browser.ConsoleMessage += new EventHandler<ConsoleMessageEventArgs>(browser_ConsoleMessage);

            browser.IsLoadingEnd += new EventHandler(browser_IsLoadingEnd);
            browser.KeyEvent += new EventHandler<CefRefLib.UI.KeyEventArgs>(browser_KeyEvent);

            browser.MouseDown += new MouseEventHandler(browser_MouseDown);

            browser.UPaperMessage += new EventHandler(browser_UPaperMessage);

            // Setting Parent adds the browser to this panel's Controls, after all handlers are
            // attached.
            browser.Parent = this;
        }

        protected void browser_MouseDown( object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Only changes the shared settings object. resetFont does the same and then reloads and
        /// invalidates the browser so the page is drawn again.
        /// </summary>
        public void setFont(String strFontName)
        {
            browserSettings.StandardFontFamily = strFontName;
            browserSettings.FixedFontFamily = strFontName;
            browserSettings.SansSerifFontFamily = strFontName;
            browserSettings.SerifFontFamily = strFontName;
        }

        public void resetFont(String strFontName)
        {
            browserSettings.StandardFontFamily = strFontName;
            browserSettings.FixedFontFamily = strFontName;
            browserSettings.SansSerifFontFamily = strFontName;
            browserSettings.SerifFontFamily = strFontName;

            browser.Reload();

            browser.Invalidate();
        }

        public OpenBookInfo getOpenBookInfo()
        {
            return m_OpenBookInfo;
        }
        
        void browser_StatusMessage(object sender, StatusMessageEventArgs e)
        {
            var browser = (CefWebBrowser) sender;
        }

        void browser_KeyEvent(object sender, CefRefLib.UI.KeyEventArgs e)
        {
        }

        void browser_ConsoleMessage(object sender, ConsoleMessageEventArgs e)
        {
        }

        /// <summary>
        /// Runs after each load finishes. If m_bLoadFirstDrm is set, it hands off to Timer_Tick
        /// after 200 ms, and that tick injects the document. A later load end, while the browser
        /// still reports IsLoading, sends the paging setup. The DRM and non-DRM branches take the
        /// same steps; Timer_Tick chooses decryption later from isDRM.
        /// </summary>
        void browser_IsLoadingEnd(object sender, EventArgs e)
        {
            if (browser.IsLoadEnd)
            {
                    if (m_BookItem.isDRM())
                    {
                        if (m_bLoadFirstDrm)
                        {
                            m_bLoadFirstDrm = false;
                            m_Timer = new System.Windows.Forms.Timer();
                            m_Timer.Interval = 200;
                            m_Timer.Tick += new EventHandler(Timer_Tick);
                            m_Timer.Start();
                        }
                        else
                        {
                            bool bIsLoading = browser.IsLoading;
                            if (bIsLoading)
                            {
                                _cmdPaging();
                            }
                        }
                    }
                    else
                    {
                        if (m_bLoadFirstDrm)
                        {
                            m_bLoadFirstDrm = false;
                            m_Timer = new System.Windows.Forms.Timer();
                            m_Timer.Interval = 200;
                            m_Timer.Tick += new EventHandler(Timer_Tick);
                            m_Timer.Start();
                        }
                        else
                        {
                            bool bIsLoading = browser.IsLoading;
                            if (bIsLoading)
                            {
                                _cmdPaging();
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Stops the one-shot timer first so it fires once. During a resize it sends
        /// UPAPER_GET_TOTAL_PAGE; otherwise it loads the open document, decrypting it when the book
        /// is DRM protected.
        /// </summary>
        protected void Timer_Tick(object sender, EventArgs e)
        {
            m_Timer.Stop();

            if (mIsChangePageView == true)
            {
                mIsChangePageView = false;
                _cmdGetTotalPageSize();
            }
            else
            {
                _loadContent(m_BookItem.isDRM());
            }
        }

        /// <summary>
        /// Central dispatcher for replies from the paging script. The arguments are cast to
        /// UPaperMessageEventArgs, and MsgType selects the branch; the meaning of IntData1..4 and
        /// StrData1..2 depends on that type.
        /// </summary>
        protected void browser_UPaperMessage(object sender, EventArgs e)
        {
            UPaperMessageEventArgs UPaperEvent = (UPaperMessageEventArgs)e;

            // Reply to the paging setup, with the document's page count in IntData1.
            if (UPaperEvent.MsgType == EM_UPaperMessageType.GetTotalPagesResult)
            {
                // First count reply after a view change. It returns to Prepare_Book, marks the
                // change, and schedules Timer_Tick in 300 ms, which sends UPAPER_GET_TOTAL_PAGE.
                if (m_emUserAction == EM_UserAction.Prepare_ResizePageView)
                {
                    m_emUserAction = EM_UserAction.Prepare_Book;

                    mIsChangePageView = true;

                    this.m_Timer = new System.Windows.Forms.Timer();
                    this.m_Timer.Interval = 300;
                    this.m_Timer.Tick += new EventHandler(Timer_Tick);
                    this.m_Timer.Start();
                }
                else
                {
                    // Normal opening path. It starts the 300 ms reveal timer and stores the count.
                    // On a fresh book it also takes the saved page index from the book. It then
                    // begins the bookmark, highlight and memo lookups.
                    startLoadImgStartTimer();

                    m_OpenBookInfo.PageTotalSize = UPaperEvent.IntData1;

                    if (m_emUserAction == EM_UserAction.Prepare_Book)
                    {
                        m_OpenBookInfo.PageIndex = m_BookItem.getPageIndex();
                    }

                    m_emOpenTocAction = EM_OpenTocAction.Open_PageLocation;
                    _msgGetBookMark();
                }

            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.GetPageFromFragment)
            {
                // Resize relocation. The reported page becomes current, clamped to at least 1, and
                // the page is moved and revealed straight away.
                if (m_emUserAction == EM_UserAction.Prepare_ResizePageView)
                {
                    m_OpenBookInfo.PageIndex = UPaperEvent.IntData1;
                    if (m_OpenBookInfo.PageIndex <= 0) m_OpenBookInfo.PageIndex = 1;
                    m_emUserAction = EM_UserAction.Open_Location;
                    movePage();

                    startLoadImgStartTimer();
                }
                else
                {
                    // On first opening, the fragment's page is kept; in double view it is rounded
                    // down to the odd left page of its spread. Page 4 gives (3/2)*2+1 = 3, and
                    // page 5 stays 5. Other actions keep the page already stored. In both cases
                    // the page is clamped to 1 and its location is requested.
                    if (m_emUserAction == EM_UserAction.Prepare_Book)
                    {
                        if (m_bDoublePageView)
                        {
                            int nNewPageIndex = UPaperEvent.IntData1-1;
                            nNewPageIndex = nNewPageIndex / 2;
                            nNewPageIndex = (nNewPageIndex * 2) + 1;
                            m_OpenBookInfo.PageIndex = nNewPageIndex;
                        }
                        else
                        {
                            m_OpenBookInfo.PageIndex = UPaperEvent.IntData1;
                        }
                        
                    }
                    if (m_OpenBookInfo.PageIndex <= 0) m_OpenBookInfo.PageIndex = 1;
                    m_emUserAction = EM_UserAction.Open_Location;
                    _cmdGetPageInfo();
                }
                
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.GetTextfromRange)
            {
                // Reply to UPAPER_GET_PAGES: a comma-separated page list for the pending lookup,
                // and an empty body stores nothing. Each case stores its list for the open
                // document and starts the next lookup. The three lists are therefore filled in
                // order, and the memo step continues to _msgGetTocFragment.
                String strBODY = UPaperEvent.StrData1;
                switch (m_emOpenTocAction)
                {
                    case EM_OpenTocAction.Open_GetBookMark:
                        {
                            // Set Book mark Page information
                            if (!strBODY.Equals(""))
                            {
                                m_BookItem.setBookMarkPages(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath,
                                    strBODY.Split(','));
                            }

                            _msgGetHighlight();
                        }
                        break;
                    case EM_OpenTocAction.Open_GetHighlight:
                        {
                            // Set Highlight Page information
                            if (!strBODY.Equals(""))
                            {
                                m_BookItem.setHighlightPages(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, 
                                    strBODY.Split(','));
                            }
                            _msgGetMemo();
                        }
                        break;
                    case EM_OpenTocAction.Open_GetMemo:
                        {
                            // Set Memo Page information
                            if (!strBODY.Equals(""))
                            {
                                m_BookItem.setMemoPages(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath,
                                    strBODY.Split(','));
                            }

                            if (!_msgGetTocFragment())
                            {
                                
                            }

                        }
                        break;
                }
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.GetLocationinfo)
			{
                // Position reply. The target page comes from the current user action, so IntData1
                // counts only for the three fragment actions in _getCalcPageIndex.
                m_OpenBookInfo.PageIndex = _getCalcPageIndex(UPaperEvent.IntData1);

                switch (m_emUserAction)
                {
					case EM_UserAction.Move_PrevPage:
					break;
					// Fresh book: switch to Open_Location and request location info for the
					// computed page, or for page 1 if it is -1.
					case EM_UserAction.Prepare_Book:
					{
						m_emUserAction = EM_UserAction.Open_Location;
						if (m_OpenBookInfo.PageIndex == -1)
						{
							_cmdGetPageInfo(1);
						}
						else
						{
							_cmdGetPageInfo();
                        }
					}
					break;
					case EM_UserAction.Move_NextToc:
					case EM_UserAction.Move_PrevToc:
					case EM_UserAction.ViewTocFragment:
					{
                        m_emUserAction = EM_UserAction.Open_Location;
						_cmdGetPageInfo();
					}
                    break;
					// Jump to a fragment inside the open document. It moves there directly and
					// requests location info, leaving the action unchanged.
					case EM_UserAction.ViewTocPageFragment:
					{
                        _cmdMovePage(m_OpenBookInfo.PageIndex);
						_cmdGetPageInfo();
					}
					break;
                }
            }
            else if( UPaperEvent.MsgType ==  EM_UPaperMessageType.GetUserDataInfo )
            {
                // StrData2 is compared with the key given to UPAPER_GET_LOCATION.
                // "BookMark_DP_Right" comes from addBookMark_Right; any other key, such as the
                // 'PI' key of _cmdGetPageInfo, is treated as position info.
                String strType = UPaperEvent.StrData2;
                if(strType.Equals("BookMark_DP_Right"))
                {
                    // The right-page bookmark is stored only with ErrorCode 200. The parent's
                    // bookmark display is refreshed either way.
                    if (UPaperEvent.ErrorCode == 200)
                    {
                        addBookMark_DP_Right( UPaperEvent.IntData1, UPaperEvent.IntData2, UPaperEvent.StrData1);
                    }
                    mParent.changeBookMarkInfo(m_bDoublePageView, m_OpenBookInfo);
                    mParent.showBookMark(m_bDoublePageView);
                }
                else
                {
                    // Stores the node type, position and text reported for the current page, and
                    // saves them with the page index as the book's reading position. For anything
                    // but a page turn, this completes the opening: _initOpenPageDone moves the
                    // page and sets up the track bar. Page turns already moved before asking, so
                    // they only refresh the bookmark state.
                    m_OpenBookInfo.NodeType = UPaperEvent.IntData1;
                    m_OpenBookInfo.NodePosition = UPaperEvent.IntData2;
                    m_OpenBookInfo.NodeData = UPaperEvent.StrData1;
                    m_BookItem.changeBookData(true, m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, 
                        m_OpenBookInfo.NodeType, m_OpenBookInfo.NodePosition, m_OpenBookInfo.PageIndex);
                    
                    if (m_emUserAction != EM_UserAction.Move_NextPage && m_emUserAction != EM_UserAction.Move_PrevPage)
                    {
                        m_emUserAction = EM_UserAction.Open_TocFragment;
                        _initOpenPageDone();
                    }
                    mParent.changeBookMarkInfo(m_bDoublePageView, m_OpenBookInfo);
                    mParent.showBookMark(m_bDoublePageView);
                }
            }
            else if( UPaperEvent.MsgType ==  EM_UPaperMessageType.SearchWord )
            {
                int nStartFragment = UPaperEvent.IntData1;
                int nPageIndex = UPaperEvent.IntData2;
                int nLocationOffset = UPaperEvent.IntData3;
                String strPreText = UPaperEvent.StrData1;

                // Each search hit goes to the parent unchanged. IntData1 to IntData3 carry the
                // start fragment, page and location offset, and StrData1 carries the preceding
                // text, as the locals above name them.
                mParent.doAddingSearchResult(UPaperEvent.ErrorCode, UPaperEvent.IntData1,
                    UPaperEvent.IntData2, UPaperEvent.IntData3, UPaperEvent.StrData1);


            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.SearchWord_END)
            {
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.URL_CLICK)
            {
                // A link click in the page is handed to the parent, with its target in StrData1.
                mParent.executeAnchor(UPaperEvent.StrData1);
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.KeyEvent_END)
            {
                // Keys reported at the edge of the page turn the page through the parent, then
                // close any selection menu.
                if( UPaperEvent.StrData1.Equals("HOME") || UPaperEvent.StrData1.Equals("PREV") )
                {
                    prevPage();
                    mParent.showMenu_SelectionEnd( browser);
                }
                else if(UPaperEvent.StrData1.Equals("END") || UPaperEvent.StrData1.Equals("NEXT"))
                {
                    nextPage();
                    mParent.showMenu_SelectionEnd( browser);
                }
            }
            else if(UPaperEvent.MsgType == EM_UPaperMessageType.GetTotalPages)
            {
                // Page count after a resize. It is stored, and the three list lookups run again in
                // Prepare_ResizePageView mode, so that _msgGetTocFragment relocates the saved
                // start node.
                m_OpenBookInfo.PageTotalSize = UPaperEvent.IntData1;

                m_emOpenTocAction = EM_OpenTocAction.Open_PageLocation;
                m_emUserAction = EM_UserAction.Prepare_ResizePageView;

                _msgGetBookMark();
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.SetSelectionRange)
            {
                // A text selection. Its start index, end index and text are kept in OpenBookInfo,
                // and the menu opens at the point given by IntData3 and IntData4.
                m_OpenBookInfo.SelectionStartIndex = UPaperEvent.IntData1;
                m_OpenBookInfo.SelectionEndIndex = UPaperEvent.IntData2;
                m_OpenBookInfo.SelectionText = UPaperEvent.StrData1;
                mParent.showMenu_Selection(browser, UPaperEvent.IntData3, UPaperEvent.IntData4);
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.SetSelectionRange_Unknown)
            {
                // A selection that cannot be resolved clears the stored selection and closes the
                // menu.
                m_OpenBookInfo.initSelection();
                mParent.showMenu_SelectionEnd(browser);
            }
            else if (UPaperEvent.MsgType == EM_UPaperMessageType.Highlight_Memo_Click)
            {
                // Clicking an existing highlight or memo stores its id and range in OpenBookInfo.
                // A highlight opens its menu at the range; a memo opens the memo form.
                if (UPaperEvent.StrData1.Equals( "HIGHLIGHT"))
                {
                    m_OpenBookInfo.SelectionId = UPaperEvent.StrData2;
                    m_OpenBookInfo.SelectionStartIndex = UPaperEvent.IntData1;
                    m_OpenBookInfo.SelectionEndIndex = UPaperEvent.IntData2;

                    mParent.showMenu_Highlight( UPaperEvent.IntData1, UPaperEvent.IntData2);
                }
                else if (UPaperEvent.StrData1.Equals( "MEMO"))
                {
                    m_OpenBookInfo.SelectionId = UPaperEvent.StrData2;
                    m_OpenBookInfo.SelectionStartIndex = UPaperEvent.IntData1;
                    m_OpenBookInfo.SelectionEndIndex = UPaperEvent.IntData2;                    
                    mParent.showMemoForm(false);
                }
            }
            
        }

        /// <summary>
        /// Final step of an opening. It marks Open_Done, moves to the stored page, and, when a
        /// parent is set, sets the parent's track bar to the page count and current page.
        /// </summary>
        protected void _initOpenPageDone()
        {
            m_emUserAction = EM_UserAction.Open_Done;
            _cmdMovePage();
            if (mParent != null)
            {
                mParent.setTrackBarInit(m_OpenBookInfo.PageTotalSize, m_OpenBookInfo.PageIndex);
            }
        }

        /// <summary>
        /// Chooses the target page for the current action. Fragment actions use the index passed
        /// in. Next-page, next-document and plain table-of-contents views start at page 1;
        /// previous-page and previous-document go to the last page. List views look up the entry's
        /// saved page, and anything else keeps the current page. The result is clamped to 1 and, in
        /// double view, rounded to the odd left page: a total of 8 gives (7/2)*2+1 = 7. So the
        /// result is at least 1.
        /// </summary>
        protected int _getCalcPageIndex(int nFragmentIndex)
        {
            int nIndex = m_OpenBookInfo.PageIndex;

            switch (m_emUserAction)
            {
                case EM_UserAction.Open_TocFragment:
                    nIndex = nFragmentIndex;
                    break;
                case EM_UserAction.ViewTocFragment:
                    nIndex = nFragmentIndex;
                    break;
                case EM_UserAction.ViewTocPageFragment:
                    nIndex = nFragmentIndex;
                    break;
                case EM_UserAction.Move_NextPage:
                case EM_UserAction.Move_NextToc:
                case EM_UserAction.ViewToc:
                    nIndex = 1;
                    break;
                case EM_UserAction.Move_PrevPage:
                case EM_UserAction.Move_PrevToc:
                    nIndex = m_OpenBookInfo.PageTotalSize;
                    break;
                case EM_UserAction.ViewListsBookmark:
                    nIndex = m_BookItem.getBookMarkPageIndex(m_OpenBookInfo.ListsIndex);
                    break;
                case EM_UserAction.ViewListsHighlight:
                    nIndex = m_BookItem.getHighlightPageIndex(m_OpenBookInfo.ListsIndex);
                    break;
                case EM_UserAction.ViewListsMemo:
                    nIndex = m_BookItem.getMemoPageIndex(m_OpenBookInfo.ListsIndex);
                    break;
                default:
                    break;
            }

            if (nIndex < 1) nIndex = 1;

            if (m_bDoublePageView)
            {
                int nNewPageIndex = nIndex - 1;
                nNewPageIndex = nNewPageIndex / 2;
                nNewPageIndex = (nNewPageIndex * 2) + 1;
                nIndex = nNewPageIndex;
            }

            return nIndex;
        }
        
		/// <summary>
		/// First of three chained lookups. It asks the script for the pages of this document's
		/// stored bookmarks, or skips to highlights when the book returns an empty string.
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

        /// <summary>
        /// Last lookup. Clearing mIsTocLoading here lets _loadToc and isChangablePage accept a new
        /// document change from this point of the chain onward.
        /// </summary>
        protected void _msgGetMemo()
        {
            mIsTocLoading = false;
            m_emOpenTocAction = EM_OpenTocAction.Open_GetMemo;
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
        /// Decides how to find the page to show once the lists are done. On first opening, a saved
        /// start node is used first, then a fragment, otherwise the page from _getCalcPageIndex. In
        /// resize mode only a saved start node is looked up. For other actions a fragment is looked
        /// up, or the computed page is used. It returns false only when it requested location info
        /// directly, without a page lookup.
        /// </summary>
        protected bool _msgGetTocFragment()
        {
            if (m_emUserAction == EM_UserAction.Prepare_Book)
            {
                if (m_BookItem.getStartNodeType() != -1)
                {
                    _cmdGetPageIndex(m_BookItem.getStartNodeType(), m_BookItem.getStartPosition());
                    return true;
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
                    else
                    {
                        _cmdGetPageByFragment(m_OpenBookInfo.TocFragment);
                        return true;
                    }
                }
            }
            else if (m_emUserAction == EM_UserAction.Prepare_ResizePageView)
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
                else
                {
                    _cmdGetPageByFragment(m_OpenBookInfo.TocFragment);
                    return true;
                }
            }
            return true;
        }

        public void cmdPageingToResizePageView()
        {
            m_emUserAction = EM_UserAction.Prepare_ResizePageView;
        }

        /// <summary>
        /// Switches between one and two columns in the page script. The action set here makes the
        /// next GetTotalPagesResult take the resize path.
        /// </summary>
        public void cmdPageingToDoublePageView(Boolean bDoublePageView)
        {
            m_emUserAction = EM_UserAction.Prepare_ResizePageView;
            
            m_bDoublePageView = bDoublePageView;

            String strScript = "";
            if (bDoublePageView == false)
            {
                strScript = "javascript:UPAPER_SET_CONFIG('columnCount', 1 );";
            }
            else
            {
                strScript = "javascript:UPAPER_SET_CONFIG('columnCount', 2 );";
            }

            browser.ExcuteJavascript(ref strScript);
        }

        public void cmdPaging()
        {
            _cmdPaging();
        }
        

        /// <summary>
        /// Sets up paging in the freshly loaded page. It first runs the manager's shared script,
        /// then calls UPAPER_INIT_PAGE with the panel size, the constant 160, the preference
        /// script, the document's highlight and memo data as a bracketed list, and the title. With
        /// a 918 by 612 panel the call starts "UPAPER_INIT_PAGE(918,612,160,".
        /// </summary>
        protected void _cmdPaging()
        {
            m_emOpenTocAction = EM_OpenTocAction.Open_Paging;

            String strScript = Manager.getInstance().mData9Script;
            browser.ExcuteJavascript(ref strScript);
            String strPrefScrip = Manager.getInstance().getPreference().getPrefScript();

            String strHighlightMemoInfo = m_BookItem.getHighlightMemoInfo(m_OpenBookInfo.TocEPubPath);

            // The title sits inside a single-quoted script argument, so apostrophes become the
            // HTML entity &#39; rather than a script escape.
            String strTitle = m_OpenBookInfo.TocTitle.Replace("'", "&#39;");

            String strScriptView = "javascript:UPAPER_INIT_PAGE(" + this.Width.ToString() + "," + this.Height.ToString()
                + "," + "160" + "," + strPrefScrip + ", '[" + strHighlightMemoInfo + "]', '" + strTitle + "');";

            browser.ExcuteJavascript(ref strScriptView);
        }

        /// <summary>
        /// Prepares text for a single-quoted script string. Backslashes are doubled before quotes
        /// are escaped, so the backslash added for a quote is not doubled again: a'b\c becomes
        /// a\'b\\c. Null becomes an empty string.
        /// </summary>
        protected String _escapeScriptText(String strText)
        {
            if (strText == null) return "";
            return strText.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Moves to the stored page. In double view, an even page is sent as the odd page before
        /// it, so page 4 shows the spread that starts at 3; the stored index itself is not changed.
        /// A pending search highlight is removed first.
        /// </summary>
        protected void _cmdMovePage()
        {
			if (m_bSearchHighlight)
			{
				m_bSearchHighlight = false;
				_cmdRemoveSearchHighlight();
			}

            int nPageIndex = m_OpenBookInfo.PageIndex;
            if (isDoublePageView() && nPageIndex % 2 == 0)
            {
                nPageIndex -= 1;
            }

            String strScript = "javascript: UPAPER_MOVE_PAGE(" + nPageIndex + "); ";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// Sends the given page as is, without double-view rounding and without changing the stored
        /// index.
        /// </summary>
        protected void _cmdMovePage(int nPageIndex )
        {
            if (m_bSearchHighlight)
            {
                m_bSearchHighlight = false;
                _cmdRemoveSearchHighlight();
            }

            String strScript = "javascript: UPAPER_MOVE_PAGE(" + nPageIndex + "); ";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// The fragment is escaped because it is placed inside a quoted script argument.
        /// </summary>
        public void _cmdGetPageByFragment( string strFragment )
        {
            String strScript = "javascript:UPAPER_GET_PAGE_BY_FRAGMENT( '" + _escapeScriptText(strFragment) + "' );";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// Asks for the page that holds a node given by type and position, as saved in the book's
        /// start position.
        /// </summary>
        protected void _cmdGetPageIndex(int nSNodeType, int nSPosition)
        {
            String strScript = "javascript:UPAPER_GET_PAGE( "
                + nSNodeType.ToString() + ", " + nSPosition.ToString() + ");";
            
            browser.ExcuteJavascript(ref strScript);
        }

        protected void _cmdGetTotalPageSize()
        {
            String strScript = "javascript:UPAPER_GET_TOTAL_PAGE( );";
            browser.ExcuteJavascript(ref strScript);
        }


        /// <summary>
        /// Sends the comma-separated page info wrapped in brackets inside quotes, so "a,b" becomes
        /// '[a,b]'.
        /// </summary>
        protected void _cmdGetPageIndex(String strMultiPageInfo)
        {
            String strScript = "javascript:UPAPER_GET_PAGES( '["
                + strMultiPageInfo + "]' );";
            
            browser.ExcuteJavascript(ref strScript);
        }


        /// <summary>
        /// Requests location info for the stored page under the 'PI' key. The reply is handled in
        /// the GetUserDataInfo branch as position info.
        /// </summary>
        protected void _cmdGetPageInfo()
        {
            String strScript = "javascript:UPAPER_GET_LOCATION( " + m_OpenBookInfo.PageIndex + ", 'PI' );";
            browser.ExcuteJavascript(ref strScript);
        }

        protected void _cmdGetPageInfo(int nPageIndex)
		{
			String strScript = "javascript:UPAPER_GET_LOCATION( " +  nPageIndex  + ", 'PI' );";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// The handler compares StrData2 with this key, which is how addBookMark_Right's request is
        /// told apart from position requests.
        /// </summary>
        protected void _cmdGetPageInfo(int nPageIndex, String strKey)
        {
            String strScript = "javascript:UPAPER_GET_LOCATION( " + nPageIndex + ",'" + strKey + "' );";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// Applies the current preference script and refreshes the browser. doChangingPreference
        /// sets Prepare_ResizePageView first, so the following page count takes the resize path.
        /// </summary>
        protected void _cmdApplyPreference()
        {
            String strPrefScript = LanneZa.Mgmt.Manager.getInstance().getPreference().getPrefScript();
            String strScript = "javascript:UPAPER_SET_CONFIGS( " + strPrefScript + " );";
            browser.ExcuteJavascript(ref strScript);

            browser.Refresh();
        }

        protected void _cmdAddSearchHighlight(int highlightStartIndex, int highlightEndIndex)
        {
            String strScript = "javascript:UPAPER_ADD_SEARCH_HIGHLIGHT( " + highlightStartIndex.ToString() + "," + highlightEndIndex.ToString() + " );";
            browser.ExcuteJavascript(ref strScript);
        }

        protected void _cmdRemoveSearchHighlight()
        {
            m_bSearchHighlight = false;
            String strScript = "javascript:UPAPER_REMOVE_SEARCH_HIGHLIGHT();";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// Starts a new search from index 0 and marks the action; hits then arrive one by one as
        /// SearchWord messages. The overload with nStartIndex continues from the given index and
        /// leaves the action unchanged.
        /// </summary>
        public void cmdSearch(String strWord, int nSearchItemSize) 
        {
            m_emUserAction = EM_UserAction.ViewSearch_Start;

            String strScript = "javascript:UPAPER_SEARCH_TEXT( '" + _escapeScriptText(strWord) + "', 0, " + nSearchItemSize.ToString() + " );";
            browser.ExcuteJavascript(ref strScript);
        }

        public void cmdSearch(String strWord, int nSearchItemSize, int nStartIndex)
        {
            String strScript = "javascript:UPAPER_SEARCH_TEXT( '" + _escapeScriptText(strWord) + "', " + nStartIndex.ToString() + ", " + nSearchItemSize.ToString() + " );";
            browser.ExcuteJavascript(ref strScript);
        }

        /// <summary>
        /// Only highlight and memo entries are drawn into the page. Any other list type returns
        /// without sending a script.
        /// </summary>
        public void cmdAddList(EM_ListsType emListType, String strDataId, int nStartIdx, int nEndIdx)
        {
            String strScript = "";
            if (emListType == EM_ListsType.Highlight)
            {
                strScript = "javascript:UPAPER_ADD_USERDATA( 'HIGHLIGHT', '" + _escapeScriptText(strDataId) + "', " + nStartIdx.ToString() + "," + nEndIdx.ToString() + ");";
            }
            else if (emListType == EM_ListsType.Memo)
            {
                strScript = "javascript:UPAPER_ADD_USERDATA( 'MEMO', '" + _escapeScriptText(strDataId) + "', " + nStartIdx.ToString() + "," + nEndIdx.ToString() + ");";
            }
            else return;

            browser.ExcuteJavascript(ref strScript);
        }


        /// <summary>
        /// Bookmarks are removed only from the book data. Highlights and memos are also removed
        /// from the page, but only when they belong to the document that is open now.
        /// </summary>
        public void cmdDeleteList(EM_ListsType emListType, int nTocIndex, String strDateKey)
        {
            if (emListType == EM_ListsType.BookMark)
            {
                m_BookItem.deleteBookMark(strDateKey);
            }
            else if (emListType == EM_ListsType.Highlight)
            {
                if (nTocIndex == m_OpenBookInfo.TocIndex)
                {
                    String strScript = "javascript:UPAPER_REMOVE_USERDATA( 'HIGHLIGHT', '" + _escapeScriptText(strDateKey) + "' );";
                    browser.ExcuteJavascript(ref strScript);
                }
                m_BookItem.deleteHighlight(strDateKey);
            }
            else if (emListType == EM_ListsType.Memo)
            {
                if (nTocIndex == m_OpenBookInfo.TocIndex)
                {
                    String strScript = "javascript:UPAPER_REMOVE_USERDATA( 'MEMO', '" + _escapeScriptText(strDateKey) + "' );";
                    browser.ExcuteJavascript(ref strScript);
                }
                m_BookItem.deleteMemo(strDateKey);
            }
        }

        public void cmdClearSelection()
        {
            String strScript = "javascript:UPAPER_CLEAR_SELECTION();";
            browser.ExcuteJavascript(ref strScript);
		}
		
		/// <summary>
		/// Rounds a page to the left page of its spread in double view, and leaves it unchanged in
		/// single view: 6 gives (5/2)*2+1 = 5, and 1 stays 1.
		/// </summary>
		protected int _getCalcPageByPageViewType(int nCurrentPageIndex)
		{
			int nPageIndex = 1;
			
            if (m_bDoublePageView)
            {
                int nNewPageIndex =  nCurrentPageIndex - 1;
                nNewPageIndex = nNewPageIndex / 2;
                nNewPageIndex = (nNewPageIndex * 2) + 1;
                nPageIndex = nNewPageIndex;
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
            _cmdMovePage( nPageIndex);
        }

        /// <summary>
        /// With isChangePageIndex, the page is stored as current, rounded for double view, before
        /// moving. Without it, the page is sent raw and the stored page stays.
        /// </summary>
        public void movePage(int nPageIndex, Boolean isChangePageIndex)
        {
            if(isChangePageIndex)
            {
                m_OpenBookInfo.PageIndex = _getCalcPageByPageViewType(nPageIndex);
                _cmdMovePage();
            }
            else
            {
                _cmdMovePage( nPageIndex);
            }
        }

        /// <summary>
        /// Moves to a search hit and draws the hit range. It then sets the flag so that the next
        /// move removes the highlight.
        /// </summary>
        public void movePage(int nPageIndex, int nHighlightStartIndex, int nHighlightEndIndex)
        {
			m_OpenBookInfo.PageIndex = _getCalcPageByPageViewType(nPageIndex);
			_cmdMovePage();
            _cmdAddSearchHighlight(nHighlightStartIndex, nHighlightEndIndex);

			m_bSearchHighlight = true;
		}

		protected void nextPage()
		{
			mParent.nextPage();
		}

        /// <summary>
        /// Turns one page in single view or one spread in double view, and returns the stored page
        /// index. After a move to the next document, that index is 1.
        /// </summary>
        public int nextPage(bool bDoublePageView)
        {
            if (bDoublePageView == false)
            {
                _nextPage();
            }
            else
            {
                _nextPagePer2Page();
            }

            return m_OpenBookInfo.PageIndex;
        }

        /// <summary>
        /// At or past the last page, it moves to the next document, and if there is none it resends
        /// the current page. Otherwise it advances one page, moves, and requests location info as
        /// Move_NextPage; that reply saves the reading position without redoing the opening.
        /// </summary>
        protected bool _nextPage()
        {
            if (m_OpenBookInfo.PageIndex >= m_OpenBookInfo.PageTotalSize)
            {
                Bitmap bitmapThisPage = null;
                if (!_nextToc(m_OpenBookInfo.TocIndex, bitmapThisPage))
                {
                    _cmdMovePage();
                }
            }
            else
            {
                m_OpenBookInfo.PageIndex += 1;
                _cmdMovePage();
                m_emUserAction = EM_UserAction.Move_NextPage;
                _cmdGetPageInfo();
            }

            return true;
        }

        protected bool _nextPagePer2Page()
        {
            // A spread is the current page plus the next one, so the end is reached when that
            // second page is the last. With 7 pages, index 5 moves to 7, and index 7 goes on to
            // the next document.
            if (m_OpenBookInfo.PageIndex + 1 >= m_OpenBookInfo.PageTotalSize)
            {
                Bitmap bitmapThisPage = null;
                if (!_nextToc(m_OpenBookInfo.TocIndex, bitmapThisPage))
                {
                    _cmdMovePage();
                }
            }
            else
            {
                m_OpenBookInfo.PageIndex += 2;
                _cmdMovePage();
                m_emUserAction = EM_UserAction.Move_NextPage;
                _cmdGetPageInfo();
            }

            return true;
        }

        /// <summary>
        /// Returns false while a document load is in progress, which runs from _loadToc until
        /// _msgGetMemo.
        /// </summary>
        public Boolean isChangablePage()
        {
            if(mIsTocLoading)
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
            if (bDoublePageView == false)
            {
                _prevPage();
            }
            else
            {
                this._prevPagePer2Page();
            }

            return m_OpenBookInfo.PageIndex;
        }

        /// <summary>
        /// Mirror of _nextPage. On page 1 it loads the previous document, which opens at its last
        /// page through _getCalcPageIndex; otherwise it steps back one page.
        /// </summary>
        protected bool _prevPage()
        {
            if (m_OpenBookInfo.PageIndex <= 1)
            {
                Bitmap bitmapThisPage = null;
                if (!_prevToc(m_OpenBookInfo.TocIndex, bitmapThisPage))
                {
                    _cmdMovePage();
                }
            }
            else
            {
                m_OpenBookInfo.PageIndex -= 1;
                _cmdMovePage();
                m_emUserAction = EM_UserAction.Move_PrevPage;
                _cmdGetPageInfo();
            }

            return true;
        }



        /// <summary>
        /// Steps back one spread, so index 3 moves to 1. At page 1 it goes to the previous document
        /// instead.
        /// </summary>
        protected bool _prevPagePer2Page()
        {
            if (m_OpenBookInfo.PageIndex <= 1)
            {
                Bitmap bitmapThisPage = null;
                if (!_prevToc(m_OpenBookInfo.TocIndex, bitmapThisPage))
                {
                    _cmdMovePage();
                }
            }
            else
            {
                m_OpenBookInfo.PageIndex -= 2;
                _cmdMovePage();
                m_emUserAction = EM_UserAction.Move_PrevPage;
                _cmdGetPageInfo();
            }

            return true;
        }

        

        /// <summary>
        /// Walks forward through the table of contents from the current entry, skipping entries
        /// that point to the same file as the open document. The first entry with another file is
        /// loaded and opened at page 1. When no later entry exists, it shows a message box and
        /// returns false, so the caller stays on the current page.
        /// </summary>
        protected bool _nextToc(int nCurTocIndex, Bitmap bitmapThisPage)
        {
            int nNextTocIndex = nCurTocIndex;
            int nOffset = nNextTocIndex;
            Boolean bExist = true;
            while (bExist)
            {
                if (m_BookItem.isNextToc(nOffset + 1))
                {
                    nOffset += 1;
                    String strTocPath = m_BookItem.getBookTocPath(nOffset);
                    if (!strTocPath.Equals(m_OpenBookInfo.TocEPubPath))
                    {
                        String strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;
                        // Passes -1 and empty values for the book's stored position and clears the
                        // fragment before the new document loads.
                        m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                        m_OpenBookInfo.TocFragment = "";
                        _loadToc(m_BookItem.isDRM(), strTocUrl, strTocPath, nOffset);

                        m_OpenBookInfo.PageIndex = 1;
                        m_emUserAction = EM_UserAction.Move_NextToc;
                        return true;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("마지막 페이지 입니다. ", "Confirm",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
            }

            m_emUserAction = EM_UserAction.Move_NextToc;

            return true;
        }

        /// <summary>
        /// Same walk, backwards. The new document's page is not set here, because Move_PrevToc
        /// makes _getCalcPageIndex choose its last page.
        /// </summary>
        public Boolean _prevToc(int nCurTocIndex, Bitmap bitmapThisPage)
        {
            int nNextTocIndex = nCurTocIndex;
            int nOffset = nNextTocIndex;
            Boolean bExist = true;
            while (bExist)
            {
                if (m_BookItem.isPrevtToc(nOffset - 1))
                {
                    nOffset -= 1;
                    String strTocPath = m_BookItem.getBookTocPath(nOffset);
                    if (!strTocPath.Equals(m_OpenBookInfo.TocEPubPath))
                    {
                        String strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;
                        m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                        m_OpenBookInfo.TocFragment = "";
                        _loadToc(m_BookItem.isDRM(), strTocUrl, strTocPath, nOffset);

                        m_emUserAction = EM_UserAction.Move_PrevToc;

                        return true;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("첫 페이지 입니다.", "Confirm",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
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
        /// Opens a bookmark, highlight or memo from a list. Within the open document it only moves:
        /// the entry's saved page becomes current, the page is moved, and in double view the stored
        /// index is lowered to the odd page actually shown. The action then becomes Move_NextPage,
        /// so the location reply only saves the position. For another document it loads that
        /// document with the list action, and _getCalcPageIndex resolves the page once paging is
        /// ready.
        /// </summary>
        public void changingTocByLists(int nTocIndex, int nListsIndex, EM_UserAction userAction)
        {
            m_OpenBookInfo.setTocIndex(nTocIndex);

            m_OpenBookInfo.ListsIndex = nListsIndex;

            String strPath = "";

            // change toc path
            String strTocPath = m_BookItem.getBookTocPath(nTocIndex, out strPath);            
            m_OpenBookInfo.setTocTitle(m_BookItem.getTocTitleByAbsolutePath(strTocPath));

            m_emUserAction = userAction;
            if (strTocPath.Equals(m_OpenBookInfo.TocEPubPath))
            {
                // page 이동만...
                int nListPageIndex = m_OpenBookInfo.PageIndex;
                if (userAction == EM_UserAction.ViewListsHighlight)
                {
                    nListPageIndex = m_BookItem.getHighlightPageIndex(m_OpenBookInfo.ListsIndex);
                }
                else if (userAction == EM_UserAction.ViewListsBookmark)
                {
                    nListPageIndex = m_BookItem.getBookMarkPageIndex(m_OpenBookInfo.ListsIndex);
                }
                else if (userAction == EM_UserAction.ViewListsMemo)
                {
                    nListPageIndex = m_BookItem.getMemoPageIndex(m_OpenBookInfo.ListsIndex);
                }

                m_OpenBookInfo.PageIndex = nListPageIndex;
                this._cmdMovePage();

                if (isDoublePageView() && nListPageIndex % 2 == 0)
                {
                    m_OpenBookInfo.PageIndex = nListPageIndex - 1;
                }

                m_emUserAction = EM_UserAction.Move_NextPage;

                _cmdGetPageInfo();
            }
            else
            {
                m_emUserAction = userAction;

                String strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;

                m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                _loadToc(m_BookItem.isDRM(), strTocUrl, strTocPath, nTocIndex);
            }
        }

        /// <summary>
        /// Opens a table-of-contents entry. When the entry's file differs from the open one, with
        /// or without a fragment, the file is loaded as ViewToc or ViewTocFragment. When it is the
        /// open file, the fragment is looked up as ViewTocPageFragment, without a reload.
        /// </summary>
        protected void _changeToc(int nTocIndex)
        {
            String strTocFragment = "";
            String strTocPath = m_BookItem.getBookTocPath(nTocIndex, out strTocFragment);
            bool bExistFragment = true;
            if (strTocFragment.Equals(""))
            {
                bExistFragment = false;
                m_emUserAction = EM_UserAction.ViewToc;
            }

            if ((bExistFragment == false && !strTocPath.Equals(m_OpenBookInfo.TocEPubPath))
                        || (bExistFragment == true && !strTocPath.Equals(m_OpenBookInfo.TocEPubPath)))
            {
                if (bExistFragment) m_emUserAction = EM_UserAction.ViewTocFragment;

                m_OpenBookInfo.TocFragment = strTocFragment;
                String strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;

                m_BookItem.changeBookData(true, -1, "", -1, -1, -1);

                _loadToc(m_BookItem.isDRM(), strTocUrl, strTocPath, nTocIndex);
            }
            else
            {
                m_emUserAction = EM_UserAction.ViewTocPageFragment;
                _cmdGetPageByFragment(strTocFragment);
            }
        }

        /// <summary>
        /// Within the open file, only a fragment lookup is done; another file gets its stored
        /// position reset and is loaded. Setting m_bLoadFirstDrm makes the next load end go through
        /// the timer and content load again.
        /// </summary>
        protected void _changeToc(int nTocIndex, String strFragment)
        {
            m_bLoadFirstDrm = true;
            String strTocPath = m_BookItem.getBookTocPath(nTocIndex);
            m_OpenBookInfo.TocFragment = strFragment;
            if (m_OpenBookInfo.TocEPubPath.Equals(strTocPath))
            {
                // language-fragment page 이동
                m_emUserAction = EM_UserAction.ViewTocPageFragment;
                _cmdGetPageByFragment(strFragment);
            }
            else
            {
                // language-fragment ...
                m_emUserAction = EM_UserAction.ViewTocFragment;
                String strTocUrl = "file:///" + m_BookItem.getDefRootPath() + strTocPath;

                m_BookItem.changeBookData(true, -1, "", -1, -1, -1);
                _loadToc(m_BookItem.isDRM(), strTocUrl, strTocPath, nTocIndex);

            }
        }

        /// <summary>
        /// Ignored while a previous load is in progress. Otherwise it hides the browser, restarts
        /// the loading image, records the URL, path, index and title of the new document, and loads
        /// its content.
        /// </summary>
        protected void _loadToc(bool bDRM, String strTocUri, String strTocPath, int nTocIndex)
        {
            if (mIsTocLoading)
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

        protected void _loadContent(bool bDrm)
        {
            if (bDrm)
            {
                _loadContentDrm();
            }
            else
            {
                _loadContent_NonDrm();
            }
        }

        /// <summary>
        /// Reads the document file as UTF-8 text. A missing file or a read failure shows a message
        /// and loads a small error page instead. An XML declaration at the start is cut off, up to
        /// and including "?&gt;", before the text goes to LoadString with the folder as base path.
        /// </summary>
        protected void _loadContent_NonDrm()
        {
			LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();
            String strFolderPath = "";
            String strFileName = "";
            // Splits the file URL into folder and file name. A backslash is appended so the folder
            // can prefix the file name and serve as the page's base path.
            Utility.extractFileInfos(out strFolderPath, out strFileName, m_OpenBookInfo.TocUrl);

            strFolderPath = strFolderPath + "\\";
        
            String filePath = strFolderPath + strFileName;
            EM_ResultCode rtCode = EM_ResultCode.RC_InitCode_Succ;

            String strTocData = "";
            if (Utility.existFile(filePath))
            {
                StreamReader file = null;
                try
                {
                    file = new StreamReader(filePath, Encoding.UTF8);
                    
                    strTocData = file.ReadToEnd();
                    file.Close();
                    
                }
                catch (Exception ex)
                {
                    
                    try
                    {
                        file.Close();
                    }
                    catch (Exception ex1)
                    {
                        
                    }
                    strTocData = "";
                    rtCode = EM_ResultCode.RC_OpenBook_Toc_NoWell_Html;

                }
            }
            else
            {
                rtCode = EM_ResultCode.RC_OpenBook_Toc_NoItem;
            }

			Boolean isXML = false;
			int offsetLocation = 0;
			Boolean flag = true;
			// Skips leading characters below space, such as line breaks; texts of six characters
			// or fewer are not checked. At the first other character the loop stops, and it marks
			// XML when that character is "<" followed by "?" and one of the expected letters in
			// the next positions.
			while (flag && strTocData.Length > ("<?xml ").Length)
			{
				char data = strTocData[offsetLocation];
				if (data < ' ')
				{
				}
				else
				{
					if (data == '<')
					{
						char dataNext = strTocData[offsetLocation + 1];
						if (dataNext == '?' && ('x' == strTocData[offsetLocation + 2] || 'm' == strTocData[offsetLocation + 3] || 'l' == strTocData[offsetLocation + 4]))
						{
							isXML = true;
							break;
						}
					}
					break;
				}
				offsetLocation++;
			}

			if (isXML)
			{
				// Cuts up to and including the first "?>": "<?xml version='1.0'?><html>" keeps
				// "<html>".
				int nEndPosition = strTocData.IndexOf("?>");
				nEndPosition = nEndPosition + 2;
				strTocData = strTocData.Substring(nEndPosition, strTocData.Length - nEndPosition);
			}
			
			var strBody = strTocData;
            // The document is loaded only after a successful read. Each failure kind gets its own
            // pair of string-table texts, shown both in a message box and as the page body.
            if (rtCode == EM_ResultCode.RC_InitCode_Succ)
            {
                browser.LoadString(ref strBody, ref strFolderPath);
            }
            else
            {
                if (rtCode == EM_ResultCode.RC_OpenBook_Toc_NoWell_Html)
                {
                    System.Windows.Forms.MessageBox.Show(manager.getStringTable(9603, 9601), manager.getStringTable(8061));
                    strBody = "<html><body><p></p><p></p><p>" + manager.getStringTable(9603) + "<br/>"
                        + manager.getStringTable(9601) + "</p></body></html>";
                    browser.LoadString(ref strBody, ref strFolderPath);
                }
                else if (rtCode == EM_ResultCode.RC_OpenBook_Toc_NoItem)
                {
                    System.Windows.Forms.MessageBox.Show(manager.getStringTable(9604, 9601), manager.getStringTable(8061));
                    strBody = "<html><body><p></p><p></p><p>" + manager.getStringTable(9604) + "<br/>"
                        + manager.getStringTable(9601) + "</p></body></html>";
                    browser.LoadString(ref strBody, ref strFolderPath);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(manager.getStringTable(9602, 9601), manager.getStringTable(8061));
                    strBody = "<html><body><p></p><p></p><p>" + manager.getStringTable(9602) + "<br/>"
                        + manager.getStringTable(9601) + "</p></body></html>";
                    browser.LoadString(ref strBody, ref strFolderPath);
                }
            }
        }

        /// <summary>
        /// Decrypts the document with the rights key derived from the DRM string, user id, book
        /// ident key and device id, and loads it with the folder as base path. Everything up to and
        /// including the first "?&gt;" is removed when present. Without a user id, or when
        /// decryption fails, an error page is loaded instead.
        /// </summary>
        protected void _loadContentDrm()
        {
			LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();
            String strFolderPath = "";
            String strFileName = "";
            Utility.extractFileInfos(out strFolderPath, out strFileName, m_OpenBookInfo.TocUrl);

            strFolderPath = strFolderPath + "\\";

            if (mId.Equals(""))
            {
                System.Windows.Forms.MessageBox.Show(manager.getStringTable(9602, 9601), manager.getStringTable(8061));
                String strErrorBody = "<html><body><p></p><p></p><p>" + manager.getStringTable(9602) + "<br/>"
                        + manager.getStringTable(9601) + "</p></body></html>";
                browser.LoadString(ref strErrorBody, ref strFolderPath);
                return;
            }

            String strDRM = m_BookItem.getDRM();

			String strKey = "";
            Data9.getRightsKey(out strKey, strDRM, mId, m_BookItem.m_strIdentKey, manager.mDeviceID );
            String strBody = "";
            if (Data9.decryptFileToString(out strBody, strFolderPath + strFileName, strKey) == true)
            {
                int nStartPosition = strBody.IndexOf("?>");
                if (nStartPosition >= 0)
                    strBody = strBody.Substring(nStartPosition + 2, strBody.Length - (nStartPosition + 2) );
                browser.LoadString(ref strBody, ref strFolderPath);
            }
            else
            {
				System.Windows.Forms.MessageBox.Show(manager.getStringTable(9603, 9601), manager.getStringTable(8061));
                strBody = "<html><body><p></p><p></p><p>" + manager.getStringTable(9603) + "<br/>"
                        + manager.getStringTable(9601) + "</p></body></html>";
                browser.LoadString(ref strBody, ref strFolderPath);
            }
        }

        /// <summary>
        /// Bookmarks the current page with the node from the last position reply. Line breaks in
        /// the node text become spaces, so "a\r\nb" is stored as "a b".
        /// </summary>
        public void addBookMark_Left()
        {
            String strNodeData = m_OpenBookInfo.NodeData.Replace("\r\n", " ");
            strNodeData = strNodeData.Replace("\n", " ");
            m_BookItem.addBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.NodeType,
                m_OpenBookInfo.NodePosition, strNodeData, m_OpenBookInfo.PageIndex);
        }

        /// <summary>
        /// In double view, the right page's node is not known here, so its location is requested
        /// with the BookMark_DP_Right key, and addBookMark_DP_Right stores it when the reply comes.
        /// In single view it bookmarks the current page directly.
        /// </summary>
        public void addBookMark_Right()
        {
            if (m_bDoublePageView)
            {
                _cmdGetPageInfo(m_OpenBookInfo.PageIndex + 1, "BookMark_DP_Right");
            }
            else
            {
                String strNodeData = m_OpenBookInfo.NodeData.Replace("\r\n", " ");
                strNodeData = strNodeData.Replace("\n", " ");
                m_BookItem.addBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.NodeType, 
                    m_OpenBookInfo.NodePosition, strNodeData, m_OpenBookInfo.PageIndex);
            }
        }

        /// <summary>
        /// Stores the right-page bookmark against page PageIndex+1, using the node data from the
        /// reply.
        /// </summary>
        protected void addBookMark_DP_Right(int nNodeType, int nNodePosition, String strNodeData)
        {
            strNodeData = strNodeData.Replace("\r\n", " ");
            strNodeData = strNodeData.Replace("\n", " ");
            m_BookItem.addBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, nNodeType,
                nNodePosition, strNodeData, m_OpenBookInfo.PageIndex+1);
        }

        public void deleteBookMark_Left()
        {
            m_BookItem.deleteBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.PageIndex);
        }

        /// <summary>
        /// The right page of a spread is PageIndex+1 in double view; in single view it is the
        /// current page.
        /// </summary>
        public void deleteBookMark_Right()
        {
            if (m_bDoublePageView)
            {
                m_BookItem.deleteBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.PageIndex + 1);
            }
            else
            {
                m_BookItem.deleteBookMark(m_OpenBookInfo.TocIndex, m_OpenBookInfo.TocEPubPath, m_OpenBookInfo.PageIndex);
            }
        }

        public void doChangingPreference()
        {
            m_emUserAction = EM_UserAction.Prepare_ResizePageView;

            this._cmdApplyPreference();
        }

        /// <summary>
        /// Resizes the panel and browser together. The browser goes back off-screen with the
        /// loading image until a later reveal tick moves it into view.
        /// </summary>
        public void setViewerSize(int nWidth, int nHeight)
        {
            this.Size = new System.Drawing.Size(nWidth, nHeight);

            if (browser != null)
            {
                browser.Size = new System.Drawing.Size(nWidth, nHeight);
                moveBrowserHiddenPosition();

                createLoadImage();
            }
        }

        //로딩 Image
        private void createLoadImage()
        {
            // The resource bitmap is taken once and reused. ImageAnimator then calls
            // OnFrameChanged for each frame until stopLoadImage.
            if (mLoadImage == null)
            {
                mLoadImage = Properties.Resources.OB_Loading;
            }

            ImageAnimator.Animate(mLoadImage, OnFrameChanged);

            mIsLoadingImg = true;
        }

        /// <summary>
        /// Reveals the browser 300 ms after the call. Repeated calls while a timer is pending are
        /// ignored, so one reveal happens per loading phase.
        /// </summary>
        private void startLoadImgStartTimer()
        {
            if (mIsLoadingImgStopTimer) return;

            mIsLoadingImgStopTimer = true;
            m_TimerLoadingImgStop = new System.Windows.Forms.Timer();
            m_TimerLoadingImgStop.Interval = 300;
            m_TimerLoadingImgStop.Tick += new EventHandler(Timer_LoadingImgStopTick);
            m_TimerLoadingImgStop.Start();
        }

        /// <summary>
        /// The flag check makes a tick that comes after the stop do nothing. The handler is
        /// unsubscribed, then the browser moves into view and the animation stops.
        /// </summary>
        protected void Timer_LoadingImgStopTick(object sender, EventArgs e)
        {
            if (mIsLoadingImgStopTimer == false) return;

            mIsLoadingImgStopTimer = false;
            m_TimerLoadingImgStop.Stop();
            m_TimerLoadingImgStop.Tick -= Timer_LoadingImgStopTick;

            moveBrowserStartPosition();

            stopLoadImage();
        }

        delegate void moveBrowserHiddenPositionCallback();

        /// <summary>
        /// Marshals to the UI thread with Invoke when called from another thread; otherwise it
        /// places the browser one panel width to the left, out of view.
        /// </summary>
        public void moveBrowserHiddenPosition()
        {
            if (this.InvokeRequired)
            {
                moveBrowserHiddenPositionCallback d = new moveBrowserHiddenPositionCallback(moveBrowserHiddenPosition);
                this.Invoke(d, new object[] { });
            }
            else
            {
                browser.Location = new Point(-this.Width, 0);
            }
        }

        delegate void moveBrowserStartPositionCallback();

        public void moveBrowserStartPosition()
        {
            if (this.InvokeRequired)
            {
                moveBrowserStartPositionCallback d = new moveBrowserStartPositionCallback(moveBrowserStartPosition);
                this.Invoke(d, new object[] { });
            }
            else
            {
                browser.Location = new Point(0, 0);
            }
        }

        private void stopLoadImage()
        {
            ImageAnimator.StopAnimate(mLoadImage, OnFrameChanged);
            mIsLoadingImg = false;
        }

        /// <summary>
        /// While loading, advances the animation frame and draws it near the centre. With a 918 by
        /// 612 panel it lands at ((918-54)/2, (612-55)/2) = (432, 278).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            if (mIsLoadingImg)
            {
                ImageAnimator.UpdateFrames();

                int nLoadWidth;
                int nLoadHeight;

                Size size = new Size(this.Size.Width, this.Size.Height);

                nLoadWidth = (size.Width - 54) / 2;
                nLoadHeight = (this.Size.Height - 55) / 2;

                e.Graphics.DrawImage(mLoadImage, new Point(nLoadWidth, nLoadHeight));
            }
        }

        /// <summary>
        /// Each frame change invalidates the panel, which leads to OnPaint drawing the next frame.
        /// </summary>
        private void OnFrameChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void showMenu()
        {
        }

        /// <summary>
        /// Returns a new bitmap of the browser's current screen pixels, which the caller then owns.
        /// </summary>
        public Bitmap GetImage()
        {
            return CaptureControl(browser);
        }

        /// <summary>
        /// Captures a screen-shot of a specific <see cref="Control"/>, and returns it as a <see cref="Bitmap"/>.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to capture.</param>
        /// <returns>A <see cref="Bitmap"/> of the <see cref="Control"/>.</returns>
        public Bitmap CaptureControl(Control control)
        {
            System.Drawing.Bitmap bitmap;

            //Getting Control realsize
            using (Graphics gg = control.CreateGraphics())
            {
                // The bitmap takes its size from the control and its resolution from the control's
                // Graphics.
                bitmap = new System.Drawing.Bitmap(control.Width, control.Height, gg);

                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The device contexts of both Graphics objects are held while BitBlt copies
                    // with SRCCOPY (0xCC0020), then released.
                    IntPtr hdc1 = gg.GetHdc();
                    IntPtr hdc2 = g.GetHdc();

                    BitBlt(hdc2, 0, 0, control.Width, control.Height, hdc1, 0, 0, 0xCC0020);

                    gg.ReleaseHdc(hdc1);
                    g.ReleaseHdc(hdc2);
                }
            }

            return bitmap;
        }

	}
}
