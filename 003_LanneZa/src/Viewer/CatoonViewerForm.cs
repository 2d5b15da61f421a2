/*
 * Runs a borderless, skinned window that shows one book's pages through an ImgContentPanel.
 * Picture-box pieces around the page imitate a hard cover. The layout methods place each piece
 * from a target size and the saved view-size preference, then center the frame when the window is
 * full screen. Paging, track-bar, menu and key handlers all act on CurrentPanel and keep the track
 * bar in step. Cover pieces drag the window, and the four corner pieces resize it: they draw a
 * reversible dashed frame during the drag and rebuild the layout on release. Methods that other
 * threads may call move themselves onto the UI thread through Invoke.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LanneZa;
using LanneZa.Viewer.Memo;
using System.Web;
using LanneZa.Mypaper;
using LanneZa.Pref;
using LanneZa.Search;
using LanneZa.Lists;

namespace LanneZa.Viewer
{
    public partial class CatoonViewerForm : Form
    {
        #region delegate Definitions

        /// <summary>
        /// Each delegate matches the signature of the public method with the same stem. When
        /// InvokeRequired is true, that method passes itself to Control.Invoke through one of these
        /// and runs again on the UI thread.
        /// </summary>
        private delegate void doAddingSearchResultCallback(int nResult, int nStartIndex, int nEndIndex, int nPageIndex, string strSentence);
        private delegate void hideTocViewCallback();
        private delegate void setTrackBarInitCallback(int nPageTotalSize, int nCurPageIndex);

        private delegate void showBookMarkCallback(bool isDoublePageView);
        private delegate void showMemoFormCallback(bool isWriteMemo);
        private delegate void showMenu_HighlightCallback(int x, int y);
        private delegate void showMenu_SelectionCallback(Control control, int x, int y);
        private delegate void showMenu_SelectionEndCallback(Control control);

        #endregion

        #region Constructor
        /// <summary>
        /// Takes the book from the manager's mOneBook rather than from a parameter. The layout is
        /// built before CurrentPanel is assigned, so the null checks inside changeViewerPageSize
        /// skip the panel call on this first pass. If there is no book, the form is closed and the
        /// constructor returns before the panel is initialized.
        /// </summary>
        public CatoonViewerForm()
        {
            InitializeComponent();
            // Links the panel to this form, which exposes callbacks for it such as executeAnchor,
            // showMenu_Selection and showMenu_Highlight.
            ImgViewer_Panel.setParent(this);

            HcClipR_Layout.setDirection(false); 

            // Sizes the cover from the saved view size; this path always ends in one of the two
            // single-page layouts.
            changeViewerPageSize();
            m_BookItem = Mgmt.Manager.getInstance().mOneBook;
            if (m_BookItem == null)
            {
                this.Close();
                return;
            }

            // The panel gets the book only after the null check, and then becomes CurrentPanel,
            // which every later handler uses.
            ImgViewer_Panel.InitializeComponent(m_BookItem);
            CurrentPanel = ImgViewer_Panel;
         
            PrefData pref = Mgmt.Manager.getInstance().getPreference();

            // The double-page preference, not the view-size value, decides the panel's starting
            // page mode here.
            if (pref.isDoublicPageView())
            {
                CurrentPanel.setDoublePageView(true);
            }
            else
            {
                CurrentPanel.setDoublePageView(false);
            }
        }

        /// <summary>
        /// Used when the caller already holds the book; the caller is kept in mParent. Unlike the
        /// parameterless constructor, this one has no null check on the book, and the panel always
        /// starts in single-page view whatever the preference holds.
        /// </summary>
        public CatoonViewerForm(BookItems.Book book, MyPaperForm parent)
        {
            mParent = parent;
            InitializeComponent();
            m_BookItem = book;
            ImgViewer_Panel.setParent(this);

            HcClipR_Layout.setDirection(false); 

            changeViewerPageSize();
            
            ImgViewer_Panel.InitializeComponent(m_BookItem);
            CurrentPanel = ImgViewer_Panel;
            CurrentPanel.setDoublePageView(false);
        }
        #endregion


        /// <summary>
        /// Public wrapper that lets callers raise this window above the others.
        /// </summary>
        public void bringToFront()
        {
            this.BringToFront();
        }

        #region override

        /// <summary>
        /// Form.RemoveOwnedForm is not virtual, so this declaration hides it rather than overriding
        /// it. A call through a CatoonViewerForm reference does nothing, while a call through a
        /// Form reference still reaches the base method.
        /// </summary>
        public void RemoveOwnedForm(Form ownedForm)
        {
        }

        /// <summary>
        /// Runs when the window handle is destroyed, and shuts down in a fixed order. It marks the
        /// book as no longer shown (the Load handler set the flag to true) and unregisters this
        /// form from the manager. It then saves the book data and its lists, closes the panel, and
        /// releases the top-left cover image. Only after all that does the base class destroy the
        /// handle.
        /// </summary>
        protected override void DestroyHandle()
        {
            m_BookItem.mShowBook = false;
            Mgmt.Manager manager = Mgmt.Manager.getInstance();
            manager.removeViewerForm(this);
            m_BookItem.saveBookData();
            m_BookItem.saveLists();
            CurrentPanel.close();
            _destroyComponent();
            base.DestroyHandle();
        }

        private void _destroyComponent()
        {
            // Disposes the image object currently set as HcLt_Layout's background. This is fine
            // only because the handle is destroyed right after, so the control does not paint it
            // again.
            HcLt_Layout.BackgroundImage.Dispose();
        }

        /// <summary>
        /// When the base class does not handle the key, F1 and Right are still reported as
        /// processed. Returning true from ProcessCmdKey consumes a key, so these two never reach
        /// CatoonViewerForm_KeyDown. Any other unhandled key returns false and continues through
        /// normal dispatch.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {

            if (!base.ProcessCmdKey(ref msg, keyData))
            {
                if (keyData.Equals(Keys.F1))
                {
                    return (true); // is an input key
                }
                else if (keyData.Equals(Keys.Right))
                {
                    return (true); // is an input key
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                // A key the base class already handled stays handled.
                return (true);
            }
        }

        #endregion

        #region 단일 버전으로 적용

       
/// <summary>
/// Lays out the windowed view at a fixed design size. Only the two single-page values are named;
/// every other stored value, including both double-page ones, falls to the 1024 by 768 layout. In
/// both branches the panel is switched to single-page paging before the cover is rebuilt. The null
/// check covers the first call from a constructor, when CurrentPanel is not yet set.
/// </summary>
private void changeViewerPageSize()
{

    // The background color is looked up from the preference index, then applied to the page panel
    // and the paper strips by the layout call.
    Color bgColor = PrefData.getBgColor(Mgmt.Manager.getInstance().getPreference().m_nBgColor);

    switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
    {
        case Mgmt.EM_ViewerPageSize.VPS_1280S:
            if (CurrentPanel != null)
            {
                CurrentPanel.cmdPageingToDoublePageView(false);
            }
            // Example: a 1280 design width gives a page area of (1280-106)/2 = 587 by (587/3)*4 =
            // 780 pixels and a frame 700 wide.
            _reInitializeComponent_Single(1280, 1024, bgColor);
            _reinitMenuImage_PageViewStyle(false);
            break;
        case Mgmt.EM_ViewerPageSize.VPS_1024S:
        default:
            if (CurrentPanel != null)
            {
                CurrentPanel.cmdPageingToDoublePageView(false);
            }
            // Example: a 1024 design width gives a page area of (1024-106)/2 = 459 by (459/3)*4 =
            // 612 pixels and a frame 572 wide.
            _reInitializeComponent_Single(1024, 768, bgColor);
            _reinitMenuImage_PageViewStyle(false);
            break;
    }

}
        

        /// <summary>
        /// Rebuilds the layout for an arbitrary outer size; full screen and the end of each corner
        /// resize use it. Double-page values build the double layout and then switch the panel to
        /// double paging. Single-page values switch the panel first and then build the layout. A
        /// stored value outside the four cases changes nothing. Both layout calls pass true, so the
        /// page fills the given size instead of keeping a fixed aspect.
        /// </summary>
        private void changeViewerPageSizeByUserMode(int nScreenWidth, int nScreenHeight)
        {
            Color bgColor = PrefData.getBgColor(Mgmt.Manager.getInstance().getPreference().m_nBgColor);

            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                // Both double-page values share one layout; the design width plays no part once an
                // explicit size is given.
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                    _reInitializeComponent(true, nScreenWidth, nScreenHeight, bgColor);
                    _reinitMenuImage_PageViewStyle(true);
                    if (CurrentPanel != null)
                    {
                        CurrentPanel.cmdPageingToDoublePageView(true);
                    }
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    _reInitializeComponent(true, nScreenWidth, nScreenHeight, bgColor);
                    _reinitMenuImage_PageViewStyle(true);
                    if (CurrentPanel != null)
                    {
                        CurrentPanel.cmdPageingToDoublePageView(true);
                    }
                    break;
                // Both single-page values also share one call; only the spine image chosen inside
                // the layout differs between them.
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                    if (CurrentPanel != null)
                    {
                        CurrentPanel.cmdPageingToDoublePageView(false);
                    }
                    _reInitializeComponent_Single(true, nScreenWidth, nScreenHeight, bgColor);
                    _reinitMenuImage_PageViewStyle(false);
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (CurrentPanel != null)
                    {
                        CurrentPanel.cmdPageingToDoublePageView(false);
                    }
                    _reInitializeComponent_Single(true, nScreenWidth, nScreenHeight, bgColor);
                    _reinitMenuImage_PageViewStyle(false);
                    break;
            }
        }

        private void showTocView()
        {
        }

        /// <summary>
        /// Called from a worker thread, this re-runs itself on the UI thread through Invoke, which
        /// blocks the caller until the call returns.
        /// </summary>
        public void hideTocView()
        {
            if (this.InvokeRequired)
            {
                hideTocViewCallback d = new hideTocViewCallback(hideTocView);
                this.Invoke(d, new object[] { });
            }
        }

        /// <summary>
        /// For any locale other than "ko", swaps the window buttons to English images and packs
        /// them edge to edge, because the English images have other widths. The spans are 0 to 15,
        /// 15 to 58, 58 to 68, 68 to 106 and 106 to 121. The "ko" layout keeps the positions and
        /// images set in InitializeComponent.
        /// </summary>
        private void _reinitMenuImage()
        {
            Mgmt.Manager manager = Mgmt.Manager.getInstance();

            if (!manager.mLocaleIsoCode.Equals("ko"))
            {
                // page view style
                MenuPageViewStyle_L.Location = new System.Drawing.Point(0, 0);
                MenuPageViewStyle_L.Size = new System.Drawing.Size(15, 22);
                MenuPageViewStyle_L.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R01_en;

                // maximize
                MenuMaximize.Location = new System.Drawing.Point(15, 0);
                MenuMaximize.Size = new System.Drawing.Size(43, 22);
                MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize_en;

                MenuMaximize_R.Location = new System.Drawing.Point(58, 0);
                MenuMaximize_R.Size = new System.Drawing.Size(10, 22);
                MenuMaximize_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R06_en;

                MenuClose.Location = new System.Drawing.Point(68, 0);
                MenuClose.Size = new System.Drawing.Size(38, 22);
                MenuClose.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R07_Close_en;

                MenuClose_R.Location = new System.Drawing.Point(106, 0);
                MenuClose_R.Size = new System.Drawing.Size(15, 22);
                MenuClose_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R08_en;
            }
        }
        private void _reinitMenuImage_PageViewStyle(bool isDoublePage)
        {
        
        }
        /// <summary>
        /// Picks the restore or maximize image from the new state. Only the locale "en" gets the
        /// English pair; every other locale gets the default images.
        /// </summary>
        private void _reinitMenuImage_FullScreen(bool isFullScreen)
        {
            Mgmt.Manager manager = Mgmt.Manager.getInstance();
            if (manager.mLocaleIsoCode.Equals("en"))
            {
                if (isFullScreen)
                    MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Normal_en;
                else
                    MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize_en;
            }
            else
            {
                if (isFullScreen)
                    MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Normal;
                else
                    MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize;
            }
        }

        /// <summary>
        /// 기본 크기로  늘림
        /// FullScreen, Restore, changePageViewSize 에서 Call.
        /// </summary>
        /// <param name="nScreenWidth"></param>
        /// <param name="nScreenHeight"></param>
        private void _reInitializeComponent(int nScreenWidth, int nScreenHeight, Color bgColor)
        {
            PrefData prefData = Mgmt.Manager.getInstance().getPreference();
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Size = new Size(nScreenWidth, nScreenHeight);
            // 전체 스크린 사이즈..
            int nWidth = 0;
            int nHeight = 0;

            // 뷰어 사이즈 - 103은 왼쪽패널+오른쪽패널
            HardcoverPanel.Size = new Size(nScreenWidth, nScreenHeight);
            nWidth = nScreenWidth - 106;
            nHeight = (nWidth / 6) * 4;
            
            // 뷰어 설정
            ImgViewer_Panel.BackColor = bgColor;
            ImgViewer_Panel.Location = new System.Drawing.Point(53, 36);
            ImgViewer_Panel.setViewerSize(nWidth, nHeight);
            ImgViewer_Panel.m_nX = 53;
            ImgViewer_Panel.m_nY = 36;
            ImgViewer_Panel.m_nViewerWidth = nWidth;
            ImgViewer_Panel.m_nViewerHeight = nHeight;

            // viewerForm의 크기
            int nViewerFormWidth = nScreenWidth;
            int nViewerFormHeight = m_nShowFormY + nHeight + 23;

            mViewerFormWidth = nViewerFormWidth;
            mViewerFormHeight = nViewerFormHeight;

            // 상단 영역 위치값. 
            #region 상단 패널 추가
            int LineX = nScreenWidth / 2 - 60;
            int Ct_X = LineX + 120;
            int Rightside_X = (nScreenWidth - 3) - 100;
            int nH = nViewerFormHeight - 100;

            HcLt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Lt_Panel;
            HcLt_Layout.Location = new System.Drawing.Point(3, 0);
            HcLt_Layout.Size = new System.Drawing.Size(100, 100);
            HcLt_Layout.Show();

            HcT1_Layout.Location = new System.Drawing.Point(103, 0);
            HcT1_Layout.Size = new System.Drawing.Size(LineX - 103, 100);
            HcT1_Layout.Show();

            HcCt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Ct_Panel;
            HcCt_Layout.Location = new System.Drawing.Point(LineX, 0);
            HcCt_Layout.Size = new System.Drawing.Size(120, 100);

            HcT2_Layout.Location = new System.Drawing.Point(Ct_X, 0);
            HcT2_Layout.Size = new System.Drawing.Size(Rightside_X - Ct_X, 100);

            HcRt_Layout.BackColor = Color.Transparent;
            HcRt_Layout.Location = new System.Drawing.Point(Rightside_X, 0);
            HcRt_Layout.Size = new System.Drawing.Size(100, 100);
            #endregion

            #region 하단 추가
            // 좌측 상하단
            HcL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_L_Panel;
            HcL_Layout.Location = new System.Drawing.Point(3, 100);
            HcL_Layout.Size = new System.Drawing.Size(100, nH - 100);
            HcL_Layout.Show();

            HcR_Layout.Location = new System.Drawing.Point(Rightside_X, 100);
            HcR_Layout.Size = new System.Drawing.Size(100, nH - 100);

            HcLb_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Lb_Panel;
            this.HcL_Layout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile; ;
            HcLb_Layout.Location = new System.Drawing.Point(3, nH);
            HcLb_Layout.Size = new System.Drawing.Size(100, 100);
            HcLb_Layout.Show();

            HcB1_Layout.Location = new System.Drawing.Point(103, nH);
            HcB1_Layout.Size = new System.Drawing.Size(LineX - 103, 100);
            HcB1_Layout.Show();

            HcBc_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel;
            HcBc_Layout.Location = new System.Drawing.Point(LineX, nH);
            HcBc_Layout.Size = new System.Drawing.Size(120, 100);
            HcB2_Layout.Location = new System.Drawing.Point(Ct_X, nH);
            HcB2_Layout.Size = new System.Drawing.Size(Rightside_X - Ct_X, 100);

            HcRb_Layout.Location = new System.Drawing.Point(Rightside_X, nH);
            HcRb_Layout.Size = new System.Drawing.Size(100, 100);

            Hc_Back.Hide();
            #endregion

            #region 좌-우 하드커버
            int startX = 53;
            int RightX = nViewerFormWidth - 53;

            int startY = 42;
            int endY = 36 + nHeight + 10 - 16;
            int subEndY = endY + 16 - 10;

            LeftPaperLayout_LT.BackColor = bgColor;
            LeftPaperLayout_LT.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LT;
            LeftPaperLayout_LT.Location = new System.Drawing.Point(33, 26);
            LeftPaperLayout_LT.Size = new System.Drawing.Size(20, 16);
            LeftPaperLayout_LT.Show();

            LeftPaperLayout_RT.BackColor = bgColor;
            LeftPaperLayout_RT.Location = new System.Drawing.Point(RightX, 26);
            LeftPaperLayout_RT.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_L.BackColor = bgColor;
            LeftPaperLayout_L.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_L;
            LeftPaperLayout_L.Location = new System.Drawing.Point(33, startY);
            LeftPaperLayout_L.Size = new System.Drawing.Size(20, endY - startY);
            LeftPaperLayout_L.Show();

            LeftPaperLayout_R.BackColor = bgColor;
            LeftPaperLayout_R.Location = new System.Drawing.Point(RightX, startY);
            LeftPaperLayout_R.Size = new System.Drawing.Size(20, endY - startY);

            LeftPaperLayout_LB.BackColor = bgColor;
            LeftPaperLayout_LB.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LB;
            LeftPaperLayout_LB.Location = new System.Drawing.Point(33, endY);
            LeftPaperLayout_LB.Size = new System.Drawing.Size(20, 16);
            LeftPaperLayout_LB.Show();

            LeftPaperLayout_RB.BackColor = bgColor;

            LeftPaperLayout_RB.Location = new System.Drawing.Point(RightX, endY);
            LeftPaperLayout_RB.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_T.Location = new System.Drawing.Point(startX, 26);
            LeftPaperLayout_T.Size = new System.Drawing.Size(RightX - startX, 10);

            LeftPaperLayout_B.Location = new System.Drawing.Point(startX, subEndY);
            LeftPaperLayout_B.Size = new System.Drawing.Size(RightX - startX, 10);

            int nClipY = nViewerFormHeight - 40;    // 하단 아래에서 40픽셀 이동
            int yClipPosition = nClipY - 200;

            int rightClipPosition = nScreenWidth - 100;
            int rightCpPapaerPosition = nScreenWidth - 53;

            HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_N;
            HcClipL_Layout.Location = new System.Drawing.Point(0, yClipPosition);
            HcClipL_Layout.Size = new System.Drawing.Size(100, 200);
            HcClipL_Layout.Show();

            HcClipL_Layout_Paper.BackColor = bgColor;
            HcClipL_Layout_Paper.Location = new System.Drawing.Point(33, yClipPosition);
            HcClipL_Layout_Paper.Size = new System.Drawing.Size(20, 200);
            HcClipL_Layout_Paper.Show();

            HcClipR_Layout.Location = new System.Drawing.Point(rightClipPosition, yClipPosition);
            HcClipR_Layout.Size = new System.Drawing.Size(100, 200);

            HcClipR_Layout_Paper.BackColor = bgColor;
            HcClipR_Layout_Paper.Location = new System.Drawing.Point(rightCpPapaerPosition, yClipPosition);
            HcClipR_Layout_Paper.Size = new System.Drawing.Size(20, 200);

            #endregion
            #region 메뉴
            int half = nScreenWidth / 2;
            int menuPositionX = ((nScreenWidth + 4) - 3 - 30 - 20) - 180 + 61;
            MenuPanel2.Location = new System.Drawing.Point(menuPositionX, 13);
            MenuPanel2.Size = new System.Drawing.Size(119, 22);


            _reinitMenuImage();
            #endregion

            #region Navi
            Navi_Panel.Location = new System.Drawing.Point(0, nViewerFormHeight);
            if (prefData.IsPageNavi())
                Navi_Panel.Show();
            else
                Navi_Panel.Hide();

            // Viewer윈도우 컨테이너 폼 크기 재조정
            ViewerFrame.Size = new Size(nScreenWidth, nViewerFormHeight + 62);

            #endregion

            _reInitializeComponentByFullscreen();
        }
        /// <summary>
        /// Lays out the double-page cover for the given outer size. With bUserMode, the page fills
        /// the size minus the borders; without it, the page keeps the width and takes (width/6)*4
        /// as its height. Example for 1920 by 1080 in user mode: the page is 1814 by 1021 and the
        /// form height is 36+1021+23 = 1080. The top and bottom seams sit at x 900 and 1020, the
        /// right column at 1817, the bottom row at y 980 and the menu at x 1752. ViewerFrame is
        /// 1920 by 1142 to hold the navigation bar.
        /// </summary>
        private void _reInitializeComponent(bool bUserMode, int nScreenWidth, int nScreenHeight, Color bgColor)
        {
            PrefData prefData = Mgmt.Manager.getInstance().getPreference();

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Size = new Size(nScreenWidth, nScreenHeight);

            // 전체 스크린 사이즈..
            int nWidth = 0;
            int nHeight = 0;

            // 뷰어 사이즈 - 103은 왼쪽패널+오른쪽패널
            HardcoverPanel.Size = new Size(nScreenWidth, nScreenHeight);
            if (bUserMode)
            {
                nWidth = nScreenWidth - 106;
                nHeight = nScreenHeight - 59;
            }
            else
            {
                nWidth = nScreenWidth - 106;
                nHeight = (nWidth / 6) * 4;
            }

            // 뷰어 설정
            ImgViewer_Panel.BackColor = bgColor;
            ImgViewer_Panel.Location = new System.Drawing.Point(53, 36);
            ImgViewer_Panel.setViewerSize(nWidth, nHeight);
            ImgViewer_Panel.m_nX = 53;
            ImgViewer_Panel.m_nY = 36;
            ImgViewer_Panel.m_nViewerWidth = nWidth;
            ImgViewer_Panel.m_nViewerHeight = nHeight;

            // viewerForm의 크기
            int nViewerFormWidth = nScreenWidth;
            int nViewerFormHeight = m_nShowFormY + nHeight + 23;

            mViewerFormWidth = nViewerFormWidth;
            mViewerFormHeight = nViewerFormHeight;

            // 상단 영역 위치값. 
            #region 상단 패널 추가
           int LineX = nScreenWidth / 2 - 60;
            int Ct_X = LineX + 120;
            int Rightside_X = (nScreenWidth - 3) - 100;
            int nH = nViewerFormHeight - 100;

            HcLt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Lt_Panel;
            HcLt_Layout.Location = new System.Drawing.Point(3, 0);
            HcLt_Layout.Size = new System.Drawing.Size(100, 100);
            HcLt_Layout.Show();

            HcT1_Layout.Location = new System.Drawing.Point(103, 0);
            HcT1_Layout.Size = new System.Drawing.Size(LineX - 103, 100);
            HcT1_Layout.Show();

            HcCt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Ct_Panel;
            HcCt_Layout.Location = new System.Drawing.Point(LineX, 0);
            HcCt_Layout.Size = new System.Drawing.Size(120, 100);

            HcT2_Layout.Location = new System.Drawing.Point(Ct_X, 0);
            HcT2_Layout.Size = new System.Drawing.Size(Rightside_X - Ct_X, 100);

            HcRt_Layout.BackColor = Color.Transparent;
            HcRt_Layout.Location = new System.Drawing.Point(Rightside_X, 0);
            HcRt_Layout.Size = new System.Drawing.Size(100, 100);
            #endregion

            #region 하단 추가
            // 좌측 상하단
            HcL_Layout.BackgroundImage =global::LanneZa.Properties.Resources.Hc_L_Panel;
            HcL_Layout.Location = new System.Drawing.Point(3, 100);
            HcL_Layout.Size = new System.Drawing.Size(100, nH - 100);
            HcL_Layout.Show();

            HcR_Layout.Location = new System.Drawing.Point(Rightside_X, 100);
            HcR_Layout.Size = new System.Drawing.Size(100, nH - 100);

            HcLb_Layout.BackgroundImage =  global::LanneZa.Properties.Resources.Hc_Lb_Panel;
            this.HcL_Layout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Tile; ;
            HcLb_Layout.Location = new System.Drawing.Point(3, nH);
            HcLb_Layout.Size = new System.Drawing.Size(100, 100);
            HcLb_Layout.Show();

            HcB1_Layout.Location = new System.Drawing.Point(103, nH);
            HcB1_Layout.Size = new System.Drawing.Size(LineX - 103, 100);
            HcB1_Layout.Show();

            HcBc_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel;
            HcBc_Layout.Location = new System.Drawing.Point(LineX, nH);
            HcBc_Layout.Size = new System.Drawing.Size(120, 100);
            HcB2_Layout.Location = new System.Drawing.Point(Ct_X, nH);
            HcB2_Layout.Size = new System.Drawing.Size(Rightside_X - Ct_X, 100);

            HcRb_Layout.Location = new System.Drawing.Point(Rightside_X, nH);
            HcRb_Layout.Size = new System.Drawing.Size(100, 100);

            Hc_Back.Hide();
            #endregion

            #region 좌-우 하드커버
            int startX = 53;
            int RightX = nViewerFormWidth - 53;

            int startY = 42;
            int endY = 36 + nHeight + 10 - 16;
            int subEndY = endY + 16 - 10;

            LeftPaperLayout_LT.BackColor = bgColor;
            LeftPaperLayout_LT.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LT;
            LeftPaperLayout_LT.Location = new System.Drawing.Point(33, 26);
            LeftPaperLayout_LT.Size = new System.Drawing.Size(20, 16);
            LeftPaperLayout_LT.Show();

            LeftPaperLayout_RT.BackColor = bgColor;
            LeftPaperLayout_RT.Location = new System.Drawing.Point(RightX, 26);
            LeftPaperLayout_RT.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_L.BackColor = bgColor;
            LeftPaperLayout_L.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_L;
            LeftPaperLayout_L.Location = new System.Drawing.Point(33, startY);
            LeftPaperLayout_L.Size = new System.Drawing.Size(20, endY - startY);
            LeftPaperLayout_L.Show();

            LeftPaperLayout_R.BackColor = bgColor;
            LeftPaperLayout_R.Location = new System.Drawing.Point(RightX, startY);
            LeftPaperLayout_R.Size = new System.Drawing.Size(20, endY - startY);

            LeftPaperLayout_LB.BackColor = bgColor;
            LeftPaperLayout_LB.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LB;
            LeftPaperLayout_LB.Location = new System.Drawing.Point(33, endY);
            LeftPaperLayout_LB.Size = new System.Drawing.Size(20, 16);
            LeftPaperLayout_LB.Show();

            LeftPaperLayout_RB.BackColor = bgColor;

            LeftPaperLayout_RB.Location = new System.Drawing.Point(RightX, endY);
            LeftPaperLayout_RB.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_T.Location = new System.Drawing.Point(startX, 26);
            LeftPaperLayout_T.Size = new System.Drawing.Size(RightX - startX, 10);

            LeftPaperLayout_B.Location = new System.Drawing.Point(startX, subEndY);
            LeftPaperLayout_B.Size = new System.Drawing.Size(RightX - startX, 10);
            
            int nClipY = nViewerFormHeight - 40; // 하단 아래에서 40픽셀 이동
            int yClipPosition = nClipY - 200;

            int rightClipPosition = nScreenWidth - 100;
            int rightCpPapaerPosition = nScreenWidth - 53;
            
            HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_N;
            HcClipL_Layout.Location = new System.Drawing.Point(0, yClipPosition);
            HcClipL_Layout.Size = new System.Drawing.Size(100, 200);
            HcClipL_Layout.Show();

            HcClipL_Layout_Paper.BackColor = bgColor;
            HcClipL_Layout_Paper.Location = new System.Drawing.Point(33, yClipPosition);
            HcClipL_Layout_Paper.Size = new System.Drawing.Size(20, 200);
            HcClipL_Layout_Paper.Show();

            HcClipR_Layout.Location = new System.Drawing.Point(rightClipPosition, yClipPosition);
            HcClipR_Layout.Size = new System.Drawing.Size(100, 200);

            HcClipR_Layout_Paper.BackColor = bgColor;
            HcClipR_Layout_Paper.Location = new System.Drawing.Point(rightCpPapaerPosition, yClipPosition);
            HcClipR_Layout_Paper.Size = new System.Drawing.Size(20, 200);
            #endregion

            #region 메뉴
            int half = nScreenWidth / 2;
            int menuPositionX = ((nScreenWidth + 4)  - 3 - 30 - 20) - 180 + 61;
            MenuPanel2.Location = new System.Drawing.Point(menuPositionX, 13);
            MenuPanel2.Size = new System.Drawing.Size(119, 22);


            _reinitMenuImage();
            #endregion

            #region Navi
            Navi_Panel.Location = new System.Drawing.Point(0, nViewerFormHeight);
            if (prefData.IsPageNavi())
                Navi_Panel.Show();
            else
                Navi_Panel.Hide();

            // Viewer윈도우 컨테이너 폼 크기 재조정
            ViewerFrame.Size = new Size(nScreenWidth, nViewerFormHeight + 62);

            #endregion

            _reInitializeComponentByFullscreen();
        }

        /// <summary>
        /// 2페이지 Size체인지.
        /// </summary>
        /// <param name="nScreenWidth"></param>
        /// <param name="nScreenHeight"></param>
        private void _reInitializeComponent_Single(int nScreenWidth, int nScreenHeight, Color bgColor)
        {
            // Builds the single-page cover from a design width. The page area is half of (width
            // minus 106), with a height of (w/3)*4, framed by a 60-pixel spine on the left and a
            // 100-pixel column on the right. The form is made 601 pixels wider than the frame.
            // Example at 1024: page 459 by 612, frame 572 by 36+612+23+43 = 714, right column at x
            // 469, bottom row at y 571, back strip at y 671, navigation bar at y 714, ViewerFrame
            // 1173 by 776.
            PrefData prefData = Mgmt.Manager.getInstance().getPreference();

            Screen currentScreen = Screen.FromPoint(new Point(this.Left, this.Top));

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;

            // viewerForm의 크기
            this.Size = new Size((nScreenWidth / 2) + 60 + 601, nScreenHeight);

            // 전체 스크린 사이즈..
            int nWidth = 0;
            int nHeight = 0;

            // 뷰어 화면 사이즈 - 33은 좌측  167은 우측 화면 비율,
            nWidth = (nScreenWidth - 106) / 2;
            // Integer division happens before scaling: 459/3 = 153, then 153*4 = 612.
            nHeight = (nWidth / 3) * 4;

            int nViewerFormWidth = (nScreenWidth / 2) + 60;
            // The extra 43 pixels reserve the strip that Hc_Back fills below the page.
            int nViewerFormHeight = m_nShowFormY + nHeight + 23 + 43;

            mViewerFormWidth = nViewerFormWidth;
            mViewerFormHeight = nViewerFormHeight;

            // viewerFrame 의 크기
            HardcoverPanel.Size = new Size(nViewerFormWidth + 601, nViewerFormHeight);

            // 뷰어 설정
            ImgViewer_Panel.BackColor = bgColor;
            // The page starts at x 60, to the right of the 60-pixel spine, instead of x 53 as in
            // the double layout. m_nX and m_nY record the same offset, and showMenu_Highlight uses
            // it to place its menu.
            ImgViewer_Panel.Location = new System.Drawing.Point(60, 36);
            ImgViewer_Panel.setViewerSize(nWidth, nHeight);
            ImgViewer_Panel.m_nX = 60;
            ImgViewer_Panel.m_nY = 36;
            ImgViewer_Panel.m_nViewerWidth = nWidth;
            ImgViewer_Panel.m_nViewerHeight = nHeight;

            // 상단 영역 위치값. 
            #region 상단 패널 추가
            int Rightside_X = nViewerFormWidth - 3 - 100;

            // Top of the bottom row, raised by the 43-pixel back strip: 714-100-43 = 571 at the
            // 1024 size.
            int nH = nViewerFormHeight - 100 - 43;

            // Top of the 23-pixel spine foot: 714-23-43 = 648 at 1024. The spine HcL_Layout
            // therefore runs from y 36 down to 648.
            int hardbackY = nViewerFormHeight - 23 - 43;

            // In single mode, the top-left corner piece becomes a 60 by 36 spine cap. HcT1_Layout
            // is hidden because the spine replaces the left half of the top edge.
            HcLt_Layout.BackgroundImage = 
                global::LanneZa.Properties.Resources.Hc_Ct_Panel_SingleFront;
            HcLt_Layout.Location = new System.Drawing.Point(0, 0);
            HcLt_Layout.Size = new System.Drawing.Size(60 , 36);

            HcT1_Layout.Hide();

            HcCt_Layout.BackgroundImage = 
                global::LanneZa.Properties.Resources.Hc_Ct_Panel_Single;
            HcCt_Layout.Location = new System.Drawing.Point(60 , 0);
            HcCt_Layout.Size = new System.Drawing.Size(60, 100);

            // The top edge starts at 114, so it overlaps by six pixels the 60-pixel center piece,
            // which ends at 120.
            HcT2_Layout.Location = new System.Drawing.Point(114, 0);
            HcT2_Layout.Size = new System.Drawing.Size(Rightside_X - 114, 100);

            HcRt_Layout.Location = new System.Drawing.Point(Rightside_X, 0);
            HcRt_Layout.Size = new System.Drawing.Size(100, 100);
            #endregion

            #region 하단 추가
            // 좌측 상하단
            if (Mgmt.Manager.getInstance().getPreference().m_nViewSize ==
                (int)Mgmt.EM_ViewerPageSize.VPS_1280S)
            {
                // The spine image follows the design width: 1280S picks the 1280 image and every
                // other value picks the 1024 one.
                HcL_Layout.BackgroundImage =
                global::LanneZa.Properties.Resources.Hc_L_Panel_SingleFront_1280;
            }
            else
            {
                HcL_Layout.BackgroundImage =
                    global::LanneZa.Properties.Resources.Hc_L_Panel_SingleFront_1024;
            }
            HcL_Layout.Location = new System.Drawing.Point(0, 36);
            HcL_Layout.Size = new System.Drawing.Size(60, hardbackY - 36);

            HcR_Layout.Location = new System.Drawing.Point(Rightside_X, 100);
            HcR_Layout.Size = new System.Drawing.Size(100, nH - 100);

            HcLb_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel_SingleFront;
            HcLb_Layout.Location = new System.Drawing.Point(0, hardbackY);
            HcLb_Layout.Size = new System.Drawing.Size(60, 23);

            HcB1_Layout.Hide();

            HcBc_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel_Single;
            HcBc_Layout.Location = new System.Drawing.Point(60, nH);
            HcBc_Layout.Size = new System.Drawing.Size(60, 100);
            HcB2_Layout.Location = new System.Drawing.Point(114, nH);
            HcB2_Layout.Size = new System.Drawing.Size(Rightside_X - 114, 100);

            HcRb_Layout.Location = new System.Drawing.Point(Rightside_X, nH);
            HcRb_Layout.Size = new System.Drawing.Size(100, 100);

            // Only the single layouts show the back strip; it sits under the page at the frame
            // height minus 43, which is 671 at 1024. Both double layouts hide it.
            Hc_Back.Show();
            Hc_Back.Location = new System.Drawing.Point(0, nViewerFormHeight - 43);
            Hc_Back.Size = new System.Drawing.Size(424, 43);
            #endregion

            #region 좌-우 하드커버
            // The right paper strip sits at x 572-53 = 519 at 1024. The left strips are hidden
            // below because the spine takes their place.
            int RightX = nViewerFormWidth - 53;

            int startY = 42;
            // The right strip runs down to 36+612+10-16 = 642 at 1024. The 16-pixel corner below
            // it ends at 658, where the 10-pixel bottom strip starting at subEndY 648 also ends.
            int endY = 36 + nHeight + 10 - 16;
            int subEndY = endY + 16 - 10;

            LeftPaperLayout_LT.Hide();

            LeftPaperLayout_RT.BackColor = bgColor;
            LeftPaperLayout_RT.Location = new System.Drawing.Point(RightX, 26);
            LeftPaperLayout_RT.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_L.Hide();

            LeftPaperLayout_R.BackColor = bgColor;
            LeftPaperLayout_R.Location = new System.Drawing.Point(RightX, startY);
            LeftPaperLayout_R.Size = new System.Drawing.Size(20, endY - startY);

            LeftPaperLayout_LB.Hide();

            LeftPaperLayout_RB.BackColor = bgColor;
            LeftPaperLayout_RB.Location = new System.Drawing.Point(RightX, endY);
            LeftPaperLayout_RB.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_T.Location = new System.Drawing.Point(60, 26);
            LeftPaperLayout_T.Size = new System.Drawing.Size(RightX - 60, 10);

            LeftPaperLayout_B.Location = new System.Drawing.Point(60, subEndY);
            LeftPaperLayout_B.Size = new System.Drawing.Size(RightX - 60, 10);

            // Clip placement at 1024: 714-40-43 = 631, and 631-200-43 = 388. The left clip becomes
            // a 30 by 98 tab at y 388+40 = 428. The right clip keeps its 100 by 200 size at x
            // 572-100 = 472.
            int nClipY = nViewerFormHeight - 40 - 43;
            int yClipPosition = nClipY - 200 - 43;

            int rightClipPosition = nViewerFormWidth - 100;
            int rightCpPapaerPosition = nViewerFormWidth - 53;

            HcClipL_Layout.BackColor = Color.White;

            HcClipL_Layout.BackgroundImage = 
                global::LanneZa.Properties.Resources.Hc_Clip_L_N_Single;
            HcClipL_Layout.Location = new System.Drawing.Point(20, yClipPosition+40);
            HcClipL_Layout.Size = new System.Drawing.Size(30, 98);
            HcClipL_Layout.Show();

            HcClipL_Layout_Paper.Hide();

            HcClipR_Layout.Location = new System.Drawing.Point(rightClipPosition, yClipPosition);
            HcClipR_Layout.Size = new System.Drawing.Size(100, 200);

            HcClipR_Layout_Paper.BackColor = bgColor;
            HcClipR_Layout_Paper.Location = new System.Drawing.Point(rightCpPapaerPosition, yClipPosition);
            HcClipR_Layout_Paper.Size = new System.Drawing.Size(20, 200);

            #endregion

            #region 메뉴

            // Same menu formula as the double layout, but based on the frame width:
            // (572+4-3-30-20)-180+61 = 404 at 1024.
            int menuPositionX = ((nViewerFormWidth + 4) - 3 - 30 - 20) - 180 + 61;
            MenuPanel2.Location = new System.Drawing.Point(menuPositionX, 13);
            MenuPanel2.Size = new System.Drawing.Size(119, 22);

            _reinitMenuImage();
            #endregion

            #region Navi
            // The navigation bar starts right at the frame height and is shown only when the
            // preference asks for it. ViewerFrame gets 62 extra pixels of height to hold it.
            Navi_Panel.Location = new System.Drawing.Point(0, nViewerFormHeight);
            if (prefData.IsPageNavi())
                Navi_Panel.Show();
            else
                Navi_Panel.Hide();

            // Viewer윈도우 컨테이너 폼 크기 재조정
            ViewerFrame.Size = new Size(nViewerFormWidth + 601, nViewerFormHeight + 62);
            #endregion

            // Runs last so that the full-screen centering sees the final ViewerFrame size; it
            // returns at once when the window is not full screen.
            _reInitializeComponentByFullscreen();
        }
        /// <summary>
        /// Single-page layout for an explicit outer size. In user mode, the page fills width-113 by
        /// height-102 and the frame takes the given size exactly. Example for a resize ending at
        /// 800 by 700: page 687 by 598, right column at x 697, bottom row at y 557, spine foot at
        /// 634, back strip at 657. The right strip runs from 42 to 628 at x 747, the clip sits at y
        /// 374 and the menu at x 632.
        /// </summary>
        private void _reInitializeComponent_Single(bool bUserMode, int nScreenWidth, int nScreenHeight, Color bgColor)
        {
            PrefData prefData = Mgmt.Manager.getInstance().getPreference();

            Screen currentScreen = Screen.FromPoint(new Point(this.Left, this.Top));

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;

            // viewerForm의 크기
            this.Size = new Size((nScreenWidth / 2) + 60 + 601, nScreenHeight);

            // 전체 스크린 사이즈..
            int nWidth = 0;
            int nHeight = 0;

            // 뷰어 화면 사이즈 - 33은 좌측  167은 우측 화면 비율,
            if (bUserMode)
            {
                // Page area in user mode is the outer size minus fixed margins; 800 by 700 gives
                // 687 by 598.
                nWidth = nScreenWidth - 113;
                nHeight = nScreenHeight - 102;
            }
            else
            {
                nWidth = (nScreenWidth - 106) / 2;
                nHeight = (nWidth / 3) * 4;
            }

            // Unlike the design-width overload, the frame here is exactly the given size, so the
            // form size the caller sets next matches the cover.
            int nViewerFormWidth = nScreenWidth;
            int nViewerFormHeight = nScreenHeight;

            mViewerFormWidth = nViewerFormWidth;
            mViewerFormHeight = nViewerFormHeight;

            // viewerFrame 의 크기
            HardcoverPanel.Size = new Size(nViewerFormWidth + 601, nViewerFormHeight);

            // 뷰어 설정
            ImgViewer_Panel.BackColor = bgColor;
            ImgViewer_Panel.Location = new System.Drawing.Point(60, 36);
            ImgViewer_Panel.setViewerSize(nWidth, nHeight);
            ImgViewer_Panel.m_nX = 60;
            ImgViewer_Panel.m_nY = 36;
            ImgViewer_Panel.m_nViewerWidth = nWidth;
            ImgViewer_Panel.m_nViewerHeight = nHeight;

            // 상단 영역 위치값. 
            #region 상단 패널 추가
            int Rightside_X = nViewerFormWidth - 3 - 100;

            int nH = nViewerFormHeight - 100 - 43;

            int hardbackY = nViewerFormHeight - 23 - 43;

            HcLt_Layout.BackgroundImage =
                global::LanneZa.Properties.Resources.Hc_Ct_Panel_SingleFront;
            HcLt_Layout.Location = new System.Drawing.Point(0, 0);
            HcLt_Layout.Size = new System.Drawing.Size(60, 36);

            HcT1_Layout.Hide();

            HcCt_Layout.BackgroundImage =
                global::LanneZa.Properties.Resources.Hc_Ct_Panel_Single;
            HcCt_Layout.Location = new System.Drawing.Point(60, 0);
            HcCt_Layout.Size = new System.Drawing.Size(60, 100);

            HcT2_Layout.Location = new System.Drawing.Point(114, 0);
            HcT2_Layout.Size = new System.Drawing.Size(Rightside_X - 114, 100);

            HcRt_Layout.Location = new System.Drawing.Point(Rightside_X, 0);
            HcRt_Layout.Size = new System.Drawing.Size(100, 100);
            #endregion

            #region 하단 추가
            // 좌측 상하단
            if (Mgmt.Manager.getInstance().getPreference().m_nViewSize ==
                (int)Mgmt.EM_ViewerPageSize.VPS_1024S)
            {
                HcL_Layout.BackgroundImage =
                global::LanneZa.Properties.Resources.Hc_L_Panel_SingleFront_1024;
            }
            else
            {
                HcL_Layout.BackgroundImage =
                global::LanneZa.Properties.Resources.Hc_L_Panel_SingleFront_1280;
            }
            // This overload also stretches the spine image, so the fixed bitmap fills whatever
            // height hardbackY-36 turns out to be.
            HcL_Layout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            HcL_Layout.Location = new System.Drawing.Point(0, 36);
            HcL_Layout.Size = new System.Drawing.Size(60, hardbackY - 36);

            HcR_Layout.Location = new System.Drawing.Point(Rightside_X, 100);
            HcR_Layout.Size = new System.Drawing.Size(100, nH - 100);

            HcLb_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel_SingleFront;
            HcLb_Layout.Location = new System.Drawing.Point(0, hardbackY);
            HcLb_Layout.Size = new System.Drawing.Size(60, 23);

            HcB1_Layout.Hide();

            HcBc_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel_Single;
            HcBc_Layout.Location = new System.Drawing.Point(60, nH);
            HcBc_Layout.Size = new System.Drawing.Size(60, 100);
            HcB2_Layout.Location = new System.Drawing.Point(114, nH);
            HcB2_Layout.Size = new System.Drawing.Size(Rightside_X - 114, 100);

            HcRb_Layout.Location = new System.Drawing.Point(Rightside_X, nH);
            HcRb_Layout.Size = new System.Drawing.Size(100, 100);

            Hc_Back.Show();
            Hc_Back.Location = new System.Drawing.Point(0, nViewerFormHeight - 43);
            Hc_Back.Size = new System.Drawing.Size(424, 43);
            #endregion

            #region 좌-우 하드커버
            int RightX = nViewerFormWidth - 53;

            int startY = 42;
            int endY = 36 + nHeight + 10 - 16;
            int subEndY = endY + 16 - 10;

            LeftPaperLayout_LT.Hide();

            LeftPaperLayout_RT.BackColor = bgColor;
            LeftPaperLayout_RT.Location = new System.Drawing.Point(RightX, 26);
            LeftPaperLayout_RT.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_L.Hide();

            LeftPaperLayout_R.BackColor = bgColor;
            LeftPaperLayout_R.Location = new System.Drawing.Point(RightX, startY);
            LeftPaperLayout_R.Size = new System.Drawing.Size(20, endY - startY);

            LeftPaperLayout_LB.Hide();

            LeftPaperLayout_RB.BackColor = bgColor;
            LeftPaperLayout_RB.Location = new System.Drawing.Point(RightX, endY);
            LeftPaperLayout_RB.Size = new System.Drawing.Size(20, 16);

            LeftPaperLayout_T.Location = new System.Drawing.Point(60, 26);
            LeftPaperLayout_T.Size = new System.Drawing.Size(RightX - 60, 10);

            LeftPaperLayout_B.Location = new System.Drawing.Point(60, subEndY);
            LeftPaperLayout_B.Size = new System.Drawing.Size(RightX - 60, 10);

            int nClipY = nViewerFormHeight - 40 - 43;
            int yClipPosition = nClipY - 200 - 43;

            int rightClipPosition = nViewerFormWidth - 100;
            int rightCpPapaerPosition = nViewerFormWidth - 53;

            HcClipL_Layout.BackColor = Color.White;

            HcClipL_Layout.BackgroundImage =
                global::LanneZa.Properties.Resources.Hc_Clip_L_N_Single;
            HcClipL_Layout.Location = new System.Drawing.Point(20, yClipPosition + 40);
            HcClipL_Layout.Size = new System.Drawing.Size(30, 98);
            HcClipL_Layout.Show();

            HcClipL_Layout_Paper.Hide();

            HcClipR_Layout.Location = new System.Drawing.Point(rightClipPosition, yClipPosition);
            HcClipR_Layout.Size = new System.Drawing.Size(100, 200);

            HcClipR_Layout_Paper.BackColor = bgColor;
            HcClipR_Layout_Paper.Location = new System.Drawing.Point(rightCpPapaerPosition, yClipPosition);
            HcClipR_Layout_Paper.Size = new System.Drawing.Size(20, 200);

            #endregion

            #region 메뉴

            // nScreenWidth equals the frame width in this overload, so the menu follows the right
            // edge of the given size.
            int menuPositionX = ((nScreenWidth + 4) - 3 - 30 - 20) - 180 + 61;
            MenuPanel2.Location = new System.Drawing.Point(menuPositionX, 13);
            MenuPanel2.Size = new System.Drawing.Size(119, 22);

            _reinitMenuImage();
            #endregion

            #region Navi
            Navi_Panel.Location = new System.Drawing.Point(0, nViewerFormHeight);
            if (prefData.IsPageNavi())
                Navi_Panel.Show();
            else
                Navi_Panel.Hide();

            // Viewer윈도우 컨테이너 폼 크기 재조정
            ViewerFrame.Size = new Size(nViewerFormWidth + 601, nViewerFormHeight + 62);
            #endregion

            _reInitializeComponentByFullscreen();
        }

        /// <summary>
        /// Acts only while m_bFullScreen is set. It moves the form to the top-left of the monitor
        /// that holds its top-left corner and sizes it to that monitor's working area. It then
        /// centers ViewerFrame inside, with offsets held at zero when the frame is larger. Example:
        /// a 1920 by 1040 working area and a 1173 by 776 frame give an offset of (373, 132).
        /// </summary>
        private void _reInitializeComponentByFullscreen()
        {
            if (!m_bFullScreen)
                return;
            Screen currentScreen = Screen.FromPoint(new Point(this.Left, this.Top));

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Left = currentScreen.Bounds.Left;
            this.Top = currentScreen.Bounds.Top;
            this.Size = new Size(currentScreen.WorkingArea.Width, currentScreen.WorkingArea.Height);

            // 폼을 가운데로 위치시키자.
            int nLeft = (this.Width - ViewerFrame.Width) / 2;
            int nTop = (this.Height - ViewerFrame.Height) / 2;

            if (nLeft < 0) nLeft = 0;
            if (nTop < 0) nTop = 0;

            ViewerFrame.Location = new Point(nLeft, nTop);
            // Uses the same transparency key value that MenuMaximize_Click sets when entering full
            // screen.
            TransparencyKey = Color.FromArgb(0, 1, 0, 2);
        }

        /// <summary>
        /// Recolors the page background, all six paper strips and both clip papers; in the double
        /// layout all of these are visible.
        /// </summary>
        private void _changeBgColor(Color bgColor)
        {
            ImgViewer_Panel.BackColor = bgColor;

            LeftPaperLayout_LT.BackColor = bgColor;
            LeftPaperLayout_RT.BackColor = bgColor;
            LeftPaperLayout_L.BackColor = bgColor;
            LeftPaperLayout_R.BackColor = bgColor;
            LeftPaperLayout_LB.BackColor = bgColor;
            LeftPaperLayout_RB.BackColor = bgColor;

            HcClipL_Layout_Paper.BackColor = bgColor;
            HcClipR_Layout_Paper.BackColor = bgColor;
        }

        /// <summary>
        /// Single-layout variant. Only the right-side strips and the right clip paper are visible
        /// there, so the left pieces keep their color.
        /// </summary>
        private void _changeBgColor_Single(Color bgColor)
        {
            ImgViewer_Panel.BackColor = bgColor;

            LeftPaperLayout_RT.BackColor = bgColor;
            LeftPaperLayout_R.BackColor = bgColor;
            LeftPaperLayout_RB.BackColor = bgColor;
            HcClipR_Layout_Paper.BackColor = bgColor;
        }
        #endregion

        public void browser_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        public void browser_MouseMove(object sender, MouseEventArgs e)
        {

        }

        public void browser_MouseUp(object sender, MouseEventArgs e)
        {
            
        }

        #region BookMark Operation

        public void changeBookMarkInfo(bool isDoublePageView, OpenBookInfo obi)
        {
            
        }

        /// <summary>
        /// 북마크 출력
        /// </summary>
        /// <param name="isDoublePageView">2페이지 보기 여부</param>
        public void showBookMark(bool isDoublePageView)
        {
            // Called off the UI thread, this re-invokes itself there with the same argument and
            // blocks until it finishes.
            if (this.InvokeRequired)
            {
                showBookMarkCallback d = new showBookMarkCallback(showBookMark);
                this.Invoke(d, new object[] { isDoublePageView });
            }
        }

        /// <summary>
        /// Toggles the left bookmark flag, then adds or removes the panel's left bookmark to match.
        /// It redraws through showBookMark using the panel's current page mode.
        /// </summary>
        private void BookMark_L_MouseClick(object sender, MouseEventArgs e)
        {
            m_bBookMark_L = !m_bBookMark_L;
            
            if (m_bBookMark_L)
            {
                CurrentPanel.addBookMark_Left();
            }
            else
            {
                CurrentPanel.deleteBookMark_Left();
            }

            showBookMark(CurrentPanel.isDoublePageView());
        }

        /// <summary>
        /// Removes the left bookmark whatever the flag held, and resets the flag so the next toggle
        /// adds one again.
        /// </summary>
        private void BookMark_L_S_MouseClick(object sender, MouseEventArgs e)
        {
            m_bBookMark_L = false;

            CurrentPanel.deleteBookMark_Left();
            showBookMark(CurrentPanel.isDoublePageView());
        }

        /// <summary>
        /// Right-page counterpart of the left toggle; the flag and the panel bookmark change
        /// together.
        /// </summary>
        private void BookMark_R_MouseClick(object sender, MouseEventArgs e)
        {
            m_bBookMark_R = !m_bBookMark_R;
            if (m_bBookMark_R)
            {
                CurrentPanel.addBookMark_Right();
            }
            else
            {
                CurrentPanel.deleteBookMark_Right();
            }

            showBookMark(CurrentPanel.isDoublePageView());
        }

        /// <summary>
        /// Clears the right bookmark unconditionally and resets its flag.
        /// </summary>
        private void BookMark_R_S_MouseClick(object sender, MouseEventArgs e)
        {
            m_bBookMark_R = false;

            CurrentPanel.deleteBookMark_Right();
            showBookMark(CurrentPanel.isDoublePageView());
        }

        #endregion
        #region Paging

        /// <summary>
        /// Moves the panel back, reloads its content with the book's DRM flag, and moves the track
        /// bar to the page index the panel returned. Every view-size value, unknown ones included
        /// through the default case, calls the same panel method.
        /// </summary>
        public void prevPage()
        {
            int nPageIndex = 1;
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    // The panel shows one picture in every layout, so it turns one page.
                    nPageIndex = CurrentPanel.prevPage(false);
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                default:
                    nPageIndex = CurrentPanel.prevPage(false);
                    break;
            }

            // Content is reloaded after the page index changes and before the track bar moves; the
            // DRM flag is passed each time.
            CurrentPanel.loadContent(m_BookItem.isDRM());
            setTrackBarPageIndex(nPageIndex);
        }

        /// <summary>
        /// With reverse reading direction, the left clip moves forward; otherwise it moves back.
        /// HcClipR_Layout_MouseClick mirrors this choice.
        /// </summary>
        private void HcClipL_Layout_MouseClick(object sender, MouseEventArgs e)
        {
           
            if (m_BookItem.isReadDirection_Reverse())
                nextPage();
            else
                prevPage();

            CurrentPanel.isChangablePage();
          }

        /// <summary>
        /// The hover image depends on the layout: the double layouts use the full-size clip image,
        /// and every other value uses the narrow single image set by the single layouts. MouseLeave
        /// restores the matching normal image.
        /// </summary>
        private void HcClipL_Layout_MouseEnter(object sender, EventArgs e)
        {
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_S;
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                default:
                    HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_S_Single;
                    break;
            }
        }

        private void HcClipL_Layout_MouseLeave(object sender, EventArgs e)
        {
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_N;
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                default:
                    HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_N_Single;
                    break;
            }
        }

        /// <summary>
        /// Forward counterpart of prevPage: it turns the page, reloads the content and moves the
        /// track bar to the returned index.
        /// </summary>
        public void nextPage()
        {
            int nPageIndex = 1;

            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    // The panel shows one picture in every layout, so it turns one page.
                    nPageIndex = CurrentPanel.nextPage(false);
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                default:
                    nPageIndex = CurrentPanel.nextPage(false);
                    break;
            }

            CurrentPanel.loadContent(m_BookItem.isDRM());
            setTrackBarPageIndex(nPageIndex);
        }

        private void HcClipR_Layout_MouseClick(object sender, MouseEventArgs e)
        {

            // Reverse reading direction makes the right clip go back, the mirror of the left
            // clip's rule.
            if (m_BookItem.isReadDirection_Reverse())
                prevPage();
            else
                nextPage();
        }

        /// <summary>
        /// The right clip uses the same image pair in every layout, since its 100 by 200 size does
        /// not change between them.
        /// </summary>
        private void HcClipR_Layout_MouseEnter(object sender, EventArgs e)
        {
             HcClipR_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_R_S;
        }

        private void HcClipR_Layout_MouseLeave(object sender, EventArgs e)
        {
            HcClipR_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_R_N;
        }
        #endregion


        #region TrackBecontroller

        /// <summary>
        /// Moves onto the UI thread first. A current index above the total, a non-positive index,
        /// or a non-positive TrackIndex in mNavInfo leaves the bar unchanged. Maximum is set before
        /// Value because TrackBar throws ArgumentOutOfRangeException for a Value outside its range.
        /// </summary>
        public void setTrackBarInit(int nPageTotalSize, int nCurPageIndex)
        {
            if (this.InvokeRequired)
            {
                setTrackBarInitCallback d = new setTrackBarInitCallback(setTrackBarInit);
                this.Invoke(d, new object[] { nPageTotalSize, nCurPageIndex });
            }
            else
            {

                if (nCurPageIndex > nPageTotalSize ||
                    nCurPageIndex <= 0 ||
                    mNavInfo.TrackIndex <= 0)

                    return;

                mNavInfo.init(nPageTotalSize, nCurPageIndex);
                Navi_TrackBar.Maximum = mNavInfo.TrackTotalSize;
                Navi_TrackBar.Value = mNavInfo.TrackIndex;
            }
        }

        /// <summary>
        /// Has no Invoke check, so callers must already be on the UI thread. Assigning Value raises
        /// ValueChanged when the value differs, which calls trackBar1_ValueChanged and from there
        /// CurrentPanel.movePage.
        /// </summary>
        public void setTrackBarPageIndex(int nCurPageIndex)
        {
            if (nCurPageIndex <= 0 || mNavInfo.TrackIndex <= 0)
                return;

            mNavInfo.setPageIndex(nCurPageIndex);
            Navi_TrackBar.Value = mNavInfo.TrackIndex;
        }

        private void trackBar1_MouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// The raw bar value goes to mNavInfo, and the panel receives the value plus one: value 0
        /// moves to page 1 and value 9 to page 10.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            int pageIndex = Navi_TrackBar.Value;
            mNavInfo.setTrackbarIndex(pageIndex);
            pageIndex ++;
            CurrentPanel.movePage(pageIndex, true);
        }

        private void trackBar1_MouseUp(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region Menu Button Operation
        /// <summary>
        /// Closing leads to DestroyHandle, which saves the book data and lists.
        /// </summary>
        private void MenuClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Flips between the single and double layout of the same design width: 1280S with 1280D,
        /// and 1024S with 1024D. It then saves the preference and rebuilds. In full screen it uses
        /// the user-mode layout at the monitor bounds; otherwise it calls changeViewerPageSize. An
        /// unknown stored value is left as it is but is still saved.
        /// </summary>
        private void MenuPageViewStyle_Click(object sender, EventArgs e)
        {
            if (CurrentPanel != null)
            {
                CurrentPanel.cmdPageingToResizePageView();
              }

            PrefData pref = Mgmt.Manager.getInstance().getPreference();
                switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
                {
                    case Mgmt.EM_ViewerPageSize.VPS_1280D:
                        pref.m_nViewSize = (int)Mgmt.EM_ViewerPageSize.VPS_1280S;
                        break;
                    case Mgmt.EM_ViewerPageSize.VPS_1024D:
                        pref.m_nViewSize = (int)Mgmt.EM_ViewerPageSize.VPS_1024S;
                        break;
                    case Mgmt.EM_ViewerPageSize.VPS_1280S:
                        pref.m_nViewSize = (int)Mgmt.EM_ViewerPageSize.VPS_1280D;
                        break;
                    case Mgmt.EM_ViewerPageSize.VPS_1024S:
                        pref.m_nViewSize = (int)Mgmt.EM_ViewerPageSize.VPS_1024D;
                        break;
                }
                pref.savePref();

                if (m_bFullScreen)
                {
                    // The monitor is the one that contains the form's top-left corner.
                    Screen currentScreen = Screen.FromPoint(new Point(this.Left, this.Top));
                    changeViewerPageSizeByUserMode(currentScreen.Bounds.Width, currentScreen.Bounds.Height);

                    this.FormBorderStyle = FormBorderStyle.None;
                    this.WindowState = FormWindowState.Maximized;
                    this.Left = currentScreen.Bounds.Left;
                    this.Top = currentScreen.Bounds.Top;
                    this.Size = new Size(currentScreen.Bounds.Width, currentScreen.Bounds.Height);
                }
                else
                {
                    changeViewerPageSize();

                }
        }

        #endregion
        
        #region FullScrrenMode

        /// <summary>
        /// Toggles full screen. m_bFullScreen flips first so the layout code sees the new state.
        /// Entering builds the user-mode layout for the monitor bounds, maximizes the form on that
        /// monitor and pins ViewerFrame to the origin. Leaving rebuilds the windowed layout, whose
        /// centering step returns early because the flag is already false. Both paths then update
        /// the maximize image and reload the page content.
        /// </summary>
        private void MenuMaximize_Click(object sender, EventArgs e)
        {
            m_bFullScreen = !m_bFullScreen;

            // The monitor is measured before any change, using the form's top-left corner.
            Screen currentScreen = Screen.FromPoint(new Point(this.Left, this.Top));

            if (m_bFullScreen)
            {
                m_bUserMode = true;

                PrefData pref = Mgmt.Manager.getInstance().getPreference();
                switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
                {
                    case Mgmt.EM_ViewerPageSize.VPS_1280D:
                        break;
                    case Mgmt.EM_ViewerPageSize.VPS_1024D:
                        break;
                    case Mgmt.EM_ViewerPageSize.VPS_1280S:
                        break;
                    case Mgmt.EM_ViewerPageSize.VPS_1024S:
                        break;
                }
                pref.savePref();

                // The layout receives the full monitor bounds, not the working area that the
                // centering step uses.
                changeViewerPageSizeByUserMode(currentScreen.Bounds.Width, currentScreen.Bounds.Height);

                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
                this.Left = currentScreen.Bounds.Left;
                this.Top = currentScreen.Bounds.Top;
                this.Size = new Size(currentScreen.Bounds.Width, currentScreen.Bounds.Height);

                // Overrides the centering done inside the layout call, so the frame starts at the
                // form's origin.
                ViewerFrame.Location = new Point(0, 0);
                TransparencyKey = Color.FromArgb(0, 1, 0, 2);
            }
            else
            {
                m_bUserMode = false;
                changeViewerPageSize();

                this.FormBorderStyle = FormBorderStyle.None;
                // The restored form keeps the monitor bounds as its size; the fixed-size
                // ViewerFrame at the origin carries the windowed layout.
                this.WindowState = FormWindowState.Normal;
                this.Left = currentScreen.Bounds.Left;
                this.Top = currentScreen.Bounds.Top;
                this.Size = new Size(currentScreen.Bounds.Width, currentScreen.Bounds.Height);

                ViewerFrame.Location = new Point(0, 0);
                TransparencyKey = Color.FromArgb(0, 1, 0, 1);
            }
            _reinitMenuImage_FullScreen(m_bFullScreen);

            CurrentPanel.loadContent(m_BookItem.isDRM());
        }


        #endregion

        #region 미지원 기능
        private void Menu_Toc_Click(object sender, EventArgs e)
        {
     
        }

        private void MenuPref_Click(object sender, EventArgs e)
        {
            
        }

        private void MenuLists_Click(object sender, EventArgs e)
        {
            
        }
        #endregion


        private void MenuSearch_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// An empty word is ignored. Otherwise the result counter is reset and the panel is asked
        /// for mSearchItemSize + 1 results, 51 with the default of 50.
        /// </summary>
        public void doSearchingWord(String strSearchWord)
        {
            if (!strSearchWord.Equals(""))
            {
                mSearchResultItemSize = 0;
                CurrentPanel.cmdSearch(strSearchWord, mSearchItemSize + 1);
            }
        }

        /// <summary>
        /// Paged variant: the caller gives the batch size and start index, and the result counter
        /// is not reset.
        /// </summary>
        public void doSearchingWord(String strWord, int nSearchItemSize, int nStartIndex)
        {
            CurrentPanel.cmdSearch(strWord, nSearchItemSize, nStartIndex);
        }

        /// <summary>
        /// 페이지 이동 후 하이라이팅
        /// </summary>
        /// <param name="nPageIndex">pageIndex</param>
        /// <param name="nHighlightStartIndex">Highlight wordIndex</param>
        /// <param name="nHighlightEndIndex">Highlight wordIndex</param>
        public void doMovingPage(int nPageIndex, int nHighlightStartIndex, int nHighlightEndIndex)
        {
            // Moves to the page and marks the word range the search reported.
            CurrentPanel.movePage(nPageIndex, nHighlightStartIndex, nHighlightEndIndex);
        }

        /// <summary>
        /// Moves onto the UI thread, then passes the result to the search form if one is set; with
        /// no search form, the result is dropped.
        /// </summary>
        public void doAddingSearchResult(int nResult, int nStartIndex, int nEndIndex, int nPageIndex, String strSentence)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new doAddingSearchResultCallback(doAddingSearchResult), new object[] { 
                    nResult, nStartIndex, nEndIndex, nPageIndex, strSentence});
            }
            else
            {
                if (mSearchForm != null)
                {
                    mSearchForm.addSearchResult(nResult, nStartIndex, nEndIndex, nPageIndex, strSentence);
                }
            }
        }

        #region 목차 이동
        public void doChangingToc(int nTocIndex)
        {
            CurrentPanel.changeToc(nTocIndex);
        }

        public void doChangingToc(int nTocIndex, String strFragment)
        {
            CurrentPanel.changeToc(nTocIndex, strFragment);
        }

        public void doChangingToc(String strAbsolutePath)
        {
            // Looks up the content index from an absolute path through the book, jumps there and
            // hides the table-of-contents view.
            int nTocIndex = m_BookItem.getTocIndexByAbsolutePath(strAbsolutePath);
            CurrentPanel.changeToc(nTocIndex);
            hideTocView();
        }
        #endregion

        #region 리스트 처리

        /// <summary>
        /// 리스트 클릭 화면 이동
        /// </summary>
        /// <param name="nTocIndex"></param>
        /// <param name="nListsIndex"></param>
        public void doChangingTocByLists(int nTocIndex, int nListsIndex, Mgmt.EM_UserAction userAction)
        {
            // Passes straight to the panel, which turns a list entry into a page position for the
            // given user action.
            CurrentPanel.changingTocByLists(nTocIndex, nListsIndex, userAction);
        }

        public void deleteList(Mgmt.EM_ListsType emListType, int nTocIndex, String strDateKey)
        {
            CurrentPanel.cmdDeleteList(emListType, nTocIndex, strDateKey);
        }

        #endregion

        #region 초기 실행 처리
        /// <summary>
        /// Sets the window title to a fixed prefix plus the book title, raises the window, marks
        /// the book as shown (DestroyHandle clears the flag) and loads the first content. The
        /// layout was already built in the constructor.
        /// </summary>
        private void CatoonViewerForm_Load(object sender, EventArgs e)
        {
            this.Text = "다온북::" + m_BookItem.getTitle();
            this.BringToFront();
            m_BookItem.mShowBook = true;
            CurrentPanel.loadContent(m_BookItem.isDRM());
        }

        #endregion

        #region Event 핸들러 처리

        
        /// <summary>
        /// ImgContentPanel.j2 에서 호출함.
        /// 앵커를 실행함.
        /// </summary>
        /// <param name="strUri">URI</param>
        public void executeAnchor(String strUri)
        {
            // Parses the link first; only file-protocol links are handled inside the book. An
            // inner link jumps to a fragment of the current entry. An outer link looks up its
            // entry index from the whole URI and jumps there, with or without a fragment. Any
            // other file link is shown in a Yes/No warning and opened by the shell on Yes.
            // Non-file links go to _openWebLink, and the table-of-contents view is hidden in every
            // case.
            LanneZa.Mgmt.UtilLandmark ld = new LanneZa.Mgmt.UtilLandmark();
            ld.parsing(strUri);

            if (ld.isFileProtocol())
            {
                String strUrl2 = strUri.ToLower();

                strUrl2 = strUrl2.Substring(8, strUri.Length - 8);
                if (ld.getLinkType() == LanneZa.Mgmt.EM_LinkType.LinkType_HtmlInner)
                {
                    int nTocIndex = CurrentPanel.getOpenBookInfo().TocIndex;
                    String strFragmentID = ld.getFragmentId();
                    doChangingToc(nTocIndex, strFragmentID);
                }
                else if (ld.getLinkType() == LanneZa.Mgmt.EM_LinkType.LinkType_HtmlOutter)
                {
                    String strFragmentID = ld.getFragmentId();
                    int nTocIndex = m_BookItem.getTocIndexByAbsolutePath(strUri);
                    // An outer link without a fragment opens its entry from the top; with one, it
                    // scrolls to that id.
                    if (strFragmentID.Equals(""))
                    {
                        doChangingToc(nTocIndex);
                    }
                    else
                    {
                        doChangingToc(nTocIndex, strFragmentID);
                    }
                }
                else if (MessageBox.Show(strUrl2, "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // UseShellExecute hands the path to the shell, which opens it with the program
                    // registered for its type.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                               Verb = "open", FileName = strUrl2, UseShellExecute = true});
                }
            }
            else
            {
                _openWebLink(strUri);
            }


            hideTocView();
        }

        /// <summary>
        /// Opens a link only when it parses as an absolute URI with the http or https scheme;
        /// relative text and schemes such as "mailto:" or "file:" return silently. The shell
        /// receives the normalized AbsoluteUri, not the raw string.
        /// </summary>
        private void _openWebLink(String strUri)
        {
            Uri uri;
            if (!Uri.TryCreate(strUri, UriKind.Absolute, out uri))
                return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return;

            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                        Verb = "open", FileName = uri.AbsoluteUri, UseShellExecute = true});
        }

        #region Hilight MENU Implement
        public void showMenu_Highlight(int x, int y)
        {
            if (this.InvokeRequired)
            {
                showMenu_HighlightCallback d = new showMenu_HighlightCallback(showMenu_Highlight);
                this.Invoke(d, new object[] { x, y });
            }
            else
            {
                // ContextMenuStrip.Show(int, int) takes screen coordinates, so the point is the
                // form location plus the page panel offset. A form at (100, 50), an offset of (53,
                // 36) and a click at (10, 20) give (163, 106).
                contextMenuHighlight.Show(Location.X + ImgViewer_Panel.m_nX + x, Location.Y + ImgViewer_Panel.m_nY + y);
            }
        }


        private void contextMenuHighlight_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Deletes the highlight whose id the panel reports as the current selection.
            if (e.ClickedItem == contextMenuHighlight_Del)
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                CurrentPanel.cmdDeleteList(Mgmt.EM_ListsType.Highlight, obi.TocIndex, obi.SelectionId);
            }
        }
        #endregion

        #region Selection MENU Implement

        public void showMenu_Selection(Control control, int x, int y)
        {
            if (this.InvokeRequired)
            {
                showMenu_SelectionCallback d = new showMenu_SelectionCallback(showMenu_Selection);
                this.Invoke(d, new object[] { control, x, y });
            }
            else
            {
                // Only the locale "ko" uses the Korean menu; every other locale gets the English
                // copy. The coordinates are relative to the given control.
                if (Mgmt.Manager.getInstance().mLocaleIsoCode.Equals("ko"))
                    contextMenuSelection.Show(control, x, y);
                else
                    contextMenuSelection_en.Show(control, x, y);
            }
        }
        public void showMenu_SelectionEnd(Control control)
        {
            if (this.InvokeRequired)
            {
                showMenu_SelectionEndCallback d = new showMenu_SelectionEndCallback(showMenu_SelectionEnd);
                this.Invoke(d, new object[] { control });
            }
            else
            {
                // Hides whichever menu the locale uses, if it is showing, and then always clears
                // the panel's selection.
                if (Mgmt.Manager.getInstance().mLocaleIsoCode.Equals("ko"))
                {
                    if (contextMenuSelection.Visible)
                    {
                        contextMenuSelection.Hide();
                    }
                }
                else
                {
                    if (contextMenuSelection_en.Visible)
                    {
                        contextMenuSelection_en.Hide();
                    }
                }

                CurrentPanel.cmdClearSelection();
            }
        }

        /// <summary>
        /// Dispatches on the clicked item. Of all the branches, only Liking clears the selection at
        /// its end, and its Cancel path returns before doing so.
        /// </summary>
        private void contextMenuSelection_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == contextMenuSelection_Highlight) // 형광펜
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                
                // The same timestamp string goes to the panel and to the book, so the mark on the
                // page and the stored highlight share one key. deleteList later takes such a key
                // as strDateKey.
                String strDateTime = Mgmt.Utility.getDatatime();
                CurrentPanel.cmdAddList(Mgmt.EM_ListsType.Highlight, strDateTime,
                    obi.SelectionStartIndex, obi.SelectionEndIndex);
                m_BookItem.addHighlight(obi.TocIndex, obi.TocEPubPath,
                    obi.SelectionStartIndex, obi.SelectionEndIndex, obi.PageIndex, obi.SelectionText, strDateTime);
            }
            else if (e.ClickedItem == contextMenuSelection_GSearch) // 구글 검색
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                String strBookText = obi.SelectionText.Trim();
                // UrlEncode turns spaces into "+" and non-ASCII text into percent escapes, so "a
                // b" becomes "a+b". This menu targets the .co.kr search host; the English menu
                // uses .com.
                strBookText = HttpUtility.UrlEncode(strBookText);
                String strUrl = "http://www.google.co.kr/m/search?q=" + strBookText;
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                            Verb = "open", FileName = strUrl, UseShellExecute = true});
            }
            else if (e.ClickedItem == contextMenuSelection_Facebook)
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                String strBookText_1 = obi.SelectionText.Trim();
                strBookText_1 = HttpUtility.UrlEncode(strBookText_1);
                String strTitle = m_BookItem.getTitle();
                strTitle = HttpUtility.UrlEncode(strTitle);

                // Builds a feed-dialog URL from fixed parts and the configured site root in
                // m_defMivaLiaUrl. Only the book title and the selected text are URL-encoded; the
                // site root is inserted as it is.
                String strUrl_1 = "";
                strUrl_1 += @"http://www.facebook.com/dialog/feed";
                strUrl_1 += @"?app_id=YOUR_FACEBOOK_APP_ID";
                strUrl_1 += @"&link=";
                strUrl_1 += Mgmt.ConfigServerPath.m_defMivaLiaUrl;
                strUrl_1 += @"/";
                strUrl_1 += @"&name=MIVALIA";
                strUrl_1 += @"&picture=";
                strUrl_1 += Mgmt.ConfigServerPath.m_defMivaLiaUrl;
                strUrl_1 += @"/sns/icon.png";
                strUrl_1 += @"&caption=";
                strUrl_1 += strTitle;    // 책 타이틀!!
                strUrl_1 += @"&description=";
                strUrl_1 += strBookText_1;     // 선택단어!!
                strUrl_1 += @"&redirect_uri=";
                strUrl_1 += Mgmt.ConfigServerPath.m_defMivaLiaUrl;
                strUrl_1 += @"/sns/facebook/";

                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                            Verb = "open", FileName = strUrl_1, UseShellExecute = true});
            }
            else if (e.ClickedItem == contextMenuSelection_Twiter)
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                String strBookText_2 = obi.SelectionText.Trim();

                String strUrl_1 = "http://twitter.com/?status=";

                // Text and title are joined with a line break and a dash before encoding, so the
                // line "hi" and title "T" become "hi%0d%0a-+T".
                strUrl_1 += HttpUtility.UrlEncode(strBookText_2 + "\r\n- " + m_BookItem.getTitle());
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                            Verb = "open", FileName = strUrl_1, UseShellExecute = true});
            }
            else if (e.ClickedItem == contextMenuSelection_Memo)
            {
                // The context menu is hidden first because the memo dialog opened next is modal.
                contextMenuSelection.Hide();
                showMemoForm(true);
            }
            else if (e.ClickedItem == contextMenuSelection_Liking)
            {
                // Sharing a line needs a book for which isServiceBook is true; for any other book
                // the user only gets a message. Text over 250 characters is cut to 250 and the
                // user must confirm. Cancel returns without clearing the selection, while text of
                // 250 characters or fewer opens the same URL with no prompt.
                if (m_BookItem.isServiceBook())
                {
                    OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                    String strSelectText = obi.SelectionText.Trim();
                    // 250자 초과하면 250으로 잘라버린다..
                    if (strSelectText.Length > 250)
                    {
                        strSelectText = strSelectText.Substring(0, 250);
                        if (DialogResult.OK == 
                                MessageBox.Show("공유할 수 있는 내용이 250자를 초과했습니다. 250자까지 공유하시겠습니까?", "공유내용 초과", MessageBoxButtons.OKCancel))
                        {
                            strSelectText = HttpUtility.UrlEncode(strSelectText);

                            String strUrl = Mgmt.ConfigServerPath.m_defMivaLiaUrl
                                + "/Site/BookSNS.aspx?bookkey="
                                + m_BookItem.getMivaLiaKey()
                                + "&bookline=" + strSelectText;

                            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                                        Verb = "open", FileName = strUrl, UseShellExecute = true});
                        }
                        else
                            return;
                    }
                    else
                    {
                        strSelectText = HttpUtility.UrlEncode(strSelectText);

                        String strUrl = Mgmt.ConfigServerPath.m_defMivaLiaUrl
                            + "/Site/BookSNS.aspx?bookkey="
                            + m_BookItem.getMivaLiaKey()
                            + "&bookline=" + strSelectText;

                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                                    Verb = "open", FileName = strUrl, UseShellExecute = true});
                    }
                }
                else
                {
                    MessageBox.Show("다온북에서 구매되지 않은 도서는 책속의 한줄 기능이 지원되지 않습니다.");
                }
                CurrentPanel.cmdClearSelection();
            }
        }

        // 영어
        private void contextMenuSelection_en_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Performs the same actions as the Korean handler with English texts. The differences:
            // Liking text over 250 characters is cut with no prompt, and the selection is cleared
            // after every item rather than only after Liking.
            if (e.ClickedItem == contextMenuSelection_Highlight_en) // 형광펜
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();

                String strDateTime = Mgmt.Utility.getDatatime();
                CurrentPanel.cmdAddList(Mgmt.EM_ListsType.Highlight, strDateTime,
                    obi.SelectionStartIndex, obi.SelectionEndIndex);
                m_BookItem.addHighlight(obi.TocIndex, obi.TocEPubPath,
                    obi.SelectionStartIndex, obi.SelectionEndIndex, obi.PageIndex, obi.SelectionText, strDateTime);
            }
            else if (e.ClickedItem == contextMenuSelection_GSearch_en) // 구글 검색
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                String strBookText = obi.SelectionText.Trim();
                strBookText = HttpUtility.UrlEncode(strBookText);
                String strUrl = "http://www.google.com/m/search?q=" + strBookText;
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                            Verb = "open", FileName = strUrl, UseShellExecute = true});
            }
            else if (e.ClickedItem == contextMenuSelection_Facebook_en)
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                String strBookText_1 = obi.SelectionText.Trim();
                strBookText_1 = HttpUtility.UrlEncode(strBookText_1);
                String strTitle = m_BookItem.getTitle();
                strTitle = HttpUtility.UrlEncode(strTitle);

                String strUrl_1 = "";
                strUrl_1 += @"http://www.facebook.com/dialog/feed";
                strUrl_1 += @"?app_id=YOUR_FACEBOOK_APP_ID";
                strUrl_1 += @"&link=";
                strUrl_1 += Mgmt.ConfigServerPath.m_defMivaLiaUrl;
                strUrl_1 += @"/";
                strUrl_1 += @"&name=MIVALIA";
                strUrl_1 += @"&picture=";
                strUrl_1 += Mgmt.ConfigServerPath.m_defMivaLiaUrl;
                strUrl_1 += @"/sns/icon.png";
                strUrl_1 += @"&caption=";
                strUrl_1 += strTitle;
                strUrl_1 += @"&description=";
                strUrl_1 += strBookText_1;
                strUrl_1 += @"&redirect_uri=";
                strUrl_1 += Mgmt.ConfigServerPath.m_defMivaLiaUrl;
                strUrl_1 += @"/sns/facebook/";

                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                            Verb = "open", FileName = strUrl_1, UseShellExecute = true});
            }
            else if (e.ClickedItem == contextMenuSelection_Twiter_en)
            {
                OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                String strBookText_2 = obi.SelectionText.Trim();

                String strUrl_1 = "http://twitter.com/?status=";

                strUrl_1 += HttpUtility.UrlEncode(strBookText_2 + "\r\n- " + m_BookItem.getTitle());
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                            Verb = "open", FileName = strUrl_1, UseShellExecute = true});
            }
            else if (e.ClickedItem == contextMenuSelection_Memo_en)
            {
                contextMenuSelection_en.Hide();
                showMemoForm(true);
            }
            else if (e.ClickedItem == contextMenuSelection_Liking_en)
            {
                if (m_BookItem.isServiceBook())
                {
                    OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                    String strSelectText = obi.SelectionText.Trim();
                    // 250자 초과하면 250으로 잘라버린다..
                    if (strSelectText.Length > 250)
                    {
                        // Truncation keeps the first 250 characters, so a 300-character selection
                        // shares characters 0 to 249.
                        strSelectText = strSelectText.Substring(0, 250);
                    }
                    strSelectText = HttpUtility.UrlEncode(strSelectText);

                    String strUrl = Mgmt.ConfigServerPath.m_defMivaLiaUrl
                        + "/Site/BookSNS.aspx?bookkey="
                        + m_BookItem.getMivaLiaKey()
                        + "&bookline=" + strSelectText;

                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                                Verb = "open", FileName = strUrl, UseShellExecute = true});
                }
                else
                {
                    MessageBox.Show("Book SNS is not supported. Because did not buy this book at mivaLia store");
                }

                CurrentPanel.cmdClearSelection();
            }
                CurrentPanel.cmdClearSelection();
        }
        #endregion

        #endregion

        #region MemoForm
        /// <summary>
        /// Moves onto the UI thread, then opens the memo dialog modally. It starts empty for a new
        /// memo, or filled with the stored comment of the current selection id for an edit.
        /// </summary>
        public void showMemoForm(bool isWriteMemo)
        {
            if (this.InvokeRequired)
            {
                showMemoFormCallback d = new showMemoFormCallback(showMemoForm);
                this.Invoke(d, new object[] {
                    isWriteMemo});
            }
            else
            {
                MemoForms memoSaveForm = null;

                if (isWriteMemo)
                {
                    memoSaveForm = new MemoForms();
                }
                else
                {
                    OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                    memoSaveForm =
                        new MemoForms(m_BookItem.getMemoComment(obi.SelectionId), obi.SelectionId);
                }
            
            
                // ShowDialog blocks until the dialog closes, so mResultCode and the memo fields
                // are final when read below.
                memoSaveForm.ShowDialog();

                if (Mgmt.EM_ResultCode.Insert == memoSaveForm.mResultCode)
                {
                    // The selection is read again after the dialog, so it reflects the panel's
                    // state at that moment. The panel mark and the book memo share the dialog's
                    // mUserDataId as their key.
                    OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                    CurrentPanel.cmdAddList(Mgmt.EM_ListsType.Memo, memoSaveForm.mUserDataId,
                        obi.SelectionStartIndex, obi.SelectionEndIndex);
                    m_BookItem.addMemo(obi.TocIndex, obi.TocEPubPath,
                        obi.SelectionStartIndex, obi.SelectionEndIndex,
                        obi.PageIndex, obi.SelectionText, memoSaveForm.mUserDataId);
                    // The comment text is stored separately from the memo's position; the book's
                    // getMemoComment reads it back by id.
                    m_BookItem.addMemoComment(memoSaveForm.mStrMemo);
                }
                else if (Mgmt.EM_ResultCode.Delete == memoSaveForm.mResultCode)
                {
                    // Delete removes the memo of the current selection; any other result code
                    // leaves everything unchanged.
                    OpenBookInfo obi = CurrentPanel.getOpenBookInfo();
                    CurrentPanel.cmdDeleteList(Mgmt.EM_ListsType.Memo, obi.TocIndex, obi.SelectionId);
                }
            }
        }
        #endregion

        private void button1_Click_1(object sender, System.EventArgs e)
        {
        }

        #region Move form

        // Move Form..
        private void HcT1_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            // Every top, center, side and back cover piece forwards down, move and up to the same
            // three drag helpers, so any of them works as a title bar.
            _MoveFormStart();
        }

        private void HcT1_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcT1_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void HcCt_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void HcCt_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcCt_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void HcT2_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void HcT2_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcT2_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }


        private void HcL_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void HcL_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcL_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void HcB1_Layout_MouseDown(object sender, MouseEventArgs e)
        {
             _MoveFormStart();
        }

        private void HcB1_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcB1_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void HcBc_Layout_MouseDown(object sender, MouseEventArgs e)
        {
             _MoveFormStart();
        }

        private void HcBc_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcBc_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void HcB2_Layout_MouseDown(object sender, MouseEventArgs e)
        {
             _MoveFormStart();
        }

        private void HcB2_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcB2_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }


        private void HcR_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void HcR_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void HcR_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void Hc_Back_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void Hc_Back_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void Hc_Back_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        #endregion
        #region Move ViewerForm
        private void LeftPaperLayout_LT_MouseDown(object sender, MouseEventArgs e)
        {
            // The paper strips around the page drag the window the same way as the cover pieces.
            _MoveFormStart();
        }

        private void LeftPaperLayout_LT_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_LT_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_T_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void LeftPaperLayout_T_MouseMove(object sender, MouseEventArgs e)
        {
             _MoveForm();
        }

        private void LeftPaperLayout_T_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_RT_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void LeftPaperLayout_RT_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_RT_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_R_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void LeftPaperLayout_R_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_R_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_RB_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void LeftPaperLayout_RB_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_RB_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_B_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void LeftPaperLayout_B_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_B_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_LB_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void LeftPaperLayout_LB_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_LB_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void LeftPaperLayout_L_MouseDown(object sender, MouseEventArgs e)
        {
           _MoveFormStart();
        }

        private void LeftPaperLayout_L_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void LeftPaperLayout_L_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        /// <summary>
        /// Ignored in full screen. It records where the drag began, both the mouse in screen
        /// coordinates and the form location, and raises the shared flag that _MoveForm checks.
        /// </summary>
        private void _MoveFormStart()
        {
            if (m_bFullScreen)
                return;

            m_bMoveViewerForm = true;
            // Control.MousePosition is in screen coordinates, so the drag does not depend on which
            // piece started it.
            ptMouseCurrentPos = Control.MousePosition;
            ptFormCurrentPos = this.Location;
        }

        /// <summary>
        /// Moves the form by the mouse delta since the last event, then advances both anchors so
        /// that each move applies only the new step. Example: with anchors at mouse (500, 300) and
        /// form (100, 100) and the mouse now at (520, 310), the form goes to (120, 110). The
        /// anchors then become (520, 310) and (120, 110).
        /// </summary>
        private void _MoveForm()
        {
            if (m_bFullScreen)
                return;
            if (m_bMoveViewerForm == true)
            {
                Point d = Control.MousePosition;
                Point p = new Point(0, 0);
                // 현재  마우스 좌표 - 클릭한좌표 + 폼 좌표
                p.X = d.X - ptMouseCurrentPos.X + ptFormCurrentPos.X;
                p.Y = d.Y - ptMouseCurrentPos.Y + ptFormCurrentPos.Y;

                this.Location = p;

                ptFormCurrentPos = p;
                ptMouseCurrentPos = d;
            }
        }

        /// <summary>
        /// Clears the flag so that later mouse moves with no button held are ignored.
        /// </summary>
        private void _MoveFormEnd()
        {
            if (m_bFullScreen)
                return;
            m_bMoveViewerForm = false;
        }

        /// <summary>
        /// Starts a corner resize. The same m_bMoveViewerForm flag serves as the resize flag, and
        /// only the left button raises it. startPoint is converted to screen coordinates, so moves
        /// reported by the same control compare in one space.
        /// </summary>
        private void _resizeFormStart(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            if (e.Button == MouseButtons.Left)
                m_bMoveViewerForm = true;

            Control ctl = sender as Control;

            startPoint = ctl.PointToScreen(new Point(e.X, e.Y));
        }

        #endregion

        #region Move ResizeForm
        
        /// <summary>
        /// Shows a diagonal resize cursor only outside full screen, where resizing is allowed.
        /// </summary>
        private void HcRb_Layout_MouseEnter(object sender, EventArgs e)
        {
            if (m_bFullScreen)
                HcRb_Layout.Cursor = Cursors.Default;
            else
                HcRb_Layout.Cursor = Cursors.SizeNWSE;
        }

        private void HcRb_Layout_MouseLeave(object sender, EventArgs e)
        {
            HcRb_Layout.Cursor = Cursors.Default;
        }
 

        private void HcRb_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _resizeFormStart(sender, e);
        }

        private void HcRb_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _resizeFormRBMove(sender, e);
        }

        private void HcRb_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _resizeFormRBEnd(sender, e);
        }


        // Resize Form..
        // 우측하단.. 
        private void _resizeFormRBMove(object sender, MouseEventArgs e)
        {
            // Draws the rubber-band frame for the bottom-right corner. DrawReversibleFrame inverts
            // screen pixels, so drawing the previous theRectangle again erases it before the new
            // one is drawn; the first draw uses the empty rectangle. The width and height grow by
            // the mouse delta from startPoint.
            if (m_bFullScreen)
                return;

            if (!m_bMoveViewerForm)
                return;

            //px, py 마우스 포인터의 위치
            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));


            int formWidth, formHeight;
            // Example: a 572 by 714 frame dragged from (1000, 700) to (1100, 760) gives 672 by
            // 774. Dragged 50 pixels left instead, the width would be 522.
            formWidth = mViewerFormWidth + (endPoint.X - startPoint.X);
            formHeight = mViewerFormHeight + (endPoint.Y - startPoint.Y);

            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    // Double layouts need more than 980 by 550; below that, the frame is drawn at
                    // the minimum. The top-left corner of the form never moves for this corner.
                    if (formWidth > 980 && formHeight > 550)
                    {
                        ptMouseCurrentPos.X = endPoint.X;
                        ptMouseCurrentPos.Y = endPoint.Y;

                        theRectangle = new Rectangle(this.Left, this.Top,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    else
                    {
                        if (formWidth <= 980)
                        {
                            ptMouseCurrentPos.X = this.Left + 980;
                            formWidth = 980;
                        }
                        if (formHeight <= 550)
                        {
                            ptMouseCurrentPos.Y = this.Top + 550;
                            formHeight = 550;
                        }

                        theRectangle = new Rectangle(this.Left, this.Top,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    // Single layouts use a 550 by 550 minimum, so the 522 width from the example
                    // above is drawn as 550.
                    if (formWidth > 550 && formHeight > 550)
                    {
                        ptMouseCurrentPos.X = endPoint.X;
                        ptMouseCurrentPos.Y = endPoint.Y;

                        theRectangle = new Rectangle(this.Left, this.Top,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    else
                    {
                        if (formWidth <= 550)
                        {
                            ptMouseCurrentPos.X = this.Left + 550;
                            formWidth = 550;
                        }
                        if (formHeight <= 550)
                        {
                            ptMouseCurrentPos.Y = this.Top + 550;
                            formHeight = 550;
                        }

                        theRectangle = new Rectangle(this.Left, this.Top,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    break;

            }
        }

        /// <summary>
        /// Ends the drag. It erases the last frame with a second draw and resets it to empty, then
        /// recomputes the size from the release point and clamps it to the same minimums. The size
        /// is applied through the user-mode layout before the form size is set, so the cover
        /// already matches when the window resizes. The page content is then reloaded, and the form
        /// location stays as it was.
        /// </summary>
        private void _resizeFormRBEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;

            m_bMoveViewerForm = false;

            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int formWidth, formHeight;
            formWidth = mViewerFormWidth + (endPoint.X - startPoint.X);
            formHeight = mViewerFormHeight + (endPoint.Y - startPoint.Y);

            // Marks the size as user-chosen; the preference is saved as it stands.
            m_bUserMode = true;
            PrefData pref = Mgmt.Manager.getInstance().getPreference();
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth < 980) formWidth = 980;
                    if (formHeight < 550) formHeight = 550;
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth < 550) formWidth = 550;
                    if (formHeight < 550) formHeight = 550;
                    break;

            }
            pref.savePref();

            // The layout is rebuilt first, so that the form's new Size meets a cover already
            // placed for it.
            changeViewerPageSizeByUserMode(formWidth, formHeight);

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Size = new Size(formWidth, formHeight);

            CurrentPanel.loadContent(m_BookItem.isDRM());
        }

        // Left Top.
        private void HcLt_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _resizeFormStart(sender, e);
        }

        private void HcLt_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _resizeFormLTMove(sender, e);
        }

        private void HcLt_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _resizeFormLTEnd(sender, e);
        }

        private void HcLt_Layout_MouseEnter(object sender, EventArgs e)
        {
            if (m_bFullScreen)
                HcLt_Layout.Cursor = Cursors.Default;
            else
                HcLt_Layout.Cursor = Cursors.SizeNWSE;
        }

        private void HcLt_Layout_MouseLeave(object sender, EventArgs e)
        {
            HcLt_Layout.Cursor = Cursors.Default;
        }

        // Resize Form..
        // 좌측상단.. 
        private void _resizeFormLTMove(object sender, MouseEventArgs e)
        {
            // For the top-left corner, the size grows as the mouse moves up or left: moveWidth is
            // startPoint minus the current point, and the frame's top-left shifts by the same
            // amount. Example: dragging a 1200 by 800 form at (100, 100) 50 pixels left and 30 up
            // draws a 1250 by 830 frame at (50, 70).
            if (m_bFullScreen)
                return;
            if (!m_bMoveViewerForm)
                return;

            //px, py 마우스 포인터의 위치
            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int moveWidth = startPoint.X - endPoint.X;
            int moveHeight = startPoint.Y - endPoint.Y;

            int formWidth = mViewerFormWidth + moveWidth;
            int formHeight = mViewerFormHeight + moveHeight;

            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth > 980 && formHeight > 550)
                    {
                        ptMouseCurrentPos.X = this.Left - moveWidth;
                        ptMouseCurrentPos.Y = this.Top - moveHeight;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    else
                    {
                        if (formWidth <= 980)
                        {
                            formWidth = 980;
                            // Under the minimum width, the left edge is placed so the right edge
                            // stays where it was. Left 100, width 1200 and a minimum of 980 give x
                            // 320, with the right edge still at 1300.
                            ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 980;
                        }
                        else
                            ptMouseCurrentPos.X = this.Left - moveWidth;

                        if (formHeight <= 550)
                        {
                            // Height works the same way: top 100, height 800 and a minimum of 550
                            // put the top at 350, keeping the bottom at 900.
                            ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                            formHeight = 550;
                        }
                        else
                            ptMouseCurrentPos.Y = this.Top - moveHeight;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth > 550 && formHeight > 550)
                    {
                        ptMouseCurrentPos.X = this.Left - moveWidth;
                        ptMouseCurrentPos.Y = this.Top - moveHeight;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    else
                    {
                        if (formWidth <= 550)
                        {
                            formWidth = 550;
                            ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 550;
                        }
                        else
                            ptMouseCurrentPos.X = this.Left - moveWidth;

                        if (formHeight <= 550)
                        {
                            ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                            formHeight = 550;
                        }
                        else
                            ptMouseCurrentPos.Y = this.Top - moveHeight;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies the same clamping as the preview, but with a strict less-than test. The computed
        /// top-left becomes the new form location after the layout is rebuilt.
        /// </summary>
        private void _resizeFormLTEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;

            m_bMoveViewerForm = false;

            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int moveWidth = startPoint.X - endPoint.X;
            int moveHeight = startPoint.Y - endPoint.Y;

            int formWidth = mViewerFormWidth + moveWidth;
            int formHeight = mViewerFormHeight + moveHeight;

            m_bUserMode = true;

            PrefData pref = Mgmt.Manager.getInstance().getPreference();
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth < 980)
                    {
                        formWidth = 980;
                        ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 980;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left - moveWidth;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top - moveHeight;
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth < 550)
                    {
                        formWidth = 550;
                        ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 550;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left - moveWidth;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top - moveHeight;
                    break;
            }

            pref.savePref();
            changeViewerPageSizeByUserMode(formWidth, formHeight);

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            // The location is set before the size, so the opposite corner ends where the preview
            // frame showed it.
            this.Location = new Point(ptMouseCurrentPos.X, ptMouseCurrentPos.Y);
            this.Size = new Size(formWidth, formHeight);

            CurrentPanel.loadContent(m_BookItem.isDRM());
        }

        // Left Bottom
        private void HcLb_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _resizeFormStart(sender, e);
        }

        private void HcLb_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _resizeFormLBMove(sender, e);
        }

        private void HcLb_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _resizeFormLBEnd(sender, e);
        }

        private void HcLb_Layout_MouseEnter(object sender, EventArgs e)
        {
            if (m_bFullScreen)
                HcLb_Layout.Cursor = Cursors.Default;
            else
                HcLb_Layout.Cursor = Cursors.SizeNESW;
        }

        private void HcLb_Layout_MouseLeave(object sender, EventArgs e)
        {
            HcRb_Layout.Cursor = Cursors.Default;
        }

        // Resize Form..
        // 좌측하단.. 
        private void _resizeFormLBMove(object sender, MouseEventArgs e)
        {
            // For the bottom-left corner, both pairs of branches reduce to moveWidth = start.X -
            // current.X and moveHeight = current.Y - start.Y. Moving left widens the frame, moving
            // down makes it taller, and only the left edge follows the mouse.
            if (m_bFullScreen)
                return;

            if (!m_bMoveViewerForm)
                return;

            //px, py 마우스 포인터의 위치
            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int moveWidth = 0;
            int moveHeight = 0;

            if (endPoint.X <= startPoint.X)
                moveWidth = startPoint.X - endPoint.X;
            else
                moveWidth = -(endPoint.X - startPoint.X);

            if (endPoint.Y >= startPoint.Y)
                moveHeight = endPoint.Y - startPoint.Y;
            else
                moveHeight = -(startPoint.Y - endPoint.Y);
            
            int formWidth = mViewerFormWidth + moveWidth;
            int formHeight = mViewerFormHeight + moveHeight;

            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth > 980 && formHeight > 550)
                    {
                        ptMouseCurrentPos.X = this.Left - moveWidth;
                        ptMouseCurrentPos.Y = this.Top;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    else
                    {
                        if (formWidth < 980)
                        {
                            formWidth = 980;
                            ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 980;
                        }
                        else
                        {
                            ptMouseCurrentPos.X = this.Left - moveWidth;
                        }

                        // The top edge stays fixed for this corner, so both height branches keep
                        // this.Top and differ only in the clamped height.
                        if (formHeight < 550)
                        {
                            ptMouseCurrentPos.Y = this.Top;
                            formHeight = 550;
                        }
                        else
                            ptMouseCurrentPos.Y = this.Top;


                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth > 550 && formHeight > 550)
                    {
                        ptMouseCurrentPos.X = this.Left - moveWidth;
                        ptMouseCurrentPos.Y = this.Top;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    else
                    {
                        if (formWidth < 550)
                        {
                            formWidth = 550;
                            ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 550;
                        }
                        else
                            ptMouseCurrentPos.X = this.Left - moveWidth;

                        if (formHeight < 550)
                        {
                            ptMouseCurrentPos.Y = this.Top;
                            formHeight = 550;
                        }
                        else
                            ptMouseCurrentPos.Y = this.Top;

                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                            formWidth, formHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies the bottom-left drag: same deltas and minimums as the preview, then the layout,
        /// the location with an unchanged top, the size and a content reload.
        /// </summary>
        private void _resizeFormLBEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;

            m_bMoveViewerForm = false;

            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int moveWidth = 0;
            int moveHeight = 0;

            if (endPoint.X <= startPoint.X)
                moveWidth = startPoint.X - endPoint.X;
            else
                moveWidth = -(endPoint.X - startPoint.X);

            if (endPoint.Y >= startPoint.Y)
                moveHeight = endPoint.Y - startPoint.Y;
            else
                moveHeight = -(startPoint.Y - endPoint.Y);

            int formWidth = mViewerFormWidth + moveWidth;
            int formHeight = mViewerFormHeight + moveHeight;

            m_bUserMode = true;

            PrefData pref = Mgmt.Manager.getInstance().getPreference();
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth < 980)
                    {
                        formWidth = 980;
                        ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 980;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left - moveWidth;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top;
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth < 550)
                    {
                        formWidth = 550;
                        ptMouseCurrentPos.X = this.Left + mViewerFormWidth - 550;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left - moveWidth;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top;
                    break;
            }

            pref.savePref();
            changeViewerPageSizeByUserMode(formWidth, formHeight);

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Location = new Point(ptMouseCurrentPos.X, ptMouseCurrentPos.Y);
            this.Size = new Size(formWidth, formHeight);

            CurrentPanel.loadContent(m_BookItem.isDRM());
        }

        // Right Top
        private void HcRt_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            _resizeFormStart(sender, e);
        }

        private void HcRt_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            _resizeFormRTMove(sender, e);
        }

        private void HcRt_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            _resizeFormRTEnd(sender, e);
        }

        private void HcRt_Layout_MouseEnter(object sender, EventArgs e)
        {
            if (m_bFullScreen)
                HcRt_Layout.Cursor = Cursors.Default;
            else
                HcRt_Layout.Cursor = Cursors.SizeNESW;
        }

        private void HcRt_Layout_MouseLeave(object sender, EventArgs e)
        {
            HcRt_Layout.Cursor = Cursors.Default;
        }

        // Resize Form..
        // 우측상단.. 
        private void _resizeFormRTMove(object sender, MouseEventArgs e)
        {
            // For the top-right corner, the width grows to the right and the height grows upward:
            // moveWidth = current.X - start.X and moveHeight = start.Y - current.Y. The left edge
            // stays fixed. The top moves by moveHeight, or, at the height minimum, to the spot
            // that keeps the bottom edge in place. Here the frame is always drawn from the clamped
            // values, with no separate unclamped branch.
            if (m_bFullScreen)
                return;

            if (!m_bMoveViewerForm)
                return;

            //px, py 마우스 포인터의 위치
            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int moveWidth = 0;
            int moveHeight = 0;

            if (endPoint.X >= startPoint.X)
                moveWidth = endPoint.X - startPoint.X;
            else
                moveWidth = -(startPoint.X - endPoint.X);

            if (endPoint.Y <= startPoint.Y)
                moveHeight = startPoint.Y - endPoint.Y;
            else
                moveHeight = -(endPoint.Y - startPoint.Y);

            int formWidth = mViewerFormWidth + moveWidth;
            int formHeight = mViewerFormHeight + moveHeight;

            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth < 980)
                    {
                        formWidth = 980;
                        ptMouseCurrentPos.X = this.Left;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left;

                    if (formHeight < 550)
                    {
                        // Example: top 100, height 800 and a minimum of 550 put the top at 350 so
                        // the bottom stays at 900.
                        ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top - moveHeight;

                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                        formWidth, formHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth < 550)
                    {
                        formWidth = 550;
                        ptMouseCurrentPos.X = this.Left;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top - moveHeight;

                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y,
                        formWidth, formHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
                    break;

            }
        }

        /// <summary>
        /// Applies the top-right drag with the preview's rules, then moves the form to the computed
        /// top-left, sets the clamped size and reloads the content.
        /// </summary>
        private void _resizeFormRTEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;

            m_bMoveViewerForm = false;

            ControlPaint.DrawReversibleFrame(theRectangle, BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control ctl = sender as Control;
            Point endPoint = ctl.PointToScreen(new Point(e.X, e.Y));

            int moveWidth = 0;
            int moveHeight = 0;

            if (endPoint.X >= startPoint.X)
                moveWidth = endPoint.X - startPoint.X;
            else
                moveWidth = -(startPoint.X - endPoint.X);

            if (endPoint.Y <= startPoint.Y)
                moveHeight = startPoint.Y - endPoint.Y;
            else
                moveHeight = -(endPoint.Y - startPoint.Y);

            int formWidth = mViewerFormWidth + moveWidth;
            int formHeight = mViewerFormHeight + moveHeight;

            m_bUserMode = true;

            PrefData pref = Mgmt.Manager.getInstance().getPreference();
            switch ((Mgmt.EM_ViewerPageSize)Mgmt.Manager.getInstance().getPreference().m_nViewSize)
            {
                case Mgmt.EM_ViewerPageSize.VPS_1280D:
                case Mgmt.EM_ViewerPageSize.VPS_1024D:
                    if (formWidth < 980)
                    {
                        formWidth = 980;
                        ptMouseCurrentPos.X = this.Left;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top - moveHeight;
                    break;
                case Mgmt.EM_ViewerPageSize.VPS_1280S:
                case Mgmt.EM_ViewerPageSize.VPS_1024S:
                    if (formWidth < 550)
                    {
                        formWidth = 550;
                        ptMouseCurrentPos.X = this.Left;
                    }
                    else
                        ptMouseCurrentPos.X = this.Left;

                    if (formHeight < 550)
                    {
                        ptMouseCurrentPos.Y = this.Top + mViewerFormHeight - 550;
                        formHeight = 550;
                    }
                    else
                        ptMouseCurrentPos.Y = this.Top - moveHeight;
                    break;
            }

            pref.savePref();
            changeViewerPageSizeByUserMode(formWidth, formHeight);

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Location = new Point(ptMouseCurrentPos.X, ptMouseCurrentPos.Y);
            this.Size = new Size(formWidth, formHeight);

            CurrentPanel.loadContent(m_BookItem.isDRM());
        }

        #endregion

        private void CatoonViewerForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Space and Page Down (Keys.Next) go forward, and Page Up (Keys.Prior) goes back.
            // These keys ignore reading direction, unlike the clip handlers.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Next)
            {
                nextPage();
            }
            else if (e.KeyCode == Keys.Prior)
            {
                prevPage();
            }

        }
    }
}
