namespace LanneZa.Viewer
{
    public partial class UViewerForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UViewerForm));
            this.HardcoverPanel = new System.Windows.Forms.Panel();
            this.Hc_Back = new System.Windows.Forms.PictureBox();
            this.BookMark_R = new System.Windows.Forms.PictureBox();
            this.BookMark_L = new System.Windows.Forms.PictureBox();
            this.MenuPanel2 = new System.Windows.Forms.Panel();
            this.MenuPageViewStyle_L = new System.Windows.Forms.PictureBox();
            this.MenuClose_R = new System.Windows.Forms.PictureBox();
            this.MenuClose = new System.Windows.Forms.PictureBox();
            this.MenuPageViewStyle = new System.Windows.Forms.PictureBox();
            this.MenuPageViewStyle_R = new System.Windows.Forms.PictureBox();
            this.MenuMaximize_R = new System.Windows.Forms.PictureBox();
            this.MenuMaximize = new System.Windows.Forms.PictureBox();
            this.MenuPanel1 = new System.Windows.Forms.Panel();
            this.Menu_Toc_L = new System.Windows.Forms.PictureBox();
            this.MenuPref_R = new System.Windows.Forms.PictureBox();
            this.Menu_Toc = new System.Windows.Forms.PictureBox();
            this.MenuPref = new System.Windows.Forms.PictureBox();
            this.Menu_Toc_R = new System.Windows.Forms.PictureBox();
            this.MenuSearch_R = new System.Windows.Forms.PictureBox();
            this.MenuLists = new System.Windows.Forms.PictureBox();
            this.MenuSearch = new System.Windows.Forms.PictureBox();
            this.MenuLists_R = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_RB = new System.Windows.Forms.PictureBox();
            this.HcClipR_Layout_Paper = new System.Windows.Forms.PictureBox();
            this.HcClipL_Layout_Paper = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_B = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_R = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_RT = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_T = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_LB = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_L = new System.Windows.Forms.PictureBox();
            this.LeftPaperLayout_LT = new System.Windows.Forms.PictureBox();
            this.HcB2_Layout = new System.Windows.Forms.PictureBox();
            this.HcBc_Layout = new System.Windows.Forms.PictureBox();
            this.HcB1_Layout = new System.Windows.Forms.PictureBox();
            this.HcClipR_Layout = new LanneZa.Viewer.UI.HcClipPicture();
            this.HcR_Layout = new System.Windows.Forms.PictureBox();
            this.HcRb_Layout = new System.Windows.Forms.PictureBox();
            this.HcT2_Layout = new System.Windows.Forms.PictureBox();
            this.HcT1_Layout = new System.Windows.Forms.PictureBox();
            this.HcLt_Layout = new System.Windows.Forms.PictureBox();
            this.HcClipL_Layout = new LanneZa.Viewer.UI.HcClipPicture();
            this.HcL_Layout = new System.Windows.Forms.PictureBox();
            this.HcLb_Layout = new System.Windows.Forms.PictureBox();
            this.HcRt_Layout = new LanneZa.Viewer.UI.HardCoverPanel();
            this.HcCt_Layout = new LanneZa.Viewer.UI.HardCoverPanel();
            this.V3_TocPanel = new V3_TocContentPanel();
            this.Viewer_Panel = new UContentPanel();
            this.lbl_Toc = new System.Windows.Forms.Label();
            this.Navi_Track = new System.Windows.Forms.Panel();
            this.Navi_TrackBar = new System.Windows.Forms.TrackBar();
            this.Navi_Panel = new System.Windows.Forms.Panel();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.Navi_Bg2 = new System.Windows.Forms.PictureBox();
            this.Navi_C = new System.Windows.Forms.PictureBox();
            this.Navi_Bg1 = new System.Windows.Forms.PictureBox();
            this.Navi_L = new System.Windows.Forms.PictureBox();
            this.ViewerFrame = new System.Windows.Forms.Panel();
            this.BookMark_L_S = new System.Windows.Forms.PictureBox();
            this.BookMark_R_S = new System.Windows.Forms.PictureBox();
            this.contextMenuSelection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelection_Highlight = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSelection_Memo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelection_GSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelection_Facebook = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSelection_Twiter = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuHighlight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuHighlight_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSelection_en = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelection_Highlight_en = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSelection_Memo_en = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelection_GSearch_en = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelection_Facebook_en = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSelection_Twiter_en = new System.Windows.Forms.ToolStripMenuItem();
            this.HardcoverPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Hc_Back)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_L)).BeginInit();
            this.MenuPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPageViewStyle_L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuClose_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPageViewStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPageViewStyle_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuMaximize_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuMaximize)).BeginInit();
            this.MenuPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Menu_Toc_L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPref_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Menu_Toc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Menu_Toc_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuSearch_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuLists)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuLists_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_RB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipR_Layout_Paper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipL_Layout_Paper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_B)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_RT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_LB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_L)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_LT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcB2_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcBc_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcB1_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipR_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcR_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcRb_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcT2_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcT1_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcLt_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipL_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcL_Layout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcLb_Layout)).BeginInit();
            this.Navi_Track.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_TrackBar)).BeginInit();
            this.Navi_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_Bg2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_C)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_Bg1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_L)).BeginInit();
            this.ViewerFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_L_S)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_R_S)).BeginInit();
            this.contextMenuSelection.SuspendLayout();
            this.contextMenuHighlight.SuspendLayout();
            this.contextMenuSelection_en.SuspendLayout();
            this.SuspendLayout();
            // 
            // HardcoverPanel
            // 
            this.HardcoverPanel.BackColor = System.Drawing.Color.Transparent;
            this.HardcoverPanel.Controls.Add(this.Hc_Back);
            this.HardcoverPanel.Controls.Add(this.BookMark_R);
            this.HardcoverPanel.Controls.Add(this.BookMark_L);
            this.HardcoverPanel.Controls.Add(this.MenuPanel2);
            this.HardcoverPanel.Controls.Add(this.MenuPanel1);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_RB);
            this.HardcoverPanel.Controls.Add(this.HcClipR_Layout_Paper);
            this.HardcoverPanel.Controls.Add(this.HcClipL_Layout_Paper);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_B);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_R);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_RT);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_T);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_LB);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_L);
            this.HardcoverPanel.Controls.Add(this.LeftPaperLayout_LT);
            this.HardcoverPanel.Controls.Add(this.HcB2_Layout);
            this.HardcoverPanel.Controls.Add(this.HcBc_Layout);
            this.HardcoverPanel.Controls.Add(this.HcB1_Layout);
            this.HardcoverPanel.Controls.Add(this.HcClipR_Layout);
            this.HardcoverPanel.Controls.Add(this.HcR_Layout);
            this.HardcoverPanel.Controls.Add(this.HcRb_Layout);
            this.HardcoverPanel.Controls.Add(this.HcT2_Layout);
            this.HardcoverPanel.Controls.Add(this.HcT1_Layout);
            this.HardcoverPanel.Controls.Add(this.HcLt_Layout);
            this.HardcoverPanel.Controls.Add(this.HcClipL_Layout);
            this.HardcoverPanel.Controls.Add(this.HcL_Layout);
            this.HardcoverPanel.Controls.Add(this.HcLb_Layout);
            this.HardcoverPanel.Controls.Add(this.HcRt_Layout);
            this.HardcoverPanel.Controls.Add(this.HcCt_Layout);
            this.HardcoverPanel.Location = new System.Drawing.Point(0, 0);
            this.HardcoverPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HardcoverPanel.Name = "HardcoverPanel";
            this.HardcoverPanel.Size = new System.Drawing.Size(1066, 818);
            this.HardcoverPanel.TabIndex = 0;
            // 
            // Hc_Back
            // 
            this.Hc_Back.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Back;
            this.Hc_Back.Location = new System.Drawing.Point(0, 671);
            this.Hc_Back.Name = "Hc_Back";
            this.Hc_Back.Size = new System.Drawing.Size(417, 43);
            this.Hc_Back.TabIndex = 55;
            this.Hc_Back.TabStop = false;
            this.Hc_Back.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Hc_Back_MouseDown);
            this.Hc_Back.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Hc_Back_MouseMove);
            this.Hc_Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Hc_Back_MouseUp);
            // 
            // BookMark_R
            // 
            this.BookMark_R.BackColor = System.Drawing.Color.White;
            this.BookMark_R.BackgroundImage = global::LanneZa.Properties.Resources.Bookmark_R;
            this.BookMark_R.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookMark_R.Location = new System.Drawing.Point(971, 100);
            this.BookMark_R.Name = "BookMark_R";
            this.BookMark_R.Size = new System.Drawing.Size(50, 40);
            this.BookMark_R.TabIndex = 54;
            this.BookMark_R.TabStop = false;
            this.BookMark_R.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BookMark_R_MouseClick);
            // 
            // BookMark_L
            // 
            this.BookMark_L.BackColor = System.Drawing.Color.White;
            this.BookMark_L.BackgroundImage = global::LanneZa.Properties.Resources.Bookmark_L;
            this.BookMark_L.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookMark_L.Location = new System.Drawing.Point(3, 100);
            this.BookMark_L.Name = "BookMark_L";
            this.BookMark_L.Size = new System.Drawing.Size(50, 40);
            this.BookMark_L.TabIndex = 53;
            this.BookMark_L.TabStop = false;
            this.BookMark_L.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BookMark_L_MouseClick);
            // 
            // MenuPanel2
            // 
            this.MenuPanel2.Controls.Add(this.MenuPageViewStyle_L);
            this.MenuPanel2.Controls.Add(this.MenuClose_R);
            this.MenuPanel2.Controls.Add(this.MenuClose);
            this.MenuPanel2.Controls.Add(this.MenuPageViewStyle);
            this.MenuPanel2.Controls.Add(this.MenuPageViewStyle_R);
            this.MenuPanel2.Controls.Add(this.MenuMaximize_R);
            this.MenuPanel2.Controls.Add(this.MenuMaximize);
            this.MenuPanel2.Location = new System.Drawing.Point(791, 14);
            this.MenuPanel2.Name = "MenuPanel2";
            this.MenuPanel2.Size = new System.Drawing.Size(180, 22);
            this.MenuPanel2.TabIndex = 52;
            // 
            // MenuPageViewStyle_L
            // 
            this.MenuPageViewStyle_L.BackColor = System.Drawing.Color.White;
            this.MenuPageViewStyle_L.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R01;
            this.MenuPageViewStyle_L.Location = new System.Drawing.Point(0, 0);
            this.MenuPageViewStyle_L.Name = "MenuPageViewStyle_L";
            this.MenuPageViewStyle_L.Size = new System.Drawing.Size(15, 22);
            this.MenuPageViewStyle_L.TabIndex = 45;
            this.MenuPageViewStyle_L.TabStop = false;
            // 
            // MenuClose_R
            // 
            this.MenuClose_R.BackColor = System.Drawing.Color.White;
            this.MenuClose_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R08;
            this.MenuClose_R.Location = new System.Drawing.Point(165, 0);
            this.MenuClose_R.Name = "MenuClose_R";
            this.MenuClose_R.Size = new System.Drawing.Size(15, 22);
            this.MenuClose_R.TabIndex = 50;
            this.MenuClose_R.TabStop = false;
            // 
            // MenuClose
            // 
            this.MenuClose.BackColor = System.Drawing.Color.White;
            this.MenuClose.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R07_Close;
            this.MenuClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MenuClose.Location = new System.Drawing.Point(137, 0);
            this.MenuClose.Name = "MenuClose";
            this.MenuClose.Size = new System.Drawing.Size(28, 22);
            this.MenuClose.TabIndex = 51;
            this.MenuClose.TabStop = false;
            this.MenuClose.Click += new System.EventHandler(this.MenuClose_Click);
            // 
            // MenuPageViewStyle
            // 
            this.MenuPageViewStyle.BackColor = System.Drawing.Color.White;
            this.MenuPageViewStyle.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R02_ViewD;
            this.MenuPageViewStyle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MenuPageViewStyle.Location = new System.Drawing.Point(15, 0);
            this.MenuPageViewStyle.Name = "MenuPageViewStyle";
            this.MenuPageViewStyle.Size = new System.Drawing.Size(48, 22);
            this.MenuPageViewStyle.TabIndex = 46;
            this.MenuPageViewStyle.TabStop = false;
            this.MenuPageViewStyle.Click += new System.EventHandler(this.MenuPageViewStyle_Click);
            // 
            // MenuPageViewStyle_R
            // 
            this.MenuPageViewStyle_R.BackColor = System.Drawing.Color.White;
            this.MenuPageViewStyle_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R04;
            this.MenuPageViewStyle_R.Location = new System.Drawing.Point(63, 0);
            this.MenuPageViewStyle_R.Name = "MenuPageViewStyle_R";
            this.MenuPageViewStyle_R.Size = new System.Drawing.Size(13, 22);
            this.MenuPageViewStyle_R.TabIndex = 47;
            this.MenuPageViewStyle_R.TabStop = false;
            // 
            // MenuMaximize_R
            // 
            this.MenuMaximize_R.BackColor = System.Drawing.Color.White;
            this.MenuMaximize_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R06;
            this.MenuMaximize_R.Location = new System.Drawing.Point(124, 0);
            this.MenuMaximize_R.Name = "MenuMaximize_R";
            this.MenuMaximize_R.Size = new System.Drawing.Size(13, 22);
            this.MenuMaximize_R.TabIndex = 49;
            this.MenuMaximize_R.TabStop = false;
            // 
            // MenuMaximize
            // 
            this.MenuMaximize.BackColor = System.Drawing.Color.White;
            this.MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize;
            this.MenuMaximize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MenuMaximize.Location = new System.Drawing.Point(76, 0);
            this.MenuMaximize.Name = "MenuMaximize";
            this.MenuMaximize.Size = new System.Drawing.Size(48, 22);
            this.MenuMaximize.TabIndex = 48;
            this.MenuMaximize.TabStop = false;
            this.MenuMaximize.Click += new System.EventHandler(this.MenuMaximize_Click);
            // 
            // MenuPanel1
            // 
            this.MenuPanel1.BackColor = System.Drawing.Color.White;
            this.MenuPanel1.Controls.Add(this.Menu_Toc_L);
            this.MenuPanel1.Controls.Add(this.MenuPref_R);
            this.MenuPanel1.Controls.Add(this.Menu_Toc);
            this.MenuPanel1.Controls.Add(this.MenuPref);
            this.MenuPanel1.Controls.Add(this.Menu_Toc_R);
            this.MenuPanel1.Controls.Add(this.MenuSearch_R);
            this.MenuPanel1.Controls.Add(this.MenuLists);
            this.MenuPanel1.Controls.Add(this.MenuSearch);
            this.MenuPanel1.Controls.Add(this.MenuLists_R);
            this.MenuPanel1.Location = new System.Drawing.Point(572, 13);
            this.MenuPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.MenuPanel1.Name = "MenuPanel1";
            this.MenuPanel1.Size = new System.Drawing.Size(211, 22);
            this.MenuPanel1.TabIndex = 44;
            // 
            // Menu_Toc_L
            // 
            this.Menu_Toc_L.BackColor = System.Drawing.Color.White;
            this.Menu_Toc_L.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L01;
            this.Menu_Toc_L.Location = new System.Drawing.Point(0, 0);
            this.Menu_Toc_L.Name = "Menu_Toc_L";
            this.Menu_Toc_L.Size = new System.Drawing.Size(15, 22);
            this.Menu_Toc_L.TabIndex = 35;
            this.Menu_Toc_L.TabStop = false;
            // 
            // MenuPref_R
            // 
            this.MenuPref_R.BackColor = System.Drawing.Color.White;
            this.MenuPref_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L09;
            this.MenuPref_R.Location = new System.Drawing.Point(196, 0);
            this.MenuPref_R.Name = "MenuPref_R";
            this.MenuPref_R.Size = new System.Drawing.Size(15, 22);
            this.MenuPref_R.TabIndex = 43;
            this.MenuPref_R.TabStop = false;
            // 
            // Menu_Toc
            // 
            this.Menu_Toc.BackColor = System.Drawing.Color.White;
            this.Menu_Toc.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L02_Toc;
            this.Menu_Toc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Menu_Toc.Location = new System.Drawing.Point(15, 0);
            this.Menu_Toc.Name = "Menu_Toc";
            this.Menu_Toc.Size = new System.Drawing.Size(30, 22);
            this.Menu_Toc.TabIndex = 36;
            this.Menu_Toc.TabStop = false;
            this.Menu_Toc.Click += new System.EventHandler(this.Menu_Toc_Click);
            // 
            // MenuPref
            // 
            this.MenuPref.BackColor = System.Drawing.Color.White;
            this.MenuPref.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L08_Pref;
            this.MenuPref.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MenuPref.Location = new System.Drawing.Point(148, 0);
            this.MenuPref.Name = "MenuPref";
            this.MenuPref.Size = new System.Drawing.Size(48, 22);
            this.MenuPref.TabIndex = 42;
            this.MenuPref.TabStop = false;
            this.MenuPref.Click += new System.EventHandler(this.MenuPref_Click);
            // 
            // Menu_Toc_R
            // 
            this.Menu_Toc_R.BackColor = System.Drawing.Color.White;
            this.Menu_Toc_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L03;
            this.Menu_Toc_R.Location = new System.Drawing.Point(45, 0);
            this.Menu_Toc_R.Name = "Menu_Toc_R";
            this.Menu_Toc_R.Size = new System.Drawing.Size(13, 22);
            this.Menu_Toc_R.TabIndex = 37;
            this.Menu_Toc_R.TabStop = false;
            // 
            // MenuSearch_R
            // 
            this.MenuSearch_R.BackColor = System.Drawing.Color.White;
            this.MenuSearch_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L07;
            this.MenuSearch_R.Location = new System.Drawing.Point(128, 0);
            this.MenuSearch_R.Name = "MenuSearch_R";
            this.MenuSearch_R.Size = new System.Drawing.Size(20, 22);
            this.MenuSearch_R.TabIndex = 41;
            this.MenuSearch_R.TabStop = false;
            // 
            // MenuLists
            // 
            this.MenuLists.BackColor = System.Drawing.Color.White;
            this.MenuLists.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L04_Lists;
            this.MenuLists.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MenuLists.Location = new System.Drawing.Point(58, 0);
            this.MenuLists.Name = "MenuLists";
            this.MenuLists.Size = new System.Drawing.Size(29, 22);
            this.MenuLists.TabIndex = 38;
            this.MenuLists.TabStop = false;
            this.MenuLists.Click += new System.EventHandler(this.MenuLists_Click);
            // 
            // MenuSearch
            // 
            this.MenuSearch.BackColor = System.Drawing.Color.White;
            this.MenuSearch.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L06_Search;
            this.MenuSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MenuSearch.Location = new System.Drawing.Point(100, 0);
            this.MenuSearch.Name = "MenuSearch";
            this.MenuSearch.Size = new System.Drawing.Size(28, 22);
            this.MenuSearch.TabIndex = 40;
            this.MenuSearch.TabStop = false;
            this.MenuSearch.Click += new System.EventHandler(this.MenuSearch_Click);
            // 
            // MenuLists_R
            // 
            this.MenuLists_R.BackColor = System.Drawing.Color.White;
            this.MenuLists_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L05;
            this.MenuLists_R.Location = new System.Drawing.Point(87, 0);
            this.MenuLists_R.Name = "MenuLists_R";
            this.MenuLists_R.Size = new System.Drawing.Size(13, 22);
            this.MenuLists_R.TabIndex = 39;
            this.MenuLists_R.TabStop = false;
            // 
            // LeftPaperLayout_RB
            // 
            this.LeftPaperLayout_RB.BackColor = System.Drawing.Color.White;
            this.LeftPaperLayout_RB.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_RB;
            this.LeftPaperLayout_RB.Location = new System.Drawing.Point(971, 642);
            this.LeftPaperLayout_RB.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_RB.Name = "LeftPaperLayout_RB";
            this.LeftPaperLayout_RB.Size = new System.Drawing.Size(20, 16);
            this.LeftPaperLayout_RB.TabIndex = 23;
            this.LeftPaperLayout_RB.TabStop = false;
            this.LeftPaperLayout_RB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_RB_MouseDown);
            this.LeftPaperLayout_RB.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_RB_MouseMove);
            this.LeftPaperLayout_RB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_RB_MouseUp);
            // 
            // HcClipR_Layout_Paper
            // 
            this.HcClipR_Layout_Paper.BackColor = System.Drawing.Color.White;
            this.HcClipR_Layout_Paper.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcClipR_Layout_Paper.BackgroundImage")));
            this.HcClipR_Layout_Paper.Location = new System.Drawing.Point(971, 431);
            this.HcClipR_Layout_Paper.Name = "HcClipR_Layout_Paper";
            this.HcClipR_Layout_Paper.Size = new System.Drawing.Size(20, 200);
            this.HcClipR_Layout_Paper.TabIndex = 22;
            this.HcClipR_Layout_Paper.TabStop = false;
            // 
            // HcClipL_Layout_Paper
            // 
            this.HcClipL_Layout_Paper.BackColor = System.Drawing.Color.White;
            this.HcClipL_Layout_Paper.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcClipL_Layout_Paper.BackgroundImage")));
            this.HcClipL_Layout_Paper.Location = new System.Drawing.Point(33, 431);
            this.HcClipL_Layout_Paper.Name = "HcClipL_Layout_Paper";
            this.HcClipL_Layout_Paper.Size = new System.Drawing.Size(20, 200);
            this.HcClipL_Layout_Paper.TabIndex = 21;
            this.HcClipL_Layout_Paper.TabStop = false;
            // 
            // LeftPaperLayout_B
            // 
            this.LeftPaperLayout_B.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_B;
            this.LeftPaperLayout_B.Location = new System.Drawing.Point(53, 648);
            this.LeftPaperLayout_B.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_B.Name = "LeftPaperLayout_B";
            this.LeftPaperLayout_B.Size = new System.Drawing.Size(918, 10);
            this.LeftPaperLayout_B.TabIndex = 20;
            this.LeftPaperLayout_B.TabStop = false;
            this.LeftPaperLayout_B.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_B_MouseDown);
            this.LeftPaperLayout_B.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_B_MouseMove);
            this.LeftPaperLayout_B.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_B_MouseUp);
            // 
            // LeftPaperLayout_R
            // 
            this.LeftPaperLayout_R.BackColor = System.Drawing.Color.White;
            this.LeftPaperLayout_R.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_R;
            this.LeftPaperLayout_R.Location = new System.Drawing.Point(971, 42);
            this.LeftPaperLayout_R.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_R.Name = "LeftPaperLayout_R";
            this.LeftPaperLayout_R.Size = new System.Drawing.Size(20, 600);
            this.LeftPaperLayout_R.TabIndex = 18;
            this.LeftPaperLayout_R.TabStop = false;
            this.LeftPaperLayout_R.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_R_MouseDown);
            this.LeftPaperLayout_R.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_R_MouseMove);
            this.LeftPaperLayout_R.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_R_MouseUp);
            // 
            // LeftPaperLayout_RT
            // 
            this.LeftPaperLayout_RT.BackColor = System.Drawing.Color.White;
            this.LeftPaperLayout_RT.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_RT;
            this.LeftPaperLayout_RT.Location = new System.Drawing.Point(971, 26);
            this.LeftPaperLayout_RT.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_RT.Name = "LeftPaperLayout_RT";
            this.LeftPaperLayout_RT.Size = new System.Drawing.Size(20, 16);
            this.LeftPaperLayout_RT.TabIndex = 17;
            this.LeftPaperLayout_RT.TabStop = false;
            this.LeftPaperLayout_RT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_RT_MouseDown);
            this.LeftPaperLayout_RT.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_RT_MouseMove);
            this.LeftPaperLayout_RT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_RT_MouseUp);
            // 
            // LeftPaperLayout_T
            // 
            this.LeftPaperLayout_T.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_T;
            this.LeftPaperLayout_T.Location = new System.Drawing.Point(53, 26);
            this.LeftPaperLayout_T.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_T.Name = "LeftPaperLayout_T";
            this.LeftPaperLayout_T.Size = new System.Drawing.Size(918, 10);
            this.LeftPaperLayout_T.TabIndex = 16;
            this.LeftPaperLayout_T.TabStop = false;
            this.LeftPaperLayout_T.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_T_MouseDown);
            this.LeftPaperLayout_T.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_T_MouseMove);
            this.LeftPaperLayout_T.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_T_MouseUp);
            // 
            // LeftPaperLayout_LB
            // 
            this.LeftPaperLayout_LB.BackColor = System.Drawing.Color.White;
            this.LeftPaperLayout_LB.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LB;
            this.LeftPaperLayout_LB.Location = new System.Drawing.Point(33, 642);
            this.LeftPaperLayout_LB.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_LB.Name = "LeftPaperLayout_LB";
            this.LeftPaperLayout_LB.Size = new System.Drawing.Size(20, 16);
            this.LeftPaperLayout_LB.TabIndex = 15;
            this.LeftPaperLayout_LB.TabStop = false;
            this.LeftPaperLayout_LB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_LB_MouseDown);
            this.LeftPaperLayout_LB.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_LB_MouseMove);
            this.LeftPaperLayout_LB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_LB_MouseUp);
            // 
            // LeftPaperLayout_L
            // 
            this.LeftPaperLayout_L.BackColor = System.Drawing.Color.White;
            this.LeftPaperLayout_L.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_L;
            this.LeftPaperLayout_L.Location = new System.Drawing.Point(33, 42);
            this.LeftPaperLayout_L.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_L.Name = "LeftPaperLayout_L";
            this.LeftPaperLayout_L.Size = new System.Drawing.Size(20, 600);
            this.LeftPaperLayout_L.TabIndex = 14;
            this.LeftPaperLayout_L.TabStop = false;
            this.LeftPaperLayout_L.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_L_MouseDown);
            this.LeftPaperLayout_L.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_L_MouseMove);
            this.LeftPaperLayout_L.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_L_MouseUp);
            // 
            // LeftPaperLayout_LT
            // 
            this.LeftPaperLayout_LT.BackColor = System.Drawing.Color.White;
            this.LeftPaperLayout_LT.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LT;
            this.LeftPaperLayout_LT.Location = new System.Drawing.Point(33, 26);
            this.LeftPaperLayout_LT.Margin = new System.Windows.Forms.Padding(0);
            this.LeftPaperLayout_LT.Name = "LeftPaperLayout_LT";
            this.LeftPaperLayout_LT.Size = new System.Drawing.Size(20, 16);
            this.LeftPaperLayout_LT.TabIndex = 13;
            this.LeftPaperLayout_LT.TabStop = false;
            this.LeftPaperLayout_LT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_LT_MouseDown);
            this.LeftPaperLayout_LT.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_LT_MouseMove);
            this.LeftPaperLayout_LT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftPaperLayout_LT_MouseUp);
            // 
            // HcB2_Layout
            // 
            this.HcB2_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcB2_Layout.BackgroundImage")));
            this.HcB2_Layout.Location = new System.Drawing.Point(572, 571);
            this.HcB2_Layout.Name = "HcB2_Layout";
            this.HcB2_Layout.Size = new System.Drawing.Size(349, 100);
            this.HcB2_Layout.TabIndex = 12;
            this.HcB2_Layout.TabStop = false;
            this.HcB2_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcB2_Layout_MouseDown);
            this.HcB2_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcB2_Layout_MouseMove);
            this.HcB2_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcB2_Layout_MouseUp);
            // 
            // HcBc_Layout
            // 
            this.HcBc_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcBc_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcBc_Layout.BackgroundImage")));
            this.HcBc_Layout.Location = new System.Drawing.Point(452, 571);
            this.HcBc_Layout.Name = "HcBc_Layout";
            this.HcBc_Layout.Size = new System.Drawing.Size(120, 100);
            this.HcBc_Layout.TabIndex = 11;
            this.HcBc_Layout.TabStop = false;
            this.HcBc_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcBc_Layout_MouseDown);
            this.HcBc_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcBc_Layout_MouseMove);
            this.HcBc_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcBc_Layout_MouseUp);
            // 
            // HcB1_Layout
            // 
            this.HcB1_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcB1_Layout.BackgroundImage")));
            this.HcB1_Layout.Location = new System.Drawing.Point(103, 571);
            this.HcB1_Layout.Name = "HcB1_Layout";
            this.HcB1_Layout.Size = new System.Drawing.Size(349, 100);
            this.HcB1_Layout.TabIndex = 10;
            this.HcB1_Layout.TabStop = false;
            this.HcB1_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcB1_Layout_MouseDown);
            this.HcB1_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcB1_Layout_MouseMove);
            this.HcB1_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcB1_Layout_MouseUp);
            // 
            // HcClipR_Layout
            // 
            this.HcClipR_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcClipR_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_R_N;
            this.HcClipR_Layout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HcClipR_Layout.Location = new System.Drawing.Point(924, 431);
            this.HcClipR_Layout.Name = "HcClipR_Layout";
            this.HcClipR_Layout.Size = new System.Drawing.Size(100, 200);
            this.HcClipR_Layout.TabIndex = 13;
            this.HcClipR_Layout.TabStop = false;
            this.HcClipR_Layout.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HcClipR_Layout_MouseClick);
            this.HcClipR_Layout.MouseEnter += new System.EventHandler(this.HcClipR_Layout_MouseEnter);
            this.HcClipR_Layout.MouseLeave += new System.EventHandler(this.HcClipR_Layout_MouseLeave);
            // 
            // HcR_Layout
            // 
            this.HcR_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcR_Layout.BackgroundImage")));
            this.HcR_Layout.Location = new System.Drawing.Point(921, 100);
            this.HcR_Layout.Name = "HcR_Layout";
            this.HcR_Layout.Size = new System.Drawing.Size(100, 496);
            this.HcR_Layout.TabIndex = 9;
            this.HcR_Layout.TabStop = false;
            this.HcR_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcR_Layout_MouseDown);
            this.HcR_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcR_Layout_MouseMove);
            this.HcR_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcR_Layout_MouseUp);
            // 
            // HcRb_Layout
            // 
            this.HcRb_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcRb_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Rb_Panel;
            this.HcRb_Layout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.HcRb_Layout.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.HcRb_Layout.Location = new System.Drawing.Point(921, 571);
            this.HcRb_Layout.Name = "HcRb_Layout";
            this.HcRb_Layout.Size = new System.Drawing.Size(100, 100);
            this.HcRb_Layout.TabIndex = 8;
            this.HcRb_Layout.TabStop = false;
            this.HcRb_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcRb_Layout_MouseDown);
            this.HcRb_Layout.MouseEnter += new System.EventHandler(this.HcRb_Layout_MouseEnter);
            this.HcRb_Layout.MouseLeave += new System.EventHandler(this.HcRb_Layout_MouseLeave);
            this.HcRb_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcRb_Layout_MouseMove);
            this.HcRb_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcRb_Layout_MouseUp);
            // 
            // HcT2_Layout
            // 
            this.HcT2_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcT2_Layout.BackgroundImage")));
            this.HcT2_Layout.Location = new System.Drawing.Point(572, 0);
            this.HcT2_Layout.Name = "HcT2_Layout";
            this.HcT2_Layout.Size = new System.Drawing.Size(349, 100);
            this.HcT2_Layout.TabIndex = 7;
            this.HcT2_Layout.TabStop = false;
            this.HcT2_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcT2_Layout_MouseDown);
            this.HcT2_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcT2_Layout_MouseMove);
            this.HcT2_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcT2_Layout_MouseUp);
            // 
            // HcT1_Layout
            // 
            this.HcT1_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcT1_Layout.BackgroundImage")));
            this.HcT1_Layout.Location = new System.Drawing.Point(103, 0);
            this.HcT1_Layout.Name = "HcT1_Layout";
            this.HcT1_Layout.Size = new System.Drawing.Size(349, 100);
            this.HcT1_Layout.TabIndex = 6;
            this.HcT1_Layout.TabStop = false;
            this.HcT1_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcT1_Layout_MouseDown);
            this.HcT1_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcT1_Layout_MouseMove);
            this.HcT1_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcT1_Layout_MouseUp);
            // 
            // HcLt_Layout
            // 
            this.HcLt_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcLt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Lt_Panel;
            this.HcLt_Layout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HcLt_Layout.Location = new System.Drawing.Point(3, 0);
            this.HcLt_Layout.Margin = new System.Windows.Forms.Padding(0);
            this.HcLt_Layout.Name = "HcLt_Layout";
            this.HcLt_Layout.Size = new System.Drawing.Size(100, 100);
            this.HcLt_Layout.TabIndex = 5;
            this.HcLt_Layout.TabStop = false;
            this.HcLt_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcLt_Layout_MouseDown);
            this.HcLt_Layout.MouseEnter += new System.EventHandler(this.HcLt_Layout_MouseEnter);
            this.HcLt_Layout.MouseLeave += new System.EventHandler(this.HcLt_Layout_MouseLeave);
            this.HcLt_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcLt_Layout_MouseMove);
            this.HcLt_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcLt_Layout_MouseUp);
            // 
            // HcClipL_Layout
            // 
            this.HcClipL_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_N;
            this.HcClipL_Layout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HcClipL_Layout.Location = new System.Drawing.Point(0, 431);
            this.HcClipL_Layout.Margin = new System.Windows.Forms.Padding(0);
            this.HcClipL_Layout.Name = "HcClipL_Layout";
            this.HcClipL_Layout.Size = new System.Drawing.Size(100, 200);
            this.HcClipL_Layout.TabIndex = 1;
            this.HcClipL_Layout.TabStop = false;
            this.HcClipL_Layout.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HcClipL_Layout_MouseClick);
            this.HcClipL_Layout.MouseEnter += new System.EventHandler(this.HcClipL_Layout_MouseEnter);
            this.HcClipL_Layout.MouseLeave += new System.EventHandler(this.HcClipL_Layout_MouseLeave);
            // 
            // HcL_Layout
            // 
            this.HcL_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcL_Layout.BackgroundImage")));
            this.HcL_Layout.Location = new System.Drawing.Point(3, 100);
            this.HcL_Layout.Margin = new System.Windows.Forms.Padding(0);
            this.HcL_Layout.Name = "HcL_Layout";
            this.HcL_Layout.Size = new System.Drawing.Size(100, 496);
            this.HcL_Layout.TabIndex = 4;
            this.HcL_Layout.TabStop = false;
            this.HcL_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcL_Layout_MouseDown);
            this.HcL_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcL_Layout_MouseMove);
            this.HcL_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcL_Layout_MouseUp);
            // 
            // HcLb_Layout
            // 
            this.HcLb_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcLb_Layout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HcLb_Layout.BackgroundImage")));
            this.HcLb_Layout.Location = new System.Drawing.Point(3, 571);
            this.HcLb_Layout.Margin = new System.Windows.Forms.Padding(0);
            this.HcLb_Layout.Name = "HcLb_Layout";
            this.HcLb_Layout.Size = new System.Drawing.Size(100, 100);
            this.HcLb_Layout.TabIndex = 3;
            this.HcLb_Layout.TabStop = false;
            this.HcLb_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcLb_Layout_MouseDown);
            this.HcLb_Layout.MouseEnter += new System.EventHandler(this.HcLb_Layout_MouseEnter);
            this.HcLb_Layout.MouseLeave += new System.EventHandler(this.HcLb_Layout_MouseLeave);
            this.HcLb_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcLb_Layout_MouseMove);
            this.HcLb_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcLb_Layout_MouseUp);
            // 
            // HcRt_Layout
            // 
            this.HcRt_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcRt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Rt_Panel;
            this.HcRt_Layout.Location = new System.Drawing.Point(921, 0);
            this.HcRt_Layout.Margin = new System.Windows.Forms.Padding(0);
            this.HcRt_Layout.Name = "HcRt_Layout";
            this.HcRt_Layout.Size = new System.Drawing.Size(100, 100);
            this.HcRt_Layout.TabIndex = 2;
            this.HcRt_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcRt_Layout_MouseDown);
            this.HcRt_Layout.MouseEnter += new System.EventHandler(this.HcRt_Layout_MouseEnter);
            this.HcRt_Layout.MouseLeave += new System.EventHandler(this.HcRt_Layout_MouseLeave);
            this.HcRt_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcRt_Layout_MouseMove);
            this.HcRt_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcRt_Layout_MouseUp);
            // 
            // HcCt_Layout
            // 
            this.HcCt_Layout.BackColor = System.Drawing.Color.Transparent;
            this.HcCt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Ct_Panel;
            this.HcCt_Layout.Location = new System.Drawing.Point(452, 0);
            this.HcCt_Layout.Margin = new System.Windows.Forms.Padding(0);
            this.HcCt_Layout.Name = "HcCt_Layout";
            this.HcCt_Layout.Size = new System.Drawing.Size(120, 100);
            this.HcCt_Layout.TabIndex = 1;
            this.HcCt_Layout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HcCt_Layout_MouseDown);
            this.HcCt_Layout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HcCt_Layout_MouseMove);
            this.HcCt_Layout.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HcCt_Layout_MouseUp);
            // 
            // V3_TocPanel
            // 
            this.V3_TocPanel.BackColor = System.Drawing.Color.Red;
            this.V3_TocPanel.Location = new System.Drawing.Point(53, 36);
            this.V3_TocPanel.Name = "V3_TocPanel";
            this.V3_TocPanel.Size = new System.Drawing.Size(918, 612);
            this.V3_TocPanel.TabIndex = 13;
            // 
            // Viewer_Panel
            // 
            this.Viewer_Panel.BackColor = System.Drawing.Color.White;
            this.Viewer_Panel.Location = new System.Drawing.Point(53, 36);
            this.Viewer_Panel.Name = "Viewer_Panel";
            this.Viewer_Panel.Size = new System.Drawing.Size(918, 612);
            this.Viewer_Panel.TabIndex = 14;
            // 
            // lbl_Toc
            // 
            this.lbl_Toc.AutoSize = true;
            this.lbl_Toc.BackColor = System.Drawing.Color.White;
            this.lbl_Toc.Font = new System.Drawing.Font("Malgun Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lbl_Toc.Location = new System.Drawing.Point(835, 11);
            this.lbl_Toc.Name = "lbl_Toc";
            this.lbl_Toc.Size = new System.Drawing.Size(74, 21);
            this.lbl_Toc.TabIndex = 21;
            this.lbl_Toc.Text = "동해물과";
            // 
            // Navi_Track
            // 
            this.Navi_Track.BackColor = System.Drawing.Color.Transparent;
            this.Navi_Track.Controls.Add(this.Navi_TrackBar);
            this.Navi_Track.Location = new System.Drawing.Point(20, 31);
            this.Navi_Track.Margin = new System.Windows.Forms.Padding(0);
            this.Navi_Track.Name = "Navi_Track";
            this.Navi_Track.Size = new System.Drawing.Size(984, 30);
            this.Navi_Track.TabIndex = 53;
            // 
            // Navi_TrackBar
            // 
            this.Navi_TrackBar.BackColor = System.Drawing.Color.White;
            this.Navi_TrackBar.LargeChange = 1;
            this.Navi_TrackBar.Location = new System.Drawing.Point(0, 0);
            this.Navi_TrackBar.Maximum = 100;
            this.Navi_TrackBar.Name = "Navi_TrackBar";
            this.Navi_TrackBar.Size = new System.Drawing.Size(984, 45);
            this.Navi_TrackBar.TabIndex = 23;
            this.Navi_TrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.Navi_TrackBar.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            this.Navi_TrackBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
            this.Navi_TrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseUp);
            // 
            // Navi_Panel
            // 
            this.Navi_Panel.Controls.Add(this.lbl_Toc);
            this.Navi_Panel.Controls.Add(this.pictureBox13);
            this.Navi_Panel.Controls.Add(this.Navi_Track);
            this.Navi_Panel.Controls.Add(this.Navi_Bg2);
            this.Navi_Panel.Controls.Add(this.Navi_C);
            this.Navi_Panel.Controls.Add(this.Navi_Bg1);
            this.Navi_Panel.Controls.Add(this.Navi_L);
            this.Navi_Panel.Location = new System.Drawing.Point(3, 821);
            this.Navi_Panel.Name = "Navi_Panel";
            this.Navi_Panel.Size = new System.Drawing.Size(1024, 202);
            this.Navi_Panel.TabIndex = 54;
            // 
            // pictureBox13
            // 
            this.pictureBox13.BackgroundImage = global::LanneZa.Properties.Resources.Navi_R;
            this.pictureBox13.Location = new System.Drawing.Point(1004, 0);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(20, 62);
            this.pictureBox13.TabIndex = 4;
            this.pictureBox13.TabStop = false;
            // 
            // Navi_Bg2
            // 
            this.Navi_Bg2.BackgroundImage = global::LanneZa.Properties.Resources.Navi_Bg;
            this.Navi_Bg2.Location = new System.Drawing.Point(522, 0);
            this.Navi_Bg2.Name = "Navi_Bg2";
            this.Navi_Bg2.Size = new System.Drawing.Size(482, 62);
            this.Navi_Bg2.TabIndex = 3;
            this.Navi_Bg2.TabStop = false;
            // 
            // Navi_C
            // 
            this.Navi_C.BackgroundImage = global::LanneZa.Properties.Resources.Navi_C;
            this.Navi_C.Location = new System.Drawing.Point(502, 0);
            this.Navi_C.Name = "Navi_C";
            this.Navi_C.Size = new System.Drawing.Size(20, 62);
            this.Navi_C.TabIndex = 2;
            this.Navi_C.TabStop = false;
            // 
            // Navi_Bg1
            // 
            this.Navi_Bg1.BackgroundImage = global::LanneZa.Properties.Resources.Navi_Bg;
            this.Navi_Bg1.Location = new System.Drawing.Point(20, 0);
            this.Navi_Bg1.Name = "Navi_Bg1";
            this.Navi_Bg1.Size = new System.Drawing.Size(482, 62);
            this.Navi_Bg1.TabIndex = 1;
            this.Navi_Bg1.TabStop = false;
            // 
            // Navi_L
            // 
            this.Navi_L.BackgroundImage = global::LanneZa.Properties.Resources.Navi_L;
            this.Navi_L.Location = new System.Drawing.Point(0, 0);
            this.Navi_L.Margin = new System.Windows.Forms.Padding(0);
            this.Navi_L.Name = "Navi_L";
            this.Navi_L.Size = new System.Drawing.Size(20, 62);
            this.Navi_L.TabIndex = 0;
            this.Navi_L.TabStop = false;
            // 
            // ViewerFrame
            // 
            this.ViewerFrame.BackColor = System.Drawing.Color.Transparent;
            this.ViewerFrame.Controls.Add(this.BookMark_L_S);
            this.ViewerFrame.Controls.Add(this.BookMark_R_S);
            this.ViewerFrame.Controls.Add(this.Navi_Panel);
            this.ViewerFrame.Controls.Add(this.Viewer_Panel);
            this.ViewerFrame.Controls.Add(this.HardcoverPanel);
            this.ViewerFrame.Location = new System.Drawing.Point(0, 0);
            this.ViewerFrame.Name = "ViewerFrame";
            this.ViewerFrame.Size = new System.Drawing.Size(1133, 1500);
            this.ViewerFrame.TabIndex = 56;
            // 
            // BookMark_L_S
            // 
            this.BookMark_L_S.BackgroundImage = global::LanneZa.Properties.Resources.Bookmark_L_S;
            this.BookMark_L_S.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookMark_L_S.Location = new System.Drawing.Point(51, 108);
            this.BookMark_L_S.Name = "BookMark_L_S";
            this.BookMark_L_S.Size = new System.Drawing.Size(45, 24);
            this.BookMark_L_S.TabIndex = 58;
            this.BookMark_L_S.TabStop = false;
            this.BookMark_L_S.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BookMark_L_S_MouseClick);
            // 
            // BookMark_R_S
            // 
            this.BookMark_R_S.BackgroundImage = global::LanneZa.Properties.Resources.Bookmark_L_S;
            this.BookMark_R_S.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookMark_R_S.Location = new System.Drawing.Point(926, 108);
            this.BookMark_R_S.Name = "BookMark_R_S";
            this.BookMark_R_S.Size = new System.Drawing.Size(45, 24);
            this.BookMark_R_S.TabIndex = 59;
            this.BookMark_R_S.TabStop = false;
            this.BookMark_R_S.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BookMark_R_S_MouseClick);
            // 
            // contextMenuSelection
            // 
            this.contextMenuSelection.AllowDrop = true;
            this.contextMenuSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.contextMenuSelection_Highlight,
            this.contextMenuSelection_Memo,
            this.toolStripSeparator1,
            this.contextMenuSelection_GSearch,
            this.toolStripSeparator2,
            this.contextMenuSelection_Facebook,
            this.contextMenuSelection_Twiter});
            this.contextMenuSelection.Name = "contextMenuSelection";
            this.contextMenuSelection.Size = new System.Drawing.Size(127, 132);
            this.contextMenuSelection.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuSelection_ItemClicked);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(123, 6);
            // 
            // contextMenuSelection_Highlight
            // 
            this.contextMenuSelection_Highlight.Name = "contextMenuSelection_Highlight";
            this.contextMenuSelection_Highlight.Size = new System.Drawing.Size(126, 22);
            this.contextMenuSelection_Highlight.Text = "형광펜";
            // 
            // contextMenuSelection_Memo
            // 
            this.contextMenuSelection_Memo.Name = "contextMenuSelection_Memo";
            this.contextMenuSelection_Memo.Size = new System.Drawing.Size(126, 22);
            this.contextMenuSelection_Memo.Text = "메모";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(123, 6);
            // 
            // contextMenuSelection_GSearch
            // 
            this.contextMenuSelection_GSearch.Name = "contextMenuSelection_GSearch";
            this.contextMenuSelection_GSearch.Size = new System.Drawing.Size(126, 22);
            this.contextMenuSelection_GSearch.Text = "구글 검색";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(123, 6);
            // 
            // contextMenuSelection_Facebook
            // 
            this.contextMenuSelection_Facebook.Name = "contextMenuSelection_Facebook";
            this.contextMenuSelection_Facebook.Size = new System.Drawing.Size(126, 22);
            this.contextMenuSelection_Facebook.Text = "페이스북";
            // 
            // contextMenuSelection_Twiter
            // 
            this.contextMenuSelection_Twiter.Name = "contextMenuSelection_Twiter";
            this.contextMenuSelection_Twiter.Size = new System.Drawing.Size(126, 22);
            this.contextMenuSelection_Twiter.Text = "트위터";
            // 
            // contextMenuHighlight
            // 
            this.contextMenuHighlight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuHighlight_Del});
            this.contextMenuHighlight.Name = "contextMenuHighlight";
            this.contextMenuHighlight.Size = new System.Drawing.Size(109, 26);
            this.contextMenuHighlight.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuHighlight_ItemClicked);
            // 
            // contextMenuHighlight_Del
            // 
            this.contextMenuHighlight_Del.Name = "contextMenuHighlight_Del";
            this.contextMenuHighlight_Del.Size = new System.Drawing.Size(108, 22);
            this.contextMenuHighlight_Del.Text = "Delete";
            // 
            // contextMenuSelection_en
            // 
            this.contextMenuSelection_en.AllowDrop = true;
            this.contextMenuSelection_en.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator6,
            this.contextMenuSelection_Highlight_en,
            this.contextMenuSelection_Memo_en,
            this.toolStripSeparator3,
            this.contextMenuSelection_GSearch_en,
            this.toolStripSeparator4,
            this.contextMenuSelection_Facebook_en,
            this.contextMenuSelection_Twiter_en});
            this.contextMenuSelection_en.Name = "contextMenuSelection";
            this.contextMenuSelection_en.Size = new System.Drawing.Size(153, 154);
            this.contextMenuSelection_en.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuSelection_en_ItemClicked);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(149, 6);
            // 
            // contextMenuSelection_Highlight_en
            // 
            this.contextMenuSelection_Highlight_en.Name = "contextMenuSelection_Highlight_en";
            this.contextMenuSelection_Highlight_en.Size = new System.Drawing.Size(152, 22);
            this.contextMenuSelection_Highlight_en.Text = "Highlighting";
            // 
            // contextMenuSelection_Memo_en
            // 
            this.contextMenuSelection_Memo_en.Name = "contextMenuSelection_Memo_en";
            this.contextMenuSelection_Memo_en.Size = new System.Drawing.Size(152, 22);
            this.contextMenuSelection_Memo_en.Text = "Memo";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // contextMenuSelection_GSearch_en
            // 
            this.contextMenuSelection_GSearch_en.Name = "contextMenuSelection_GSearch_en";
            this.contextMenuSelection_GSearch_en.Size = new System.Drawing.Size(152, 22);
            this.contextMenuSelection_GSearch_en.Text = "Google Search";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(149, 6);
            // 
            // contextMenuSelection_Facebook_en
            // 
            this.contextMenuSelection_Facebook_en.Name = "contextMenuSelection_Facebook_en";
            this.contextMenuSelection_Facebook_en.Size = new System.Drawing.Size(152, 22);
            this.contextMenuSelection_Facebook_en.Text = "Facebook";
            // 
            // contextMenuSelection_Twiter_en
            // 
            this.contextMenuSelection_Twiter_en.Name = "contextMenuSelection_Twiter_en";
            this.contextMenuSelection_Twiter_en.Size = new System.Drawing.Size(152, 22);
            this.contextMenuSelection_Twiter_en.Text = "Twiter";
            // 
            // UViewerForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(1)))));
            this.ClientSize = new System.Drawing.Size(1924, 734);
            this.Controls.Add(this.ViewerFrame);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UViewerForm";
            this.Text = "북라이트 전자책뷰어";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(1)))));
            this.Load += new System.EventHandler(this.UViewerForm_Load);
            this.HardcoverPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Hc_Back)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_L)).EndInit();
            this.MenuPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MenuPageViewStyle_L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuClose_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPageViewStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPageViewStyle_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuMaximize_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuMaximize)).EndInit();
            this.MenuPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Menu_Toc_L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPref_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Menu_Toc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuPref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Menu_Toc_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuSearch_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuLists)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MenuLists_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_RB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipR_Layout_Paper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipL_Layout_Paper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_B)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_RT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_LB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_L)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPaperLayout_LT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcB2_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcBc_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcB1_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipR_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcR_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcRb_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcT2_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcT1_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcLt_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcClipL_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcL_Layout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HcLb_Layout)).EndInit();
            this.Navi_Track.ResumeLayout(false);
            this.Navi_Track.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_TrackBar)).EndInit();
            this.Navi_Panel.ResumeLayout(false);
            this.Navi_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_Bg2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_C)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_Bg1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Navi_L)).EndInit();
            this.ViewerFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_L_S)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookMark_R_S)).EndInit();
            this.contextMenuSelection.ResumeLayout(false);
            this.contextMenuHighlight.ResumeLayout(false);
            this.contextMenuSelection_en.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
