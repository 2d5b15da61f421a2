/*
 * Main bookshelf window of the e-book reader: it lays out the configured rows and columns of
 * shelves, pages through a book list, and opens, downloads, deletes, imports, searches and sorts
 * books. A singleton Manager supplies the configuration, the login state and the book lists. Every
 * path that changes the list (login, sync, category change, search, import, delete, resize) resets
 * paging and ends in createBookItemViews, which rebuilds the shelf views and, through
 * calcPageNavi, the page-number strip. Three popups (preferences, group-book panel, sliding menu)
 * share flags that preTranslateUserMsging and preTranslateUserMsged consult before mouse handlers
 * act. Viewers opened here are registered with the Manager so the close routines can shut them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using LanneZa.BookItems;

using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using LanneZa.Mypaper;
using LanneZa.Mypaper.Menu;
using LanneZa.Mypaper.Pref;
using LanneZa.Mypaper.GroupBook;
using LanneZa.UI;
using LanneZa.Viewer;
using LanneZa.Infor;
using LanneZa.Login;
using LanneZa.Mypaper.Shortcut;
using LanneZa.Noti;
using UData9Lib;
using LanneZa.Mypaper.HelpUI;


/// <summary>
/// 메인화면
/// </summary>
namespace LanneZa.Mypaper
{
	public class MyPaperForm : Form
	{
        private System.ComponentModel.IContainer components = null;

        // 화면 크기
		private int mScreenWidth = 1024;
		/// <summary>
		/// These two defaults are replaced by reCalcRegion in the constructor, and every resize
		/// recomputes them; OnPaint, the page strip, the arrows and the popup placement all read
		/// the current values.
		/// </summary>
		private int mScreenHeight = 768;

        /// <summary>
        /// Enabled in the constructor with a 500 ms interval; the flag below makes its handler run
        /// the notice check on the first tick only.
        /// </summary>
        private Timer mNotiTimerLoad = new Timer();
        private bool m_bNotiStartLoad = true;

        private string mImportBookKey = "";

		/// <summary>
		/// Right-click menu attached to every shelf item; its single Delete entry acts on
		/// mSelectBookItemView, which BookItemView_MouseDown records on a right press.
		/// </summary>
		private	ContextMenuStrip MenuStrip1;
		private ToolStripMenuItem	MenuItem_Delete;

		/// <summary>
		/// Holds the page-number labels built by calcPageNavi; that method also re-sizes and
		/// re-centres the panel each time it rebuilds them.
		/// </summary>
		private System.Windows.Forms.Panel Navigation;
		
		// 현재 NavigationIndex
		private int		m_nCurrPageNaviIndex = 1;

		// 총 하위 페이지(매 분야별로) 나올 수 있는 페이지 수.
		private int		m_nTotalPageNaviIndex = 1;

		// 한 화면에 Navigation Index 에 있을 수 있는 최대 Index 수.
		private int		m_nScreenMaxPageSize = 5;
		
		// 한 화면에 구성한 Navigation Index.
		private List<Label> m_listPageNaviIndex = new List<Label>();
	
		// 한 화면에 시작하는 NavigationIndex.
		private int		m_nStartPageNaviIndex = 0;

        // List of books
		private List<Book>	m_listBook = null;

        /// <summary>
        /// Every view currently on the shelves; createBookItemViews disposes all of them before
        /// building the next page, so a view never outlives its page.
        /// </summary>
        List<Panel> m_listBookView = new List<Panel>();
		/// <summary>
		/// Side arrows that step one page; setUIPageNavigation swaps their images between enabled
		/// and disabled versions, and reInitControl centres them vertically.
		/// </summary>
		private PictureBox BtnNaviPrev;
		private PictureBox BtnNaviNext;

		/// <summary>
		/// Lets OnPaint offer the help window on the first paint only.
		/// </summary>
		private bool m_bFirstPainting = true;

		/// <summary>
		/// Set by doSearchBook while the shelf shows search results;
		/// doRollbackCategoryFromSearchbook reloads the normal list only while it is set.
		/// </summary>
		private bool m_bSearchBookMode = false;

		private ToolTip BtnSynchTip;

		private ToolTip BtnMivaLiaTip;

		private ToolTip BtnSearchTip;

		private ToolTip BtnImportBookTip;

		// 선택된 BookItemView
		private BookItemView mSelectBookItemView = null;

        /// <summary>
        /// MyPaper窗口的中间部分的背景画面
        /// </summary>
        private Bitmap mCacheGg = null;

        /// <summary>
        /// 选择一书籍时出现的群组书籍控制项
        /// </summary>
        private GrpBookControl mGroupBookCtrl = null;

        /// <summary>
        /// 是否出现书籍群组控制项吗?
        /// </summary>
        private bool mIsShowGroupBookControl = false;

        /// <summary>
        /// Preference panel, created hidden by reInitControl. While mIsShowPrefControlOnly is true,
        /// preTranslateUserMsged returns false, so shelf and navigation clicks are dropped until
        /// the panel is hidden.
        /// </summary>
        private PrefControl mPrefCtrl = null;
        private bool mIsShowPrefControlOnly = false;



        /// <summary>
        /// Menu bar that slides down from above the top edge; _TimerMenuCtrlShow moves it, and
        /// mIsTimerMenuCtrlShow records whether it is meant to be shown.
        /// </summary>
        private MenuControl mMenuControls = null;

        /// <summary>
        /// Public so other code can read or set it; while true, preTranslateUserMsging blocks
        /// mouse-downs and preTranslateUserMsged slides the menu away.
        /// </summary>
        public bool mIsTimerMenuCtrlShow = false;

        /// <summary>
        /// Shortcut bar along the bottom 112 pixels, rebuilt for the selected category by
        /// createShortcutMenu, logIn and logOut.
        /// </summary>
        private ShortcutControl mShortControls = null;

        /// <summary>
        /// Drives the menu slide at 10 ms ticks; showMenuControl enables it and the tick handler
        /// disables it once the menu reaches its end position.
        /// </summary>
        private Timer mTimerMenuCtrl = new Timer();
        

        /// <summary>
        /// Up to five shelf rows, each a panel holding that row's book views. getBookcaseLine maps
        /// row indexes 0 to 4 onto these fields, so a configured row count above five leaves the
        /// extra rows without a panel.
        /// </summary>
        private LinePanel mBookcaseLine0 = null;
        private LinePanel mBookcaseLine1 = null;
        private LinePanel mBookcaseLine2 = null;
        private LinePanel mBookcaseLine3 = null;
        private LinePanel mBookcaseLine4 = null;


        /// <summary>
        /// Releases the designer container, which owns the context menu and the four tooltips
        /// created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. The constructor replaces the client size, reInitControl moves the
        /// arrows and calcPageNavi moves the navigation panel, so the positions here hold only
        /// until the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Navigation = new System.Windows.Forms.Panel();
            this.MenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnSynchTip = new System.Windows.Forms.ToolTip(this.components);
            this.BtnMivaLiaTip = new System.Windows.Forms.ToolTip(this.components);
            this.BtnSearchTip = new System.Windows.Forms.ToolTip(this.components);
            this.BtnImportBookTip = new System.Windows.Forms.ToolTip(this.components);
            this.BtnNaviNext = new System.Windows.Forms.PictureBox();
            this.BtnNaviPrev = new System.Windows.Forms.PictureBox();
            this.MenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BtnNaviNext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnNaviPrev)).BeginInit();
            this.SuspendLayout();
            // 
            // Navigation
            // 
            this.Navigation.BackColor = System.Drawing.Color.Transparent;
            this.Navigation.Location = new System.Drawing.Point(115, 645);
            this.Navigation.Name = "Navigation";
            this.Navigation.Size = new System.Drawing.Size(749, 27);
            this.Navigation.TabIndex = 10;
            // 
            // MenuStrip1
            // 
            this.MenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_Delete});
            this.MenuStrip1.Name = "MenuStrip1";
            this.MenuStrip1.Size = new System.Drawing.Size(107, 26);
            // 
            // MenuItem_Delete
            // 
            this.MenuItem_Delete.Name = "MenuItem_Delete";
            this.MenuItem_Delete.Size = new System.Drawing.Size(106, 22);
            this.MenuItem_Delete.Text = "삭  제";
            this.MenuItem_Delete.Click += new System.EventHandler(this.MenuItemDelBook_Click);
            // 
            // BtnSynchTip
            // 
            this.BtnSynchTip.AutomaticDelay = 1000;
            this.BtnSynchTip.AutoPopDelay = 1000;
            this.BtnSynchTip.InitialDelay = 1000;
            this.BtnSynchTip.ReshowDelay = 200;
            // 
            // BtnNaviNext
            // 
            this.BtnNaviNext.BackColor = System.Drawing.Color.Transparent;
            this.BtnNaviNext.BackgroundImage = global::LanneZa.Properties.Resources.MP_Navi_Next;
            this.BtnNaviNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnNaviNext.Location = new System.Drawing.Point(989, 267);
            this.BtnNaviNext.Name = "BtnNaviNext";
            this.BtnNaviNext.Size = new System.Drawing.Size(40, 100);
            this.BtnNaviNext.TabIndex = 26;
            this.BtnNaviNext.TabStop = false;
            this.BtnNaviNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnNaviNext_MouseClick);
            this.BtnNaviNext.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnNaviNext_MouseDown);
            this.BtnNaviNext.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnNaviNext_MouseUp);
            // 
            // BtnNaviPrev
            // 
            this.BtnNaviPrev.BackColor = System.Drawing.Color.Transparent;
            this.BtnNaviPrev.BackgroundImage = global::LanneZa.Properties.Resources.MP_Navi_Prev;
            this.BtnNaviPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnNaviPrev.Location = new System.Drawing.Point(1, 247);
            this.BtnNaviPrev.Name = "BtnNaviPrev";
            this.BtnNaviPrev.Size = new System.Drawing.Size(40, 100);
            this.BtnNaviPrev.TabIndex = 25;
            this.BtnNaviPrev.TabStop = false;
            this.BtnNaviPrev.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnNaviPrev_MouseClick);
            this.BtnNaviPrev.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnNaviPrev_MouseDown);
            this.BtnNaviPrev.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnNaviPrev_MouseUp);
            // 
            // MyPaperForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1008, 845);
            this.Controls.Add(this.BtnNaviNext);
            this.Controls.Add(this.BtnNaviPrev);
            this.Controls.Add(this.Navigation);
            this.DoubleBuffered = true;
            this.Name = "MyPaperForm";
            this.Text = "북누리 PC용 전자책뷰어";
            this.Load += new System.EventHandler(this.MyPaperForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MyPaperForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MyPaperForm_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyPaperForm_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyPaperForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyPaperForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MyPaperForm_MouseUp);
            this.MenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BtnNaviNext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnNaviPrev)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        

		/// <summary>
		/// 生成 MyPaperForm。
		/// </summary>
		public MyPaperForm()
		{
			//
			// Windows窗体设计器支持所必需的
			//
			InitializeComponent();

            m_nCurrPageNaviIndex = 1;

            // The window has no system frame; dragging it is handled by the _MoveForm methods
            // further down.
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Normal;

            /// <summary>
            /// 屏幕大小
            /// </summary>
            reCalcRegion();

            // Creates the shelf panels before Load runs; clearBookcaseLine, reached from
            // createBookItemViews, uses mBookcaseLine0 and mBookcaseLine1 without a null check.
            createBookcaseLine();            

            // The notice check runs from the message loop half a second after construction rather
            // than inside the constructor.
            mNotiTimerLoad.Interval = 500;
            mNotiTimerLoad.Tick += new EventHandler(this._NotiLoad_Timer);
            mNotiTimerLoad.Enabled = true;

            // Applies the size from reCalcRegion; for example, 6 columns and 3 rows give 984 by
            // 812.
            this.Size = new System.Drawing.Size(mScreenWidth, mScreenHeight);

            // All drawing goes through OnPaint on a double-buffered surface, and ResizeRedraw
            // repaints the whole client whenever the size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            UpdateStyles();
		}

        /// <summary>
        /// Only stores the derived size; callers must set Size and call reInitControl themselves.
        /// Example with 6 columns and 3 rows: width 42 + 900 + 42 = 984, height 40 + 630 + 30 + 112
        /// = 812.
        /// </summary>
        private void reCalcRegion()
        {
            Mgmt.Manager mgr = Mgmt.Manager.getInstance();

            /// <summary>
            /// 屏幕大小
            /// 왼쪽 여백(42) + (书架的列数*150) + 오른쪽 여백(42) = width,
            /// 상단여백(40) + 책꽂이 + 책장(30) + 하단(112)
            /// </summary>
            this.mScreenWidth = 42 + mgr.mConfigData.mBookcaseCol * 150 + 42;
            this.mScreenHeight = 40 + mgr.mConfigData.mBookcaseRow * 210 + 30 + 112;
        }


        /// <summary>
        /// Returns the panel for a zero-based row index, or null for any index outside 0 to 4;
        /// createBookItemViews skips rows for which it gets null.
        /// </summary>
        private LinePanel getBookcaseLine(int nIndex)
        {
            switch (nIndex)
            {
                case 0: return mBookcaseLine0;
                case 1: return mBookcaseLine1;
                case 2: return mBookcaseLine2;
                case 3: return mBookcaseLine3;
                case 4: return mBookcaseLine4;
            }
            return null;
        }

        /// <summary>
        /// Creates each of the five shelf panels on the first call only, and on every call resets
        /// their width to 150 px per configured column. The panels sit at x 42, starting at y 78
        /// and placed every 210 px (78, 288, 498, 708, 918). Each is 172 px high, matching the book
        /// view height. All five exist whatever the row count; clearBookcaseLine hides the unused
        /// ones.
        /// </summary>
        private void createBookcaseLine()
        {
            Mgmt.Manager mgr = Mgmt.Manager.getInstance();
            int width = mgr.mConfigData.mBookcaseCol * 150;

            if (mBookcaseLine0 == null)
            {
                mBookcaseLine0 = new LinePanel();
                this.mBookcaseLine0.BackColor = System.Drawing.Color.Transparent;
                this.mBookcaseLine0.Location = new System.Drawing.Point(42, 78);
                this.mBookcaseLine0.Name = "flowLayoutPanel1";
                this.mBookcaseLine0.TabIndex = 27;
                this.mBookcaseLine0.MouseDown += new MouseEventHandler(this.BookcaseLine_MouseDown);
                this.mBookcaseLine0.MouseMove += new MouseEventHandler(this.BookcaseLine_MouseMove);
                this.mBookcaseLine0.MouseUp += new MouseEventHandler(this.BookcaseLine_MouseUp);
                Controls.Add(this.mBookcaseLine0);
            }
            mBookcaseLine0.Size = new System.Drawing.Size(width, 172);

            if (mBookcaseLine1 == null)
            {
                mBookcaseLine1 = new LinePanel();
                this.mBookcaseLine1.BackColor = System.Drawing.Color.Transparent;
                this.mBookcaseLine1.Location = new System.Drawing.Point(42, 288);
                this.mBookcaseLine1.Name = "flowLayoutPanel1";
                this.mBookcaseLine1.TabIndex = 27;
                this.mBookcaseLine1.MouseDown += new MouseEventHandler(this.BookcaseLine_MouseDown);
                this.mBookcaseLine1.MouseMove += new MouseEventHandler(this.BookcaseLine_MouseMove);
                this.mBookcaseLine1.MouseUp += new MouseEventHandler(this.BookcaseLine_MouseUp);
                Controls.Add(this.mBookcaseLine1);
            }
            mBookcaseLine1.Size = new System.Drawing.Size(width, 172);


            if (mBookcaseLine2 == null)
            {
                mBookcaseLine2 = new LinePanel();
                this.mBookcaseLine2.BackColor = System.Drawing.Color.Transparent;
                this.mBookcaseLine2.Location = new System.Drawing.Point(42, 498);
                this.mBookcaseLine2.Name = "flowLayoutPanel1";
                this.mBookcaseLine2.TabIndex = 27;
                this.mBookcaseLine2.MouseDown += new MouseEventHandler(this.BookcaseLine_MouseDown);
                this.mBookcaseLine2.MouseMove += new MouseEventHandler(this.BookcaseLine_MouseMove);
                this.mBookcaseLine2.MouseUp += new MouseEventHandler(this.BookcaseLine_MouseUp);
                Controls.Add(this.mBookcaseLine2);
            }
            mBookcaseLine2.Size = new System.Drawing.Size(width, 172);

            if (mBookcaseLine3 == null)
            {
                mBookcaseLine3 = new LinePanel();
                this.mBookcaseLine3.BackColor = System.Drawing.Color.Transparent;
                this.mBookcaseLine3.Location = new System.Drawing.Point(42, 708);
                this.mBookcaseLine3.Name = "flowLayoutPanel1";
                this.mBookcaseLine3.TabIndex = 27;
                this.mBookcaseLine3.MouseDown += new MouseEventHandler(this.BookcaseLine_MouseDown);
                this.mBookcaseLine3.MouseMove += new MouseEventHandler(this.BookcaseLine_MouseMove);
                this.mBookcaseLine3.MouseUp += new MouseEventHandler(this.BookcaseLine_MouseUp);
                Controls.Add(this.mBookcaseLine3);
            }
            mBookcaseLine3.Size = new System.Drawing.Size(width, 172);

            if (mBookcaseLine4 == null)
            {
                mBookcaseLine4 = new LinePanel();
                this.mBookcaseLine4.BackColor = System.Drawing.Color.Transparent;
                this.mBookcaseLine4.Location = new System.Drawing.Point(42, 918);
                this.mBookcaseLine4.Name = "flowLayoutPanel1";
                this.mBookcaseLine4.TabIndex = 27;
                this.mBookcaseLine4.MouseDown += new MouseEventHandler(this.BookcaseLine_MouseDown);
                this.mBookcaseLine4.MouseMove += new MouseEventHandler(this.BookcaseLine_MouseMove);
                this.mBookcaseLine4.MouseUp += new MouseEventHandler(this.BookcaseLine_MouseUp);
                Controls.Add(this.mBookcaseLine4);
            }
            mBookcaseLine4.Size = new System.Drawing.Size(width, 172);            
        }


        /// <summary>
        /// Empties every shelf panel and shows rows 2 to 4 only when the configured row count
        /// reaches them; for example, 3 rows shows panel 2 and hides panels 3 and 4. Clearing a
        /// panel's Controls does not dispose the views; createBookItemViews does that through
        /// m_listBookView.
        /// </summary>
        private void clearBookcaseLine()
        {
            Manager mgr = Manager.getInstance();
            mBookcaseLine0.Controls.Clear();
            mBookcaseLine1.Controls.Clear();

            if (mBookcaseLine2 != null)
            {
                mBookcaseLine2.Controls.Clear();
            }
            if (mgr.mConfigData.mBookcaseRow < 3)
            {
                mBookcaseLine2.Hide();
            }
            else
            {
                mBookcaseLine2.Show();
            }


            if (mBookcaseLine3 != null)
            {
                mBookcaseLine3.Controls.Clear();
            }
            if (mgr.mConfigData.mBookcaseRow < 4)
            {
                mBookcaseLine3.Hide();
            }
            else
            {
                mBookcaseLine3.Show();
            }


            if (mBookcaseLine4 != null)
            {
                mBookcaseLine4.Controls.Clear();
            }
            if (mgr.mConfigData.mBookcaseRow < 5)
            {
                mBookcaseLine4.Hide();
            }
            else
            {
                mBookcaseLine4.Show();
            }
        }


        /// <summary>
        /// Rebuilds the layout after the grid size changes. Dropping the cached background forces
        /// OnPaint to redraw it at the new size. The shelf panels are then resized, and the menu,
        /// shortcut bar and preference panel are created on the first call and re-fitted on every
        /// call.
        /// </summary>
        private void reInitControl()
        {
            if (mCacheGg != null)
            {
                mCacheGg.Dispose();
                mCacheGg = null;
                Invalidate();
            }

            createBookcaseLine();


            // 메뉴 버튼 컨트롤을 생성.
            if (mMenuControls == null)
            {
                mMenuControls = new MenuControl(this);
                // Starts shifted up by mMinHeight, the same hidden position _TimerMenuCtrlShow
                // returns it to.
                mMenuControls.Location = new System.Drawing.Point(0, -MenuControl.mMinHeight);
                mMenuControls.Size = new System.Drawing.Size(mScreenWidth, MenuControl.mHeight);
                mMenuControls.BackColor = System.Drawing.Color.Transparent;
                Controls.Add(mMenuControls);
                mMenuControls.BringToFront();
                mMenuControls.Show();
            }
            mMenuControls.initControl(mScreenWidth, mScreenHeight);

            if (mShortControls == null)
            {
                mShortControls = new ShortcutControl(this);
                mShortControls.Location = new System.Drawing.Point(0, mScreenHeight - 112);
                mShortControls.Size = new System.Drawing.Size(mScreenWidth, 112);
                mShortControls.BackColor = System.Drawing.Color.Transparent;
                Controls.Add(mShortControls);

                // The shortcut bar's content depends on the menu's selected category, so the menu
                // control must already exist here.
                mShortControls.createControl(mMenuControls.getSelectCategoryIndex());
                mShortControls.BringToFront();
                mShortControls.Show();
            }

            // Re-anchored on every call because the window height changes with the row count.
            mShortControls.Location = new System.Drawing.Point(0, mScreenHeight - 112);     
            mShortControls.initControl(mScreenWidth, mScreenHeight);

            // Both arrows are centred on their 100 px image height; a height of 812 gives y 356.
            // Next sits 41 px in from the right edge.
            BtnNaviPrev.Location = new System.Drawing.Point(1, (mScreenHeight - 100) / 2);
            BtnNaviNext.Location = new System.Drawing.Point(mScreenWidth - 41, (mScreenHeight - 100) / 2);

            
            // 도서관 환경설정창.
            if (mPrefCtrl == null)
            {
                mPrefCtrl = new PrefControl(this);
                this.mPrefCtrl.Location = new System.Drawing.Point(100, 100);
                this.mPrefCtrl.Name = "threadContainer1";
                this.mPrefCtrl.Size = new System.Drawing.Size(PrefControl.mDefWidth, PrefControl.mDefHeight);
                Controls.Add(this.mPrefCtrl);
                this.mPrefCtrl.BringToFront();

                // Created hidden; showPreference and showPreferenceWidthCategory centre and show
                // it.
                this.mPrefCtrl.Hide();
            }
        }

        /// <summary>
        /// Public hook that rebuilds the shortcut bar for the menu's current category.
        /// </summary>
        public void createShortcutMenu()
        {
            this.mShortControls.createControl(this.mMenuControls.getSelectCategoryIndex());
        }

		/// <summary>
		/// 부르기
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MyPaperForm_Load(object sender, EventArgs e)
		{
			// Order matters here: reInitControl creates the menu and shortcut controls that the
			// login branch below uses, so the shelf is filled only after them.
			Manager mgr = Manager.getInstance();

			// The icon is read from the program folder; a missing file makes the Icon constructor
			// throw here.
			Icon = new Icon( ConfigPath.m_defProcExePath + @"\reader.ico" ); 
			Text = mgr.getStringTable(8225);
			reInitControl();
			showPageNavigation(mgr.mConfigData.mIsPageNaviShow);

            // 화면의 중앙에 위치시키자.
            System.Windows.Forms.Screen win_screen = System.Windows.Forms.Screen.FromPoint(new Point(this.Left, this.Top));
            // For example, a 1920 by 1080 screen and a 984 by 812 window give the position (468,
            // 134).
            int screen_x;
            int screen_y;

            Rectangle rct_win_screen = win_screen.Bounds;
            screen_x = (rct_win_screen.Width - mScreenWidth) / 2;
            screen_y = (win_screen.Bounds.Height - mScreenHeight) / 2;


            // 위치를 계산 후 할당하자.
			Location = new System.Drawing.Point( screen_x, screen_y );



            // When logged in, the full web shelf is loaded, sorted latest first and the arrows
            // follow the current page. When logged out, the PC shelf is shown in the order the
            // manager returns it and both arrows are disabled. setDefaultSort already builds the
            // views, so the createBookItemViews that follows it builds the same page again.
            BookItemsUser.UserCategoryMgr  category_mgr = Mgmt.Manager.getInstance().mUserCategoryMgr;
			if( mgr.IsLogin )
			{
				mMenuControls.doLoginBtnStatus( true );
                
				// The list is loaded only when none is held yet, so the current list and page
				// survive a repeated Load.
				if( this.m_listBook == null )
				{
					m_listBook = category_mgr.getBookListOnWebPaper();			// 전체 리스트
					setDefaultSort();
                    createBookItemViews();
				}

                mMenuControls.setPaperName(mgr.mPaperName);
				setUIPageNavigation( m_nCurrPageNaviIndex );
			}
            else
            {
				mMenuControls.doLoginBtnStatus( false );

				if( m_listBook == null )
				{
                    m_listBook = category_mgr.getBookListOnPCPaper(); 				// pc paper
                    createBookItemViews();
				}

                mMenuControls.setPaperName(mgr.mPaperName);
                setUIPageNavigation(-1);
            }

            _initUITextByLocale();
            addCatetoryName();
		}

        /// <summary>
        /// 서버에서 내려올수도 있는 NOTI메시지를 읽기 위해 이벤트를 도우미 창.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _NotiLoad_Timer(object sender, EventArgs e)
        {
            // Runs its body once: the flag and the disabled timer together stop any later tick.
            // With no user id, or with the local "pc" id, no request is made. A positive result
            // from getNoti opens a modal notice window for the returned body address, with the
            // user id appended as an id query parameter.
            if (m_bNotiStartLoad)
            {
                m_bNotiStartLoad = false;
                this.mNotiTimerLoad.Enabled = false;

                string mivaLiaId = Manager.getInstance().MivaliaId;
                if (mivaLiaId.Equals("") || mivaLiaId.Equals("pc"))
                {
                    // 로그인한 상황이 아니면, NOTI메시지를 확인하지 않는다.
                    return;
                }

                string outMessage = "";
                string outUrl = "";
                string outBody = "";

                int ret = ServerManager.getNoti(out outMessage, out outUrl, out outBody);

                if (ret > 0)
                {
                    outBody = outBody + "?id=" + Manager.getInstance().MivaliaId;

                    NotiForm notiForm = new NotiForm(this.Location.X, this.Location.Y, this.Width, this.Height, outBody);
                    notiForm.ShowDialog();
                }
            }
        }

		/// <summary>
		/// Resets paging to page 1 and sets the window start to 0, which tells calcPageNavi to
		/// rebuild its labels on its next call. It also drops the list and the selection, and
		/// restores date sorting with all three direction flags set. Callers must load a new list
		/// afterwards; until then createBookItemViews returns early on the null list.
		/// </summary>
		private void _initValue()
		{
			m_nCurrPageNaviIndex = 1;
			m_nStartPageNaviIndex = 0;

            this.m_listBook = null;
            this.mSelectBookItemView = null;

			mMenuControls.mSortType = EM_PaperSortType.PaperSortType_Date;
			mMenuControls.mSortTypeDateDn = true;
			mMenuControls.mSortTypeTitleDn = true;
			mMenuControls.mSortTypeAuthorDn = true;            
		}

		/// <summary>
		/// 应用程序正在退出，所以正在执行必要的露出。
		/// </summary>
		protected override void DestroyHandle()
		{
			base.DestroyHandle();
        }



		/// <summary>
		/// Releases every Book in the current list and the cached background, and resets paging and
		/// sort state before the handle is destroyed. The sort flags live on mMenuControls, so this
		/// relies on reInitControl having created it.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
            m_nCurrPageNaviIndex = 1;
            m_nStartPageNaviIndex = 0;

            if (m_listBook != null)
            {
                foreach (Book aBook in m_listBook)
                {
                    aBook.Dispose();
                }
                m_listBook.Clear();
            }
            this.mSelectBookItemView = null;

			mMenuControls.mSortType = EM_PaperSortType.PaperSortType_Date;
			mMenuControls.mSortTypeDateDn = true;
			mMenuControls.mSortTypeTitleDn = true;
			mMenuControls.mSortTypeAuthorDn = true;            

            this.mCacheGg.Dispose();

			base.DestroyHandle();
		}

        /// <summary>
        /// The background is composed once into mCacheGg at the current window size and reused on
        /// every later paint; reInitControl discards it so the next paint rebuilds it after a
        /// resize.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            /// <summary>
            /// 그림을 그리기 위해 화면의 중간에 있는 살을 그대로두고 위와 아래의 세로 줄의 이미지와 다른 이미지를 그에 따라 책꽂이 배치의 수가 존재한다.
            /// </summary>
            if (mCacheGg == null)
            {
                Manager mgr = Manager.getInstance();

                mCacheGg = new Bitmap(mScreenWidth, mScreenHeight);
                Graphics mGg = Graphics.FromImage(mCacheGg);

                Bitmap bgImage = Properties.Resources.MP_Bg_Tile;

                int sizeW = bgImage.Width;
                int sizeH = bgImage.Height;
                // Tile counts round up so partial tiles still cover the last column and row; for
                // example, a 984 px width with a 100 px tile needs 10 columns.
                int nColumnCount = mScreenWidth / sizeW;
                if (mScreenWidth % sizeW > 0)
                {
                    nColumnCount++;
                }
                int nRowCount = mScreenHeight / sizeH;
                if (mScreenHeight % sizeH > 0)
                {
                    nRowCount++;
                }

                for (int i = 0; i < nColumnCount; i++)
                {
                    for (int j = 0; j < nRowCount; j++)
                    {
                        mGg.DrawImage(bgImage, i * sizeW, j * sizeH, sizeW, sizeH);
                    }
                }

                /// <summary>GG 해제.</summary>
                bgImage.Dispose(); bgImage = null;

                /// <summary>왼쪽 위의 이미지.</summary>
                Bitmap image_bg_lt = Properties.Resources.MP_Bg_LT;

                /// <summary>위쪽의 일부 가로 부분의 필요한 이미지.</summary>
                Bitmap image_bg_t = Properties.Resources.MP_Bg_T;

                /// <summary>두 개 부분의 오른쪽의 이미지.</summary>
                Bitmap image_bg_ut = Properties.Resources.MP_Bg_RT;

                /// <summary>필요한 잎의 이미지.</summary>
                Bitmap image_bg_l = Properties.Resources.MP_Bg_L;

                /// <summary>두 부분이 오른쪽에있는 이미지 .</summary>
                Bitmap image_bg_r = Properties.Resources.MP_Bg_R;

                int width_bg_lt = image_bg_lt.Width;
                int height_bg_lt = image_bg_lt.Height;
                mGg.DrawImage(image_bg_lt, 0, 0, width_bg_lt, image_bg_lt.Height);

                int image_bg_t_w = image_bg_t.Width;
                int image_bg_t_h = image_bg_t.Height;
                // The top strip fills the gap between the two corner images, rounding up so the
                // last piece may run under the right corner, which is drawn next and covers the
                // overlap.
                int bg_t_w = mScreenWidth - image_bg_lt.Width - image_bg_ut.Width;
                int bgImage_bg_t_w_Count = bg_t_w / image_bg_t_w;
                if ((bg_t_w % image_bg_t_w) > 0) { bgImage_bg_t_w_Count++; }
                for (int i = 0; i < bgImage_bg_t_w_Count; i++)
                {
                    mGg.DrawImage(image_bg_t, width_bg_lt + (i * image_bg_t_w), 0, image_bg_t_w, image_bg_t_h);
                }

                mGg.DrawImage(image_bg_ut, mScreenWidth - image_bg_ut.Width, 0, image_bg_ut.Width, image_bg_ut.Height);

                int image_l_h = image_bg_l.Height;
                int image_l_w = image_bg_l.Width;
                // Left edge pieces start just below the top-left corner and repeat to the bottom,
                // again with a rounded-up count.
                int cp_l_h = mScreenHeight - image_bg_lt.Height;
                int var_l_h = cp_l_h / image_l_h;
                if ((cp_l_h % image_l_h) > 0) { var_l_h++; }
                for (int i = 0; i < var_l_h; i++)
                {
                    mGg.DrawImage(image_bg_l, 0, height_bg_lt + i * image_l_h, image_l_w, image_l_h);
                }

                int image_r_h = image_bg_r.Height;
                int image_r_w = image_bg_r.Width;
                // The piece count comes from the height below the top-right corner, while each
                // piece is placed with the left piece's height, image_l_h, as its starting y.
                int cp_r_h = mScreenHeight - image_bg_ut.Height;
                int var_r_h = cp_r_h / image_r_h;
                if ((cp_r_h % image_r_h) > 0) { var_r_h++; }
                for (int i = 0; i < var_r_h; i++)
                {
                    mGg.DrawImage(image_bg_r, mScreenWidth - image_r_w, image_l_h + (i * image_r_h), image_r_w, image_r_h);
                }


                Bitmap imageCaseLine_L = Properties.Resources.MP_CaseLine_L;
                Bitmap imageCaseLine_C = Properties.Resources.MP_CaseLine_C;
                Bitmap imageCaseLine_R = Properties.Resources.MP_CaseLine_R;
                // One shelf-line image per grid cell, at x 42 + 150·col and y 250 + 210·row, just
                // under each row panel (78 + 172 = 250). The first column takes the left piece,
                // the last the right piece and the rest the centre piece. With a single column
                // only the left piece is drawn, because col 0 is tested first.
                for(int row=0; row < mgr.mConfigData.mBookcaseRow; row++)
                {
                    for (int col = 0; col < mgr.mConfigData.mBookcaseCol; col++)
                    {
                        if (col == 0)
                        {
                            mGg.DrawImage(imageCaseLine_L, 42, 250 + (210 * row), imageCaseLine_L.Width, imageCaseLine_L.Height);
                        }
                        else if (col == (mgr.mConfigData.mBookcaseCol - 1))
                        {
                            mGg.DrawImage(imageCaseLine_R, 42 + (150 * col), 250 + (210 * row), imageCaseLine_R.Width, imageCaseLine_R.Height);
                        }
                        else
                        {
                            mGg.DrawImage(imageCaseLine_C, 42 + (150 * col), 250 + (210 * row), imageCaseLine_C.Width, imageCaseLine_C.Height);
                        }
                    }
                }
                imageCaseLine_L.Dispose(); imageCaseLine_L = null;
                imageCaseLine_C.Dispose(); imageCaseLine_C = null;
                imageCaseLine_R.Dispose(); imageCaseLine_R = null;
            }
            if(mCacheGg != null)
            {
                g.DrawImage(mCacheGg, 0, 0, mScreenWidth, mScreenHeight);
            }


			// Only on the first paint: when the manager's help setting asks for it, a modal help
			// window opens over the form, whose shelf has been drawn by this point.
			if (m_bFirstPainting)
			{
				m_bFirstPainting = false;

				Manager mgr = Manager.getInstance();
				if (mgr.getHelpUI().isHelpUI_MyPaper())
				{
                    MyPaperHelpForm helpForm = new MyPaperHelpForm(this.Location.X, this.Location.Y, this.Width, this.Height);
                    helpForm.Owner = this;
                    helpForm.ShowDialog();
				}
			}
        }

		/// <summary>
		/// 페이지 네비게이션을 할당.
		/// </summary>
		/// <param name="nCurrPageIndex"></param>
		/// <param name="nTotalPageIndex"></param>
		private void calcPageNavi(Int32 nCurrPageIndex, Int32 nTotalPageIndex)
		{
			// Builds the strip of page labels in windows of m_nScreenMaxPageSize pages: << to the
			// first page, < to the previous window, up to five page numbers, > to the next window
			// and >> to the last page. A label index of 0 marks a disabled arrow, which
			// Navigation_MouseClick ignores.
			if (1 == nCurrPageIndex)
			{
				setUIPageNavigation(1);
			}

			Int32 nStartPageIndex = 1;

			this.m_nTotalPageNaviIndex = nTotalPageIndex;

			Int32 nPid;
			// A start of 0 means the strip has not been built for this list yet, so it is built
			// from page 1. Otherwise the window holding the current page is computed: page 7 gives
			// (7 − 1) / 5 = 1 and a start of 5·1 + 1 = 6, showing pages 6 to 10. If that window is
			// already shown, the labels are kept and only recoloured by changePage.
			if (this.m_nStartPageNaviIndex == 0)
			{
				this.m_nStartPageNaviIndex = 1;
			}
			else
			{			
				nCurrPageIndex -= 1;
				nPid = nCurrPageIndex / this.m_nScreenMaxPageSize;
				nStartPageIndex = this.m_nScreenMaxPageSize * nPid + 1;
				if (nStartPageIndex == this.m_nStartPageNaviIndex)
					return;
			}

			this.m_nStartPageNaviIndex = nStartPageIndex;

			Int32 nStartX = 0;
			Int32 nStartY = 0;

			// 초기화.
			this.Navigation.Controls.Clear();

            Label lblIndex_FF = new MyPaperNavigationLabel(1, " << ");
			Navigation.Controls.Add(lblIndex_FF);
			lblIndex_FF.BackColor = Color.Transparent;
			lblIndex_FF.Cursor = Cursors.Hand;
			lblIndex_FF.AutoSize = true;
			// GDI charset 129 is the Korean character set.
			lblIndex_FF.Font = new Font("NanumGothic", 10, FontStyle.Bold, GraphicsUnit.Point, 129);
			lblIndex_FF.ForeColor = Color.FromArgb(235, 210, 164);
			lblIndex_FF.Location = new Point(nStartX, nStartY);
			lblIndex_FF.Size = new Size(20, 20);
			lblIndex_FF.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Navigation_MouseClick);
			nStartX += lblIndex_FF.Width;
			nStartX += 5;

            Label lblIndex_Prev = null;
			// On the first window there is no earlier window, so < gets index 0 and an arrow
			// cursor. Otherwise it jumps to the last page of the previous window; a start of 6
			// gives page 5.
			if (nStartPageIndex == 1)
			{
                lblIndex_Prev = new MyPaperNavigationLabel(0, " < ");
				lblIndex_Prev.Cursor = Cursors.Arrow;
			}
			else
			{
                lblIndex_Prev = new MyPaperNavigationLabel(nStartPageIndex - 1, " < ");
				lblIndex_Prev.Cursor = Cursors.Hand;
			}
			Navigation.Controls.Add(lblIndex_Prev);
			lblIndex_Prev.BackColor = Color.Transparent;
			lblIndex_Prev.AutoSize = true;
            lblIndex_Prev.Font = new Font("NanumGothic", 10, FontStyle.Bold, GraphicsUnit.Point, 129);
            lblIndex_Prev.ForeColor = Color.FromArgb(235, 210, 164);
			lblIndex_Prev.Location = new Point(nStartX, nStartY);
			lblIndex_Prev.Size = new Size(20, 20);
			lblIndex_Prev.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Navigation_MouseClick);
			
            nStartX += lblIndex_Prev.Width;
			nStartX += 5;

			this.m_listPageNaviIndex.Clear();
            Label lblIndex;
			// Stops early on the last window; for example, 7 pages in total with a start of 6
			// creates labels 6 and 7 only. m_listPageNaviIndex keeps the labels in window order,
			// which changePage relies on when it maps a page number to a label with page % 5.
			for (Int32 i = 1; i <= this.m_nScreenMaxPageSize; i++)
			{
				if (nStartPageIndex > nTotalPageIndex)
					break;

                lblIndex = new MyPaperNavigationLabel(nStartPageIndex);
				this.Navigation.Controls.Add(lblIndex);
				lblIndex.BackColor = Color.Transparent;
				lblIndex.Cursor = Cursors.Hand;
				lblIndex.AutoSize = true;
                lblIndex.Font = new Font("NanumGothic", 10, FontStyle.Bold, GraphicsUnit.Point, 129);
				// The current page is drawn in black, the others in the beige text colour.
				if (this.m_nCurrPageNaviIndex == nStartPageIndex)
				{
                    // 선택한 페이지.
					lblIndex.ForeColor = Color.Black;
				}
				else
				{
                    // 선택하지 않은 페이지.
                    lblIndex.ForeColor = Color.FromArgb(235, 210, 164);
				}
				lblIndex.Location = new Point(nStartX, nStartY);
				lblIndex.Size = new Size(20, 20);
				lblIndex.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Navigation_MouseClick);

				this.m_listPageNaviIndex.Add(lblIndex);

				// Number labels advance by a fixed 20 px, while the arrows advance by their
				// auto-sized width plus 5 px.
				nStartX += 20;
				nStartPageIndex++;
			}


            Label lblIndex_Next = null;
			// After the loop, nStartPageIndex is the first page of the next window. If that is
			// beyond the total, > is disabled; otherwise it jumps there, so window 1 to 5 of 7
			// pages jumps to 6.
			if (nStartPageIndex > nTotalPageIndex)
			{
                lblIndex_Next = new MyPaperNavigationLabel(0, " > ");
				lblIndex_Next.Cursor = Cursors.Arrow;
			}
			else
			{
                lblIndex_Next = new MyPaperNavigationLabel(nStartPageIndex, " > ");
				lblIndex_Next.Cursor = Cursors.Hand;
			}
			Navigation.Controls.Add(lblIndex_Next);
			lblIndex_Next.BackColor = Color.Transparent;
			lblIndex_Next.AutoSize = true;
            lblIndex_Next.Font = new Font("NanumGothic", 10, FontStyle.Bold, GraphicsUnit.Point, 129);
            lblIndex_Next.ForeColor = Color.FromArgb(235, 210, 164);
			lblIndex_Next.Location = new Point(nStartX, nStartY);
			lblIndex_Next.Size = new Size(20, 20);
			lblIndex_Next.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Navigation_MouseClick);
			
            nStartX += lblIndex_Next.Width;
			nStartX += 5;

            Label lblIndex_NN = new MyPaperNavigationLabel(nTotalPageIndex, " >> ");
			Navigation.Controls.Add(lblIndex_NN);
			lblIndex_NN.BackColor = Color.Transparent;
			lblIndex_NN.Cursor = Cursors.Hand;
			lblIndex_NN.AutoSize = true;
            lblIndex_NN.Font = new Font("NanumGothic", 10, FontStyle.Bold, GraphicsUnit.Point, 129);
            lblIndex_NN.ForeColor = Color.FromArgb(235, 210, 164);
			lblIndex_NN.Location = new Point(nStartX, nStartY);
			lblIndex_NN.Size = new Size(20, 20);
			lblIndex_NN.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Navigation_MouseClick);
			
            nStartX += lblIndex_NN.Width;

            // The strip is centred horizontally from its accumulated width and placed 14 px above
            // the shortcut bar.
            int shortX = (mScreenHeight - ShortcutControl.mHeight) - 14;
            this.Navigation.Location = new Point((mScreenWidth - nStartX) / 2, shortX);
            this.Navigation.Size = new Size(nStartX, 20);
		}

        /// <summary>
        /// If a popup was open, preTranslateUserMsged closes it and still lets the same click
        /// change the page; only an open preference panel blocks it.
        /// </summary>
        private void Navigation_MouseClick(object sender, MouseEventArgs e)
        {
            if (!preTranslateUserMsged())
            {
                return;
            }

            MyPaperNavigationLabel mLabel = (MyPaperNavigationLabel)sender;

            int nIndex = mLabel.nIndex;
            if (nIndex == 0)
            {
                return;
            }
            if (nIndex == m_nCurrPageNaviIndex)
            {
                return;
            }

            changePage(nIndex);
        }


        /// <summary>
        /// Swaps the arrow images only; the click handlers check the page bounds themselves. −1
        /// disables both arrows (the logged-out state), and 1 disables Prev and enables Next. For
        /// any other value, Next is disabled when the stored current page equals the total page
        /// count.
        /// </summary>
        private void setUIPageNavigation(int nPageIndex)
        {
            if (nPageIndex == -1)
            {
                BtnNaviPrev.BackgroundImage = Properties.Resources.MP_Navi_Prev_Dis;
                BtnNaviNext.BackgroundImage = Properties.Resources.MP_Navi_Next_Dis;
            }
            else if (nPageIndex == 1)
            {
                BtnNaviPrev.BackgroundImage = Properties.Resources.MP_Navi_Prev_Dis;
                BtnNaviNext.BackgroundImage = Properties.Resources.MP_Navi_Next;

            }
            else if (m_nCurrPageNaviIndex == m_nTotalPageNaviIndex)
            {
                BtnNaviPrev.BackgroundImage = Properties.Resources.MP_Navi_Prev;
                BtnNaviNext.BackgroundImage = Properties.Resources.MP_Navi_Next_Dis;
            }
            else
            {
                BtnNaviPrev.BackgroundImage = Properties.Resources.MP_Navi_Prev;
                BtnNaviNext.BackgroundImage = Properties.Resources.MP_Navi_Next;
            }
        }

        /// <summary>
        /// Updates the arrows, moves the black highlight from the old page label to the new one,
        /// stores the new page and rebuilds the shelf. A label's slot is page % 5 with 0 mapped to
        /// 5, so page 7 uses slot 2, which is index 1 of the list. A missing slot throws, and the
        /// exception is swallowed, skipping only that recolour; createBookItemViews then rebuilds
        /// the strip if the page lies in another window.
        /// </summary>
        private void changePage(int nPageIndex)
        {
            setUIPageNavigation(nPageIndex);

            try
            {
                int mod1 = m_nCurrPageNaviIndex % this.m_nScreenMaxPageSize;
                if (mod1 == 0)
                {
                    mod1 = this.m_nScreenMaxPageSize;
                }
                Label pre = this.m_listPageNaviIndex[mod1 - 1];
                if (pre != null)
                {
                    pre.ForeColor = Color.FromArgb(235, 210, 164);
                }
            }
            catch (Exception)
            { }
            

            m_nCurrPageNaviIndex = nPageIndex;

            try
            {
                int mod2 = m_nCurrPageNaviIndex % this.m_nScreenMaxPageSize;
                if (mod2 == 0)
                {
                    mod2 = this.m_nScreenMaxPageSize;
                }
                Label cur = this.m_listPageNaviIndex[mod2 - 1];
                if (cur != null)
                {
                    cur.ForeColor = Color.Black;
                }
            }
            catch (Exception)
            { }

            createBookItemViews();
            return;
        }

        /// <summary>
        /// Steps back one page unless already on page 1; the bound is checked here, not by the
        /// arrow image.
        /// </summary>
        private void BtnNaviPrev_MouseClick(object sender, MouseEventArgs e)
        {
            if (!preTranslateUserMsged())
            {
                return;
            }

            if (m_nCurrPageNaviIndex <= 1)
            {
                return;
            }
            int pageIndex = m_nCurrPageNaviIndex;
            pageIndex--;
            changePage(pageIndex);
        }

        /// <summary>
        /// Steps forward one page unless already on the last page recorded by calcPageNavi.
        /// </summary>
        private void BtnNaviNext_MouseClick(object sender, MouseEventArgs e)
        {
            if (!preTranslateUserMsged())
            {
                return;
            }

            if (m_nCurrPageNaviIndex >= m_nTotalPageNaviIndex)
            {
                return;
            }
            int pageIndex = m_nCurrPageNaviIndex;
            pageIndex++;
            changePage(pageIndex);
        }

		/// <summary>
		/// Shows or hides only the page-number strip; the side arrows stay as they are.
		/// </summary>
		public void showPageNavigation(bool bShow)
		{
			if (bShow)
			{
				Navigation.Show();
			}
			else
			{
				Navigation.Hide();
			}
        }
        

        private void BtnNaviNext_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void BtnNaviNext_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void BtnNaviPrev_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void BtnNaviPrev_MouseUp(object sender, MouseEventArgs e)
        {
        }


          
        /// <summary>
        /// 버전 별로 북리스트에검색된 북을 볼 수 있다.
        /// </summary>
        private void createBookItemViews()
        {
            // Clearing the shelves and disposing the previous views happen before the null and
            // empty checks, so an empty list leaves empty shelves and an unchanged page strip.
            clearBookcaseLine();
            foreach (Panel oldView in m_listBookView)
            {
                oldView.Dispose();
            }
            m_listBookView.Clear();

            List<Book> list_book = this.m_listBook;
            if (list_book == null)
            {
                return;
            }
            if (list_book.Count == 0)
            {
                return;
            }
            Manager mgr = Manager.getInstance();

            // Books per page is rows times columns, and the page count rounds up. For example, 23
            // books on a 3 by 6 shelf give 18 per page and 2 pages, with page 2 holding 5 books.
            int nPageNaviMod = mgr.mConfigData.mBookcaseRow * mgr.mConfigData.mBookcaseCol;
            int nCountBook = list_book.Count;
            int nTotalPageIndex = nCountBook / nPageNaviMod;
            if ((nCountBook % nPageNaviMod) > 0)
            {
                nTotalPageIndex++;
            }

            // Must run before the loop so that m_nTotalPageNaviIndex and the label strip match the
            // list being shown.
            calcPageNavi(this.m_nCurrPageNaviIndex, nTotalPageIndex);
            
            int left_offset = 0;
            int top_offset = 0;

            // Index of the first book on the current page; page 2 with 18 books per page starts at
            // index 18.
            int startPageNaviIndex = ((m_nCurrPageNaviIndex - 1) * nPageNaviMod);
            
            for (int i=0; i<mgr.mConfigData.mBookcaseRow; i++) {
                LinePanel mLinePanel = getBookcaseLine(i);
                
                if(mLinePanel != null)
                {
                    for (int j = 0; j < mgr.mConfigData.mBookcaseCol; j++)
                    {
                        Book bookItem = null;
                        // Past the end of the list the indexer throws and the method returns,
                        // which is how a partial last page stops filling; a null entry stops it in
                        // the same way.
                        try{
                            bookItem = list_book[startPageNaviIndex];
                        }
                        catch(Exception)
                        {
                            return;
                        }
                        if (bookItem == null)
                        {
                            return;
                        }
                        startPageNaviIndex++;

                        // Row and column are passed one-based; showGroupBookInfo reads them back
                        // to place the group popup.
                        Panel panel_book = new BookItemView(bookItem, mgr, i + 1, j + 1);
                        mLinePanel.Controls.Add(panel_book);
                        m_listBookView.Add(panel_book);

                        panel_book.BackColor = System.Drawing.Color.Transparent;
                        panel_book.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        panel_book.Cursor = System.Windows.Forms.Cursors.Hand;
                        panel_book.Location = new System.Drawing.Point(left_offset, top_offset);
                        panel_book.Name = "bookItemView";
                        panel_book.Size = new System.Drawing.Size(150, 172);
                        panel_book.MouseClick += new System.Windows.Forms.MouseEventHandler(BookItemView_MouseClick);
                        panel_book.MouseDown += new MouseEventHandler(this.BookItemView_MouseDown);
                        panel_book.MouseMove += new MouseEventHandler(this.BookItemView_MouseMove);
                        panel_book.MouseUp += new MouseEventHandler(this.BookItemView_MouseUp);
                        panel_book.ContextMenuStrip = MenuStrip1;

                        // Each view gets its own tooltip with the book title, disposed together
                        // with the view so rebuilding pages leaves no tooltips behind.
                        System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
                        toolTip1.SetToolTip(panel_book, bookItem.getTitle());
                        panel_book.Disposed += (s, ev) => toolTip1.Dispose();
                        left_offset += 150;
                    }
                }
                // Each row starts again at the left edge of its own panel.
                left_offset = 0;
            }
        }


        private void syncPaper(bool isReload)
        {
            // With isReload, the shelf and paging state are reset before the modal sync window
            // runs. Afterwards the manager reloads, the web shelf is taken and sorted (which
            // rebuilds the shelf) and the category names are refreshed. The category preference
            // panel is shown last, which happens only when logged in.
            if (isReload)
            {
                this.clearBookcaseLine();
                this._initValue();
            }
            
            SynchForm synchForm = new SynchForm(isReload, this.Location.X, this.Location.Y, this.Width, this.Height);
            synchForm.Owner = this;
            synchForm.ShowDialog();

            {
                Manager mgr = Manager.getInstance();
                mgr.reLoad();

                this.m_listBook = mgr.mUserCategoryMgr.getBookListOnWebPaper();
                this.setDefaultSort();
                this.addCatetoryName();
            }
            showPreferenceWidthCategory(true);      // 카테고리리스트를나타내는 기본설정.
            return;
        }

		
        /**
         * 동기화 화면이 닫혔을 때 발생하는 이벤트
         */
        public void synchPaper_Done()
        {
            // −1 selects the whole web shelf, so after a sync the shelf shows all books from page
            // 1.
            this.doChangeCategory(-1);      // 전체 도서
        }



        private void syncUser(bool isReload)
        {
            // Unlike syncPaper there is no sync window; with isReload the manager reloads and the
            // paper name is refreshed. The list comes from the book container for the menu's
            // selected category and is shown without sorting.
            if (isReload)
            {
                this.clearBookcaseLine();

                this._initValue();

                Manager mgr = Manager.getInstance();
                mgr.reLoad();

                this.mMenuControls.setPaperName(Manager.getInstance().mPaperName);
            }

            int selectedCategoryIndex = this.mMenuControls.getSelectCategoryIndex();
            m_listBook = Manager.getInstance().getBookContainer().getBookList(selectedCategoryIndex);
            createBookItemViews();

            Invalidate();
        }


        /// <summary>
        /// 윈도우가 특정 페이지 이동 버튼을 누르면
        /// </summary>
		private void movePageNaviLeft()
		{
			// Same steps as changePage for one page back, except that the old label turns white
			// instead of beige and the arrow images are not touched. Page 1 is the lower bound.
			int nPageIndex = this.m_nCurrPageNaviIndex;
			nPageIndex -= 1;
			if (1 > nPageIndex)
				return;

            try
            {
                int mod1 = m_nCurrPageNaviIndex % this.m_nScreenMaxPageSize;
                if (mod1 == 0)
                {
                    mod1 = this.m_nScreenMaxPageSize;
                }
                Label pre = this.m_listPageNaviIndex[mod1 - 1];
                if (pre != null)
                {
                    pre.ForeColor = Color.White;
                }
            }
            catch (Exception)
            { }


            this.m_nCurrPageNaviIndex = nPageIndex;

            try
            {
                int mod2 = m_nCurrPageNaviIndex % this.m_nScreenMaxPageSize;
                if (mod2 == 0)
                {
                    mod2 = this.m_nScreenMaxPageSize;
                }
                Label cur = this.m_listPageNaviIndex[mod2 - 1];
                if (cur != null)
                {
                    cur.ForeColor = Color.Black;
                }
            }
            catch (Exception)
            { }


            createBookItemViews();
            return;
		}

		private void movePageNaviRight()
		{
			// Mirror of movePageNaviLeft; the upper bound is the total page count recorded by
			// calcPageNavi.
			int nPageIndex = this.m_nCurrPageNaviIndex;
			nPageIndex += 1;
			if (nPageIndex > this.m_nTotalPageNaviIndex)
				return;

            try
            {
                int mod1 = m_nCurrPageNaviIndex % this.m_nScreenMaxPageSize;
                if (mod1 == 0)
                {
                    mod1 = this.m_nScreenMaxPageSize;
                }
                Label pre = this.m_listPageNaviIndex[mod1 - 1];
                if (pre != null)
                {
                    pre.ForeColor = Color.White;
                }
            }
            catch (Exception)
            { }


            this.m_nCurrPageNaviIndex = nPageIndex;


            try
            {
                int mod2 = m_nCurrPageNaviIndex % this.m_nScreenMaxPageSize;
                if (mod2 == 0)
                {
                    mod2 = this.m_nScreenMaxPageSize;
                }
                Label cur = this.m_listPageNaviIndex[mod2 - 1];
                if (cur != null)
                {
                    cur.ForeColor = Color.Black;
                }
            }
            catch (Exception)
            { }

            createBookItemViews();
            return;
		}

        /// <summary>
        /// 팝업 메뉴가 떠 있는지 확인한다.
        /// </summary>
        /// <returns></returns>
        public bool preTranslateUserMsging()
        {
            // A query with no side effects: true when the preference panel, the group panel or the
            // sliding menu is up. Mouse-down handlers return early on true, so a press meant to
            // dismiss a popup does not start a drag or select a book.
            if (mIsShowPrefControlOnly)
            {
                return true;
            }

            if (mIsShowGroupBookControl)
            {
                return true;
            }

            if (mIsTimerMenuCtrlShow)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 팝업 메뉴를 모두 닫는다.
        /// </summary>
        /// <returns></returns>
        public bool preTranslateUserMsged()
        {
            // Closes at most one popup per call, in priority order. The preference panel is never
            // closed here; it makes the result false, so the caller drops the event. Otherwise the
            // group panel is hidden, or the menu slides up, and the result is true, so the caller
            // continues with its own action on the same click.
            if (mIsShowPrefControlOnly)
            {
                return false;
            }

            if (mIsShowGroupBookControl)
            {
                mIsShowGroupBookControl = false;
                mGroupBookCtrl.Hide();
                return true;
            }

            if (mIsTimerMenuCtrlShow)
            {
                mIsTimerMenuCtrlShow = false;
                this.mMenuControls.setShow(false);
                showMenuControl(false);
                return true;
            }
                        
            return true;
        }


		private void BookItemView_MouseDown(object sender, MouseEventArgs e)
		{
            // Skipped while a popup is open. A right press records the view for the Delete menu
            // item, and any other button clears that record.
            if (preTranslateUserMsging())
            {
                return;
            }

			// 우클릭을 했을 때 오른쪽 버튼 메뉴 스트립이 보이도록 하기 위해  MouseDown에서 처리함
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.mSelectBookItemView = (BookItemView)sender;
			}
			else
			{
				this.mSelectBookItemView = null;
			}
		}

		private void BookItemView_MouseMove(object sender, MouseEventArgs e)
		{
		}

		private void BookItemView_MouseUp(object sender, MouseEventArgs e)
		{
            // Opens the clicked book in this order: close a popup, skip right clicks, hand group
            // books to the group panel, refuse books already open, check read rights, download
            // missing content, show the adult notice, then start the viewer that fits the file
            // type.
            if (!preTranslateUserMsged())
            {
                return;
            }

		    // Takes focus back to the form after the click.
		    this.Select();

			BookItemView bookItemView = (BookItemView)sender;
			if (bookItemView == null)
			{
				return;
			}

            // 우클릭을 했을 때 오른쪽 버튼 메뉴 스트립이 보이도록 하기 때문에  MouseDown에서 처리하고 있기 때문에 이 곳에서는 무시
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				return;					// MenuItemDelBook_Click() 를 호출하지 않도록 강제.
			}

            // Group books are first synced in a modal window, then shown in the group panel at the
            // click point. The view is stored so that openBooks can refresh its cover after a
            // member book is downloaded.
            if (bookItemView.mBook.isGroup())
            {
                GrpBookInfoSynchForm grpBookCheckForm = new GrpBookInfoSynchForm((BookItemGroup)bookItemView.mBook);
                grpBookCheckForm.Owner = this;
                grpBookCheckForm.ShowDialog();


                this.showGroupBookInfo(bookItemView, e.X, e.Y);
                this.mSelectBookItemView = bookItemView;
                return;
            }

            Manager mgr = Manager.getInstance();


            // mShowBook marks a book already open in a viewer; instead of opening it again, the
            // matching viewer is brought forward.
            if (bookItemView.mBook.mShowBook)
            {
                System.Windows.Forms.MessageBox.Show(mgr.getStringTable(9605), mgr.getStringTable(8061));
                setFrontViewer(mgr, bookItemView.mBook);
                return;
            }

            string strReadMessage = "";
            string strPrintable = "";

            // A non-zero result blocks reading. A result of 1 shows a fixed string-table message,
            // and any other value shows the message the book supplied. strPrintable is kept for
            // the PDF command line.
            int ret = bookItemView.mBook.isReadableContent(out strReadMessage, out strPrintable, mgr);
            if (ret != 0)
            {
                if (ret == 1)
                {
				    System.Windows.Forms.MessageBox.Show( mgr.getStringTable(9282, 9222), mgr.getStringTable(8061) );
                    return;
                }

                System.Windows.Forms.MessageBox.Show(strReadMessage, mgr.getStringTable(8061));
                return;
            }


            // Missing content is downloaded in a modal window, and a cancelled or failed download
            // ends the click. On success the cover is reloaded and the view repainted so the shelf
            // shows it.
            if (!bookItemView.mBook.isExistContent())
            {
				// 업데이트
				DownloadBookForm downloadBookForm = new DownloadBookForm( bookItemView.mBook, this.Location.X, this.Location.Y, this.Width, this.Height );
				downloadBookForm.Owner = this;
				downloadBookForm.ShowDialog();
				if (downloadBookForm.mResultOk == false)
				{
					// 취소했거나, 실패했으면 리턴.
					return;
				}
				bookItemView.mBook.loadCover();
				bookItemView.Invalidate();	
            }
            bookItemView.mBook.loadMetadata();			// metadata.xml파일을 읽고 책 표지파일.jpg파일이 있는지 확인합니다.
	
            // The adult notice is modal, but its result is not read, so opening continues once it
            // closes.
            if (bookItemView.mBook.isAdult())
			{
				AdultAlertForm adultForm = new AdultAlertForm(Location.X, this.Location.Y, this.Width, this.Height);
				adultForm.Owner = this;
				adultForm.ShowDialog();
			}
			// Records the opened book and the current page with the manager before any viewer
			// starts.
			mgr.setBookItem( bookItemView.mBook, this.m_nCurrPageNaviIndex );

	        // 도서관 파일블록 읽기.
    		if( bookItemView.mBook.getFileType().Equals( "PDF" ) )				// pdf 문서인가?
	    	{
				// PDFs open in a separate program in the program folder. Its command line carries
				// the quoted file path, the language, a fixed zoom and background colour, and the
				// print permission from isReadableContent. DRM books also pass a rights key from
				// Data9, wrapped in escaped quotes. A failed process start is ignored without a
				// message.
				string uPdfExe = ConfigPath.m_defProcExePath + "\\pdf\\mivaLiaPdf.exe";
				string lang			= mgr.getLangCodeFromLocaleCode();

				
				// DRM이 있는가?
				if (bookItemView.mBook.isDRM())
				{
					string _rksum1		= ""; 
                    Data9.getRightsKey(out _rksum1, bookItemView.mBook.getDRM(), "", bookItemView.mBook.getMivaLiaKey(), mgr.mDeviceID);

					string pdfPrintFilePath = bookItemView.mBook.getDefRootPath() + bookItemView.mBook.getMivaLiaKey() + @".pdf";
					string cmd2 = "\"" + pdfPrintFilePath + "\" -lang " + lang + " -zoom 150 -bg-color #FF0000 -printable "+ strPrintable+ " -data9-key \\\"" + _rksum1 + "\\\"";

					try { Process.Start(new ProcessStartInfo(){FileName = uPdfExe, Arguments = cmd2, UseShellExecute = true, Verb = "open"}); } catch (Exception) { }
				}
				else
				{
					// DRM이 없습니다.
					string pdf_path = bookItemView.mBook.getDefRootPath() + bookItemView.mBook.getMivaLiaKey() + @".pdf";
					// Without DRM the key argument is the literal noDrm.
					string cmd2 = "\"" + pdf_path + "\" -lang " + lang + " -zoom 150 -bg-color #FF0000 -printable " + strPrintable + " -data9-key noDrm";

					try { Process.Start(new ProcessStartInfo(){FileName = uPdfExe, Arguments = cmd2, UseShellExecute = true, Verb = "open"}); } catch (Exception) { }
				}
			}
			else if( bookItemView.mBook.isContentType_ImgBook() )				// contents type 가 img 인가? 그렇다면 만화 타입이다.
			{
                // Image-content books use the cartoon viewer. Both in-process viewers are added to
                // the manager's list so that setFrontViewer and the close routines can find them.
                CatoonViewerForm cartoonForm = new CatoonViewerForm(bookItemView.mBook, this);
				mgr.addViewerForm( cartoonForm );
				cartoonForm.Show();
			}
			else
			{
				// 뷰어 화면을 보여준다.
				UViewerForm uviewer = new UViewerForm( bookItemView.mBook, this );				//this는 상위 폼
				mgr.addViewerForm( uviewer );
				uviewer.Show();
			}
        }


        /// <summary>
        /// 장바구니 정보를 암호화하여 구매 페이지를 브라우저로 연다.
        /// </summary>
        /// <param name="strBasketInfo"></param>
        public void buyBooks(string strBasketInfo)
        {
            // When called off the UI thread, it re-invokes itself synchronously on that thread and
            // returns.
            if (this.InvokeRequired)
            {
                buyBooksCallback d = new buyBooksCallback(buyBooks);
                this.Invoke(d, new object[] { strBasketInfo });
                return;
            }

            // The basket text is encrypted with a seed key from Data9, URL-encoded and appended to
            // the purchase address. That address is then passed as the argument of a newly started
            // external browser process.
            string encBasketInfo = "";
            string seedKey = "";
            Data9.getMivaliaSeedKey(out seedKey, "");
            Data9.encryptString(out encBasketInfo, strBasketInfo, seedKey);

            string strUrl = ConfigServerPath.m_defBuyBook_PrepareDetail + Data9.urlEncode(encBasketInfo);

            Process pBuy = new Process();
            pBuy.EnableRaisingEvents = false;
            pBuy.StartInfo.FileName = "iexplore";
            pBuy.StartInfo.Arguments = strUrl;
            pBuy.Start();
        }

        /// <summary>
        /// 그룹북에 속한 책을 연다.
        /// </summary>
        /// <param name="childBook"></param>
        /// <param name="isAdult"></param>
        /// <param name="isBuy"></param>
        public void openBooks(Book childBook, bool isAdult, bool isBuy)
        {
            // Opens a member of a group book and may be called from another thread, so it first
            // re-invokes itself on the UI thread. A null book is ignored.
            if (this.InvokeRequired)
            {
                openBooksCallback d = new openBooksCallback(openBooks);
                this.Invoke(d, new object[] { childBook, isAdult, isBuy });
                return;
            }

            if (childBook == null)
            {
                return;
            }

            Manager mgr = Manager.getInstance();
            // Member books are loaded here, before any of the checks below.
            childBook.load(mgr);

            if (childBook.mShowBook)
            {
                System.Windows.Forms.MessageBox.Show(mgr.getStringTable(9605), mgr.getStringTable(8061));
                setFrontViewer(mgr, childBook);
                return;
            }

            string strPrintable = "";
            string strReadMessage = "";

            int ret = childBook.isReadableContent(out strReadMessage, out strPrintable, mgr);
            // When the book cannot be read, the user is offered to buy it: isBuy picks which
            // message and title appear, and OK sends the parent group's basket to buyBooks. In
            // both cases nothing is opened.
            if (ret != 0)
            {
                string strMsg = "";
                if (isBuy)
                {
                    strMsg = "[" + childBook.m_strTitle + "]\n";
                    strMsg += mgr.getStringTable(9282, 9221);
                    if (DialogResult.OK == System.Windows.Forms.MessageBox.Show(strMsg, mgr.getStringTable(8070), MessageBoxButtons.OKCancel))
                    {
                        string basketInfo = childBook.mParentBook.getBasketInfo(mgr);
                        buyBooks(basketInfo);
                        return;
                    }
                }
                else
                {
                    strMsg = "[" + childBook.m_strTitle + "]\n";
                    strMsg += mgr.getStringTable(9282, 9224);
                    if (DialogResult.OK == System.Windows.Forms.MessageBox.Show(strMsg, mgr.getStringTable(8071), MessageBoxButtons.OKCancel))
                    {
                        string basketInfo = childBook.mParentBook.getBasketInfo(mgr);
                        buyBooks(basketInfo);
                    }
                }
                return;
            }

            // After a download, the cover is reloaded on the stored shelf view (the group view set
            // in BookItemView_MouseUp), not on the member book.
            if (!childBook.isExistContent())
            {
                DownloadBookForm downloadBookForm = new DownloadBookForm(childBook, this.Location.X, this.Location.Y, this.Width, this.Height);
                downloadBookForm.Owner = this;
                downloadBookForm.ShowDialog();
                if (downloadBookForm.mResultOk == false)
                {
                    // 취소했거나, 실패했으면 리턴.
                    return;
                }
                this.mSelectBookItemView.mBook.loadCover();
                this.mSelectBookItemView.Invalidate();
            }
            childBook.loadMetadata();

            // The adult notice here follows the caller's flag instead of the book's own isAdult.
            if (isAdult)
            {
                AdultAlertForm adultForm = new AdultAlertForm(Location.X, this.Location.Y, this.Width, this.Height);
                adultForm.Owner = this;
                adultForm.ShowDialog();
            }
            // From here on the steps match BookItemView_MouseUp: PDFs go to the external program,
            // image books to the cartoon viewer and everything else to UViewerForm.
            mgr.setBookItem(childBook, this.m_nCurrPageNaviIndex);

            if (childBook.getFileType().Equals("PDF"))				// pdf 문서인가?
            {
                string uPdfExe = ConfigPath.m_defProcExePath + "\\pdf\\mivaLiaPdf.exe";
                string lang = mgr.getLangCodeFromLocaleCode();

                if (childBook.isDRM())
                {
                    string _rksum1 = "";
                    Data9.getRightsKey(out _rksum1, childBook.getDRM(), "", childBook.getMivaLiaKey(), mgr.mDeviceID);

                    string pdfPrintFilePath = childBook.getDefRootPath() + childBook.getMivaLiaKey() + @".pdf";
                    string cmd2 = "\"" + pdfPrintFilePath + "\" -lang " + lang + " -zoom 150 -bg-color #FF0000 -printable " + strPrintable + " -data9-key \\\"" + _rksum1 + "\\\"";

                    try { Process.Start(new ProcessStartInfo() { FileName = uPdfExe, Arguments = cmd2, UseShellExecute = true, Verb = "open" }); } catch (Exception) { }
                }
                else
                {
                    string pdf_path = childBook.getDefRootPath() + childBook.getMivaLiaKey() + @".pdf";
                    string cmd2 = "\"" + pdf_path + "\" -lang " + lang + " -zoom 150 -bg-color #FF0000 -printable " + strPrintable + " -data9-key noDrm";

                    try { Process.Start(new ProcessStartInfo() { FileName = uPdfExe, Arguments = cmd2, UseShellExecute = true, Verb = "open" }); } catch (Exception) { }
                }
            }
            else if (childBook.isContentType_ImgBook())
            {
                CatoonViewerForm cartoonForm = new CatoonViewerForm(childBook, this);
                mgr.addViewerForm(cartoonForm);
                cartoonForm.Show();
            }
            else
            {
                UViewerForm uviewer = new UViewerForm(childBook, this);
                mgr.addViewerForm(uviewer);
                uviewer.Show();
            }
        }

        private void BookItemView_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the view recorded on the last right press and then clears the record, so a
        /// second Delete without a new right click does nothing.
        /// </summary>
        private void MenuItemDelBook_Click(object sender, EventArgs e)
        {
            if (this.mSelectBookItemView == null)
            {
                return;
            }
            _deleteBook(this.mSelectBookItemView);
            this.mSelectBookItemView = null;
        }


        /**
         * Group Book의 Information을 확인한다.
         */
        private bool getGroupBookInfo(out string outResultMsg, out string outResultValue)
        {
            // Asks the server for its time. The result is true only when the call succeeds and
            // returns a non-empty value; the message and the value come back through the out
            // parameters.
            outResultValue = "";
            outResultMsg = "";

            EM_ResultCode resultCode = ServerManager.getServerTime(out outResultMsg, out outResultValue);
            if (resultCode == EM_ResultCode.RC_InitCode_Succ)
            {
                if (!outResultValue.Equals(""))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 그룹북 컨트롤이 표시되지 않은 상태로 설정합니다.
        /// </summary>
        public void hideGroupBookCtrl()
        {
            // Clears the flag only, so preTranslateUserMsging stops treating the group panel as
            // open; the control itself is not hidden here.
            this.mIsShowGroupBookControl = false;
        }

        /**
         * 그룹북의 정보를 보여준다.
         */
        private bool showGroupBookInfo(BookItemView bookItemView, int mouseX, int mouseY)
        {
            // Converts the click point inside a shelf item to form coordinates: x = 41 + mouseX +
            // 150·(column − 1), y = mouseY + the row panel's top. For example, column 3, row 2 and
            // a click at (20, 30) give (361, 318). The popup is then pulled back to keep 40 px
            // from the right edge and 60 px from the bottom. Columns above 8 and rows above 5 get
            // no offset.
            int col = bookItemView.mColumn;
            int row = bookItemView.mRow;

            int x = 41 + mouseX;
            int y = mouseY;
            switch (row)
            {
                case 1: y += 78; break;
                case 2: y += 288; break;
                case 3: y += 498; break;
                case 4: y += 708; break;
                case 5: y += 918; break;
            }
            switch (col)
            {
                case 1: break;
                case 2: x = x + 150; break;
                case 3: x = x + 300; break;
                case 4: x = x + 450; break;
                case 5: x = x + 600; break;
                case 6: x = x + 750; break;
                case 7: x = x + 900; break;
                case 8: x = x + 1050; break;
            }

            // Book의 정보가 화면 밖으로 나가지 않게한다.
            if ((x + GrpBookControl.mDefWidth + 40) > this.Width)
            {
                x = this.Width - GrpBookControl.mDefWidth - 40;
            }
            if ((y + GrpBookControl.mDefHeight + 60) > this.Height)
            {
                y = this.Height - GrpBookControl.mDefHeight - 60;
            }

            // A new panel is created and added to Controls on each call, replacing the reference
            // held in mGroupBookCtrl.
            mGroupBookCtrl = new GrpBookControl(this);
            mGroupBookCtrl.Location = new System.Drawing.Point(x, y);
            mGroupBookCtrl.Name = "threadContainer1";
            mGroupBookCtrl.Size = new System.Drawing.Size(GrpBookControl.mDefWidth, GrpBookControl.mDefHeight);
            mGroupBookCtrl.showBook((BookItemGroup)bookItemView.mBook);
            Controls.Add(mGroupBookCtrl);
            mGroupBookCtrl.BringToFront();
            this.mIsShowGroupBookControl = true;
            mGroupBookCtrl.Show();            

            return true;
        }

        private bool showPdfViewer()
        {
            return true;
        }

		private void _deleteBook(List<BookItemView> listDelView)
		{
		}

		private void _deleteBook(BookItemView delView)
		{
			// Removes the book's keys from the manager and the book from the container, then
			// reloads and re-sorts the current category, which rebuilds the shelf. Category 1
			// removes both keys and passes the book's parent to deleteBook. Category 0 removes
			// only the identity key. Every other category removes both keys and passes its own
			// index.
			Manager mgr = Manager.getInstance();

			int selectCategoryIndex = mMenuControls.getSelectCategoryIndex();
			if (selectCategoryIndex == 1)
			{
				Book book = delView.mBook;
				// The view is disposed first; the Book object is kept in a local variable for the
				// removal calls.
				delView.Dispose();

				mgr.delIdentKeyB(book.m_strIdentKey);
				mgr.delMivaLiaKey(book.m_strMivaLiaKey);
				mgr.getBookContainer().deleteBook(book, book.m_parent);

				this.m_listBook = mgr.getBookContainer().getBookList(selectCategoryIndex);
				this.setDefaultSort();
				// setDefaultSort has already rebuilt the shelf, so addBookView builds the same
				// page once more.
				this.addBookView();
			}
			else
			{
				Book book = delView.mBook;
				delView.Dispose();

				if (selectCategoryIndex == 0)
				{
					mgr.delIdentKeyB(book.m_strIdentKey);
				}
				else
				{
					mgr.delIdentKeyB(book.m_strIdentKey);
					mgr.delMivaLiaKey(book.m_strMivaLiaKey);
				}
				mgr.getBookContainer().deleteBook(book, selectCategoryIndex);

				m_listBook = mgr.getBookContainer().getBookList(selectCategoryIndex);
				this.setDefaultSort();
				this.addBookView();
			}
		}

		private void addBookView()
		{
			// Rebuilds the shelf only when a list is held.
			if (this.m_listBook == null)
			{
				return;
			}

			this.createBookItemViews();
		}


        public void showPaperName()
        {
            // When logged out, this opens the login dialog instead. When logged in, the user's
            // page is opened in an external browser process, but only when the id is longer than
            // three characters; a four-letter id qualifies.
            Manager mgr = Manager.getInstance();
            if (!mgr.IsLogin)
            {
                logIn();
                return;
            }

            if (mgr.MivaliaId.Length > 3)
            {
                string strUrl = ConfigServerPath.m_defMivaLiaUrl + @"/" + mgr.MivaliaId;

                Process pImage = new Process();
                pImage.StartInfo.FileName = "iexplore";
                pImage.StartInfo.Arguments = strUrl;
                pImage.Start();
            }
        }


        /// <summary>
        /// 서비스 홈페이지를 브라우저로 보여준다.
        /// </summary>
        public void showMivaLia()
        {
            // Opens the service address from ConfigServerPath by starting an external browser
            // process.
            string strUrl = ConfigServerPath.m_defMivaLiaUrl;

            Process pImage = new Process();
            pImage.StartInfo.FileName = "iexplore";
            pImage.StartInfo.Arguments = strUrl;
            pImage.Start();
        }

		private void mPaperName_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            // Same behaviour as showPaperName, for a click on the paper-name element.
            Manager mgr = Manager.getInstance();
            if (!mgr.IsLogin)
            {
                logIn();
                return;
            }

            if (mgr.MivaliaId.Length > 3)
            {
                string strUrl = ConfigServerPath.m_defMivaLiaUrl + @"/" + mgr.MivaliaId;

                Process pImage = new Process();
                pImage.StartInfo.FileName = "iexplore";
                pImage.StartInfo.Arguments = strUrl;
                pImage.Start();
            }
		}



		private void MyPaperForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			System.Windows.Forms.Keys modifier = e.Modifiers;
		}

        /// <summary>
        /// Book容器列表区表格添加
        /// </summary>
		private void _importBooks()
		{
			// Imports e-book files chosen in a multi-select dialog into the container's category
			// 0.
			Manager mgr		= Manager.getInstance();
			Category	baseCategoty	= mgr.getBookContainer().getBPaperCategory( 0 );
			
			List<string>			listFiles	= new List<string>();
			System.Windows.Forms.OpenFileDialog dlgFile = new System.Windows.Forms.OpenFileDialog();

 			dlgFile.Filter = "epub files (*.epub;*.upub)|*.epub;*.upub";
			dlgFile.Multiselect = true;
			dlgFile.Title = mgr.getStringTable( 8072 );

			// Cancelling or closing the dialog leaves everything unchanged.
			DialogResult result = dlgFile.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				foreach (String file in dlgFile.FileNames )
				{
					listFiles.Add( file );
				}
			}
			else
			{
				return;
			}

            // 목록이 있는지 확인합니다.
            //
			bool	isImportFail	= false;
			string	strMessage		= mgr.getStringTable( 9241, 9242 );
			strMessage		= strMessage + "\n";

			foreach (string file in listFiles)
			{
				// Each file is registered on its own. A null result marks that file as failed and
				// adds its path to the error message, while the remaining files continue.
				Book book = BoolRegister.regItem("",mgr, file, ConfigValue.ThumImgWidth, ConfigValue.ThumImgHeight);
				if (book != null)
				{
					baseCategoty.addBookItem( 0, book );
				}
				else
				{
					strMessage += "\n[";
					strMessage += file;
					strMessage += "]";
					isImportFail = true;
				}
			}

			// A single message lists all failed files after the loop.
			if (isImportFail)
			{
				System.Windows.Forms.MessageBox.Show( strMessage, mgr.getStringTable( 8073 ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			// The category is saved with one retry. If both saves fail, the method returns before
			// the shelf is refreshed, though the registered books were already added to the
			// category in memory.
			if (!baseCategoty.savePC())
			{
				if (!baseCategoty.savePC())
				{
					return;
				}
			}


			// Imported books go to category 0, the PC entry of the menu (-2), so that entry is
			// selected and the shelf restarts at page 1.
			mMenuControls.setSelectCategoryIndex(-2);


            // Loads the container's category 0 list and sorts it, which rebuilds the shelf; the
            // explicit createBookItemViews then builds the same page again.
            clearBookcaseLine();

			this.m_nCurrPageNaviIndex	= 1;
			this.m_nStartPageNaviIndex	= 0;
			this.m_listBook	= Manager.getInstance().getBookContainer().getBookList(0);
            setDefaultSort();
			this.createBookItemViews();

            this.Invalidate();
        }


        #region 창이동의 관련 마우스 이벤트.
        /// <summary>
        /// Starts a window drag from any empty part of the form unless a popup is open.
        /// </summary>
        private void MyPaperForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (preTranslateUserMsging())
            {
                return;
            }
            _MoveFormStart();
        }

        /// <summary>
        /// Also blocked while a popup is open, so the window does not move under one.
        /// </summary>
        private void MyPaperForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (preTranslateUserMsging())
            {
                return;
            }
            _MoveForm();
        }

        /// <summary>
        /// Closes an open popup and ends the drag; with the preference panel open the event is
        /// dropped.
        /// </summary>
        private void MyPaperForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (!preTranslateUserMsged())
            {
                return;
            }
            _MoveFormEnd();
        }



        /// <summary>
        /// Unlike the form's own handlers, these start and move a drag without checking for open
        /// popups.
        /// </summary>
        private void panel_Transparency_1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void panel_Transparency_1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _MoveForm();
        }

        private void panel_Transparency_1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void panel_Transparency_2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void panel_Transparency_2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _MoveForm();
        }

        private void panel_Transparency_2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _MoveFormEnd();
        }


        /// <summary>
        /// A drag started on the empty part of a shelf row follows the same popup rule as the form.
        /// </summary>
        private void BookcaseLine_MouseDown(object sender, MouseEventArgs e)
        {
            if (preTranslateUserMsging())
            {
                return;
            }
            _MoveFormStart();
        }

        private void BookcaseLine_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        /// <summary>
        /// The popup-closing result is ignored, so releasing over a shelf always ends a drag.
        /// </summary>
        private void BookcaseLine_MouseUp(object sender, MouseEventArgs e)
        {
            preTranslateUserMsged();
            _MoveFormEnd();
        }


        /// <summary>
        /// Same pattern as the shelf-row handlers: the press is checked for popups, while move and
        /// release are not.
        /// </summary>
        private void Line01_MouseDown(object sender, MouseEventArgs e)
        {
            if (preTranslateUserMsging())
            {
                return;
            }
            _MoveFormStart();
        }

        private void Line01_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void Line01_MouseUp(object sender, MouseEventArgs e)
        {
            preTranslateUserMsged();
            _MoveFormEnd();
        }

        private void Line02_MouseDown(object sender, MouseEventArgs e)
        {
            if (preTranslateUserMsging())
            {
                return;
            }

            _MoveFormStart();
        }

        private void Line02_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void Line02_MouseUp(object sender, MouseEventArgs e)
        {
            preTranslateUserMsged();
            _MoveFormEnd();
        }

        private void Line03_MouseDown(object sender, MouseEventArgs e)
        {
            if (preTranslateUserMsging())
            {
                return;
            }
            _MoveFormStart();
        }

        private void Line03_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void Line03_MouseUp(object sender, MouseEventArgs e)
        {
            preTranslateUserMsged();

            _MoveFormEnd();
        }


        private void panel_Transparency_4_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void panel_Transparency_4_MouseMove(object sender, MouseEventArgs e)
        {
            _MoveForm();
        }

        private void panel_Transparency_4_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        private void panel_Transparency_3_MouseDown(object sender, MouseEventArgs e)
        {
            _MoveFormStart();
        }

        private void panel_Transparency_3_MouseMove(object sender, MouseEventArgs e)
        {     
            _MoveForm();
        }

        private void panel_Transparency_3_MouseUp(object sender, MouseEventArgs e)
        {
            _MoveFormEnd();
        }

        /// <summary>
        /// Public entry points that let other controls drive the same window drag as the form.
        /// </summary>
        public void doMoveFormStart()
        {
            _MoveFormStart();
        }
        public void doMoveForm()
        {
            _MoveForm();
        }
        public void doMoveFormEnd()
        {
            _MoveFormEnd();
        }

        /// <summary>
        /// Drag state shared by the three move methods: whether a drag is active, plus the screen
        /// positions of the mouse and the window at the last step.
        /// </summary>
        private bool m_bMoveViewerForm = false;                         // 报告视口的移动或不
        private Point ptMouseCurrentPos = new Point(0, 0);              // 报告鼠标的当前位置。
        private Point ptFormCurrentPos = new Point(0, 0);

        /// <summary>
        /// Screen coordinates are used, so the result does not depend on which control raised the
        /// event.
        /// </summary>
        private void _MoveFormStart()
        {
            m_bMoveViewerForm = true;                                   // 按下鼠标左键时移动报表观点..?
            ptMouseCurrentPos = Control.MousePosition;                  // 当前鼠标的位置(设备桌面).
            this.ptFormCurrentPos = this.Location;
        }
        /// <summary>
        /// Moves the window by the mouse delta since the last step, then makes the new positions
        /// the baseline. For example, a mouse move from (500, 300) to (510, 305) with the window at
        /// (100, 50) moves the window to (110, 55).
        /// </summary>
        private void _MoveForm()
        {
            if (m_bMoveViewerForm)                                      // 报表观点正在移动？
            {
                Point ptMousePos = Control.MousePosition;
                Point ptNewPos = new Point(0, 0);
                ptNewPos.X = ptMousePos.X - ptMouseCurrentPos.X + ptFormCurrentPos.X;
                ptNewPos.Y = ptMousePos.Y - ptMouseCurrentPos.Y + ptFormCurrentPos.Y;
                this.Location = ptNewPos;
                this.ptFormCurrentPos = ptNewPos;
                ptMouseCurrentPos = ptMousePos;
            }
        }



        private void _MoveFormEnd()
        {
            m_bMoveViewerForm = false;
        }

        #endregion

        #region 버튼 컨트롤 실제 사건.
        /// <summary>
        /// 버튼 컨트롤에 연결할 이벤트
        /// </summary>
        public void doMyPaperInfo()
        {
            // Closes any popup, then shows the information window modally at the form's top-left
            // corner.
            this.preTranslateUserMsged();
            InforForm maneuverForm = new InforForm(this.Left, this.Top);
            maneuverForm.ShowDialog();
        }

        /// <summary>
        /// The sync runs only when logged in; otherwise the call just closes popups.
        /// </summary>
        public void doSynchPaper()
        {
            this.preTranslateUserMsged();
            if (Manager.getInstance().IsLogin)
            {
                this.syncPaper(true);
            }
        }

        // 로그인
        public void doSynch()
        {
            // A single toggle: when logged in it logs out, and when logged out it shows the login
            // dialog.
            this.preTranslateUserMsged();
            if (Manager.getInstance().IsLogin)
            {
                this.logOut();
            }
            else
            {
                this.logIn();
            }
        }


        void logIn()
        {
            // RC_InitCode_Succ runs a full sync with its window and rebuilds the shortcut bar.
            // SuccessChangeUser reloads the manager without the sync window. Any other result
            // changes nothing beyond refreshing the paper name below.
            LoginForm loginForm = new LoginForm(this.Location.X, this.Location.Y, this.Width, this.Height);
            loginForm.Owner = this;
            loginForm.ShowDialog();
            if (loginForm.mResultCode == EM_ResultCode.RC_InitCode_Succ)
            {
                this.syncPaper(true);
                this.mShortControls.createControl(this.mMenuControls.getSelectCategoryIndex());
                this.logInUI();
            }
            else if (loginForm.mResultCode == EM_ResultCode.SuccessChangeUser)     
            {
                this.syncUser(true);
                this.logInUI();
            }

            Manager mgr = Manager.getInstance();
            this.mMenuControls.setPaperName(mgr.mPaperName);
            if (mgr.IsLogin)
            {
                this.mMenuControls.doLoginBtnStatus(true);
            }

            // After a successful login, the server notice is fetched straight away with the same
            // request and window as _NotiLoad_Timer.
            if (mgr.IsLogin)            // 로그인에 성공했으면 Noti 메시지를 읽어옵니다.
            {
                string mivaLiaId = LanneZa.Mgmt.Manager.getInstance().MivaliaId;
                if (!mivaLiaId.Equals("") && !mivaLiaId.Equals("pc"))
                {
                    string outMessage = "";
                    string outUrl = "";
                    string outBody = "";

                    int ret = LanneZa.Mgmt.Protocol.ServerManager.getNoti(out outMessage, out outUrl, out outBody);

                    if (ret > 0)
                    {
                        outBody = outBody + "?id=" + Manager.getInstance().MivaliaId;

                        NotiForm notiForm = new NotiForm(this.Location.X, this.Location.Y, this.Width, this.Height, outBody);
                        notiForm.ShowDialog();
                    }
                }
            }
        }

        void logInUI()
        {
            this.mMenuControls.doLoginBtnStatus(true);
        }

        void logOut()
        {
            // Clears the remembered user id, then resets the menu and shelf. It then logs the
            // manager out and re-initialises it for the local shelf. Finally it rebuilds the
            // shortcut bar for category 0 and switches to the PC shelf (−2).
            UPaperUser mivaliaUser = new UPaperUser();
            mivaliaUser.saveRecentUId("");

            this.mMenuControls.setPaperName("");
            this.mMenuControls.doLoginBtnStatus(false);

            this.clearBookcaseLine();
            this._initValue();
            this.m_listBook = null;

            Manager mgr = Manager.getInstance();
            mgr.logOut();

            this._initUITextByLocale();
		    // −1 shows both page arrows as disabled.
		    setUIPageNavigation( -1 );


            if (mShortControls != null)
            {
                mShortControls.clearAllControl();
            }
            mgr.initFirst("");
            this.mShortControls.createControl(0);
            if (this.mMenuControls != null)
            {
                this.mMenuControls.addCatetoryName();
                this.mMenuControls.setPaperName(mgr.mPaperName);
            }


            this.doChangeCategory(-2);           // -2 == pc paper
            this.Invalidate();
        }

        void _initUITextByLocale()
        {
        }




        /// <summary>
        /// 버튼 컨트롤에 연결할 이벤트
        /// </summary>
        public void doImportBook()
        {
            this.preTranslateUserMsged();
            this._importBooks();
        }
        void setDefaultSort()
        {
            // The default is date order with the latest first, recorded on the menu so that its
            // sort state matches the shelf.
            this.mMenuControls.mSortTypeDateDn = false;
            this._sortDateDn(this.mMenuControls.mSortTypeDateDn);
        }
        
        void _sortDateDn(bool isDn)
        {
            // Sorts m_listBook in place, so the list must not be null. It then returns to page 1,
            // forgets the selection and rebuilds the shelf, so every caller of setDefaultSort ends
            // with a freshly built first page.
            SortDateDn caompDate = new SortDateDn();
            caompDate.isDn = isDn;
            m_listBook.Sort(caompDate);
			this.m_nCurrPageNaviIndex	= 1;
			this.m_nStartPageNaviIndex	= 0;
            this.mSelectBookItemView = null;

            createBookItemViews();
        }
        /// <summary>
        /// Orders books by purchase date. An empty purchase date falls back to the last-read time,
        /// and an empty last-read time falls back to the current time.
        /// </summary>
        public class SortDateDn : IComparer<Book>
        {
            public bool isDn = true;
            public int Compare(Book object1, Book object2)
            {
                object1.m_strTitle.Trim();
                object2.m_strTitle.Trim();

                string date1 = object1.m_strBuyDate;
                if (date1.Equals(""))
                {
                    date1 = object1.m_strRecentTime;
                }

                
                string date2 = object2.m_strBuyDate;
                if (date2.Equals(""))
                {
                    date2 = object2.m_strRecentTime;                    
                }

                if (date1.Equals(""))
                {
                    date1 = Utility.getDatatime();
                }
                if (date2.Equals(""))
                {
                    date2 = Utility.getDatatime();
                }

                // DateTime.Parse uses the current culture. A string it cannot read throws
                // FormatException, which List.Sort rethrows wrapped in InvalidOperationException.
                DateTime dt1 = DateTime.Parse(date1);
                DateTime dt2 = DateTime.Parse(date2);

                int cmp = DateTime.Compare(dt1, dt2);

                // When isDn is true the comparer keeps DateTime.Compare, so earlier dates come
                // first. When it is false the result is inverted, so later dates come first, which
                // is the order setDefaultSort asks for.
                if (isDn)
                {
                    return cmp;
                }

                if (cmp == 0)
                {
                    return 0;
                }
                else if (cmp <= 0)
                {
                    return 1;
                }

                return -1;
            }
        }


        public void doMinimize()
        {
            // Closes a popup first so it is not still showing when the window is restored.
            this.preTranslateUserMsged();

            this.WindowState = FormWindowState.Minimized;
        }


        public void doCloseMyPaper()
        {
            this.preTranslateUserMsged();

            Manager mgr = Manager.getInstance();
            // Cancel in the confirmation box leaves the program running.
            if (DialogResult.Cancel == System.Windows.Forms.MessageBox.Show(mgr.getStringTable(9001), mgr.getStringTable(8224), MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                return;
            }

            Int32 viewerSize = mgr.mViewerFormList.Count;

            if (viewerSize >= 1)
            {
                // Viewers are closed from the last entry to the first; if closing a viewer removes
                // it from the list, the entries still to visit keep their indexes. An exception
                // from one viewer is swallowed so the rest still close.
                for (Int32 i = viewerSize; i > 0; i--)
                {
                    try
                    {
                        Form viewerForm = mgr.mViewerFormList[i - 1];
                        if (viewerForm != null)
                        {
                            viewerForm.Close();
                        }
                    }
                    catch (Exception)
                    { 
                        // viewerForm이null값을 넘겨주면 Exception이 발생하여 비정상종료라는 결과를 받게된다.
                    }
                }
            }

            // Releases the Book objects of the current list and clears the manager's current book,
            // then closes this form.
            if (this.m_listBook != null)
            {
                foreach (Book aBook in this.m_listBook)
                {
                    aBook.Dispose();
                }
                this.m_listBook.Clear();
            }

            mgr.setBookItem(null, 1);
			this.Close();
        }

        public void doCloseLanneZa()
        {
            // The same shutdown as doCloseMyPaper without the confirmation; it can be called from
            // any thread because it first moves itself onto the UI thread.
            if (this.InvokeRequired)
            {
                doCloseLanneZaCallback d = new doCloseLanneZaCallback(doCloseLanneZa);
                this.Invoke(d, new object[] {  });
            }
            else
            {
                // 뷰어 폼을 닫는다.
                Manager mgr = Manager.getInstance();

                Int32 viewerSize = mgr.mViewerFormList.Count;

                if (viewerSize >= 1)
                {
                    for (Int32 i = viewerSize; i > 0; i--)
                    {
                        try
                        {
                            Form viewerForm = mgr.mViewerFormList[i - 1];
                            if (viewerForm != null)
                            {
                                viewerForm.Close();
                            }
                        }
                        catch (Exception)
                        { 
                            // viewerForm이null값을 넘겨주면 Exception이 발생하여 비정상종료라는 결과를 받게된다.
                        }
                    }
                }

                if (this.m_listBook != null)
                {
                    foreach (Book aBook in this.m_listBook)
                    {
                        aBook.Dispose();
                    }
                    this.m_listBook.Clear();
                }

                mgr.setBookItem(null, 1);
                this.Close();
            }
        }

		public void doRollbackCategoryFromSearchbook()
		{
			// Leaves search mode by reloading the manager and showing the selected category. The
			// call is ignored when not in search mode or while the preference panel is open.
			if (!this.preTranslateUserMsged())
			{
				return;
			}

			if (this.m_bSearchBookMode == false)
			{
				// 검색 모드가 아니면, rollback 할 게 없다.
				return;
			}
			this.m_bSearchBookMode = false;
			this.syncUser( true );
		}
		public bool doSearchBook(string strWord)
		{
            // The container fills a new list with the books whose titles match. No match returns
            // false and leaves the shelf as it was. A match replaces the list without sorting,
            // starts at page 1 and enters search mode.
            List<Book> searchBookList = new List<Book>();

			Manager mgr = Manager.getInstance();
			mgr.getBookContainer().searchBookTitle(searchBookList,strWord);
			if (searchBookList.Count == 0)
			{
				return false;
			}

			this.m_nCurrPageNaviIndex	= 1;
			this.m_nStartPageNaviIndex	= 0;

			this.mSelectBookItemView = null;

			this.m_listBook = searchBookList;

			this.createBookItemViews();

			this.m_bSearchBookMode = true;
			return true;
		}
        #endregion


        private void MyPaperForm_MinimumSizeChanged(object sender, EventArgs e)
        {
        }

        private void MyPaperForm_VisibleChanged(object sender, EventArgs e)
        {
        }


        public void RemoveOwnedForm(Form ownedForm)
        {
        }

        /// <summary>
        /// bookItem 에 있는 정보를 가지고 확인을 시작합니다.
        /// </summary>
        /// <param name="mgr"></param>
        /// <param name="book"></param>
        private void setFrontViewer( Manager mgr, Book book )
        {
            // Matches viewers by reference to the same Book object and brings every match forward;
            // other form types in the list are skipped.
            foreach (Form aForm in mgr.mViewerFormList)
            {
                if (aForm is UViewerForm)
                {
                    UViewerForm uViewerForm = (UViewerForm)aForm;
                    if (uViewerForm.m_BookItem == book)
                    {
                        uViewerForm.bringToFront();
                    }
                }
                else
                    if (aForm is CatoonViewerForm)
                    {
                        CatoonViewerForm cViewerForm = (CatoonViewerForm)aForm;
                        if (cViewerForm.m_BookItem == book)
                        {
                            cViewerForm.bringToFront();
                        }
                    }
            }
        }

		public void addCatetoryName()
		{
			mMenuControls.addCatetoryName();
		}

		private void removeAllCatetoryName()
		{
			mMenuControls.removeAllCatetoryName();
		}


		/// <summary>
		/// Set from outside through setUserCategoryIndex; drag-and-drop import is accepted only
		/// while it is 0.
		/// </summary>
		private int m_UserCategoryIndex = 0;
		public void setUserCategoryIndex(int nIndex)
		{
			m_UserCategoryIndex = nIndex;
		}
		public void doChangeCategory(int nCategoryIndex)
		{
			// −2 shows the PC shelf, −1 the whole web shelf, and any other value a user category
			// by index. Popups close and state resets first. The new list is sorted latest first,
			// which builds the shelf, and the menu selection is updated last.
			Manager.getInstance();
			preTranslateUserMsged();
			clearBookcaseLine();
			this._initValue();

            Manager mgr = Manager.getInstance();

            if (nCategoryIndex == -2)
            {
                m_listBook = mgr.mUserCategoryMgr.getBookListOnPCPaper();
            }
            else if (nCategoryIndex == -1)
            {
                m_listBook = mgr.mUserCategoryMgr.getBookListOnWebPaper();
            }
            else
            {
                m_listBook = mgr.mUserCategoryMgr.getBookListOnCategory(nCategoryIndex);
            }

            setDefaultSort();
			createBookItemViews();

			mMenuControls.setSelectCategoryIndex( nCategoryIndex );
		}

        /// <summary>
        /// 카테고리를 스스로 고르면 발생하는 사건
        /// </summary>
		public void doChangeCategory(string strCategoryKey)
		{
			Manager mgr = Manager.getInstance();

			// Maps a category key to an index: the "empty" key is ignored, the PC key gives −2,
			// the all-books key gives −1, a known key gives its index, and an unknown key falls
			// back to −1.
			if(strCategoryKey.Equals( "empty" ))
			{
				return;
			}

			if( strCategoryKey.Equals( ConfigValue.m_defCategoryKey_PC ) )
			{
				this.doChangeCategory( -2 );
				return;
			}
			if(strCategoryKey.Equals( ConfigValue.m_defCategoryKey_MivaLiaAll ))
			{
				this.doChangeCategory( -1 );
				return;
			}

			int index = mgr.mUserCategoryMgr.getIndexOnCategory(strCategoryKey);
			if (index < 0)
			{
				this.doChangeCategory( -1 );
				return;
			}

			this.doChangeCategory( index );
            return;
		}

        /// <summary>
        /// 마우스가 창의 맨 위에 가서 마이페이퍼의 수도꼭지를 띄우거나 숨긴다.
        /// </summary>
        /// <param name="bShow">
        /// 보이기 여부를 지정합니다.
        /// true:보이
        /// false: 숨기기
        /// </param>
        public void showMenuControl(bool bShow)
        {
            // Removing the handler before adding it keeps exactly one subscription however often
            // this is called. The flag sets the direction and the timer moves the menu until it
            // reaches its end position, so a call in mid-slide simply reverses it.
            this.mIsTimerMenuCtrlShow = bShow;
            this.mTimerMenuCtrl.Interval = 10;
            mTimerMenuCtrl.Tick -= this._TimerMenuCtrlShow;
            this.mTimerMenuCtrl.Tick += this._TimerMenuCtrlShow;
            this.mTimerMenuCtrl.Enabled = true;
        }

        /// <summary>
        /// 마우스가 창의 맨 위에 가서 마이페이퍼의 수도꼭지를 띄우거나 숨기는 타이머.
        /// </summary>
        void _TimerMenuCtrlShow(object sender, EventArgs e)
        {
            // Stops any window drag, since the menu moves under the cursor. Showing moves 5 px per
            // tick and snaps to y 0; hiding moves 10 px per tick and snaps to −mMinHeight. For
            // example, with the hidden position 40 px above the edge, showing takes 8 ticks and
            // hiding takes 4.
            m_bMoveViewerForm = false;

            if (this.mIsTimerMenuCtrlShow)    /// <summary>메뉴를 나타낼 경우.</summary>
            {
                int y = this.mMenuControls.Location.Y + 5;
                if (y >= 0)             /// <summary>이동할 수 없습니다.</summary>
                {
                    this.mTimerMenuCtrl.Enabled = false;
                    this.mMenuControls.Location = new Point(0, 0);
                    this.mMenuControls.resetFixedLocationControlShow();
                }
                else                    /// <summary>이동 가능</summary>
                {
                    this.mMenuControls.Location = new Point(0, mMenuControls.Location.Y + 5);
                    this.mMenuControls.resetFixedLocationControl(mMenuControls.Location.Y);
                }
            }
            else    /// <summary>숨기려면.</summary>
            {
                int y = this.mMenuControls.Location.Y - 10;
                if (y <= -MenuControl.mMinHeight)        /// <summary>이동할 수 없습니다.</summary>
                {
                    this.mTimerMenuCtrl.Enabled = false;
                    this.mMenuControls.Location = new Point(0, -MenuControl.mMinHeight);
                    this.mMenuControls.resetFixedLocationControlHide();
                }
                else                    /// <summary>이동 가능</summary>
                {
                    this.mMenuControls.Location = new Point(0, mMenuControls.Location.Y - 10);
                    this.mMenuControls.resetFixedLocationControl(mMenuControls.Location.Y);
                }
            }
        }


        private void BrnPreference_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void BrnPreference_MouseUp(object sender, MouseEventArgs e)
        {
            // Opens the preference panel in its non-category mode.
            this.showPreference(true, false);
        }

        


        public bool showPreference(bool isShow, bool isPrefTypeCategory)
        {
            // A false isShow hides the panel only when it is up. In every other case execution
            // continues: the panel is centred, initialised and shown, and the flag that blocks
            // shelf clicks is set.
            if (!isShow)
            {
                if (mIsShowPrefControlOnly == true)
                {
                    this.mIsShowPrefControlOnly = false;
                    this.mPrefCtrl.Hide();
                    return true;
                }
            }
            this.mIsShowPrefControlOnly = true;
            this.mPrefCtrl.Location = new Point((mScreenWidth - PrefControl.mDefWidth) / 2, (mScreenHeight - PrefControl.mDefHeight) / 2);
            this.mPrefCtrl.initPreference(isPrefTypeCategory, false);
            this.mPrefCtrl.Show();
            return true;
        }

        public bool showPreferenceWidthCategory(bool isShow)
        {
            // When logged out nothing is shown. Otherwise this works like showPreference, but
            // always in category mode with the second option set.
            Manager mgr = Manager.getInstance();
            if(!mgr.IsLogin)
            {
			    return true;
            }

            if (!isShow)
            {
                if (mIsShowPrefControlOnly == true)
                {
                    this.mIsShowPrefControlOnly = false;
                    this.mPrefCtrl.Hide();
                    return true;
                }
            }
            this.mIsShowPrefControlOnly = true;
            this.mPrefCtrl.Location = new Point((mScreenWidth - PrefControl.mDefWidth) / 2, (mScreenHeight - PrefControl.mDefHeight) / 2);
            this.mPrefCtrl.initPreference(true, true);
            this.mPrefCtrl.Show();
            return true;
        }


        /// <summary>
        /// Event that is caused when you choose the number of columns.
        /// </summary>
        /// <param name="nCol"> 컬렉션의 열 수</param>
        public void resizingMyPaperCol(int nCol)
        {
            // Stores the new column count in the shared configuration, then recomputes and applies
            // the window size. It also rebuilds the controls and background, reloads the shelf
            // from page 1 and re-centres the preference panel. For example, going from 6 to 5
            // columns shrinks the width from 984 to 834.
            Manager mgr = Manager.getInstance();
            mgr.mConfigData.mBookcaseCol = nCol;

            this.reCalcRegion();
            this.Size = new System.Drawing.Size(mScreenWidth, mScreenHeight);
            this.reInitControl();
            this.resizingMyPaper();
            this.mPrefCtrl.Location = new Point((mScreenWidth - PrefControl.mDefWidth) / 2, (mScreenHeight - PrefControl.mDefHeight) / 2);
        }

        /// <summary>
        /// Event that is caused when you choose the row count.
        /// </summary>
        /// <param name="nRow">the number of book shelves</param>
        public void resizingMyPaperRow(int nRow)
        {
            // The same sequence for rows. Going from 3 rows to 2 reduces the height by 210, from
            // 812 to 602, and clearBookcaseLine hides the panel that is no longer used.
            Manager mgr = Manager.getInstance();
            mgr.mConfigData.mBookcaseRow = nRow;

            this.reCalcRegion();
            this.Size = new System.Drawing.Size(mScreenWidth, mScreenHeight);
            this.reInitControl();
            this.resizingMyPaper();
            this.mPrefCtrl.Location = new Point((mScreenWidth - PrefControl.mDefWidth) / 2, (mScreenHeight - PrefControl.mDefHeight) / 2);
        }

        private void resizingMyPaper()
        {
            // Reloads the web shelf when logged in and the PC shelf otherwise, so a category or
            // search view gives way to the default list.
            this.clearBookcaseLine();
            this._initValue();

            Manager mgr = Manager.getInstance();
            if (mgr.IsLogin)
            {
                m_listBook = mgr.mUserCategoryMgr.getBookListOnWebPaper();
            }
            else
            {
                m_listBook = mgr.mUserCategoryMgr.getBookListOnPCPaper();
            }
            setDefaultSort();
            createBookItemViews();
        }


        /// <summary>
        /// Leaving Effect unchanged refuses the drop, so files can be dropped only while
        /// m_UserCategoryIndex is 0.
        /// </summary>
        private void MyPaperForm_DragEnter(object sender, DragEventArgs e)
        {
            // The ebook is dragged upon the Bookshelf or not.
            if (m_UserCategoryIndex != 0)
            {
                return;
            }

            e.Effect = e.AllowedEffect;
        }

        private void MyPaperForm_DragDrop(object sender, DragEventArgs e)
        {
			if (m_UserCategoryIndex != 0)
			{
				return;
			}

            // Imports the dropped files the same way as _importBooks, but without changing the
            // menu selection.
            Manager     mgr             = Manager.getInstance();
			Category	baseCategoty	= mgr.getBookContainer().getBPaperCategory( 0 );

			
            // Acquire the file list.
			string[] listFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
			// Data that is not a file list gives null and ends the drop.
			if (listFiles == null)
			{
				return;
			}

			// 목록이 있는지 확인합니다.
			//
			bool	isImportFail	= false;
			string	strMessage		= mgr.getStringTable( 9241, 9242 );
			strMessage		= strMessage + "\n";

		    foreach (string file in listFiles)
			{
				Book book = BoolRegister.regItem("",mgr, file, ConfigValue.ThumImgWidth, ConfigValue.ThumImgHeight);
				if (book != null)
				{
					baseCategoty.addBookItem( 0, book );
				}
				else
				{
					strMessage += "\n[";
					strMessage += file;
					strMessage += "]";
					isImportFail = true;
				}
			}

			if (isImportFail)
			{
				System.Windows.Forms.MessageBox.Show( strMessage, mgr.getStringTable( 8073 ), MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			if (!baseCategoty.savePC())
			{
				if (!baseCategoty.savePC())
				{
					return;
				}
			}


			clearBookcaseLine();

			this.m_nCurrPageNaviIndex	= 1;
			this.m_nStartPageNaviIndex	= 0;
			this.m_listBook	= Manager.getInstance().getBookContainer().getBookList(0);
            setDefaultSort();
			this.createBookItemViews();

            this.Invalidate();
        }


        /// <summary>
        /// Delegate types for the Invoke calls that move buyBooks, doCloseLanneZa and openBooks
        /// onto the UI thread.
        /// </summary>
        private delegate void buyBooksCallback(string strBasketInfo);

        private delegate void doCloseLanneZaCallback();

        private delegate void openBooksCallback(Book childBook, bool isAdult, bool isBuy);
	}
}
