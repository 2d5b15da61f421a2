/*
 * Runs a self-painted settings panel with two tabs: a general tab for shelf rows and columns, page
 * navigation, language, download folder and category shortcuts, and, for logged-in users, a
 * category tab for web books, categories and each category's books. initPreference picks a tab.
 * changePrefTypeCommon or changePrefTypeCategory then rebuilds that tab's drawable objects and
 * drops the cached background, and OnPaint draws the tab whose button is selected. Mouse handlers
 * route to per-tab methods that hit-test the stored cursor position and change Manager settings.
 * Closing saves, tells the parent MyPaperForm what to rebuild, and calls its showPreference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using LanneZa.BookItems;
using LanneZa.BookItemsUser;
using LanneZa.Mgmt;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// 내서재 설정 UI
    /// </summary>
    public class PrefControl : UserControl
    {
        #region 멤버 변수 정의

        private System.ComponentModel.IContainer components = null;

        private Label LblRow;
        private Label LblCol;
        private PictureBox BtnClose;
        private Label mLbl_LanguageSet;
        private Panel mDragPanel_Shortcut1;
        private Label mLblRowTitle;
        private Label mLblColTitle;
        private Label mLblDownloadBookTitle;
        private Label mLblWebPaperTitle;

        /// <summary>
        /// Owner form, set only by the MyPaperForm constructor. Closing, shelf resizing,
        /// page-navigation changes, program exit and the placement of the category dialogs all call
        /// or read it.
        /// </summary>
        private MyPaperForm mParent;

        /// <summary>
        /// Size to which both tab draw methods stretch their background. The help overlays are
        /// drawn at a literal 684 by 602, so changing these pair values leaves the overlays at the
        /// old size.
        /// </summary>
        public static int mDefWidth = 684;
        public static int mDefHeight = 602;

        /// <summary>
        /// Each flag stays true while that tab's help overlay is up. The draw methods latch it when
        /// the Manager's help settings ask for the overlay, and the mouse handlers ignore all input
        /// while either is set. BtnClose_Click clears it and stores "0" instead of closing.
        /// </summary>
        private bool mIsShowHelpUIComm = false;
        private bool mIsShowHelpUICate = false;

        private PrefObjectBtn mBtnHelp = null;
        private PrefObjectBtn mBtnPrefTypeCom = null;
        private PrefObjectBtn mBtnPrefTypeCate = null;
        /// <summary>
        /// Copied in initPreference; BtnClose_Click calls mParent.synchPaper_Done only when it is
        /// true.
        /// </summary>
        private bool mIsShowSynchForm = false;         // 동기화 폼을 닫아줄 플래그
        private PrefObjectBtn mBtnRowRemove = null;   // 일반 설정에 열, 행 변경버튼
        private PrefObjectBtn mBtnRowAdd = null;
        private PrefObjectBtn mBtnColRemove = null;
        private PrefObjectBtn mBtnColAdd = null;
        /// <summary>
        /// Built once on the first general-tab setup. Each later setup only resets its toggle from
        /// mConfigData.mIsPageNaviShow.
        /// </summary>
        private PrefObjectToggleBtn mBtnPagingVisible = null;   // 페이징 표시 ON/OFF 버튼
        /// <summary>
        /// True while the language list is open. Only then does drawPrefTypeCommon draw
        /// mObjectListLocale and do the move and release handlers test its entries. Picking an
        /// entry, or clicking elsewhere, sets it back to false.
        /// </summary>
        private bool mShowLocale = false;
        /// <summary>
        /// Size of each shortcut panel and its label as built in BtnAddShortcut_MouseClick. The
        /// remove icon is placed at 145, inside the 172-wide panel.
        /// </summary>
        private int mShortcutPanelWidth = 172;
        private int mShortcutPanelTextWidth = 140;
        private int mShortcutPanelHeight = 25;
        private int mShortcutPanelWidth_Min = 152;
        private int mShortcutPanelTextWidth_Min = 120;
        // Empty until the language list loads, so the tab still draws when it cannot be fetched.
        private PrefObject mLocale = new PrefObjectLocale(Properties.Resources.PP_Locale, Properties.Resources.PP_LocaleBtn, 434, 89, 209, 30, "");      // 언어 선택 버튼
        private PrefObject mLocaleDetail = new PrefObjectLabel(Properties.Resources.PP_LocaleDetail, 434, 118, 209, 129, "");// 지원 언어 리스트
        /// <summary>
        /// Rebuilt by loadLocaleCode in document order, with one entry per Locale element that has
        /// both a name and a twoCode. Entry k sits at y 124 + 24k, the same offsets the open list
        /// is drawn with, so drawing and hit tests line up.
        /// </summary>
        public List<PrefObject> mObjectListLocale = new List<PrefObject>();
        private PrefObject mLblDownloadBookPath = null;   // 다운로드 받은 도서 저장경로
        private PrefObject mBtnDownloadBookPath = null;   // 다운로드 받은 도서 저장경로설정 버튼
        /// <summary>
        /// Category panel last clicked on the general tab. BtnAddShortcut_MouseClick takes the code
        /// for a new shortcut from its Name.
        /// </summary>
        private Panel mSelectCatePanel = null;            // 카테고리 패널
        /// <summary>
        /// Each panel's Name holds a category code, which existShortcutPanel compares;
        /// BtnAddShortcut_MouseClick accepts at most 8 panels.
        /// </summary>
        private List<Panel> mlistShortPanel = new List<Panel>();    // 단축 메뉴 패널
        private List<Panel> mlistCatePanel = new List<Panel>();     // 카테고리 패널
        /// <summary>
        /// Kept in step with mlistShortPanel: BtnAddShortcut_MouseClick adds one item per panel,
        /// and ShortcutRemove_MouseClick removes the first item with the panel's code.
        /// changePrefTypeCommon empties both together.
        /// </summary>
        public List<ShortcutItem> mTempShortcut = new List<ShortcutItem>();
        /// <summary>
        /// Category buttons built by createCategoryTable. Pressing one on the general tab starts
        /// dragging its text and key toward a shortcut slot.
        /// </summary>
        public List<PrefObject> mObjectList = new List<PrefObject>();
        /// <summary>
        /// Bottom shortcut row, rebuilt by changePrefTypeCommon for logged-in users: the two fixed
        /// objects first, then one per user entry. The release handler passes an object's position
        /// in this list to editShortcut as the slot index.
        /// </summary>
        public List<PrefObject> mObjListShortcut = new List<PrefObject>();

        /// <summary>
        /// Set when a shortcut assignment changes on the general tab or through changeCategoryAdd.
        /// BtnClose_Click then saves shortcuts and asks the parent to rebuild its shortcut menu.
        /// initPreference clears it for each opening.
        /// </summary>
        private bool mIsRefreshUI_Shortcut = false;
        /// <summary>
        /// Background shared by both tabs. Each draw method loads its own image only while this is
        /// null, so both tab switches dispose and null it, and the next paint loads the matching
        /// one.
        /// </summary>
        private Bitmap mCacheGg = null;          // 사용자화면 백그라운드 객체

        private Bitmap mDragDropObject = null;

        #region 탭 - 카테고리

        private PrefObjectBtn mBtnWebPaperPrev = null;
        private PrefObjectBtn mBtnWebPaperNext = null;
        /// <summary>
        /// Full web book list fetched in changePrefTypeCategory. createWebPaper turns the current
        /// 14-book page of it into mlistBookWebPaperUnit.
        /// </summary>
        private List<Book> mlistBookWebPaper = null;
        private List<PrefObjectBook> mlistBookWebPaperUnit = new List<PrefObjectBook>();

        /// <summary>
        /// Ghost for dragging web books. The press handler arms it, moves feed it positions, and
        /// each mouse-up on the category tab disarms and clears it.
        /// </summary>
        private PrefObjectBookDrag mDragWebPaper = new PrefObjectBookDrag();

        /// <summary>
        /// Set by a category add, edit, delete or saved reorder; BtnClose_Click then calls
        /// mParent.addCatetoryName.
        /// </summary>
        private bool mIsRefreshUI_Category = false;
        /// <summary>
        /// Set when a drag swaps two category items. The next release saves the category order
        /// once, instead of saving on every swap.
        /// </summary>
        private bool mIsChangeCagetoryItemIndex = false;

        /// <summary>
        /// Hit area of the category list: x 37 to 188, y 317 to 533. Its 216-pixel height is eight
        /// rows of the 27 passed to each PrefObjectCateItem, matching the eight-item window.
        /// </summary>
        private Rectangle mLocalCategoryRegion = new Rectangle(37, 317, 151, 216);
        private PrefObjectBtn mBtnCateAdd = null;
        private PrefObjectBtn mBtnCateDel = null;
        private PrefObjectBtn mBtnCateEdit = null;
        private PrefObjectBtn mBtnCateMoveUp = null;
        private PrefObjectBtn mBtnCateMoveDown = null;
        /// <summary>
        /// Index of the first category item shown; the list shows at most eight items from here.
        /// The up and down buttons move it by one, and changePrefTypeCategory resets it to 0.
        /// </summary>
        private int mCategoryItemStartIndex = 0;
        private List<PrefObjectCateItem> mlistCategory = new List<PrefObjectCateItem>();
        /// <summary>
        /// Category whose books fill the local area. createCategory picks the one at the start
        /// index, clicks and adds change it, and a delete moves it to the item before.
        /// </summary>
        private PrefObjectCateItem mSelectedCateItem = null;
        /// <summary>
        /// Category item being dragged to reorder. It is set on a move after a selected item was
        /// pressed, hidden while dragged, and shown again on release.
        /// </summary>
        private PrefObjectCateItem mDragCateItem = null;

        /// <summary>
        /// Drop area for web books, and it encloses both local rows. Books start at y 327 and 429
        /// and are 86 high, and the rightmost insert marker ends at x 656, all inside 213..663 by
        /// 315..535.
        /// </summary>
        private Rectangle mLocalPaperRegion = new Rectangle(213, 315, 450, 220);
        /// <summary>
        /// True while dragged web books are over the local area; drawPrefTypeCategory then outlines
        /// the area and draws the insert markers.
        /// </summary>
        private bool mIsLocalPaperAddable = false;
        private List<UserBookItem> mlistBookLocalPaper = null;
        private List<PrefObjectBook> mlistBookLocalPaperUnit = new List<PrefObjectBook>();
        private PrefObjectBookDrag mDragLocalPaper = new PrefObjectBookDrag();
        private PrefObjectBtn mBtnLocalPaperPrev = null;
        private PrefObjectBtn mBtnLocalPaperNext = null;
        private PrefObjectBtn mBtnLocalPaperFirst = null;
        private PrefObjectBtn mBtnLocalPaperLast = null;

        /// <summary>
        /// Insert markers between the local books of the current page, rebuilt with them by
        /// createLocalPaper. Each carries the list index that a drop at that marker inserts at.
        /// </summary>
        List<InsertLocalBook> mlistInsertableLocalBook = new List<InsertLocalBook>();
        /// <summary>
        /// Index the next web-book drop inserts at. It is the hovered marker's index, or the first
        /// marker's when none is hovered, or 0 when there are no markers.
        /// </summary>
        int mInsertLocalBookIndex = 0;

        private PrefObjectBtn mBtnGarbage = null;
        private bool mIsGarbageAddable = false;

        /// <summary>
        /// Page numbers start at 1. createWebPaper and createLocalPaper read the current page and
        /// recompute the totals from the list size.
        /// </summary>
        private int m_nCurrWebPageNaviIndex = 1;            // 현재 웹내서재에 있는 도서현황 네비게이션 인덱스
        private int m_nTotalWebPageNaviIndex = 1;           // 웹내서재에 있는 도서현황 네비게이션 토탈 인덱스
        private int m_nCurrLocalPageNaviIndex = 1;          // 로컬도서 네비게이션 인덱스
        private int m_nTotalLocalPageNaviIndex = 1;         // 로컬도서 네비게이션 토탈 인덱스
        #endregion 
        
        /// <summary>
        /// Last cursor position, written by the move and release handlers and by the general-tab
        /// press handler. The category-tab press handler hit-tests with it instead of its event
        /// argument.
        /// </summary>
        private int mMouseDragX, mMouseDragY;

        private int mDragSX, mDragSY;
        private int mDragX, mDragY;

        /// <summary>
        /// Category-tab press state. mIsMD holds from press to release, mIsMM is set once the mouse
        /// moves while pressed, and mIsMDragMove is set once a book drag has started. A release
        /// without mIsMDragMove counts as a click.
        /// </summary>
        private bool mIsMD = false;
        private bool mIsMM = false;
        private bool mIsMDragMove = false;

        /// <summary>
        /// Set on a key press made while Control, Shift and Alt are all held. It is cleared on a
        /// key release reported with the same three.
        /// </summary>
        private bool mIsWizardKey = false;
        private bool mIsDragDrop = false;    // 일반설정에 관한 드래그드롭

        private PrefObject mSelectPrefObjCategory = null;   // 카테고리에서 클릭된 객체
        /// <summary>
        /// Created in changePrefTypeCommon. It follows the cursor while a category is dragged and
        /// is drawn only while mSelectPrefObjCategory is set.
        /// </summary>
        private PrefObject mDragPrefObjCategory = null;     // 화면 아래서 부터 내려오는 버튼객체

        private PrefObject mSelectPrefObjShortcut = null;   // 단축메뉴에서 클릭된 객체
        /// <summary>
        /// Set when a press lands on the download-path button. The release opens the folder dialog
        /// only if this is set and the release is on the same button.
        /// </summary>
        private bool mClickBtnDownloadBookPath = false;

        #endregion
        #region 클래스 생성자 - ~PrefControl(), PrefControl()

        /// <summary>
        /// Leaves mParent null, and closing, shelf resizing and other paths call mParent, so those
        /// need the other constructor. UserPaint with AllPaintingInWmPaint and DoubleBuffer makes
        /// OnPaint draw the whole surface off-screen, and ResizeRedraw repaints it on every resize.
        /// </summary>
        public PrefControl()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Uses the same painting styles as the parameterless constructor. initPreference must
        /// still run before the first paint or mouse event, because OnPaint and the mouse handlers
        /// read mBtnPrefTypeCom, which the tab setup that initPreference calls creates.
        /// </summary>
        public PrefControl(MyPaperForm parent)
        {
            InitializeComponent();
            mParent = parent;

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// Designer layout for the labels, the close button and the drag panel, and the hookup of
        /// the load, drag, key and mouse events. Everything else on the panel is painted in
        /// OnPaint.
        /// </summary>
        private void InitializeComponent()
        {
            this.LblRow = new System.Windows.Forms.Label();
            this.LblCol = new System.Windows.Forms.Label();
            this.mLbl_LanguageSet = new System.Windows.Forms.Label();
            this.mDragPanel_Shortcut1 = new System.Windows.Forms.Panel();
            this.BtnClose = new System.Windows.Forms.PictureBox();
            this.mLblRowTitle = new System.Windows.Forms.Label();
            this.mLblColTitle = new System.Windows.Forms.Label();
            this.mLblDownloadBookTitle = new System.Windows.Forms.Label();
            this.mLblWebPaperTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // LblRow
            // 
            this.LblRow.AutoSize = true;
            this.LblRow.BackColor = System.Drawing.Color.Transparent;
            this.LblRow.Font = new System.Drawing.Font("Gulim", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.LblRow.Location = new System.Drawing.Point(69, 135);
            this.LblRow.Name = "LblRow";
            this.LblRow.Size = new System.Drawing.Size(34, 16);
            this.LblRow.TabIndex = 22;
            this.LblRow.Text = "3단";
            // 
            // LblCol
            // 
            this.LblCol.AutoSize = true;
            this.LblCol.BackColor = System.Drawing.Color.Transparent;
            this.LblCol.Font = new System.Drawing.Font("GulimChe", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.LblCol.Location = new System.Drawing.Point(275, 113);
            this.LblCol.Name = "LblCol";
            this.LblCol.Size = new System.Drawing.Size(34, 16);
            this.LblCol.TabIndex = 23;
            this.LblCol.Text = "6권";
            // 
            // mLbl_LanguageSet
            // 
            this.mLbl_LanguageSet.AutoSize = true;
            this.mLbl_LanguageSet.BackColor = System.Drawing.Color.Transparent;
            this.mLbl_LanguageSet.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLbl_LanguageSet.Location = new System.Drawing.Point(491, 66);
            this.mLbl_LanguageSet.Name = "mLbl_LanguageSet";
            this.mLbl_LanguageSet.Size = new System.Drawing.Size(101, 13);
            this.mLbl_LanguageSet.TabIndex = 27;
            this.mLbl_LanguageSet.Text = "기본 언어 설정";
            // 
            // mDragPanel_Shortcut1
            // 
            this.mDragPanel_Shortcut1.AllowDrop = true;
            this.mDragPanel_Shortcut1.BackColor = System.Drawing.Color.Transparent;
            this.mDragPanel_Shortcut1.BackgroundImage = global::LanneZa.Properties.Resources.PP_Shortcut_S;
            this.mDragPanel_Shortcut1.Location = new System.Drawing.Point(561, 611);
            this.mDragPanel_Shortcut1.Name = "mDragPanel_Shortcut1";
            this.mDragPanel_Shortcut1.Size = new System.Drawing.Size(102, 29);
            this.mDragPanel_Shortcut1.TabIndex = 30;
            // 
            // BtnClose
            // 
            this.BtnClose.BackColor = System.Drawing.Color.Transparent;
            this.BtnClose.BackgroundImage = global::LanneZa.Properties.Resources.MP_Close_N;
            this.BtnClose.Location = new System.Drawing.Point(637, 9);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(26, 26);
            this.BtnClose.TabIndex = 24;
            this.BtnClose.TabStop = false;
            this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // mLblRowTitle
            // 
            this.mLblRowTitle.AutoSize = true;
            this.mLblRowTitle.BackColor = System.Drawing.Color.Transparent;
            this.mLblRowTitle.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblRowTitle.Location = new System.Drawing.Point(58, 66);
            this.mLblRowTitle.Name = "mLblRowTitle";
            this.mLblRowTitle.Size = new System.Drawing.Size(73, 13);
            this.mLblRowTitle.TabIndex = 31;
            this.mLblRowTitle.Text = "책장 행 수";
            // 
            // mLblColTitle
            // 
            this.mLblColTitle.AutoSize = true;
            this.mLblColTitle.BackColor = System.Drawing.Color.Transparent;
            this.mLblColTitle.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblColTitle.Location = new System.Drawing.Point(236, 66);
            this.mLblColTitle.Name = "mLblColTitle";
            this.mLblColTitle.Size = new System.Drawing.Size(73, 13);
            this.mLblColTitle.TabIndex = 32;
            this.mLblColTitle.Text = "책장 열 수";
            // 
            // mLblDownloadBookTitle
            // 
            this.mLblDownloadBookTitle.AutoSize = true;
            this.mLblDownloadBookTitle.BackColor = System.Drawing.Color.Transparent;
            this.mLblDownloadBookTitle.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblDownloadBookTitle.Location = new System.Drawing.Point(30, 270);
            this.mLblDownloadBookTitle.Name = "mLblDownloadBookTitle";
            this.mLblDownloadBookTitle.Size = new System.Drawing.Size(143, 13);
            this.mLblDownloadBookTitle.TabIndex = 33;
            this.mLblDownloadBookTitle.Text = "전자책 다운로드 경로";
            // 
            // mLblWebPaperTitle
            // 
            this.mLblWebPaperTitle.AutoSize = true;
            this.mLblWebPaperTitle.BackColor = System.Drawing.Color.Transparent;
            this.mLblWebPaperTitle.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblWebPaperTitle.Location = new System.Drawing.Point(305, 53);
            this.mLblWebPaperTitle.Name = "mLblWebPaperTitle";
            this.mLblWebPaperTitle.Size = new System.Drawing.Size(68, 13);
            this.mLblWebPaperTitle.TabIndex = 34;
            this.mLblWebPaperTitle.Text = "웹 내서재";
            // 
            // PrefControl
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.mLblWebPaperTitle);
            this.Controls.Add(this.mLblDownloadBookTitle);
            this.Controls.Add(this.mLblColTitle);
            this.Controls.Add(this.mLblRowTitle);
            this.Controls.Add(this.mDragPanel_Shortcut1);
            this.Controls.Add(this.mLbl_LanguageSet);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.LblCol);
            this.Controls.Add(this.LblRow);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PrefControl";
            this.Size = new System.Drawing.Size(901, 855);
            this.Load += new System.EventHandler(this.PrefControl_Load);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.PrefControl_DragOver);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PrefControl_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PrefControl_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PrefControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PrefControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PrefControl_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.BtnClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region 설정사항 INIT
        /// <summary>
        /// 사용자 설정창 Load Event Method
        /// </summary>
        void PrefControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 사용자 설정창 초기화
        /// </summary>
        public void initPreference(bool isPrefTypeCategory, bool isShowSynchForm)
        {
            // Both refresh flags start false for each opening, so BtnClose_Click only reports
            // changes made during this session.
            mIsRefreshUI_Shortcut = false;
            mIsRefreshUI_Category = false;

            // The help button is created once and drawn on both tabs.
            if (mBtnHelp == null) { mBtnHelp = new PrefObjectBtn(Properties.Resources.PP_Help, Properties.Resources.PP_Help, Properties.Resources.PP_Help, 610, 9, 25, 25, ""); }

            // The tab buttons exist only after a first changePrefType call, hence the null checks.
            // The change methods set the same selection again, and changePrefTypeCategory returns
            // early for logged-out users, after this selection is already set.
            if (!isPrefTypeCategory)
            {
                if (mBtnPrefTypeCom != null) { mBtnPrefTypeCom.setSelect(true); }
                if (mBtnPrefTypeCate != null) { mBtnPrefTypeCate.setSelect(false); }
                changePrefTypeCommon();
            }
            else
            {
                if (mBtnPrefTypeCom != null) { mBtnPrefTypeCom.setSelect(false); }
                if (mBtnPrefTypeCate != null) { mBtnPrefTypeCate.setSelect(true); }
                changePrefTypeCategory();
            }

            mIsShowSynchForm = isShowSynchForm;
        }
        #region 탭 - 일반설정

        private bool changePrefTypeCommon()
        {
            Manager manager = Manager.getInstance();

            // 백그라운드 이미지 해제
            if (mCacheGg != null)
            {
                mCacheGg.Dispose();
                mCacheGg = null;
            }

            // Panel lists and temporary shortcut items are emptied together, so they stay paired.
            mTempShortcut.Clear();

            mlistShortPanel.Clear();
            mlistCatePanel.Clear();

            // Tab buttons are created on first use and kept; the row and column buttons below are
            // recreated on each call.
            if (mBtnPrefTypeCom == null) { mBtnPrefTypeCom = new PrefObjectBtn(Properties.Resources.PP_PrefTypeComm_N, Properties.Resources.PP_PrefTypeComm_S, Properties.Resources.PP_PrefTypeComm_S, 22, 9, 184, 31, manager.getStringTable(7502)); }// "화면"; }
            mBtnPrefTypeCom.setSelect(true);
            if (mBtnPrefTypeCate == null) { mBtnPrefTypeCate = new PrefObjectBtn(Properties.Resources.PP_PrefTypeCate_N, Properties.Resources.PP_PrefTypeCate_S, Properties.Resources.PP_PrefTypeCate_S, 206, 9, 184, 31, manager.getStringTable(7503)); }// "카테고리"; }
            mBtnPrefTypeCate.setSelect(false);
            mBtnRowRemove = new PrefObjectBtn(Properties.Resources.MP_Pref_Remove, Properties.Resources.MP_Pref_Remove, Properties.Resources.MP_Pref_Remove, 71, 92, 31, 32, "");
            mBtnRowAdd = new PrefObjectBtn(Properties.Resources.MP_Pref_Add, Properties.Resources.MP_Pref_Add, Properties.Resources.MP_Pref_Add, 71, 161, 31, 32, "");
            mBtnColRemove = new PrefObjectBtn(Properties.Resources.MP_Pref_Remove, Properties.Resources.MP_Pref_Remove, Properties.Resources.MP_Pref_Remove, 230, 105, 31, 32, "");
            mBtnColAdd = new PrefObjectBtn(Properties.Resources.MP_Pref_Add, Properties.Resources.MP_Pref_Add, Properties.Resources.MP_Pref_Add, 319, 105, 31, 32, "");

            // Labels show the configured counts followed by the unit strings from the string
            // table. The row and column handlers rewrite them after each change.
            LblRow.Text = manager.mConfigData.mBookcaseRow + manager.getStringTable(8089); //"단";
            LblCol.Text = manager.mConfigData.mBookcaseCol + manager.getStringTable(8090); //"권";

            LblRow.Show();
            LblCol.Show();

            mLblRowTitle.Show();
            mLblRowTitle.Text = manager.getStringTable(9414);     //"책장 행 수";
            mLblColTitle.Show();
            mLblColTitle.Text = manager.getStringTable(9415);     //"책장 열 수";

            if (mBtnPagingVisible == null) { mBtnPagingVisible = new PrefObjectToggleBtn(Properties.Resources.PP_PagingVisible, Properties.Resources.PP_PagingVisible, false, 192, 199, 160, 32, manager.getStringTable(7504), manager.getStringTable(7505)); }// "표시", "숨김"); }
            if (manager.mConfigData.mIsPageNaviShow) { mBtnPagingVisible.setToggle(true); }
            else { mBtnPagingVisible.setToggle(false); }

            // Its false result, from a failed download or bad XML, is ignored here, and the tab
            // opens with whatever language objects existed before.
            loadLocaleCode();

            mLblDownloadBookTitle.Show();
            mLblDownloadBookTitle.Text = manager.getStringTable(9409);      //"전자책 다운로드 경로";
            // Shows ConfigPath.DefUserDefPath; after a folder change, changeDownloadBookPath
            // replaces the text directly.
            mLblDownloadBookPath = new PrefObjectLabel(Properties.Resources.PP_DownloadBookPath, 32, 293, 476, 29, ConfigPath.DefUserDefPath);
            mBtnDownloadBookPath = new PrefObjectDnBookPath(Properties.Resources.PP_Shortcut_S, 518, 292, 120, 29, manager.getStringTable(7506));    //"경로변경");

            // Hiding the label may repaint at once, so only after the objects the tab draws.
            mLblWebPaperTitle.Hide();
            mLblWebPaperTitle.Text = manager.getStringTable(9413);    //"웹 내서재";

            // Ghost for category drags. PrefTypeCommon_MD moves it to the pressed category and
            // copies that category's text and key before it is drawn.
            mDragPrefObjCategory = new PrefObjectCategory(Properties.Resources.PP_Shortcut_S, 56, 357, 102, 29, "", "");
            mDragPrefObjCategory.setOver(true);

            // 카테고리 로드함.
            createCategoryTable();

            #region 단축메뉴
            // Rebuilt on every call. Logged-out users get an empty row, so PrefTypeCommon_MM and
            // PrefTypeCommon_MU find nothing to hover over or drop on.
            mObjListShortcut.Clear();
            if (manager.IsLogin)
            {
                // nCnt counts slots across both loops, so user shortcuts continue from slot 2.
                int nCnt = 0;

                // Default 단축아이콘 먼저 생성한후에 회원님이 직접 설정한 단축아이콘을 생성함
                for (int i = 0; i <= 1; i++)
                {
                    // Slot 0 holds the PC shortcut and slot 1 the MivaLiaAll one. Slot k is at
                    // x=51+74k, so these two sit at 51 and 125, and the third slot is at 199.
                    if (i == 1)
                    {
                        mObjListShortcut.Add(new PrefObjectShortcutFixed(Properties.Resources.PP_Shortcut_Full, 51 + 74 * i, 497
                                , 65, 65, nCnt, Mgmt.ConfigValue.m_defCategoryName_MivaLiaAll, Mgmt.ConfigValue.m_defCategoryKey_MivaLiaAll));
                    }
                    else
                    {
                        mObjListShortcut.Add(new PrefObjectShortcutFixed(Properties.Resources.PP_Shortcut_Full, 51 + 74 * i, 497
                                , 65, 65, nCnt, Mgmt.ConfigValue.m_defCategoryName_PC, Mgmt.ConfigValue.m_defCategoryKey_PC));
                    }

                    nCnt++;
                }

                // 회원님이 직접 설정한 단축아이콘을 생성함
                int cnt = 0;
                // nCnt advances for every entry, including the skipped PC and MivaLiaAll ones, so
                // an entry's slot is its position in mlistShortcut plus two. For example, the
                // entry at position 2 gets slot 4 at x 51 + 74 × 4 = 347.
                foreach (ShortcutItem pref in manager.mConfigData.mlistShortcut)
                {
                    if (!pref.mKey.Equals(Mgmt.ConfigValue.m_defCategoryKey_PC) && !pref.mKey.Equals(Mgmt.ConfigValue.m_defCategoryKey_MivaLiaAll))
                    {// PC나 이내도서의 경우는 제외함
                        // The key "empty" marks a free slot: it gets the empty image and the
                        // default label. The release handler writes "empty" back after a delete.
                        if (pref.mKey.Equals("empty"))
                        {
                            mObjListShortcut.Add(new PrefObjectShortcut(Properties.Resources.PP_Shortcut_Empty, 51 + 74 * nCnt, 497
                                                                        , 65, 65, nCnt, manager.getStringTable(9417), "empty"));    //"내 서재";
                        }
                        else
                        {
                            mObjListShortcut.Add(new PrefObjectShortcut(Properties.Resources.PP_Shortcut_Full, 51 + 74 * nCnt, 497
                                                                        , 65, 65, nCnt, pref.mName, pref.mKey));
                        }
                    }

                    nCnt++;
                    cnt++;
                }
            }
            #endregion
            return true;
        }

        /// <summary>
        /// 언어 Code 설정정보 화면뿌려줌
        /// </summary>
        /// <returns></returns>
        private bool loadLocaleCode()
        {
            Manager manager = Manager.getInstance();

            mLbl_LanguageSet.Show();
            mLbl_LanguageSet.Text = manager.getStringTable(9416);     //"기본 언어 설정";

            string strRest = "";  // 웹으로 부터 받아온 스트링 객체
            // The language table comes from mLocaleKinds when the Manager already holds it.
            // Otherwise it is downloaded here, and since the downloaded text is not stored back,
            // every call while mLocaleKinds is empty fetches it again.
            if (manager.mLocaleKinds.Equals(""))
            {
                try
                {
                    System.Net.WebClient client = new System.Net.WebClient();
                    byte[] bFile = client.DownloadData(ConfigServerPath.m_defLocaleTableInfo);
                    MemoryStream stFile = new MemoryStream(bFile);
                    stFile.Seek(0, SeekOrigin.Begin);

                    using (StreamReader sr = new StreamReader(stFile))
                    {
                        // The whole buffer is decoded as UTF-8; the StreamReader opened around the
                        // stream is never read from.
                        strRest = System.Text.Encoding.UTF8.GetString(stFile.ToArray());
                    }
                }
                catch (Exception ex)
                {
                    // Returns before anything is cleared, so the previous list and combo stay in
                    // place.
                    return false;
                }
            }
            else
            {
                strRest = manager.mLocaleKinds;
            }

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, LoadXml does not fetch DTDs or external entities that the text
            // refers to.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(strRest);
            }
            catch (Exception ex)
            {
                return false;
            }


            System.Xml.XmlElement rootElement = xmlDoc.DocumentElement;
            // A root element other than Locales is rejected before the old list is cleared.
            if (!rootElement.Name.Equals("Locales")) { return false; }

            mObjectListLocale.Clear();

            string locale = "";

            int cnt = 0;
            System.Xml.XmlNodeList childNodes = rootElement.ChildNodes;
            for (int i = 0; i < childNodes.Count; i++)
            {
                System.Xml.XmlNode node = childNodes.Item(i);
                string nodeName = node.Name;

                if (nodeName.Equals("Locale"))
                {
                    string twoCode = "";
                    System.Xml.XmlAttributeCollection attrCollect = node.Attributes;
                    if (attrCollect != null)
                    {
                        System.Xml.XmlNode attrNode = attrCollect.GetNamedItem("twoCode");
                        if (attrNode != null)
                        {
                            // The twoCode attribute is trimmed. A Locale element without it gets
                            // an empty code and is not listed.
                            twoCode = attrNode.Value;
                            twoCode = twoCode.Trim();
                        }
                    }

                    // The displayed name is the inner text of the element's first child, trimmed.
                    string name = node.FirstChild.InnerText;
                    name = name.Trim();

                    // The entry whose code equals the user's saved ISO code supplies the text that
                    // mLocale shows as the current language. With no match, the combo shows an
                    // empty text.
                    if (manager.mLocaleIsoCode.Equals(twoCode)) { locale = name; }

                    if (!name.Equals("") && !twoCode.Equals(""))
                    {
                        // Row k, counted over listed entries only, is placed at y 124 + 24k, the
                        // offsets drawPrefTypeCommon uses for its row backgrounds. The third
                        // listed language lands at 172.
                        mObjectListLocale.Add(new PrefObjectLocaleUnit(Properties.Resources.PP_LocaleDetail_Hover, 434, 124 + cnt * 24, 207, 24, name, twoCode));
                        cnt++;
                    }
                }
            }

            // Recreated so the combo shows the current name and neither object keeps an old hover
            // state. mLocaleDetail is the area inside which a press leaves the open list alone.
            mLocale = new PrefObjectLocale(Properties.Resources.PP_Locale, Properties.Resources.PP_LocaleBtn, 434, 89, 209, 30, locale);
            mLocaleDetail = new PrefObjectLabel(Properties.Resources.PP_LocaleDetail, 434, 118, 209, 129, "");

            return true;
        }

        /// <summary>
        /// 언어 Code 설정정보 화면뿌려줌
        /// </summary>
        /// <returns></returns>
        private bool loadLocaleCode2()
        {
            Manager manager = Manager.getInstance();

            mLbl_LanguageSet.Show();
            mLbl_LanguageSet.Text = manager.getStringTable(9416);     //"기본 언어 설정";

            // Reads a local Locales.xml under the program folder instead of the server table, and
            // appends to mObjectListLocale without clearing it. A missing file counts as success
            // with nothing loaded.
            string strLocaleFile = ConfigPath.m_defProcExePath + "\\ULocales\\Locales.xml";

            if (!Utility.existFile(strLocaleFile)) { return true; }

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(strLocaleFile);
            }
            catch (Exception ex)
            {
                return false;
            }


            System.Xml.XmlElement rootElement = xmlDoc.DocumentElement;
            if (!rootElement.Name.Equals("Locales")) { return false; }

            string locale = "";

            int cnt = 0;
            System.Xml.XmlNodeList childNodes = rootElement.ChildNodes;
            for (int i = 0; i < childNodes.Count; i++)
            {
                System.Xml.XmlNode node = childNodes.Item(i);
                string nodeName = node.Name;

                if (nodeName.Equals("Locale"))
                {
                    string twoCode = "";
                    System.Xml.XmlAttributeCollection attrCollect = node.Attributes;
                    if (attrCollect != null)
                    {
                        System.Xml.XmlNode attrNode = attrCollect.GetNamedItem("twoCode");
                        if (attrNode != null)
                        {
                            twoCode = attrNode.Value;
                            twoCode = twoCode.Trim();
                        }
                    }

                    string name = node.FirstChild.InnerText;
                    name = name.Trim();

                    if (manager.mLocaleIsoCode.Equals(twoCode)) { locale = name; }

                    if (!name.Equals("") && !twoCode.Equals(""))
                    {
                        // Rows here are 18 high starting at y 119, tighter than the 24-high rows
                        // from 124 that loadLocaleCode builds.
                        mObjectListLocale.Add(new PrefObjectLocaleUnit(Properties.Resources.PP_LocaleDetail_Hover, 434, 119 + cnt * 18, 209, 18, name, twoCode));
                        cnt++;
                    }
                }

                // Stops after the child at position 5, so at most the first six child nodes are
                // read, whatever their names.
                if (i == 5) { break; }
            }

            // 지원언어 추가의뢰
            mObjectListLocale.Add(new PrefObjectLocaleUnit(Properties.Resources.PP_LocaleDetail_Hover, 434, 119 + cnt * 18, 209, 18, manager.getStringTable(8742), "addLang", true));  //"지원언어 추가의뢰");

            mLocale = new PrefObjectLocale(Properties.Resources.PP_Locale, Properties.Resources.PP_LocaleBtn, 434, 89, 209, 30, locale);
            mLocaleDetail = new PrefObjectLabel(Properties.Resources.PP_LocaleDetail, 434, 118, 209, 129, "");

            return true;
        }
        #endregion
        #region 탭 - 카테고리 설정 - 초기화 메서드
        /// <summary>
        /// 카테고리 테이블생성
        /// </summary>
        private void createCategoryTable()
        {
            Manager manager = Manager.getInstance();

            // Reads the categories from the Manager's user category manager and lays them out as
            // buttons, four to a row.
            List<UserCategoryItem> cateList = manager.mUserCategoryMgr.getCagetoryList();

            int ncSize = cateList.Count;
            if (ncSize == 0) return;

            // For 10 categories: colCnt is 4, and rowCnt is 10 / 4 = 2 plus 1 for the remainder,
            // giving 3. The loop returns when index reaches 10, so the last row holds two buttons.
            // Button j of row i is 144 by 26 at 54 + 144j, 357 + 26i.
            int colCnt = ncSize > 4 ? 4 : ncSize;
            int rowCnt = ncSize / 4;
            if ((ncSize % 4) > 0) { rowCnt++; }

            // The clear comes after the empty check, so an empty category list returns with the
            // previous buttons left in place.
            if (mObjectList != null) { mObjectList.Clear(); }

            int index = 0;
            for (int i = 0; i < rowCnt; i++)
            {
                for (int j = 0; j < colCnt; j++)
                {
                    UserCategoryItem cateItem = cateList[index];
                    mObjectList.Add(new PrefObjectCategory(Properties.Resources.PP_Shortcut_S, 54 + 144 * j, 357 + i * 26, 144, 26, cateItem.getName(), cateItem.getCode()));
                    index++;

                    if (index == ncSize) { return; }
                }
            }

        }

        /// <summary>
        /// 탭 : 카테고리 설정을 조작하고자 할 경우 초기화해줌
        /// </summary>
        private bool changePrefTypeCategory()
        {
            Manager manager = Manager.getInstance();

            // Logged-out users stay on the general tab: nothing is hidden or rebuilt, and the
            // result is still true.
            if (!manager.IsLogin) { return true; }

            // Hiding the labels may repaint at once, so the tab switches (and drops the common
            // background) only after them.
            LblRow.Hide();
            LblCol.Hide();
            mLblDownloadBookTitle.Hide();
            mLbl_LanguageSet.Hide();

            mLblRowTitle.Hide();
            mLblColTitle.Hide();

            mLblWebPaperTitle.Show();

            // 백그라운드 이미지 해제
            if (mCacheGg != null)
            {
                mCacheGg.Dispose();
                mCacheGg = null;
            }
            mLblWebPaperTitle.Text = manager.getStringTable(9413);    //"웹 내서재";

            if (mBtnPrefTypeCom == null) { mBtnPrefTypeCom = new PrefObjectBtn(Properties.Resources.PP_PrefTypeComm_N, Properties.Resources.PP_PrefTypeComm_S, Properties.Resources.PP_PrefTypeComm_S, 22, 9, 184, 31, manager.getStringTable(7502)); }// "화면"; }
            mBtnPrefTypeCom.setSelect(false);
            if (mBtnPrefTypeCate == null) { mBtnPrefTypeCate = new PrefObjectBtn(Properties.Resources.PP_PrefTypeCate_N, Properties.Resources.PP_PrefTypeCate_S, Properties.Resources.PP_PrefTypeCate_S, 206, 9, 184, 31, manager.getStringTable(7503)); }// "카테고리"; }
            mBtnPrefTypeCate.setSelect(true);

            // The web list is fetched anew on every switch. The current web page number is kept,
            // and createWebPaper builds only that page.
            mlistBookWebPaper = Manager.getInstance().mUserCategoryMgr.getBookListOnWebPaper();
            if (mBtnWebPaperPrev == null) { mBtnWebPaperPrev = new PrefObjectBtn(Properties.Resources.PP_WebPaper_Prev_N, Properties.Resources.PP_WebPaper_Prev_N, Properties.Resources.PP_WebPaper_Prev_N, 18, 127, 40, 100, ""); }
            mBtnWebPaperPrev.setSelect(false);
            if (mBtnWebPaperNext == null) { mBtnWebPaperNext = new PrefObjectBtn(Properties.Resources.PP_WebPaper_Next_N, Properties.Resources.PP_WebPaper_Next_N, Properties.Resources.PP_WebPaper_Next_N, 627, 127, 40, 100, ""); }
            mBtnWebPaperNext.setSelect(false);
            createWebPaper();

            // These buttons are made once and deselected on each switch.
            if (mBtnCateAdd == null) { mBtnCateAdd = new PrefObjectBtn(Properties.Resources.PP_Btn_01, Properties.Resources.PP_Btn_01, Properties.Resources.PP_Btn_01, 20, 563, 60, 25, manager.getStringTable(8706)); }
            mBtnCateAdd.setSelect(false);
            if (mBtnCateEdit == null) { mBtnCateEdit = new PrefObjectBtn(Properties.Resources.PP_Btn_01, Properties.Resources.PP_Btn_01, Properties.Resources.PP_Btn_01, 82, 563, 60, 25, manager.getStringTable(8709)); }
            mBtnCateEdit.setSelect(false);
            if (mBtnCateDel == null) { mBtnCateDel = new PrefObjectBtn(Properties.Resources.PP_Btn_01, Properties.Resources.PP_Btn_01, Properties.Resources.PP_Btn_01, 144, 563, 60, 25, manager.getStringTable(8708)); }
            mBtnCateDel.setSelect(false);
            if (mBtnCateMoveUp == null) { mBtnCateMoveUp = new PrefObjectBtn(Properties.Resources.PP_Cate_MoveUp_N, Properties.Resources.PP_Cate_MoveUp_N, Properties.Resources.PP_Cate_MoveUp_N, 96, 295, 38, 19, ""); }
            mBtnCateMoveUp.setSelect(false);
            if (mBtnCateMoveDown == null) { mBtnCateMoveDown = new PrefObjectBtn(Properties.Resources.PP_Cate_MoveDown_N, Properties.Resources.PP_Cate_MoveDown_N, Properties.Resources.PP_Cate_MoveDown_N, 96, 540, 38, 19, ""); }
            mBtnCateMoveDown.setSelect(false);

            if (mlistCategory == null) { mlistCategory = new List<PrefObjectCateItem>(); }
            // Category items are rebuilt from the manager on each switch, with the window scrolled
            // back to the top and the reorder flag cleared.
            mlistCategory.Clear();
            mCategoryItemStartIndex = 0;
            mIsChangeCagetoryItemIndex = false;
            // Selects the item at index 0 as mSelectedCateItem, which createLocalPaper reads next,
            // so these two calls must stay in this order.
            createCategory();

            createLocalPaper();
            if (mBtnLocalPaperFirst == null) { mBtnLocalPaperFirst = new PrefObjectBtn(Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, 220, 540, 60, 25, "<<"); }
            if (mBtnLocalPaperPrev == null) { mBtnLocalPaperPrev = new PrefObjectBtn(Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, 290, 540, 60, 25, "<"); }
            if (mBtnLocalPaperNext == null) { mBtnLocalPaperNext = new PrefObjectBtn(Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, 360, 540, 60, 25, ">"); }
            if (mBtnLocalPaperLast == null) { mBtnLocalPaperLast = new PrefObjectBtn(Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, Properties.Resources.PP_Btn_02, 430, 540, 60, 25, ">>"); }

            // The trash button is recreated on each switch, unlike the other buttons of this tab.
            mBtnGarbage = new PrefObjectBtn(Properties.Resources.PP_Garbage_Close, Properties.Resources.PP_Garbage_Close, Properties.Resources.PP_Garbage_Open, 610, 538, 44, 58, "");

            return true;
        }
        #endregion

        private void createWebPaper()
        {
            // The shown page is cleared first, so a missing or empty list leaves the web area
            // empty.
            mlistBookWebPaperUnit.Clear();

            List<Book> bookList = mlistBookWebPaper;
            if (bookList == null) { return; }

            int ncBookSize = bookList.Count;
            if (ncBookSize == 0) { return; }

            Manager manager = Manager.getInstance();

            // Fourteen books per page, in two rows of seven. For 30 books, 30 / 14 = 2 plus 1 for
            // the remainder gives 3 pages. Page 3 starts at (3 - 1) × 14 = 28 and shows books 28
            // and 29.
            int nPageCount = 14;  // 영역당 info는 14개 고정

            int ncSize = bookList.Count;
            m_nTotalWebPageNaviIndex = ncSize / nPageCount;   // 전체 페이지 갯수
            if ((ncSize % nPageCount) > 0) { m_nTotalWebPageNaviIndex++; }

            int index = (m_nCurrWebPageNaviIndex - 1) * nPageCount;
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    Book book = null;
                    try
                    {
                        // Reading past the end throws ArgumentOutOfRangeException, which is how a
                        // short last page stops; a null entry also ends the page.
                        book = bookList[index];
                    }
                    catch (Exception ex)
                    {
                        book = null;
                        return;
                    }

                    if (book == null) { return; }
                    index++;

                    // Column j and row i place the book at 72 + 80j, 79 + 102i, 60 by 86.
                    PrefObjectBook po = new PrefObjectBook(book, manager, 72 + j * 80, 79 + 102 * i, 60, 86);
                    mlistBookWebPaperUnit.Add(po);
                }
            }
        }

        /// <summary>
        /// Wraps each category in a PrefObjectCateItem that carries its list index. All items get
        /// the same base position, and draw and isOver are given each item's row within the visible
        /// window.
        /// </summary>
        private void createCategory()
        {
            UserCategoryMgr cateMgr = Manager.getInstance().mUserCategoryMgr;
            List<UserCategoryItem> list = cateMgr.getCagetoryList();
            int index = 0;
            foreach (UserCategoryItem item in list)
            {
                PrefObjectCateItem po = new PrefObjectCateItem(index, Properties.Resources.PP_Separate, 37, 317, 151, 27, item);
                // The item at the start index becomes selected; after changePrefTypeCategory
                // resets the index to 0, that is the first category.
                if (mCategoryItemStartIndex == index)
                {
                    po.setSelect(true);
                    mSelectedCateItem = po;
                }

                mlistCategory.Add(po);
                index++;
            }
        }

        private void createLocalPaper()
        {
            // The page and the insert markers are cleared first, so every early return below
            // leaves no local books and no markers.
            if (mlistInsertableLocalBook != null)
            {
                mlistInsertableLocalBook.Clear();
            }

            if (mlistBookLocalPaperUnit != null)
            {
                mlistBookLocalPaperUnit.Clear();
            }

            if (mSelectedCateItem == null) { return; }

            List<UserBookItem> bookItemList = mSelectedCateItem.getList();
            if (bookItemList == null) { return; }

            int ncBookSize = bookItemList.Count;
            if (ncBookSize == 0) { return; }

            Manager manager = Manager.getInstance();

            // Ten books per page, in two rows of five. With 23 books there are 23 / 10 = 2 plus 1
            // = 3 pages. A current page above the total, for example after books were deleted, is
            // pulled back to the last page.
            int nPageCount = 10;  // 영역당 info는 10개 고정

            int ncSize = bookItemList.Count;
            m_nTotalLocalPageNaviIndex = ncSize / nPageCount;   // 전체 페이지 갯수
            if ((ncSize % nPageCount) > 0) { m_nTotalLocalPageNaviIndex++; }

            if (m_nCurrLocalPageNaviIndex > m_nTotalLocalPageNaviIndex)
            {
                m_nCurrLocalPageNaviIndex = m_nTotalLocalPageNaviIndex;
            }

            int index = (m_nCurrLocalPageNaviIndex - 1) * nPageCount;

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    UserBookItem book = null;
                    try
                    {
                        book = bookItemList[index];
                    }
                    catch (Exception ex)
                    {
                        book = null;
                        // Past the last book, a final marker at the index one past the end lets a
                        // drop append, and then the page stops. For 3 books on page 1, markers get
                        // indices 0, 1 and 2 before the books and 3 after the last one, at 221 + 3
                        // × 83 = 470.
                        mlistInsertableLocalBook.Add(new InsertLocalBook(index, 221 + j * 83, 327 + 102 * i, 20, 86));
                        return;
                    }

                    if (book == null) { return; }

                    // Local books sit 20 pixels right of their marker, at 241 + 83j, leaving the
                    // gap that each 20-wide marker covers.
                    PrefObjectBook po = new PrefObjectBook(book, manager, 241 + j * 83, 327 + 102 * i, 60, 86);
                    mlistBookLocalPaperUnit.Add(po);

                    // Marker for inserting before this book, carrying the book's own list index.
                    mlistInsertableLocalBook.Add(new InsertLocalBook(index, 221 + j * 83, 327 + 102 * i, 20, 86));

                    // After the fifth book of a row, one more marker at 221 + 5 × 83 = 636 lets a
                    // drop go after it; its index is the next book's.
                    if (j == 4)
                    {
                        mlistInsertableLocalBook.Add(new InsertLocalBook(index + 1, 221 + (j + 1) * 83, 327 + 102 * i, 20, 86));
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// 단축메뉴 패널이 이미 등록되었는지 조사
        /// </summary>
        private bool existShortcutPanel(string strCode)
        {
            // Panels are matched by Name, which holds the category code.
            foreach (Panel panel in mlistShortPanel)
            {
                if (panel.Name.Equals(strCode)) { return true; }
            }

            return false;
        }
        #endregion
        #region 일반설정탭에서 카테고리 클릭 시 리스트에서 마우스를 클릭해을 경우 Event
        /// <summary>
        /// Highlights the panel that owns the clicked label and records it as the shortcut source.
        /// </summary>
        private void lblCate_MouseClick(object sender, MouseEventArgs e)
        {
            Label lblCate = (Label)sender;
            Panel panel = (Panel)lblCate.Parent;
            panel.BackgroundImage = Properties.Resources.MP_Pref_Category_Select;
            mSelectCatePanel = panel;

            selectCatePanel();
        }

        void panelCate_MouseClick(object sender, MouseEventArgs e)
        {
            Panel panel = (Panel)sender;
            panel.BackgroundImage = Properties.Resources.MP_Pref_Category_Select;
            mSelectCatePanel = panel;

            selectCatePanel();
        }

        /// <summary>
        /// 단축메뉴를 등록하고자 하는 카테고리를 선택함
        /// </summary>
        private void selectCatePanel()
        {
            // The chosen panel gets the select image. Every other panel has its background image
            // disposed and replaced by a flat color, so only one looks selected.
            foreach (Panel panel in mlistCatePanel)
            {
                if (mSelectCatePanel == panel)
                {
                    panel.BackgroundImage = Properties.Resources.MP_Pref_Category_Select;
                }
                else
                {
                    if (panel.BackgroundImage != null)
                    {
                        panel.BackgroundImage.Dispose();
                        panel.BackgroundImage = null;
                    }

                    panel.BackColor = Color.FromArgb(243, 240, 235);
                }
            }
        }
        #endregion
        #region 단축메뉴 추가버튼 Event
        void BtnAddShortcut_MouseClick(object sender, MouseEventArgs e)
        {
            Manager manager = Manager.getInstance();

            // At most 8 shortcut panels are allowed; a further attempt only shows the message.
            if (mlistShortPanel.Count == 8)
            {
                MessageBox.Show(manager.getStringTable(9401), manager.getStringTable(8101), MessageBoxButtons.OK, MessageBoxIcon.Error);     //"단축메뉴는 최대 8개까지만 추가할 수 있습니다.", "알림");
                return;
            }

            // Nothing happens until a category panel has been clicked, and a code that already has
            // a panel is refused.
            if (mSelectCatePanel == null) { return; }
            if (existShortcutPanel(mSelectCatePanel.Name))
            {
                MessageBox.Show(manager.getStringTable(9402), manager.getStringTable(8101), MessageBoxButtons.OK, MessageBoxIcon.Error);    //"이미 등록되어 있는 단축메뉴입니다.", "알림");
                return;
            }

            Panel panel = new Panel();
            panel.BackColor = Color.White;
            panel.Margin = new Padding(0);
            panel.Size = new System.Drawing.Size(mShortcutPanelWidth, mShortcutPanelHeight);
            panel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            panel.Name = mSelectCatePanel.Name;	// 단축메뉴 저장할때 백그라운드 이미지를 체크하려 했는데 배경이미지가 없어지는 경우가 있어서 체크 못함 - 단축메뉴 이름에다가 코드를 저장해놓음
            panel.BackColor = Color.FromArgb(243, 240, 235);

            Label lblCate = new Label();
            lblCate.AllowDrop = true;
            lblCate.AutoEllipsis = true;
            lblCate.Font = new System.Drawing.Font("Malgun Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            lblCate.Location = new System.Drawing.Point(2, 4);
            lblCate.Margin = new System.Windows.Forms.Padding(0);
            lblCate.Name = mSelectCatePanel.Name;  // 단축메뉴 저장할때 카테고리 이름을 알아내기 위해서 코드를 저장해놓음
            lblCate.Size = new System.Drawing.Size(mShortcutPanelTextWidth, 21);
            lblCate.TabIndex = 7;
            // The label text is looked up from the code; an unknown code leaves it empty.
            lblCate.Text = getCateName(mSelectCatePanel.Name);
            lblCate.BackColor = Color.Transparent;
            lblCate.ForeColor = Color.Black;
            lblCate.Cursor = Cursors.Hand;
            panel.Controls.Add(lblCate);

            PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.BackgroundImage = Properties.Resources.MP_Pref_Category_Remove;
            pictureBox1.Location = new System.Drawing.Point(145, 1);
            pictureBox1.Name = mSelectCatePanel.Name;
            pictureBox1.Size = new System.Drawing.Size(22, 23);
            pictureBox1.TabIndex = 20;
            pictureBox1.TabStop = false;
            // The remove icon carries the same code as its panel in Name, and
            // ShortcutRemove_MouseClick checks that code against the fixed keys.
            pictureBox1.MouseClick += new MouseEventHandler(ShortcutRemove_MouseClick);

            panel.Controls.Add(pictureBox1);

            string catename = getCateName(mSelectCatePanel.Name);
            mTempShortcut.Add(new ShortcutItem(-1, catename, mSelectCatePanel.Name));
            mlistShortPanel.Add(panel);
        }

        private void ShortcutRemove_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox picBox = (PictureBox)sender;
            Manager manager = Manager.getInstance();

            // The PC and MivaLiaAll shortcuts cannot be removed; the click only shows a message.
            if (picBox.Name.Equals(Mgmt.ConfigValue.m_defCategoryKey_MivaLiaAll) || picBox.Name.Equals(Mgmt.ConfigValue.m_defCategoryKey_PC))
            {
                MessageBox.Show(manager.getStringTable(9403), manager.getStringTable(8101), MessageBoxButtons.OK, MessageBoxIcon.Error);      //"이 내도서와 내컴퓨터 단축아이콘은 제거할 수 없습니다.", "알림");
                return;
            }

            Panel panel = (Panel)picBox.Parent;
            mlistShortPanel.Remove(panel);
            foreach (ShortcutItem pref in mTempShortcut)
            {
                if (pref.mKey.Equals(panel.Name))
                {
                    // The break ends the loop right after Remove, because enumerating a List<T>
                    // further after changing it throws InvalidOperationException.
                    mTempShortcut.Remove(pref);
                    break;
                }
            }
        }

        // 카테고리번호로 카테고리 이름을 조회
        private string getCateName(string strCateCode)
        {
            Manager manager = Manager.getInstance();

            // Searches the book container's categories one by one by code and returns an empty
            // string when none matches.
            LanneZa.BookItems.Container con = manager.getBookContainer();
            int cate_size = con.getCategorySize();
            for (int i = 0; i < cate_size; i++)
            {
                Category cate = con.getCategory(i);
                if (cate.getCode().Equals(strCateCode)) { return cate.getName(); }
            }

            return "";
        }
        #endregion
        #region Help UI
        /// <summary>
        /// Only raises the flag. The next paint draws the overlay, and from then on the mouse
        /// handlers ignore input until BtnClose_Click clears it.
        /// </summary>
        private void showHelpUI_Comm()
        {
            mIsShowHelpUIComm = true;
        }

        private void showHelpUI_Cate()
        {
            mIsShowHelpUICate = true;
        }
        #endregion
        #region PrefControl 이벤트 및 명령들
        /// <summary>
        /// 닫기 버튼(좌측탭 - 카테고리 설정)을 클릭한 경우
        /// !! Event !!
        /// </summary>
        private void BtnClose_Click(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            // While a help overlay is up, the first close click only dismisses it, stores "0"
            // through the Manager's help UI and repaints; the panel stays open.
            if (mIsShowHelpUIComm)
            {
                mIsShowHelpUIComm = false;
                manager.getHelpUI().setHelpUIValue_Comm("0");
                this.Invalidate();
                return;
            }
            else if (mIsShowHelpUICate)
            {
                mIsShowHelpUICate = false;
                manager.getHelpUI().setHelpUIValue_Cate("0");
                this.Invalidate();
                return;
            }

            // Saves the paper settings, and the shortcuts for logged-in users, before any parent
            // callback runs.
            manager.mConfigData.savePaper();

            if (manager.IsLogin)
            {
                manager.mConfigData.saveShortcut();
            }

            // The sync callback runs only when initPreference was called with isShowSynchForm set.
            if (mIsShowSynchForm)
            {
                mParent.synchPaper_Done();
            }

            // Each refresh flag asks the parent to rebuild only what changed during this session.
            if (mIsRefreshUI_Category)
            {
                mParent.addCatetoryName();
                mIsRefreshUI_Category = false;
            }

            // Shortcuts are saved again before mParent.createShortcutMenu runs.
            if (mIsRefreshUI_Shortcut)
            {
                if (manager.IsLogin)
                {
                    manager.mConfigData.saveShortcut();
                }

                mIsRefreshUI_Shortcut = true;
                mParent.createShortcutMenu();
            }
            // Hands control back to the parent through showPreference with both arguments false.
            mParent.showPreference(false, false);
        }
        #endregion
        #region 단축 메뉴 탭

        private void mBtnShortcut_1_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts the drag as a copy; the other shortcut drag handlers below are empty.
            e.Effect = DragDropEffects.Copy;
        }

        private void mBtnShortcut_1_DragLeave(object sender, EventArgs e)
        {
        }

        private void mBtnShortcut_1_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void mBtnShortcut_1_MouseEnter(object sender, EventArgs e)
        {
        }
        #endregion


        private void mBtnShortcut_1_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void panel9_DragDrop(object sender, DragEventArgs e)
        {

        }

        private void panel9_DragEnter(object sender, DragEventArgs e)
        {

        }

        private void panel9_DragLeave(object sender, EventArgs e)
        {

        }


        private void panel9_DragOver(object sender, DragEventArgs e)
        {

        }

        private void panel1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void panel1_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        private void PrefControl_DragOver(object sender, DragEventArgs e)
        {
            // DragEventArgs reports screen coordinates, so they are converted to client
            // coordinates before the drag panel is moved.
            e.Effect = DragDropEffects.Move;
            SetThumbnailLocation(this.PointToClient(new Point(e.X, e.Y)));
        }

        protected void SetThumbnailLocation(Point p)
        {
            // Centers the 102 by 29 drag panel on the point: a cursor at (300, 200) puts its
            // corner at (249, 186).
            p.X -= mDragPanel_Shortcut1.Width / 2;
            p.Y -= mDragPanel_Shortcut1.Height / 2;
            mDragPanel_Shortcut1.Location = p;
            mDragPanel_Shortcut1.Visible = true;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            mIsDragDrop = true;
            // Stores the press position in screen coordinates in mDragX and mDragY and marks a
            // drag start.
            Point calldrawPoint = ((Control)sender).PointToScreen(new Point(e.X, e.Y));
            mDragX = calldrawPoint.X;
            mDragY = calldrawPoint.Y;
        }

        private void mDragPanel_Shortcut_MouseDown(object sender, MouseEventArgs e)
        {
            // Shifts the screen point by half the panel size and uses the result as the panel's
            // location before showing it.
            Point calldrawPoint = ((Control)sender).PointToScreen(new Point(e.X, e.Y));
            calldrawPoint.X -= mDragPanel_Shortcut1.Width / 2;
            calldrawPoint.Y -= mDragPanel_Shortcut1.Height / 2;
            mDragPanel_Shortcut1.Location = calldrawPoint;
            mDragPanel_Shortcut1.Visible = true;
        }

        #region PrefControl의 Paint Event Method
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // The general-tab button's selection decides which tab is drawn. The mouse handlers
            // make the same test, so drawing and input follow one state.
            if (mBtnPrefTypeCom.mIsSelected)
            {
                drawPrefTypeCommon(g);
            }
            else
            {
                drawPrefTypeCategory(g);
            }

        }

        private void drawPrefTypeCommon(Graphics g)
        {
            // Loads the general background only when the cache is empty, which each tab switch
            // ensures.
            if (mCacheGg == null)
            {
                Manager manager = Manager.getInstance();
                mCacheGg = Properties.Resources.PP_Cm_Bg;
            }

            // Draws back to front: background, tab and help buttons, shelf, paging and path
            // controls, category buttons, shortcuts, the language combo and its list, the category
            // ghost, and finally the help overlay, so the overlay covers everything.
            if (mCacheGg != null && mBtnPrefTypeCom.mIsSelected)
            {
                Manager manager = Manager.getInstance();

                g.DrawImage(mCacheGg, 0, 0, mDefWidth, mDefHeight);
                mBtnPrefTypeCom.draw(g);

                // The category tab button is shown only to logged-in users, matching the login
                // checks in the handlers.
                if (manager.IsLogin)
                {
                    mBtnPrefTypeCate.draw(g);
                }

                // 도움말을 클릭하지 않은 경우는 도움말 버튼을 보여줌
                if (!mIsShowHelpUIComm && mBtnHelp != null)
                {
                    mBtnHelp.draw(g);
                }

                // 책장 행 변경버튼들
                mBtnRowRemove.draw(g);
                mBtnRowAdd.draw(g);

                // 책장 열 변경버튼들
                mBtnColRemove.draw(g);
                mBtnColAdd.draw(g);

                // 페이징 표시 ON/OFF
                mBtnPagingVisible.draw(g);

                // 전자책 다운로드 경로
                mLblDownloadBookPath.draw(g);

                // 전자책 다운로드 경로 변경경로
                mBtnDownloadBookPath.draw(g);

                // 카테고리
                foreach (PrefObject obj in mObjectList)
                {
                    obj.draw(g);
                }

                // 단축메뉴
                foreach (PrefObject obj in mObjListShortcut)
                {
                    obj.draw(g);
                }

                // locale
                mLocale.draw(g);

                {   // 언어 선택 버튼 - 리스트
                    if (mShowLocale)
                    {
                        // The open list draws a 6-pixel piece at 118, then one 24-high background
                        // per entry from y 124 under each entry, then a closing piece after the
                        // last entry. Five entries end at 124 + 5 × 24 = 244.
                        g.DrawImage(Properties.Resources.PP_Locale_Bottom, 434, 118, 207, 6);

                        int cnt2 = 0;
                        int listCnt = mObjectListLocale.Count;
                        if (listCnt > 0) { listCnt--; }
                        foreach (PrefObject obj in mObjectListLocale)
                        {
                            g.DrawImage(Properties.Resources.PP_Locale_Content, 434, 124 + cnt2 * 24, 207, 24);
                            obj.draw(g);
                            cnt2++;
                        }

                        g.DrawImage(Properties.Resources.PP_Locale_Top, 434, 124 + cnt2 * 24, 207, 6);
                    }

                    // 드래그 드롭되고 있는 정보를 보여줌
                    if (mSelectPrefObjCategory != null)
                    {
                        // The ghost is drawn only while a category press is active;
                        // PrefTypeCommon_MM keeps moving it to the cursor.
                        mDragPrefObjCategory.draw(g);
                    }

                    // 도움말 UI
                    if (manager.getHelpUI().isHelpUI_Comm() || mIsShowHelpUIComm)
                    {
                        // Latches the flag when the Manager asks for the overlay, so it stays up
                        // until BtnClose_Click clears it.
                        mIsShowHelpUIComm = true;

                        g.DrawImage(Properties.Resources.PP_HelpUI_Comm, 0, 0, 684, 602);

                        System.Drawing.Font drawFont = new System.Drawing.Font("Malgun Gothic", 10);
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.LineAlignment = StringAlignment.Center;
                        stringFormat.Alignment = StringAlignment.Center;

                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        Rectangle cRect = new Rectangle(115, 160, 300, 45);
                        string strBalloon = manager.getStringTable(7801);     //"단 수와 권 수를 조절하여 나의 UPaper에 보여질 책장 수를 설정할 수 있습니다.";
                        // Wraps the text to the 300-pixel width of cRect, using the overlay font.
                        StringCollections cList = Utility.getWordwrapped(strBalloon, this, cRect.Width, drawFont);

                        int cRectWidth = (int)(cList.mWidth) + 20;
                        int cRectHeight = (int)(cList.mHeight) + 20 + (cList.mStringList.Count - 1) * 2;
                        int cRectAlpha = 255;

                        Rectangle rect = new Rectangle(cRect.Left, cRect.Top, cRectWidth - 1, cRectHeight - 1);
                        using (GraphicsPath path = DrawUtil.getDrawRoundRectPath(rect, 8))
                        {
                            g.FillPath(Brushes.White, path);

                            Pen pen = new Pen(Color.FromArgb(cRectAlpha, 0, 0, 0));
                            g.DrawPath(pen, path);
                        }

                        for (int i = 0; i < cList.mStringList.Count; i++)
                        {
                            // Line i is centered in a band of line height + 2, starting 10 pixels
                            // inside the balloon, matching the 2 pixels per line added to the
                            // height.
                            RectangleF createRect = new RectangleF(cRect.Left + 10, cRect.Top + 10 + i * (cList.mLineHeight + 2), cRect.Width, (cList.mLineHeight + 2));

                            g.DrawString(cList.mStringList[i], drawFont, Brushes.Black, createRect, stringFormat);
                        }

                        // The second balloon uses the same layout at its own position and width.
                        Rectangle cRect2 = new Rectangle(120, 430, 420, 45);
                        string strBalloon2 = manager.getStringTable(7802);     //"화면 하단에 보여지는 단축메뉴를 원하는 카테고리로 등록할 수 있습니다. 카테고리와 마우스드래그 앤 드랍하여 원하는 위치에 제품배치를 할 수 있습니다.";
                        StringCollections cList2 = Utility.getWordwrapped(strBalloon2, this, cRect2.Width, drawFont);

                        int cRect2Width = (int)(cList2.mWidth) + 20;
                        int cRect2Height = (int)(cList2.mHeight) + 20 + (cList2.mStringList.Count - 1) * 2;
                        int cRect2Alpha = 255;

                        Rectangle rect2 = new Rectangle(cRect2.Left, cRect2.Top, cRect2Width - 1, cRect2Height - 1);
                        using (GraphicsPath path2 = DrawUtil.getDrawRoundRectPath(rect2, 8))
                        {
                            g.FillPath(Brushes.White, path2);

                            Pen pen2 = new Pen(Color.FromArgb(cRect2Alpha, 0, 0, 0));
                            g.DrawPath(pen2, path2);
                        }

                        for (int i = 0; i < cList2.mStringList.Count; i++)
                        {
                            RectangleF createRect2 = new RectangleF(cRect2.Left + 10, cRect2.Top + 10 + i * (cList2.mLineHeight + 2), cRect2.Width, (cList2.mLineHeight + 2));

                            g.DrawString(cList2.mStringList[i], drawFont, Brushes.Black, createRect2, stringFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Breaks text into lines no wider than 100 pixels, measured in Malgun Gothic 10 on the
        /// control's window. Characters are added until the measure exceeds 100; then i walks back
        /// to the previous space, and the text up to it becomes a line.
        /// </summary>
        private List<string> GetWordwrapped(string original, Control control)
        {
            List<string> strings = new List<string>();
            Graphics g = Graphics.FromHwnd(control.Handle);
            Font font = new Font("Malgun Gothic", 10);
            string mystring = string.Empty;

            for (int i = 0; i < original.Length; i++)
            {
                char ch = original[i];
                mystring += ch;

                if (g.MeasureString(mystring, font).Width > 100)
                {
                    int j = 0;
                    // After the walk back, i sits on the space, so the next pass starts after it;
                    // j is how many measured characters move on to the next line.
                    while (ch != ' ')
                    {
                        j++;
                        i--;
                        ch = original[i];
                    }

                    string line = mystring.Substring(0, mystring.Length - j);
                    strings.Add(line);
                    mystring = string.Empty;
                }
            }
            return strings;
        }
        #endregion
        #region 카테고리 설정

        private void drawPrefTypeCategory(Graphics g)
        {
            Manager manager = Manager.getInstance();

            // Loads the category background only while the cache is empty.
            if (mCacheGg == null)
            {
                mCacheGg = Properties.Resources.PP_Cate_Bg;
            }

            if (mCacheGg != null && mBtnPrefTypeCate.mIsSelected)
            {
                g.DrawImage(mCacheGg, 0, 0, mDefWidth, mDefHeight);

                // Set by PrefTypeCategory_MM while dragged web books are over the local area. A
                // green 4-pixel frame and the insert markers show where they will land.
                if (mIsLocalPaperAddable)
                {
                    Pen pen = new Pen(Color.FromArgb(255, 130, 181, 23), 4);
                    g.DrawRectangle(pen, mLocalPaperRegion);

                    foreach (InsertLocalBook ilb in mlistInsertableLocalBook)
                    {
                        ilb.draw(g);
                    }
                }

                mBtnPrefTypeCom.draw(g);
                if (manager.IsLogin)
                {
                    mBtnPrefTypeCate.draw(g);
                }

                // 도움말을 클릭하지 않은 경우는 도움말 버튼을 보여줌
                if (!mIsShowHelpUICate && mBtnHelp != null)
                {
                    mBtnHelp.draw(g);
                }

                mBtnWebPaperPrev.draw(g);
                mBtnWebPaperNext.draw(g);

                foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                {
                    po.draw(g);
                }

                mBtnCateAdd.draw(g);
                mBtnCateDel.draw(g);
                mBtnCateEdit.draw(g);
                mBtnCateMoveUp.draw(g);
                mBtnCateMoveDown.draw(g);

                {   // 카테고리 객체들
                    // Shows at most eight items from mCategoryItemStartIndex, with drawCnt giving
                    // each its row. With 12 items and a start of 3, items 3 to 10 are drawn.
                    int drawCnt = 0;
                    int index = 0;
                    bool bStart = false;
                    // An empty list shows a prompt inside the category area instead.
                    if (mlistCategory.Count == 0)
                    {
                        Font font = new Font("Malgun Gothic", 12);
                        SolidBrush brush = new SolidBrush(Color.Black);
                        string createRectText = manager.getStringTable(9405);     //"카테고리를 추가하세요.";
                        g.DrawString(createRectText, font, brush, mLocalCategoryRegion);
                    }
                    else
                    {
                        foreach (PrefObjectCateItem cate in mlistCategory)
                        {
                            if (mCategoryItemStartIndex == index)
                            {
                                bStart = true;
                            }
                            if (bStart)
                            {
                                cate.draw(g, drawCnt);
                                drawCnt++;
                            }

                            if (drawCnt >= 8) { break; }
                            index++;
                        }
                    }
                }

                // 로컬 도서
                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    po.drawLocalPaper(g);
                }

                mBtnLocalPaperPrev.draw(g);
                mBtnLocalPaperNext.draw(g);
                mBtnLocalPaperFirst.draw(g);
                mBtnLocalPaperLast.draw(g);

                mBtnGarbage.draw(g);

                // Both drag ghosts are drawn after the books, so they appear above them.
                if (mDragWebPaper != null)
                {
                    mDragWebPaper.draw(g);
                }
                if (mDragLocalPaper != null)
                {
                    mDragLocalPaper.draw(g);
                }
                // end 로컬 도서


                // 도움말 UI
                if (manager.getHelpUI().isHelpUI_Cate() || mIsShowHelpUICate)
                {
                    // Same latch as on the general tab, here with three balloons.
                    mIsShowHelpUICate = true;

                    g.DrawImage(Properties.Resources.PP_HelpUI_Cate, 0, 0, 684, 602);

                    System.Drawing.Font drawFont = new System.Drawing.Font("Malgun Gothic", 10);
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = StringAlignment.Center;

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    Rectangle cRect = new Rectangle(114, 190, 340, 45);
                    string strBalloon = manager.getStringTable(7803);     //"카테고리를 생성/편집, 순서를 변경/삭제할 수 있습니다. 카테고리 최대 갯수는 16개입니다.";
                    StringCollections cList = Utility.getWordwrapped(strBalloon, this, cRect.Width, drawFont);

                    int cRectWidth = (int)(cList.mWidth) + 20;
                    int cRectHeight = (int)(cList.mHeight) + 20 + (cList.mStringList.Count - 1) * 2;
                    int cRectAlpha = 255;

                    Rectangle rect = new Rectangle(cRect.Left, cRect.Top, cRectWidth - 1, cRectHeight - 1);
                    using (GraphicsPath path = DrawUtil.getDrawRoundRectPath(rect, 8))
                    {
                        g.FillPath(Brushes.White, path);

                        Pen pen = new Pen(Color.FromArgb(cRectAlpha, 0, 0, 0));
                        g.DrawPath(pen, path);
                    }

                    for (int i = 0; i < cList.mStringList.Count; i++)
                    {
                        RectangleF createRect = new RectangleF(cRect.Left + 10, cRect.Top + 10 + i * (cList.mLineHeight + 2), cRect.Width, (cList.mLineHeight + 2));

                        g.DrawString(cList.mStringList[i], drawFont, Brushes.Black, createRect, stringFormat);
                    }

                    Rectangle cRect2 = new Rectangle(8, 399, 219, 45);
                    string strBalloon2 = manager.getStringTable(7804);    //"카테고리는 새로운 도서가 추가될 때마다 폴더 속도서를 자동으로 정리합니다. 카테고리를 선택하여 노출되는 도서를 확인해보세요.";
                    StringCollections cList2 = Utility.getWordwrapped(strBalloon2, this, cRect2.Width, drawFont);

                    int cRect2Width = (int)(cList2.mWidth) + 20;
                    int cRect2Height = (int)(cList2.mHeight) + 20 + (cList2.mStringList.Count - 1) * 2;
                    int cRect2Alpha = 255;

                    Rectangle rect2 = new Rectangle(cRect2.Left, cRect2.Top, cRect2Width - 1, cRect2Height - 1);
                    using (GraphicsPath path2 = DrawUtil.getDrawRoundRectPath(rect2, 8))
                    {
                        g.FillPath(Brushes.White, path2);

                        Pen pen2 = new Pen(Color.FromArgb(cRect2Alpha, 0, 0, 0));
                        g.DrawPath(pen2, path2);
                    }

                    for (int i = 0; i < cList2.mStringList.Count; i++)
                    {
                        RectangleF createRect2 = new RectangleF(cRect2.Left + 10, cRect2.Top + 10 + i * (cList2.mLineHeight + 2), cRect2.Width, (cList2.mLineHeight + 2));

                        g.DrawString(cList2.mStringList[i], drawFont, Brushes.Black, createRect2, stringFormat);
                    }

                    Rectangle cRect3 = new Rectangle(300, 446, 340, 45);
                    string strBalloon3 = manager.getStringTable(7805);       //"마우스 드래그 앤 드랍으로 페이징된 도서목록에도 원하는 도서를 찾아 카테고리 관리를 하실 수 있습니다.";
                    StringCollections cList3 = Utility.getWordwrapped(strBalloon3, this, cRect3.Width, drawFont);

                    int cRect3Width = (int)(cList3.mWidth) + 20;
                    int cRect3Height = (int)(cList3.mHeight) + 20 + (cList3.mStringList.Count - 1) * 2;
                    int cRect3Alpha = 255;

                    Rectangle rect3 = new Rectangle(cRect3.Left, cRect3.Top, cRect3Width - 1, cRect3Height - 1);
                    using (GraphicsPath path3 = DrawUtil.getDrawRoundRectPath(rect3, 8))
                    {
                        g.FillPath(Brushes.White, path3);

                        Pen pen3 = new Pen(Color.FromArgb(cRect3Alpha, 0, 0, 0));
                        g.DrawPath(pen3, path3);
                    }

                    for (int i = 0; i < cList3.mStringList.Count; i++)
                    {
                        RectangleF createRect3 = new RectangleF(cRect3.Left + 10, cRect3.Top + 10 + i * (cList3.mLineHeight + 2), cRect3.Width, (cList3.mLineHeight + 2));

                        g.DrawString(cList3.mStringList[i], drawFont, Brushes.Black, createRect3, stringFormat);
                    }
                }
            }
        }
        #endregion

        #region 마우스 이벤트
        private void PrefControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == (Keys.Control | Keys.Shift | Keys.Alt))
            {
                mIsWizardKey = true;
            }
        }

        private void PrefControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == (Keys.Control | Keys.Shift | Keys.Alt))
            {
                mIsWizardKey = false;
            }
        }

        private void PrefControl_MouseDown(object sender, MouseEventArgs e)
        {
            // All mouse input is ignored while any help overlay is up; only the close button
            // dismisses it.
            if (mIsShowHelpUIComm || mIsShowHelpUICate) { return; }

            // A new press starts with no drag, no insert preview, the selected category not
            // pressed and an empty web drag.
            mIsMD = false;
            mIsMM = false;
            mIsMDragMove = false;
            mIsLocalPaperAddable = false;

            if (mSelectedCateItem != null)
            {
                mSelectedCateItem.setDown(false);
            }

            if (mDragWebPaper != null)
            {
                mDragWebPaper.clear();
            }

            if (mBtnPrefTypeCom.mIsSelected)
            {
                PrefTypeCommon_MD(e);
            }
            else
            {
                PrefTypeCategory_MD(e);
            }

            this.Invalidate();
        }

        private void PrefControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (mIsShowHelpUIComm || mIsShowHelpUICate) { return; }

            if (mBtnPrefTypeCom.mIsSelected)
            {
                PrefTypeCommon_MM(e);
            }
            else
            {
                PrefTypeCategory_MM(e);
            }

            // Every move repaints the whole control, so hover changes show even when a handler
            // returns before its own Invalidate.
            this.Invalidate();
        }

        private void PrefControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (mIsShowHelpUIComm || mIsShowHelpUICate) { return; }

            if (mBtnPrefTypeCom.mIsSelected)
            {
                PrefTypeCommon_MU(e);
            }
            else
            {
                PrefTypeCategory_MU(e);

                // Any release on the category tab ends both book drags, after PrefTypeCategory_MU
                // has used their state.
                if (mDragWebPaper != null)
                {
                    mDragWebPaper.setDragable(false);
                    mDragWebPaper.clear();
                }

                if (mDragLocalPaper != null)
                {
                    mDragLocalPaper.setDragable(false);
                    mDragLocalPaper.clear();
                }
            }

            // Press and drag state is reset after either tab's handler, however that handler
            // ended.
            if (mSelectedCateItem != null)
            {
                mSelectedCateItem.setDown(false);
            }
            mIsMD = false;
            mIsMM = false;
            mIsMDragMove = false;
            mIsLocalPaperAddable = false;
            mIsGarbageAddable = false;

            this.Invalidate();
        }
        #region 탭 - 일반설정

        private void PrefTypeCommon_MD(MouseEventArgs e)
        {
            // Each press starts with no category drag and no pending download-path click.
            mIsDragDrop = false;
            mClickBtnDownloadBookPath = false;

            mSelectPrefObjCategory = null;

            // 로캘 리스트가 화면에 뿌려지고 있는 상태인데 도면에서 마우스를 클릭한 경우 언어선택 리스트를 닫아줌
            if (mShowLocale && !mLocaleDetail.isOver(mMouseDragX, mMouseDragY))
            {
                mLocale.setOver(false);
                mShowLocale = false;
            }

            // Stored only now, so the language-list close test above used the position from the
            // last move or release.
            mMouseDragX = e.X;
            mMouseDragY = e.Y;

            // 다운로드 받은도서 경로조정버튼을 클릭한 경우
            if (mBtnDownloadBookPath.isOver(mMouseDragX, mMouseDragY))
            {
                // Only remembered here; the release decides whether to open the folder dialog.
                mClickBtnDownloadBookPath = true;
                this.Invalidate();
                return;
            }

            // 단축메뉴를 편집하고자 하는 카테고리를 클릭한 경우
            foreach (PrefObject obj in mObjectList)
            {
                // Pressing a category begins a drag: the ghost starts at that category's position
                // and carries its text and key. If two buttons overlap, the later one in the list
                // wins.
                bool bOk = obj.isOver(mMouseDragX, mMouseDragY);
                if (bOk)
                {
                    obj.setOver(false);

                    mSelectPrefObjCategory = obj;
                    this.Cursor = Cursors.Hand;
                    mDragPrefObjCategory.setPosStart(obj.mX, obj.mY);
                    mDragPrefObjCategory.setText(obj.mText);
                    mDragPrefObjCategory.setKey(obj.mKey);
                }
            }

            if (mSelectPrefObjCategory == null) { this.Cursor = Cursors.Default; }

            this.Invalidate();
        }

        private void PrefTypeCommon_MM(MouseEventArgs e)
        {
            Manager manager = Manager.getInstance();

            // Hover checks run in a fixed order and the first hit returns, so a control earlier in
            // the chain shadows later ones under the same point.
            mMouseDragX = e.X;
            mMouseDragY = e.Y;

            // 설정 버튼
            if (mBtnPrefTypeCom.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnPrefTypeCom.setOver(true);
                this.Cursor = Cursors.Hand;
                mBtnPrefTypeCate.setOver(false);
                this.Invalidate();
                return;
            }

            // 카테고리 탭
            if (manager.IsLogin)
            {
                // For logged-in users the general tab button's hover is cleared before the
                // category tab button is tested.
                mBtnPrefTypeCom.setOver(false);
                if (mBtnPrefTypeCate.isOver(mMouseDragX, mMouseDragY))
                {
                    mBtnPrefTypeCate.setOver(true);
                    this.Cursor = Cursors.Hand;
                    this.Invalidate();
                    return;
                }
                mBtnPrefTypeCate.setOver(false);
                this.Cursor = Cursors.Default;
            }

            // 도움말 버튼
            if (mBtnHelp.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                this.Invalidate();
                return;
            }

            // 책장 행 감소버튼 Hover
            if (mBtnRowRemove.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                return;
            }

            // 책장 행 증가버튼 Hover
            if (mBtnRowAdd.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                return;
            }

            // 책장 열 감소버튼 Hover
            if (mBtnColRemove.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                return;
            }

            // 책장 열 증가버튼 Hover
            if (mBtnColAdd.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                return;
            }

            // 페이징 표시 ON/OFF
            if (mBtnPagingVisible.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                return;
            }

            // locale Hover
            if (mLocale.isOver(mMouseDragX, mMouseDragY))
            {
                mLocale.setOver(true);
                this.Cursor = Cursors.Hand;
                this.Invalidate();
                return;
            }
            mLocale.setOver(false);

            if (mShowLocale)
            {   // localeList Hover
                // While the language list is open, a hovered entry ends the chain, so nothing
                // under the list reacts.
                int cnt = 0;
                foreach (PrefObject obj in mObjectListLocale)
                {
                    bool bOk = obj.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        obj.setOver(true);
                        this.Cursor = Cursors.Hand;
                        cnt++;
                    }
                    else { obj.setOver(false); }
                }
                if (cnt == 0) { this.Cursor = Cursors.Default; }
                else
                {
                    this.Invalidate();
                    return;
                }
            }

            // 다운로드 받은 도서경로 변경 버튼 Hover
            if (mBtnDownloadBookPath.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                return;
            }

            // 단축메뉴에 카테고리를 추가하기 위해서 끌고 다니는 경우
            if (mSelectPrefObjCategory == null)
            {   // 카테고리 Hover
                // Without a category drag, hovering category buttons highlights them; during a
                // drag, the ghost is moved to the cursor instead.
                int cnt = 0;
                foreach (PrefObject obj in mObjectList)
                {
                    bool bOk = obj.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        obj.setOver(true);
                        this.Cursor = Cursors.Hand;
                        cnt++;
                    }
                    else { obj.setOver(false); }
                }
                if (cnt == 0) { this.Cursor = Cursors.Default; }
            }
            else
            {   // 단축메뉴에 카테고리를 추가하기 위해서 끌고 다니는 위치 조정
                mDragPrefObjCategory.setPosStart(mMouseDragX, mMouseDragY);
            }

            // 화면 하단에 보여지는 단축메뉴 Hover
            if (mSelectPrefObjCategory != null)
            {
                // A slot lights up only if the dragged category is not already a shortcut, and the
                // method then returns.
                bool bHou = false;
                foreach (PrefObject obj in mObjListShortcut)
                {
                    bool bOk = obj.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        if (!LanneZa.Mgmt.Manager.getInstance().mConfigData.existShortcut(mSelectPrefObjCategory.mKey))
                        {
                            obj.setOver(true);
                            bHou = true;
                        }
                    }
                    else
                    {
                        obj.setOver(false);
                    }
                }

                if (bHou) { return; }
            }
            else
            {   // 이내도서와 내컴퓨터는 단축기능이므로 단축아이콘에서 제거하지 못함
                bool findCate = false;
                foreach (PrefObject obj in mObjListShortcut)
                {
                    // Every element is cast to PrefObjectShortcut to test its delete area, so
                    // every object placed in mObjListShortcut has to be one.
                    bool bOk = ((PrefObjectShortcut)obj).isOverDelete(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        findCate = true;
                        this.Cursor = Cursors.Hand;
                    }
                }

                if (findCate) { return; }
            }

            this.Invalidate();
        }

        private void PrefTypeCommon_MU(MouseEventArgs e)
        {
            LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();

            mMouseDragX = e.X;
            mMouseDragY = e.Y;

            // 설정 버튼
            if (mBtnPrefTypeCom.isOver(mMouseDragX, mMouseDragY))
            {
                // Clicking the general tab button rebuilds that tab even when it is already shown,
                // which also refreshes the shelf labels and shortcuts.
                mBtnPrefTypeCom.setSelect(true);
                mBtnPrefTypeCate.setSelect(false);
                changePrefTypeCommon();
                this.Invalidate();
                return;
            }

            // 카테고리 버튼
            if (mBtnPrefTypeCate.isOver(mMouseDragX, mMouseDragY))
            {
                // The category tab stays closed for logged-out users.
                if (!manager.IsLogin) { return; }
                changePrefTypeCategory();
                this.Invalidate();
                return;
            }

            // 도움말 버튼
            if (mBtnHelp.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Default;
                showHelpUI_Comm();
                this.Invalidate();
                return;
            }

            // 책장 행 감소버튼 - Event
            if (mBtnRowRemove.isOver(mMouseDragX, mMouseDragY))
            {
                // Row and column changes go through bounded helpers that call the parent's
                // resizing methods and rewrite the labels.
                changeRowRemove();
                return;
            }

            // 책장 행 증가버튼 - Event
            if (mBtnRowAdd.isOver(mMouseDragX, mMouseDragY))
            {
                changeRowAdd();
                return;
            }

            // 책장 열 감소버튼 - Event
            if (mBtnColRemove.isOver(mMouseDragX, mMouseDragY))
            {
                changeColRemove();
                return;
            }

            // 책장 열 증가버튼 - Event
            if (mBtnColAdd.isOver(mMouseDragX, mMouseDragY))
            {
                changeColAdd();
                return;
            }

            // 페이징 표시 ON/OFF
            if (mBtnPagingVisible.isOver(mMouseDragX, mMouseDragY))
            {
                changePageVisible();
                this.Invalidate();
                return;
            }

            // locale - Event
            if (mLocale.isOver(mMouseDragX, mMouseDragY))
            {
                // Clicking the combo opens the list, or closes it if it is open.
                if (mShowLocale)
                {
                    mLocale.setOver(false);
                    mShowLocale = false;
                    this.Invalidate();
                }
                else
                {
                    mShowLocale = true;
                    this.Cursor = Cursors.Hand;
                    this.Invalidate();
                }

                return;
            }

            // localeList - Event
            if (mShowLocale)
            {
                foreach (PrefObject obj in mObjectListLocale)
                {
                    bool bOk = obj.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        // Choosing a language updates the combo first; changeLocale then saves it,
                        // downloads its string table and asks whether to close the program.
                        mLocale.setText(obj.mText);
                        mLocale.setKey(obj.mKey);
                        mLocale.setOver(false);
                        mShowLocale = false;
                        changeLocale(obj.mKey);
                        this.Invalidate();
                        return;
                    }
                }
            }

            if (mClickBtnDownloadBookPath && mBtnDownloadBookPath.isOver(mMouseDragX, mMouseDragY))    // 화면에서 마우스 누른경우와, 놓는 경우가 동일한 경우
            {
                // Repaints only when a folder was actually chosen.
                if (changeDownloadBookPath()) { this.Invalidate(); }
                return;
            }

            if (mSelectPrefObjCategory != null)
            {
                // cnt is the object's position in mObjListShortcut and is passed to editShortcut
                // as the slot index; for example, the third object, with cnt 2, edits slot 2.
                int cnt = 0;
                foreach (PrefObject obj in mObjListShortcut)
                {
                    bool bOk = obj.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        // A drop is taken only on a slot that is not fixed, and only if the
                        // category is not a shortcut yet.
                        if (!obj.mKey.Equals(Mgmt.ConfigValue.m_defCategoryKey_PC) && !obj.mKey.Equals(Mgmt.ConfigValue.m_defCategoryKey_MivaLiaAll)
                            && !LanneZa.Mgmt.Manager.getInstance().mConfigData.existShortcut(mSelectPrefObjCategory.mKey))
                        {
                            PrefObjectShortcut prefObj = (PrefObjectShortcut)obj;
                            prefObj.setOver(false);
                            prefObj.setText(mSelectPrefObjCategory.mText);
                            prefObj.setKey(mSelectPrefObjCategory.mKey);

                            manager.mConfigData.editShortcut(cnt, mSelectPrefObjCategory.mText, mSelectPrefObjCategory.mKey);
                            mIsRefreshUI_Shortcut = true;
                        }
                    }
                    else
                    {
                        obj.setOver(false);
                    }
                    cnt++;
                }
            }
            else
            {
                // 이내도서와 내컴퓨터는 단축기능이므로 단축아이콘에서 제거하지 못함
                bool findCate = false;
                // A click on a slot's delete area removes that shortcut from the config and turns
                // the slot back into an empty one keyed "empty".
                foreach (PrefObject obj in mObjListShortcut)
                {
                    bool bOk = ((PrefObjectShortcut)obj).isOverDelete(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        manager.mConfigData.deleteShortcut(obj.mKey);
                        obj.setOver(false);
                        obj.setText(manager.getStringTable(9417));   //"내 서재";
                        obj.setKey("empty");
                        findCate = false;
                        this.Cursor = Cursors.Hand;
                        mIsRefreshUI_Shortcut = true;
                    }
                }

                if (findCate) { return; }
            }

            // Any release not handled above closes an open language list.
            if (mShowLocale)
            {
                mLocale.setOver(false);
                mShowLocale = false;
                this.Invalidate();
                return;
            }

            // Ends the category drag, so the ghost is no longer drawn.
            mIsDragDrop = false;
            mSelectPrefObjCategory = null;
        }

        #endregion
        #region 탭 - 카테고리

        /// <summary>
        /// Clears both selection states of every web book on the page. A press that starts in the
        /// local area calls it, so only one area holds a selection at a time.
        /// </summary>
        private void clearEventWebPaper()
        {
            foreach (PrefObjectBook po in mlistBookWebPaperUnit)
            {
                po.setSelecting(false);
                po.setSelect(false);
            }
        }

        private void clearEventLocalPaper()
        {
            foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
            {
                po.setSelecting(false);
                po.setSelect(false);
            }
        }

        /// <summary>
        /// Unlike on the general tab, every hit test here uses mMouseDragX and mMouseDragY from the
        /// last move, not the event position.
        /// </summary>
        private void PrefTypeCategory_MD(MouseEventArgs e)
        {
            mDragCateItem = null;

            // Marks the press for the move and release handlers and clears the reorder flag.
            mIsMD = true;
            mIsMM = false;
            mIsChangeCagetoryItemIndex = false;

            // 웹내서재 페이징 버튼 - Prev
            if (mBtnWebPaperPrev.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnWebPaperPrev.setSelect(true);
                return;
            }
            else
            {
                mBtnWebPaperPrev.setSelect(false);
            }

            // 웹내서재 페이징 버튼 - Next
            if (mBtnWebPaperNext.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnWebPaperNext.setSelect(true);
                return;
            }
            else
            {
                mBtnWebPaperNext.setSelect(false);
            }


            // ModifierKeys equals Keys.Control or Keys.Shift only when that single key is held;
            // with both held, this branch is skipped.
            bool bStartWebEvent = false;
            // 웹내서재 도서
            if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
            {
                int selectCnt = 0;
                foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        // With the modifier, pressing an unselected book selects it, while
                        // pressing a selected one marks it selecting so the release can deselect
                        // it.
                        if (po.isSelected())
                        {
                            po.setSelecting(true);
                        }
                        else
                        {
                            po.setSelect(true);
                        }

                        mDragWebPaper.init(po.mBook, po.mX, po.mY, po.mWidth, po.mHeight);
                        this.Cursor = Cursors.Hand;
                        bStartWebEvent = true;
                    }

                    if (po.isSelected() || po.isSelecting())
                    {
                        selectCnt++;
                    }
                }

                // The drag badge counts every book on the page that is selected or selecting after
                // this press.
                mDragWebPaper.setMoveBookCnt(selectCnt);
            }
            else
            {
                bool bStartWebEvent2 = false;
                foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                {
                    if (po.isOver(mMouseDragX, mMouseDragY))
                    {
                        // Without a modifier, pressing an already selected book keeps the whole
                        // selection and arms a drag with a count of 1.
                        if (po.isSelecting() || po.isSelected())
                        {
                            bStartWebEvent2 = true;
                            this.Cursor = Cursors.Hand;
                            mDragWebPaper.init(po.mBook, po.mX, po.mY, po.mWidth, po.mHeight);
                            bStartWebEvent = true;
                            mDragWebPaper.setMoveBookCnt(1);
                        }
                    }
                }

                // Otherwise the pressed book becomes the only one marked selecting and all others
                // are cleared. The release turns it into a selection if no drag happened.
                if (!bStartWebEvent2)
                {
                    foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                    {
                        bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                        if (bOk)
                        {
                            po.setSelecting(true);
                            this.Cursor = Cursors.Hand;
                            mDragWebPaper.init(po.mBook, po.mX, po.mY, po.mWidth, po.mHeight);
                            bStartWebEvent = true;
                            mDragWebPaper.setMoveBookCnt(1);
                        }
                        else
                        {
                            po.setSelecting(false);
                            po.setSelect(false);
                        }
                    }
                }
            }

            // A press on a web book clears the local selection and ends the press handling.
            if (bStartWebEvent)
            {
                clearEventLocalPaper();
                return;
            }

            // 좌측 카테고리 아이템 클릭
            if (mLocalCategoryRegion.Contains(mMouseDragX, mMouseDragY))
            {
                // Only the eight visible items are hit-tested. A hit becomes selected, is marked
                // down for a possible reorder drag, and shows its books from page 1 through
                // changeCategoryIndex; all other items are deselected.
                int drawCnt = 0;
                int index = 0;
                bool startDraw = false;
                bool bFindCate = false;

                foreach (PrefObjectCateItem cate in mlistCategory)
                {
                    if (mCategoryItemStartIndex == index)
                    {
                        startDraw = true;
                    }
                    if (startDraw)
                    {
                        if (cate.isOver(mMouseDragX, mMouseDragY, drawCnt))
                        {
                            mSelectedCateItem = cate;
                            mSelectedCateItem.setSelect(true);
                            mSelectedCateItem.setSelecting(true);
                            mSelectedCateItem.setOver(false);
                            mSelectedCateItem.setDown(true);
                            changeCategoryIndex();
                            bFindCate = true;
                        }
                        else
                        {
                            cate.setOver(false);
                            cate.setSelect(false);
                        }
                        drawCnt++;
                    }
                    else
                    {
                        cate.setSelect(false);
                        cate.setOver(false);
                    }
                    // After eight visible rows, later items are handled as hidden.
                    if (drawCnt >= 8) { startDraw = false; }
                    index++;
                }

                if (bFindCate) { return; }
            }

            bool bStartEvent = false;
            // 로컬 도서
            if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
            {
                int selectCnt = 0;
                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        if (po.isSelected())
                        {
                            po.setSelecting(true);
                        }
                        else
                        {
                            po.setSelect(true);
                        }

                        mDragLocalPaper.init(po.mBook, po.mX, po.mY, po.mWidth, po.mHeight);
                        // Local drags also record the press point, which the web drag does not.
                        mDragLocalPaper.initDown(mMouseDragX, mMouseDragY);
                        this.Cursor = Cursors.Hand;
                        bStartEvent = true;
                    }

                    if (po.isSelected() || po.isSelecting())
                    {
                        selectCnt++;
                    }
                }

                mDragLocalPaper.setMoveBookCnt(selectCnt);
            }
            else
            {
                bool bSelectFind = false;
                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        if (po.isSelected() || po.isSelecting())
                        {
                            bSelectFind = true;
                            this.Cursor = Cursors.Hand;
                            mDragLocalPaper.init(po.mBook, po.mX, po.mY, po.mWidth, po.mHeight);
                            mDragLocalPaper.initDown(mMouseDragX, mMouseDragY);
                            bStartEvent = true;
                        }
                    }
                }

                if (!bSelectFind)
                {
                    foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                    {
                        bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                        if (bOk)
                        {
                            po.setSelecting(true);
                            this.Cursor = Cursors.Hand;
                            mDragLocalPaper.init(po.mBook, po.mX, po.mY, po.mWidth, po.mHeight);
                            mDragLocalPaper.initDown(mMouseDragX, mMouseDragY);
                            bStartEvent = true;
                        }
                        else
                        {
                            po.setSelecting(false);
                            po.setSelect(false);
                        }
                    }
                }
            }

            // Mirrors the web case: a press on a local book clears the web selection.
            if (bStartEvent)
            {
                clearEventWebPaper();
                return;
            }

            if (mSelectPrefObjCategory == null)
            {
                this.Cursor = Cursors.Default;
            }

            // 버튼 - 페이징 [이전으로]
            if (mBtnLocalPaperPrev.isOver(mMouseDragX, mMouseDragY))
            {
                // Paging buttons only show a hover state here; the release performs the page
                // change.
                mBtnLocalPaperPrev.setOver(true);
                return;
            }
            else
            {
                mBtnLocalPaperPrev.setOver(false);
            }

            // 버튼 - 페이징 [다음으로]
            if (mBtnLocalPaperNext.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperNext.setOver(true);
                return;
            }
            else
            {
                mBtnLocalPaperNext.setOver(false);
            }

            // 버튼 - 페이징 [처음으로]
            if (mBtnLocalPaperFirst.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperFirst.setOver(true);
                return;
            }
            else
            {
                mBtnLocalPaperFirst.setOver(false);
            }

            // 버튼 - 페이징 [맨마지막으로]
            if (mBtnLocalPaperLast.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperLast.setOver(true);
                return;
            }
            else
            {
                mBtnLocalPaperLast.setOver(false);
            }
        }

        private void PrefTypeCategory_MM(MouseEventArgs e)
        {
            // A move with the button down marks the press as moved.
            if (mIsMD)
            {
                mIsMM = true;
            }

            mMouseDragX = e.X;
            mMouseDragY = e.Y;

            // 설정 버튼
            if (mBtnPrefTypeCom.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnPrefTypeCom.setOver(true);
                this.Cursor = Cursors.Hand;
                mBtnPrefTypeCate.setOver(false);
                return;
            }
            else
            {
                mBtnPrefTypeCom.setOver(false);
            }

            if (mBtnPrefTypeCate.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnPrefTypeCate.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnPrefTypeCate.setOver(false);
                this.Cursor = Cursors.Default;
            }


            // 도움말 버튼
            if (mBtnHelp.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Hand;
                this.Invalidate();
                return;
            }

            // 웹내서재 페이징 버튼 - Prev
            if (mBtnWebPaperPrev.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnWebPaperPrev.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnWebPaperPrev.setOver(false);
            }

            // 웹내서재 페이징 버튼 - Next
            if (mBtnWebPaperNext.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnWebPaperNext.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnWebPaperNext.setOver(false);
            }


            // While the button is down, the web ghost follows the cursor. Once the ghost is
            // dragging and over the local area, the drop target is tracked.
            if (mIsMD)
            {
                if (mDragWebPaper != null)
                {
                    mDragWebPaper.setPosStart(mMouseDragX, mMouseDragY);

                    if (mDragWebPaper.isDragable())
                    {
                        if (mLocalPaperRegion.Contains(mMouseDragX, mMouseDragY))
                        {
                            mIsLocalPaperAddable = true;

                            // The default target is the first marker's index, for example 10 on
                            // page 2, or 0 when the category has no books; a hovered marker
                            // overrides it.
                            if (mlistInsertableLocalBook.Count == 0) { mInsertLocalBookIndex = 0; }
                            else
                            {
                                mInsertLocalBookIndex = mlistInsertableLocalBook[0].getInsertableIndex();
                            }

                            foreach (InsertLocalBook ilb in mlistInsertableLocalBook)
                            {
                                if (ilb.isOver(mMouseDragX, mMouseDragY))
                                {
                                    ilb.setOver(true);
                                    mInsertLocalBookIndex = ilb.getInsertableIndex();
                                }
                                else
                                {
                                    ilb.setOver(false);
                                }
                            }
                            return;
                        }
                        else
                        {
                            mIsLocalPaperAddable = false;
                        }
                    }
                    else if (mDragWebPaper.isStartDragable())
                    {
                        // Once mDragWebPaper.isStartDragable reports true, the ghost is switched
                        // to dragging, and mIsMDragMove stops the release from treating the press
                        // as a click.
                        mDragWebPaper.setDragable(true);
                        mIsMDragMove = true;
                    }
                }
            }
            else
            {
                // Without a press, web books show hover, and a hovered book ends the chain.
                int cnt = 0;
                foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        po.setOver(true);
                        this.Cursor = Cursors.Hand;
                        cnt++;
                    }
                    else { po.setOver(false); }
                }
                if (cnt == 0) { this.Cursor = Cursors.Default; }
                else { return; }
            }

            // 버튼 - 카테고리 추가
            if (mBtnCateAdd.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnCateAdd.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else { mBtnCateAdd.setOver(false); }

            // 버튼 - 카테고리 삭제
            if (mBtnCateDel.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnCateDel.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else { mBtnCateDel.setOver(false); }

            // 버튼 - 카테고리 편집
            if (mBtnCateEdit.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnCateEdit.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else { mBtnCateEdit.setOver(false); }

            // 버튼 - 카테고리 위로이동
            if (mBtnCateMoveUp.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnCateMoveUp.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else { mBtnCateMoveUp.setOver(false); }

            // 버튼 - 카테고리 아래로 이동
            if (mBtnCateMoveDown.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnCateMoveDown.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else { mBtnCateMoveDown.setOver(false); }

            if (mIsMD)
            {	// 카테고리 아이템들 - drag - 인덱스변경
                // A move after pressing the selected category turns it into the dragged item and
                // hides its row.
                if (mDragCateItem == null && mSelectedCateItem != null && mSelectedCateItem.isDown())
                {
                    mDragCateItem = mSelectedCateItem;
                    mDragCateItem.setShow(false);
                }
                if (mDragCateItem != null)
                {
                    mDragCateItem.setDragPos(mMouseDragX, mMouseDragY);

                    int drawIndex = 0;
                    int index = 0;
                    bool startDraw = false;

                    foreach (PrefObjectCateItem cate in mlistCategory)
                    {
                        if (mCategoryItemStartIndex == index)
                        {
                            startDraw = true;
                        }

                        if (startDraw)
                        {
                            if (cate.isOver(mMouseDragX, mMouseDragY, drawIndex))
                            {
                                // A result of 0 from isUpDown leaves the order as is and ends the
                                // move; any other value tries to swap the dragged item with the
                                // hovered one.
                                int addUpDownYn = cate.isUpDown(mDragCateItem, mMouseDragX, mMouseDragY, drawIndex);

                                if (addUpDownYn == 0) { return; }

                                // A swap only marks the change; the save waits for the release.
                                if (changeIndexCateItem(mDragCateItem, cate))
                                {
                                    mIsChangeCagetoryItemIndex = true;
                                    return;
                                }
                            }

                            drawIndex++;
                        }
                        if (drawIndex >= 8) { startDraw = false; }
                        index++;
                    }
                }
            }
            else
            {   // 카테고리 아이템들 - Hover
                int drawIndex = 0;
                int index = 0;
                bool startDraw = false;
                bool findCateItem = false;

                foreach (PrefObjectCateItem cate in mlistCategory)
                {
                    if (mCategoryItemStartIndex == index)
                    {
                        startDraw = true;
                    }

                    if (startDraw)
                    {
                        if (cate.isOver(mMouseDragX, mMouseDragY, drawIndex))
                        {
                            cate.setOver(true);
                            this.Cursor = Cursors.Hand;
                            findCateItem = true;
                        }
                        else
                        {
                            cate.setOver(false);
                        }

                        drawIndex++;
                    }
                    else
                    {
                        cate.setOver(false);
                    }

                    if (drawIndex >= 8) { startDraw = false; }
                    index++;
                }

                if (findCateItem) { return; }
            }

            if (mIsMD)
            {   // 로컬 도서
                if (mDragLocalPaper != null)
                {
                    mDragLocalPaper.setPosStart(mMouseDragX, mMouseDragY);

                    if (mDragLocalPaper.isDragable())
                    {
                        // While local books are dragged, hovering the trash button sets
                        // mIsGarbageAddable.
                        if (mBtnGarbage.isOver(mMouseDragX, mMouseDragY))
                        {
                            mIsGarbageAddable = true;
                        }
                        else
                        {
                            mIsGarbageAddable = false;
                        }
                    }
                    else if (mDragLocalPaper.isStartDragable())
                    {
                        mDragLocalPaper.setDragable(true);
                        mIsMDragMove = true;
                    }
                }
            }
            else
            {
                int cnt = 0;
                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        po.setOver(true);
                        this.Cursor = Cursors.Hand;
                        cnt++;
                    }
                    else { po.setOver(false); }
                }
                if (cnt == 0) { this.Cursor = Cursors.Default; }
                else { return; }
            }

            // 버튼 - 페이징 [이전으로]
            if (mBtnLocalPaperPrev.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperPrev.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnLocalPaperPrev.setOver(false);
            }

            // 버튼 - 페이징 [다음으로]
            if (mBtnLocalPaperNext.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperNext.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnLocalPaperNext.setOver(false);
            }

            // 버튼 - 페이징 [처음으로]
            if (mBtnLocalPaperFirst.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperFirst.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnLocalPaperFirst.setOver(false);
            }

            // 버튼 - 페이징 [맨마지막으로]
            if (mBtnLocalPaperLast.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnLocalPaperLast.setOver(true);
                this.Cursor = Cursors.Hand;
                return;
            }
            else
            {
                mBtnLocalPaperLast.setOver(false);
            }

            // 버튼 - 휴지통
            if (mBtnGarbage.isOver(mMouseDragX, mMouseDragY))
            {
                // The trash button lights up only during a local book drag.
                if (mDragLocalPaper.isDragable())
                {
                    mBtnGarbage.setOver(true);
                    return;
                }
            }

            mBtnGarbage.setOver(false);
        }

        private void PrefTypeCategory_MU(MouseEventArgs e)
        {
            mMouseDragX = e.X;
            mMouseDragY = e.Y;

            LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();

            // A reorder made during this press is saved once here, before the drag-end return
            // below.
            if (mIsChangeCagetoryItemIndex)
            {
                mIsRefreshUI_Category = true;
                mIsChangeCagetoryItemIndex = false;
                manager.mUserCategoryMgr.saveCategory();
            }

            // Ending a category drag shows the item again and skips all button handling for this
            // release.
            if (mDragCateItem != null)
            {
                mDragCateItem.setShow(true);
                mDragCateItem = null;
                return;
            }

            // 설정 버튼
            if (mBtnPrefTypeCom.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnPrefTypeCom.setSelect(true);
                mBtnPrefTypeCate.setSelect(false);
                changePrefTypeCommon();
                return;
            }

            // Clicking the category tab button while it is shown rebuilds the tab, resetting the
            // list scroll and the selection.
            if (mBtnPrefTypeCate.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnPrefTypeCom.setSelect(false);
                mBtnPrefTypeCate.setSelect(true);
                changePrefTypeCategory();
                return;
            }

            // 도움말 버튼
            if (mBtnHelp.isOver(mMouseDragX, mMouseDragY))
            {
                this.Cursor = Cursors.Default;
                showHelpUI_Cate();
                this.Invalidate();
                return;
            }

            // 웹내서재 페이징 버튼 - Prev
            if (mBtnWebPaperPrev.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnWebPaperPrev.setOver(false);
                changeWebPaperPrev();
                return;
            }

            // 웹내서재 페이징 버튼 - Next
            if (mBtnWebPaperNext.isOver(mMouseDragX, mMouseDragY))
            {
                mBtnWebPaperNext.setOver(false);
                changeWebPaperNext();
                return;
            }

            // 웹내서재 도서
            if (mIsMD && !mIsMDragMove)
            {
                // A click without a drag: with the modifier, a book pressed while already selected
                // is deselected; without it, the pressed book becomes the only selection.
                if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
                {
                    foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                    {
                        bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                        if (bOk)
                        {
                            if (po.isSelecting() && po.isSelected())
                            {
                                po.setSelect(false);
                            }

                            this.Cursor = Cursors.Hand;
                        }

                        po.setSelecting(false);
                    }
                }
                else
                {
                    foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                    {
                        bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                        if (bOk)
                        {
                            if (po.isSelecting())
                            {
                                po.setSelect(true);
                            }
                        }
                        else
                        {
                            po.setSelect(false);
                        }

                        po.setSelecting(false);
                    }
                }
            }
            else if (mIsMD && mIsMDragMove && mLocalPaperRegion.Contains(mMouseDragX, mMouseDragY) && mSelectedCateItem != null)
            {
                // Dropping web books into the local area needs a selected category and a drag that
                // came from the web side. Each web book marked selected or selecting is inserted
                // at mInsertLocalBookIndex, then the category is saved and the local page rebuilt.
                if (mDragWebPaper.mBook != null && mDragLocalPaper.mBook == null)
                {
                    foreach (PrefObjectBook po in mlistBookWebPaperUnit)
                    {
                        if (po.isSelecting() || po.isSelected())
                        {
                            mSelectedCateItem.insertBook(mInsertLocalBookIndex, po.mBook);  // 서고에 추가를 해줌
                        }

                        po.setSelect(false);
                        po.setSelecting(false);
                        po.setOver(false);
                    }
                    mSelectedCateItem.saveUserCategoryItem(); // 추가한 값을 저장해줌
                    createLocalPaper();    // 로컬도서목록을 업데이트 함
                    return;
                }
            }


            // 버튼 - 카테고리 추가
            if (mBtnCateAdd.isOver(mMouseDragX, mMouseDragY))
            {
                changeCategoryAdd();
                mBtnCateAdd.setOver(false);
                return;
            }

            // 버튼 - 카테고리 삭제
            if (mBtnCateDel.isOver(mMouseDragX, mMouseDragY))
            {
                changeCategoryDel();
                mBtnCateDel.setOver(false);
                return;
            }

            // 버튼 - 카테고리 편집
            if (mBtnCateEdit.isOver(mMouseDragX, mMouseDragY))
            {
                changeCategoryEdit();
                mBtnCateEdit.setOver(false);
                return;
            }

            // 버튼 - 카테고리 위로 이동
            if (mBtnCateMoveUp.isOver(mMouseDragX, mMouseDragY))
            {
                changeCategoryMoveUp();
                mBtnCateMoveUp.setOver(false);
                return;
            }

            // 버튼 - 카테고리 아래로이동
            if (mBtnCateMoveDown.isOver(mMouseDragX, mMouseDragY))
            {
                changeCategoryMoveDown();
                mBtnCateMoveDown.setOver(false);
                return;
            }

            // 버튼 - 페이징 [이전으로]
            if (mBtnLocalPaperPrev.isOver(mMouseDragX, mMouseDragY))
            {
                changeLocalPaperPrev();
                return;
            }

            // 버튼 - 페이징 [이후으로]
            if (mBtnLocalPaperNext.isOver(mMouseDragX, mMouseDragY))
            {
                changeLocalPaperNext();
                return;
            }

            // 버튼 - 페이징 [처음으로]
            if (mBtnLocalPaperFirst.isOver(mMouseDragX, mMouseDragY))
            {
                changeLocalPaperFirst();
                return;
            }

            // 버튼 - 페이징 [맨마지막으로]
            if (mBtnLocalPaperLast.isOver(mMouseDragX, mMouseDragY))
            {
                changeLocalPaperLast();
                return;
            }

            // Local PC에 저장되어 있는 이내도서목록에 대한 이벤트 처리 - 도서상세화면 뿌려졌을 경우 예외처리
            // 로컬 도서
            if (mIsMD && !mIsMDragMove)
            {
                if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
                {
                    foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                    {
                        bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                        if (bOk)
                        {
                            if (po.isSelecting() && po.isSelected())
                            {
                                po.setSelect(false);
                            }

                            this.Cursor = Cursors.Hand;
                        }

                        po.setSelecting(false);
                    }
                }
                else
                {
                    foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                    {
                        bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                        if (bOk)
                        {
                            if (po.isSelecting())
                            {
                                po.setSelect(true);
                            }
                        }
                        else
                        {
                            po.setSelect(false);
                        }

                        po.setSelecting(false);
                    }
                }
            }
            else if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
            {
                // Modifier release after a local drag: a drop on the trash button deletes first;
                // otherwise the book under the cursor, if marked selecting, becomes selected.
                if (dorpGarbage()) { return; }

                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        if (po.isSelecting())
                        {
                            po.setSelect(true);
                        }
                    }
                }
            }
            else
            {
                // Without a modifier the same trash check runs first; then the book under the
                // cursor keeps or gains its selection only if marked selecting, and all other
                // books lose theirs.
                if (dorpGarbage()) { return; }

                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    bool bOk = po.isOver(mMouseDragX, mMouseDragY);
                    if (bOk)
                    {
                        if (po.isSelecting())
                        {
                            po.setSelect(true);
                        }
                    }
                    else
                    {
                        po.setSelect(false);
                    }

                    po.setSelecting(false);
                }
            }
        }

        /// <summary>
        /// Deletes the dragged local books when they are released over the trash button. Books
        /// marked selected or selecting are first copied to dragArr, since removing from
        /// mlistBookLocalPaperUnit while enumerating it would throw. Each is deleted from the
        /// selected category, which is then saved and its page rebuilt.
        /// </summary>
        private bool dorpGarbage()
        {
            if (mBtnGarbage.isOver(mMouseDragX, mMouseDragY) && mDragLocalPaper.isDragable())
            {
                List<PrefObjectBook> dragArr = new List<PrefObjectBook>();

                foreach (PrefObjectBook po in mlistBookLocalPaperUnit)
                {
                    if (po.isSelecting() || po.isSelected())
                    {
                        dragArr.Add(po);
                    }
                }

                foreach (PrefObjectBook po in dragArr)
                {
                    if (po.isSelecting() || po.isSelected())
                    {
                        mSelectedCateItem.deleteBook(po.mBook);
                        mlistBookLocalPaperUnit.Remove(po);
                    }
                }

                mSelectedCateItem.saveUserCategoryItem();
                createLocalPaper();

                return true;
            }

            return false;
        }
        #endregion
        #endregion

        #region 기타 Method

        /// <summary>
        /// Swaps two items in mlistCategory and in the manager's list, then renumbers. Both are
        /// removed and reinserted at ascending indexes so each insert lands as intended. In
        /// [a,b,c,d,e,f], dragging b (1) onto e (4) leaves [a,c,d,f]; e is inserted at 1 and b at
        /// 4, giving [a,e,c,d,b,f].
        /// </summary>
        private bool changeIndexCateItem(PrefObjectCateItem dragObj, PrefObjectCateItem moveObj)
        {
            int dragObjIndex = dragObj.getIndex();
            int moveObjIndex = moveObj.getIndex();

            // Equal indexes change nothing and return false, so the caller does not flag a
            // reorder.
            if (dragObjIndex == moveObjIndex) { return false; }

            if (dragObjIndex < moveObjIndex)
            {
                mlistCategory.Remove(dragObj);
                mlistCategory.Remove(moveObj);
                mlistCategory.Insert(dragObjIndex, moveObj);
                mlistCategory.Insert(moveObjIndex, dragObj);
            }
            else
            {
                mlistCategory.Remove(dragObj);
                mlistCategory.Remove(moveObj);
                mlistCategory.Insert(moveObjIndex, dragObj);
                mlistCategory.Insert(dragObjIndex, moveObj);
            }

            LanneZa.Mgmt.Manager mgr = LanneZa.Mgmt.Manager.getInstance();
            // The manager gets the same pair of indexes, so its order follows the one shown.
            mgr.mUserCategoryMgr.changeCategoryItem(dragObjIndex, moveObjIndex);

            // Renumbering keeps each item's index equal to its position, which later swaps, adds
            // and deletes rely on.
            int index = 0;
            foreach (PrefObjectCateItem item in mlistCategory)
            {
                item.setIndex(index);
                index++;
            }

            return true;
        }

        /// <summary>
        /// Lets the user pick a new download folder and saves it whichever answer is given; Yes
        /// also calls closeLanneZa. Returns true whenever a folder was chosen and false on cancel.
        /// </summary>
        private bool changeDownloadBookPath()   // 경로 변경
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
            {
                string strDownloadBookPath = dialog.SelectedPath;

                LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();
                string showText = manager.getStringTable(9407);
                showText += "\n";
                showText += manager.getStringTable(9408);

                if (MessageBox.Show(showText, manager.getStringTable(9409), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {    //"변경한 다운로드 받은 도서의 경로를 저장하고 종료하시겠습니까?", "전자책 다운로드 경로"
                    // A false result from saveUserDefaultPath gets one more call, whose result is
                    // not checked.
                    if (!Mgmt.ConfigPath.saveUserDefaultPath(strDownloadBookPath))
                    {
                        Mgmt.ConfigPath.saveUserDefaultPath(strDownloadBookPath);
                    }

                    closeLanneZa();
                }
                else
                {
                    if (!Mgmt.ConfigPath.saveUserDefaultPath(strDownloadBookPath))
                    {
                        Mgmt.ConfigPath.saveUserDefaultPath(strDownloadBookPath);
                    }
                }

                // The label shows the chosen folder at once.
                mLblDownloadBookPath.setText(strDownloadBookPath);
                return true;
            }

            return false;
        }

        /// <summary>
        /// LanneZa 프로그램을 종료시켜줌
        /// </summary>
        private void closeLanneZa()
        {
            mParent.doCloseLanneZa();
        }

        /// <summary>
        /// 언어 Locale 변경 이벤트 명령
        /// </summary>
        private bool changeLocale(string strKey)
        {
            // Saves the choice first, so it is kept even if the download below fails. Then it
            // creates the locale folder, downloads StringTable_<key>.xml from the server root into
            // it and asks whether to close the program. A failed download returns false without a
            // message.
            Manager manager = Manager.getInstance();

            manager.saveUserLocale(strKey);

            // 디렉토리 생성
            Utility.createDirectory(ConfigPath.m_LocalePath);
            try
            {
                string src = ConfigServerPath.m_defLocaleTableRootPath + "StringTable_" + strKey + ".xml";
                string dest = ConfigPath.m_LocalePath + "StringTable_" + strKey + ".xml";
                System.Net.WebClient client = new System.Net.WebClient();
                client.DownloadFile(src, dest);
            }
            catch (Exception ex)
            {
                return false;
            }

            string showText = manager.getStringTable(9419);  //"언어팩이 변경되었습니다.";
            showText += "\n";
            showText += manager.getStringTable(9408);

            if (MessageBox.Show(showText, manager.getStringTable(9409), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {	// 프로그램을 종료한다.
                closeLanneZa();
            }

            return true;
        }
        #endregion
        #region 탭 - 일반설정의 Event Method

        private void changeRowRemove()
        {
            Manager manager = Manager.getInstance();
            int row = manager.mConfigData.mBookcaseRow;
            // Rows are kept between 2 and 5 and columns between 4 and 8, and a click at a limit is
            // ignored. From 3 rows, a remove gives 2; the parent's resize runs first, then the
            // label is rewritten with the new value.
            if (row <= 2) { return; }
            row--;
            mParent.resizingMyPaperRow(row);
            LblRow.Text = row + manager.getStringTable(8089);    //"단";
        }

        private void changeRowAdd()
        {
            Manager manager = Manager.getInstance();
            int row = manager.mConfigData.mBookcaseRow;
            if (row >= 5) { return; }
            row++;
            mParent.resizingMyPaperRow(row);
            LblRow.Text = row + manager.getStringTable(8089);    //"단";
        }

        private void changeColRemove()
        {
            Manager manager = Manager.getInstance();
            int col = manager.mConfigData.mBookcaseCol;
            if (col <= 4) { return; }
            col--;
            mParent.resizingMyPaperCol(col);
            LblCol.Text = col + manager.getStringTable(8090);    //"권";
        }

        private void changeColAdd()
        {
            Manager manager = Manager.getInstance();
            int col = manager.mConfigData.mBookcaseCol;
            if (col >= 8) { return; }
            col++;
            mParent.resizingMyPaperCol(col);
            LblCol.Text = col + manager.getStringTable(8090);    //"권";
        }

        private void changePageVisible()
        {
            // Flips the toggle, stores the new value in mIsPageNaviShow, and shows or hides the
            // parent's page navigation to match.
            bool isToggle = mBtnPagingVisible.isToggle0();
            isToggle = !isToggle;
            mBtnPagingVisible.setToggle(isToggle);

            Manager manager = Manager.getInstance();
            manager.mConfigData.mIsPageNaviShow = isToggle;
            mParent.showPageNavigation(isToggle);
        }
        #endregion
        #region 탭 - 카테고리의 Event Method

        private void changeWebPaperPrev()
        {
            // At page 1 only a message is shown; the next button shows its message when the
            // current page equals the total.
            if (m_nCurrWebPageNaviIndex <= 1)
            {
                MessageBox.Show(Mgmt.Manager.getInstance().getStringTable(9410));  //"첫 페이지 입니다.");
                return;
            }

            m_nCurrWebPageNaviIndex--;
            createWebPaper();
        }

        private void changeWebPaperNext()
        {
            if (m_nCurrWebPageNaviIndex == m_nTotalWebPageNaviIndex)
            {
                MessageBox.Show(Mgmt.Manager.getInstance().getStringTable(9411));  //"마지막 페이지 입니다.");
                return;
            }

            m_nCurrWebPageNaviIndex++;
            createWebPaper();
        }

        private void changeCategoryIndex()
        {
            // A newly clicked category always opens at page 1; createLocalPaper then recomputes
            // the total.
            m_nCurrLocalPageNaviIndex = 1;  // 현재 네비게이션 인덱스
            m_nTotalLocalPageNaviIndex = 1;  // 전체 네비게이션 인덱스
            createLocalPaper();
        }

        private void changeCategoryMoveUp()
        {
            // Scrolls the eight-row window up by one, stopping at 0.
            if (mCategoryItemStartIndex <= 0)
            {
                mCategoryItemStartIndex = 0;
            }
            else { mCategoryItemStartIndex--; }
            this.Invalidate();
        }

        private void changeCategoryMoveDown()
        {
            // Down stops once the window already reaches the end, so with 12 items the start index
            // goes no higher than 4.
            if (mCategoryItemStartIndex + 8 >= mlistCategory.Count) { return; }
            mCategoryItemStartIndex++;
            this.Invalidate();
        }

        private void changeCategoryAdd()
        {
            // The limit message shows only when more than 16 items exist.
            if (mlistCategory.Count > 16)
            {
                MessageBox.Show(Mgmt.Manager.getInstance().getStringTable(9412));   //"카테고리는 16개 까지만 추가 가능합니다.");
                return;
            }

            // The dialog is placed at this panel's offset plus the parent's position.
            CategoryForm cform = new CategoryForm(this.Left + mParent.Left, this.Top + mParent.Top);
            cform.ShowDialog();

            if (cform.mIsResultOk)
            {
                int index = 0;
                // The new category takes the selected item's index, so it appears just above that
                // item, or first when nothing is selected. It becomes the selection, and every
                // item is renumbered.
                if (mSelectedCateItem != null)
                {
                    index = mSelectedCateItem.getIndex();
                }

                LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();
                LanneZa.BookItemsUser.UserCategoryItem cate = manager.mUserCategoryMgr.addCategoryItem(index, cform.mCategoryName);
                PrefObjectCateItem prefCate = new PrefObjectCateItem(index, Properties.Resources.PP_Separate, 37, 317, 151, 27, cate);
                prefCate.setSelect(true);

                mlistCategory.Insert(index, prefCate);
                mSelectedCateItem = prefCate;

                int resetIndex = 0;
                foreach (PrefObjectCateItem po in mlistCategory)
                {
                    po.setIndex(resetIndex);
                    if (resetIndex == mSelectedCateItem.getIndex()) { po.setSelect(true); }
                    else { po.setSelect(false); }
                    resetIndex++;
                }

                // After saving and flagging the refresh, the new category also fills the first
                // empty shortcut slot, when getEmptyShortcut returns an index other than -1.
                manager.mUserCategoryMgr.saveCategory();
                mIsRefreshUI_Category = true;
                // 카테고리를 추가하는 경우, 단축메뉴에 공백이 있으면 공백에 넣어줌
                int emptyIndex = manager.mConfigData.getEmptyShortcut();
                if (emptyIndex != -1)
                {
                    manager.mConfigData.editShortcut(emptyIndex, cate.getName(), cate.getCode());
                    mIsRefreshUI_Shortcut = true;
                }
            }

            // The local page is rebuilt for the current selection, even if the dialog was
            // cancelled.
            createLocalPaper();
        }

        private void changeCategoryEdit()
        {
            if (mSelectedCateItem == null) { return; }

            int index = mSelectedCateItem.getIndex();

            CategoryForm cform = new CategoryForm(this.Left + mParent.Left, this.Top + mParent.Top, mSelectedCateItem.getUserCategoryItem().getName());
            cform.ShowDialog();

            if (cform.mIsResultOk)
            {
                LanneZa.Mgmt.Manager mgr = LanneZa.Mgmt.Manager.getInstance();
                // The rename goes through the manager by index and is saved; the refresh flag lets
                // the parent update names on close.
                mgr.mUserCategoryMgr.editCategoryItem(index, cform.mCategoryName);
                mgr.mUserCategoryMgr.saveCategory();
                mIsRefreshUI_Category = true;
            }
        }

        private void changeCategoryDel()
        {
            if (mSelectedCateItem == null) { return; }

            int delIndex = mSelectedCateItem.getIndex();
            LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();

            // If the manager refuses the delete, nothing changes here.
            if (!manager.mUserCategoryMgr.deleteCategoryItem(delIndex)) { return; }

            // 통과
            manager.mUserCategoryMgr.saveCategory();

            mlistCategory.Remove(mSelectedCateItem);
            mSelectedCateItem = null;

            // The selection moves to the item before the deleted one, or stays at 0: deleting
            // index 3 selects the new index 2, and deleting index 0 selects what was index 1. With
            // no items left, nothing is selected.
            if (delIndex > 0) { delIndex--; }

            // Renumbering happens in the same loop that picks the new selection; the local page is
            // then rebuilt for it.
            int resetIndex = 0;
            foreach (PrefObjectCateItem po in mlistCategory)
            {
                po.setIndex(resetIndex);

                if (resetIndex == delIndex)
                {
                    mSelectedCateItem = po;
                    po.setSelect(true);
                }
                else
                {
                    po.setSelect(false);
                }
                resetIndex++;
                mIsRefreshUI_Category = true;
            }

            createLocalPaper();
        }

        private void changeLocalPaperPrev()
        {
            // Local paging works like web paging. First and last jump straight to page 1 or to the
            // total, and createLocalPaper clamps the page if needed.
            if (m_nCurrLocalPageNaviIndex <= 1)
            {
                MessageBox.Show(Mgmt.Manager.getInstance().getStringTable(9410));
                return;
            }

            m_nCurrLocalPageNaviIndex--;
            createLocalPaper();
        }

        private void changeLocalPaperNext()
        {
            if (m_nCurrLocalPageNaviIndex == m_nTotalLocalPageNaviIndex)
            {
                MessageBox.Show(Mgmt.Manager.getInstance().getStringTable(9411));
                return;
            }

            m_nCurrLocalPageNaviIndex++;
            createLocalPaper();
        }

        private void changeLocalPaperFirst()
        {
            m_nCurrLocalPageNaviIndex = 1;
            createLocalPaper();
        }

        private void changeLocalPaperLast()
        {
            m_nCurrLocalPageNaviIndex = m_nTotalLocalPageNaviIndex;
            createLocalPaper();
        }
        #endregion
    }
}
