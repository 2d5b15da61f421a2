/*
 * Builds the top menu bar of a paper window as a WinForms user control: image buttons, a category
 * combo box and a search box laid out against the control's right edge, over a tiled background
 * painted once into a cached bitmap. User actions go to the owning MyPaperForm, and most handlers
 * first call its preTranslateUserMsged and do nothing when that returns false. Pressing and
 * dragging on the bar's empty area moves the form through doMoveFormStart, doMoveForm and
 * doMoveFormEnd. A press and release without movement toggles the menu panel, as BtnMenuShow does.
 * The parameterless constructor leaves mParent null, so every handler that reaches the parent
 * needs the other constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using LanneZa.BookItemsUser;
using LanneZa.Mgmt;
using LanneZa.Properties;

namespace LanneZa.Mypaper.Menu
{
    public class MenuControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        private PictureBox BtnSynch;

        private ComboBox CbxCategory;

        private PictureBox BtnSearchMyPaper;

        private TextBox EditSearchBook;

        private PictureBox BtnSearchBook;

        private PictureBox BtnHelp;

        private PictureBox BtnInfor;

        private PictureBox BtnMinimize;

        private PictureBox BtnClose;

        private Label mPaperName;

        private PictureBox BtnImportBook;

        private PictureBox BtnSynchPaper;

        private PictureBox BtnMenuShow;

        private PictureBox BtnSearchBookInit;

        private PictureBox BtnPref;

        private PictureBox BtnMivaLiaLogo;

        /// <summary>
        /// Whether the parent currently shows the menu panel. showMenuControl flips it and setShow
        /// overwrites it, and BtnMenuShow's image is derived from it in both places.
        /// </summary>
        private bool mIsShow;

        private MyPaperForm mParent;

        /// <summary>
        /// Set by a press on the bar's background and cleared by the first move or by the release.
        /// It only arms the drag and does not by itself move anything.
        /// </summary>
        private bool mIsMouseDown;

        /// <summary>
        /// True from the first move after a press until the release. While it is set, every move
        /// drags the form and the release ends the drag instead of toggling the menu.
        /// </summary>
        private bool mIsMouseMove;

        /// <summary>
        /// Background and side borders rendered at the control's size on the first paint.
        /// initControl disposes it so that the next paint rebuilds it at the new width.
        /// </summary>
        private Bitmap mCacheGg;

        public EM_PaperSortType mSortType;

        public bool mSortTypeDateDn = true;

        public bool mSortTypeTitleDn = true;

        public bool mSortTypeAuthorDn = true;

        private Font mFont = new Font("Malgun Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 129);

        /// <summary>
        /// Height of the bar. initControl forces the control to this height, and OnPaint stretches
        /// each background tile to it.
        /// </summary>
        public static int mHeight = 92;

        public static int mMinHeight = 54;

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Locations set here assume a 1024-pixel width. Once the control loads, initControl
        /// recomputes most of them from the real width, though mPaperName and BtnMivaLiaLogo keep
        /// their positions. BtnSearchBook has no handlers. It is added after EditSearchBook, so it
        /// lies beneath the text box in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.CbxCategory = new System.Windows.Forms.ComboBox();
            this.EditSearchBook = new System.Windows.Forms.TextBox();
            this.mPaperName = new System.Windows.Forms.Label();
            this.BtnMivaLiaLogo = new System.Windows.Forms.PictureBox();
            this.BtnPref = new System.Windows.Forms.PictureBox();
            this.BtnSearchBookInit = new System.Windows.Forms.PictureBox();
            this.BtnMenuShow = new System.Windows.Forms.PictureBox();
            this.BtnSynchPaper = new System.Windows.Forms.PictureBox();
            this.BtnImportBook = new System.Windows.Forms.PictureBox();
            this.BtnHelp = new System.Windows.Forms.PictureBox();
            this.BtnInfor = new System.Windows.Forms.PictureBox();
            this.BtnMinimize = new System.Windows.Forms.PictureBox();
            this.BtnClose = new System.Windows.Forms.PictureBox();
            this.BtnSearchMyPaper = new System.Windows.Forms.PictureBox();
            this.BtnSearchBook = new System.Windows.Forms.PictureBox();
            this.BtnSynch = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.BtnMivaLiaLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnPref)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSearchBookInit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnMenuShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSynchPaper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnImportBook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnInfor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnMinimize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSearchMyPaper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSearchBook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSynch)).BeginInit();
            this.SuspendLayout();
            // 
            // CbxCategory
            // 
            this.CbxCategory.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(210)))), ((int)(((byte)(164)))));
            this.CbxCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbxCategory.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.CbxCategory.FormattingEnabled = true;
            this.CbxCategory.Location = new System.Drawing.Point(675, 56);
            this.CbxCategory.Name = "CbxCategory";
            this.CbxCategory.Size = new System.Drawing.Size(99, 21);
            this.CbxCategory.TabIndex = 28;
            this.CbxCategory.SelectionChangeCommitted += new System.EventHandler(this.CbxCategory_SelectionChangeCommitted);
            this.CbxCategory.MouseEnter += new System.EventHandler(this.CbxCategory_MouseEnter);
            this.CbxCategory.MouseLeave += new System.EventHandler(this.CbxCategory_MouseLeave);
            // 
            // EditSearchBook
            // 
            this.EditSearchBook.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(210)))), ((int)(((byte)(164)))));
            this.EditSearchBook.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.EditSearchBook.Font = new System.Drawing.Font("Malgun Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.EditSearchBook.Location = new System.Drawing.Point(780, 60);
            this.EditSearchBook.Name = "EditSearchBook";
            this.EditSearchBook.Size = new System.Drawing.Size(98, 20);
            this.EditSearchBook.TabIndex = 26;
            this.EditSearchBook.TextChanged += new System.EventHandler(this.EditSearchBook_TextChanged);
            this.EditSearchBook.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditSearchBook_KeyDown);
            // 
            // mPaperName
            // 
            this.mPaperName.AllowDrop = true;
            this.mPaperName.AutoEllipsis = true;
            this.mPaperName.BackColor = System.Drawing.Color.Transparent;
            this.mPaperName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mPaperName.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mPaperName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(52)))), ((int)(((byte)(29)))));
            this.mPaperName.Location = new System.Drawing.Point(10, 60);
            this.mPaperName.Name = "mPaperName";
            this.mPaperName.Size = new System.Drawing.Size(200, 17);
            this.mPaperName.TabIndex = 33;
            this.mPaperName.Text = "로그인 하세요";
            this.mPaperName.UseMnemonic = false;
            this.mPaperName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mPaperName_MouseClick);
            // 
            // BtnMivaLiaLogo
            // 
            this.BtnMivaLiaLogo.BackgroundImage = global::LanneZa.Properties.Resources.MP_Logo;
            this.BtnMivaLiaLogo.Location = new System.Drawing.Point(0, 0);
            this.BtnMivaLiaLogo.Name = "BtnMivaLiaLogo";
            this.BtnMivaLiaLogo.Size = new System.Drawing.Size(140, 60);
            this.BtnMivaLiaLogo.TabIndex = 40;
            this.BtnMivaLiaLogo.TabStop = false;
            this.BtnMivaLiaLogo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnMivaLiaLogo_MouseClick);
            this.BtnMivaLiaLogo.MouseEnter += new System.EventHandler(this.BtnMivaLiaLogo_MouseEnter);
            this.BtnMivaLiaLogo.MouseLeave += new System.EventHandler(this.BtnMivaLiaLogo_MouseLeave);
            // 
            // BtnPref
            // 
            this.BtnPref.BackgroundImage = global::LanneZa.Properties.Resources.MP_Pref;
            this.BtnPref.Location = new System.Drawing.Point(828, 1);
            this.BtnPref.Name = "BtnPref";
            this.BtnPref.Size = new System.Drawing.Size(51, 51);
            this.BtnPref.TabIndex = 39;
            this.BtnPref.TabStop = false;
            this.BtnPref.MouseEnter += new System.EventHandler(this.BtnPref_MouseEnter);
            this.BtnPref.MouseLeave += new System.EventHandler(this.BtnPref_MouseLeave);
            this.BtnPref.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnPref_MouseUp);
            // 
            // BtnSearchBookInit
            // 
            this.BtnSearchBookInit.BackgroundImage = global::LanneZa.Properties.Resources.MP_BtnSearchBooksInit;
            this.BtnSearchBookInit.Location = new System.Drawing.Point(880, 60);
            this.BtnSearchBookInit.Name = "BtnSearchBookInit";
            this.BtnSearchBookInit.Size = new System.Drawing.Size(22, 22);
            this.BtnSearchBookInit.TabIndex = 38;
            this.BtnSearchBookInit.TabStop = false;
            this.BtnSearchBookInit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnSearchBookInit_MouseClick);
            this.BtnSearchBookInit.MouseEnter += new System.EventHandler(this.BtnSearchBookInit_MouseEnter);
            this.BtnSearchBookInit.MouseLeave += new System.EventHandler(this.BtnSearchBookInit_MouseLeave);
            // 
            // BtnMenuShow
            // 
            this.BtnMenuShow.BackgroundImage = global::LanneZa.Properties.Resources.MP_Menu_Show;
            this.BtnMenuShow.Location = new System.Drawing.Point(344, 53);
            this.BtnMenuShow.Name = "BtnMenuShow";
            this.BtnMenuShow.Size = new System.Drawing.Size(21, 21);
            this.BtnMenuShow.TabIndex = 37;
            this.BtnMenuShow.TabStop = false;
            this.BtnMenuShow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnMenuShow_MouseClick);
            this.BtnMenuShow.MouseEnter += new System.EventHandler(this.BtnMenuShow_MouseEnter);
            this.BtnMenuShow.MouseLeave += new System.EventHandler(this.BtnMenuShow_MouseLeave);
            // 
            // BtnSynchPaper
            // 
            this.BtnSynchPaper.BackgroundImage = global::LanneZa.Properties.Resources.MP_Synch_N;
            this.BtnSynchPaper.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSynchPaper.Location = new System.Drawing.Point(726, 1);
            this.BtnSynchPaper.Name = "BtnSynchPaper";
            this.BtnSynchPaper.Size = new System.Drawing.Size(51, 51);
            this.BtnSynchPaper.TabIndex = 36;
            this.BtnSynchPaper.TabStop = false;
            this.BtnSynchPaper.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnSynchPaper_MouseClick);
            this.BtnSynchPaper.MouseEnter += new System.EventHandler(this.BtnSynchPaper_MouseEnter);
            this.BtnSynchPaper.MouseLeave += new System.EventHandler(this.BtnSynchPaper_MouseLeave);
            // 
            // BtnImportBook
            // 
            this.BtnImportBook.BackgroundImage = global::LanneZa.Properties.Resources.MP_ImportBook_N;
            this.BtnImportBook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnImportBook.Location = new System.Drawing.Point(675, 1);
            this.BtnImportBook.Name = "BtnImportBook";
            this.BtnImportBook.Size = new System.Drawing.Size(51, 51);
            this.BtnImportBook.TabIndex = 35;
            this.BtnImportBook.TabStop = false;
            this.BtnImportBook.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnImportBook_MouseClick);
            this.BtnImportBook.MouseEnter += new System.EventHandler(this.BtnImportBook_MouseEnter);
            this.BtnImportBook.MouseLeave += new System.EventHandler(this.BtnImportBook_MouseLeave);
            // 
            // BtnHelp
            // 
            this.BtnHelp.BackgroundImage = global::LanneZa.Properties.Resources.MP_Help_N;
            this.BtnHelp.Location = new System.Drawing.Point(879, 1);
            this.BtnHelp.Name = "BtnHelp";
            this.BtnHelp.Size = new System.Drawing.Size(51, 25);
            this.BtnHelp.TabIndex = 32;
            this.BtnHelp.TabStop = false;
            this.BtnHelp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnHelp_MouseClick);
            this.BtnHelp.MouseEnter += new System.EventHandler(this.BtnHelp_MouseEnter);
            this.BtnHelp.MouseLeave += new System.EventHandler(this.BtnHelp_MouseLeave);
            // 
            // BtnInfor
            // 
            this.BtnInfor.BackgroundImage = global::LanneZa.Properties.Resources.MP_Info_N;
            this.BtnInfor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnInfor.Location = new System.Drawing.Point(879, 26);
            this.BtnInfor.Name = "BtnInfor";
            this.BtnInfor.Size = new System.Drawing.Size(51, 25);
            this.BtnInfor.TabIndex = 31;
            this.BtnInfor.TabStop = false;
            this.BtnInfor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnInfor_MouseClick);
            this.BtnInfor.MouseEnter += new System.EventHandler(this.BtnInfor_MouseEnter);
            this.BtnInfor.MouseLeave += new System.EventHandler(this.BtnInfor_MouseLeave);
            // 
            // BtnMinimize
            // 
            this.BtnMinimize.BackgroundImage = global::LanneZa.Properties.Resources.MP_Min_N;
            this.BtnMinimize.Location = new System.Drawing.Point(969, 60);
            this.BtnMinimize.Name = "BtnMinimize";
            this.BtnMinimize.Size = new System.Drawing.Size(26, 26);
            this.BtnMinimize.TabIndex = 30;
            this.BtnMinimize.TabStop = false;
            this.BtnMinimize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnMinimize_MouseClick);
            this.BtnMinimize.MouseEnter += new System.EventHandler(this.BtnMinimize_MouseEnter);
            this.BtnMinimize.MouseLeave += new System.EventHandler(this.BtnMinimize_MouseLeave);
            // 
            // BtnClose
            // 
            this.BtnClose.BackgroundImage = global::LanneZa.Properties.Resources.MP_Close_N;
            this.BtnClose.Location = new System.Drawing.Point(997, 60);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(26, 26);
            this.BtnClose.TabIndex = 29;
            this.BtnClose.TabStop = false;
            this.BtnClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnClose_MouseClick);
            this.BtnClose.MouseEnter += new System.EventHandler(this.BtnClose_MouseEnter);
            this.BtnClose.MouseLeave += new System.EventHandler(this.BtnClose_MouseLeave);
            // 
            // BtnSearchMyPaper
            // 
            this.BtnSearchMyPaper.BackgroundImage = global::LanneZa.Properties.Resources.MP_BtnSearchBooks2;
            this.BtnSearchMyPaper.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSearchMyPaper.Location = new System.Drawing.Point(905, 60);
            this.BtnSearchMyPaper.Name = "BtnSearchMyPaper";
            this.BtnSearchMyPaper.Size = new System.Drawing.Size(26, 25);
            this.BtnSearchMyPaper.TabIndex = 27;
            this.BtnSearchMyPaper.TabStop = false;
            this.BtnSearchMyPaper.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnSearchMyPaper_MouseClick);
            // 
            // BtnSearchBook
            // 
            this.BtnSearchBook.BackgroundImage = global::LanneZa.Properties.Resources.MP_BtnSearchBooks;
            this.BtnSearchBook.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtnSearchBook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSearchBook.Location = new System.Drawing.Point(777, 60);
            this.BtnSearchBook.Name = "BtnSearchBook";
            this.BtnSearchBook.Size = new System.Drawing.Size(126, 26);
            this.BtnSearchBook.TabIndex = 25;
            this.BtnSearchBook.TabStop = false;
            // 
            // BtnSynch
            // 
            this.BtnSynch.BackgroundImage = global::LanneZa.Properties.Resources.MP_Login;
            this.BtnSynch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BtnSynch.Location = new System.Drawing.Point(777, 1);
            this.BtnSynch.Name = "BtnSynch";
            this.BtnSynch.Size = new System.Drawing.Size(51, 51);
            this.BtnSynch.TabIndex = 16;
            this.BtnSynch.TabStop = false;
            this.BtnSynch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnSynch_MouseClick);
            this.BtnSynch.MouseEnter += new System.EventHandler(this.BtnSynch_MouseEnter);
            this.BtnSynch.MouseLeave += new System.EventHandler(this.BtnSynch_MouseLeave);
            // 
            // MenuControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.BtnMivaLiaLogo);
            this.Controls.Add(this.BtnPref);
            this.Controls.Add(this.BtnSearchBookInit);
            this.Controls.Add(this.BtnMenuShow);
            this.Controls.Add(this.BtnSynchPaper);
            this.Controls.Add(this.BtnImportBook);
            this.Controls.Add(this.mPaperName);
            this.Controls.Add(this.BtnHelp);
            this.Controls.Add(this.BtnInfor);
            this.Controls.Add(this.BtnMinimize);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.CbxCategory);
            this.Controls.Add(this.BtnSearchMyPaper);
            this.Controls.Add(this.EditSearchBook);
            this.Controls.Add(this.BtnSearchBook);
            this.Controls.Add(this.BtnSynch);
            this.Name = "MenuControl";
            this.Size = new System.Drawing.Size(1024, 288);
            this.Load += new System.EventHandler(this.MenuControl_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MenuControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MenuControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MenuControl_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.BtnMivaLiaLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnPref)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSearchBookInit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnMenuShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSynchPaper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnImportBook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnInfor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnMinimize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSearchMyPaper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSearchBook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BtnSynch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public MenuControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// mParent is assigned before InitializeComponent so that it is set before any handler can
        /// run. The styles make this control paint its whole surface itself, double-buffered, so
        /// the cached background is drawn without flicker. UpdateStyles applies the new flags.
        /// </summary>
        public MenuControl(MyPaperForm parent)
        {
            this.mParent = parent;
            this.InitializeComponent();
            this.SetStyle((ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw) | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Replaces the designer's label text with an entry from the string table and lays the
        /// children out at the current width. It then gives each button its own ToolTip, with texts
        /// taken from string-table entries 8801 to 8811.
        /// </summary>
        private void MenuControl_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();
            mPaperName.Text = manager.getStringTable(9263);
            this.initControl(this.Width, this.Height);
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(BtnImportBook, manager.getStringTable(8801));
            ToolTip toolTip2 = new ToolTip();
            toolTip2.SetToolTip(BtnSynchPaper, manager.getStringTable(8802));
            ToolTip toolTip3 = new ToolTip();
            toolTip3.SetToolTip(BtnSynch, manager.getStringTable(8803));
            ToolTip toolTip4 = new ToolTip();
            toolTip4.SetToolTip(BtnPref, manager.getStringTable(8804));
            ToolTip toolTip5 = new ToolTip();
            toolTip5.SetToolTip(BtnHelp, manager.getStringTable(8805));
            ToolTip toolTip6 = new ToolTip();
            toolTip6.SetToolTip(BtnInfor, manager.getStringTable(8806));
            ToolTip toolTip7 = new ToolTip();
            toolTip7.SetToolTip(BtnClose, manager.getStringTable(8807));
            ToolTip toolTip8 = new ToolTip();
            toolTip8.SetToolTip(BtnMinimize, manager.getStringTable(8808));
            ToolTip toolTip9 = new ToolTip();
            toolTip9.SetToolTip(BtnSearchMyPaper, manager.getStringTable(8809));
            ToolTip toolTip10 = new ToolTip();
            toolTip10.SetToolTip(BtnSearchBookInit, manager.getStringTable(8810));
            ToolTip toolTip11 = new ToolTip();
            toolTip11.SetToolTip(BtnMenuShow, manager.getStringTable(8811));
        }

        /// <summary>
        /// On the first paint, the background tile is repeated across the width, rounding the tile
        /// count up so the right edge is covered. For example, a width of 1024 with a 100-pixel
        /// tile gives 1024/100 = 10 tiles plus 1 for the 24-pixel remainder, so 11 tiles, with the
        /// last one clipped. Two 1-pixel border columns at x = 0 and x = Width-1 are each drawn as
        /// two 100-pixel segments. Each later paint only copies the cache, stretched to the current
        /// size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            if ((mCacheGg == null))
            {
                this.mCacheGg = new Bitmap(this.Width, this.Height);
                Graphics graphics2 = Graphics.FromImage(this.mCacheGg);
                Bitmap mP_Menu_Bg = Resources.MP_Menu_Bg;
                int width = mP_Menu_Bg.Width;
                int nHeight = mHeight;
                int num = this.Width / width;
                if (this.Width % width > 0)
                {
                    num++;
                }
                for (int i = 0; i < num; i++)
                {
                    graphics2.DrawImage(mP_Menu_Bg, i * width, 0, width, nHeight);
                }
                // The resource bitmaps are disposed once drawn into the cache, because only the
                // cached copy is painted from then on.
                mP_Menu_Bg.Dispose();
                mP_Menu_Bg = null;
                Bitmap mP_BorderLine = Resources.MP_BorderLine;
                graphics2.DrawImage(mP_BorderLine, 0, 0, 1, 100);
                graphics2.DrawImage(mP_BorderLine, 0, 100, 1, 100);
                graphics2.DrawImage(mP_BorderLine, this.Width - 1, 0, 1, 100);
                graphics2.DrawImage(mP_BorderLine, this.Width - 1, 100, 1, 100);
                mP_BorderLine.Dispose();
                mP_BorderLine = null;
            }
            if (mCacheGg != null)
            {
                graphics.DrawImage(mCacheGg, 0, 0, this.Width, this.Height);
            }
        }

        /// <summary>
        /// nHeight is ignored, and the height is always mHeight. Positions are offsets from the
        /// right edge. For example, nWidth = 1024 puts BtnImportBook at x = 708 and BtnClose at x =
        /// 992, while BtnMenuShow is centered at (1024-21)/2 = 501.
        /// </summary>
        public void initControl(int nWidth, int nHeight)
        {
            this.Size = new Size(nWidth, mHeight);
            BtnImportBook.Location = new Point(nWidth - 316, 1);
            BtnSynchPaper.Location = new Point(nWidth - 265, 1);
            BtnSynch.Location = new Point(nWidth - 214, 1);
            BtnPref.Location = new Point(nWidth - 163, 1);
            BtnHelp.Location = new Point(nWidth - 112, 1);
            BtnInfor.Location = new Point(nWidth - 112, 25);
            BtnClose.Location = new Point(nWidth - 32, 58);
            BtnMinimize.Location = new Point(nWidth - 59, 58);
            BtnSearchMyPaper.Location = new Point(nWidth - 87, 58);
            BtnSearchBookInit.Location = new Point(nWidth - 114, 60);
            EditSearchBook.Location = new Point(nWidth - 210, 60);
            BtnSearchBook.Location = new Point(nWidth - 214, 58);
            CbxCategory.Location = new Point(nWidth - 314, 60);
            BtnMenuShow.Location = new Point((nWidth - 21) / 2, 58);
            // If a cache exists, it was built at the old width, so it is dropped and a repaint is
            // requested. If no cache exists yet, the first paint builds it at the right size.
            if ((mCacheGg != null))
            {
                mCacheGg.Dispose();
                mCacheGg = null;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Layout used while the menu panel is shown. Close and Minimize move up to the top row (y
        /// = 1). The paper name grows to 18pt bold at x = 140, just to the right of the
        /// 140-pixel-wide logo. Each call creates a new Font.
        /// </summary>
        public void resetFixedLocationControlShow()
        {
            BtnClose.Location = new Point(this.Width - 32, 1);
            BtnMinimize.Location = new Point(this.Width - 59, 1);
            mPaperName.AllowDrop = true;
            mPaperName.AutoEllipsis = true;
            mPaperName.Size = new Size(200, 40);
            mPaperName.Font = new System.Drawing.Font("Malgun Gothic", 18f, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, (byte) 129);
            mPaperName.ForeColor = System.Drawing.Color.FromArgb(80, 52, 29);
            mPaperName.Location = new Point(140, 10);
        }

        /// <summary>
        /// Places Close and Minimize at y = -nIncreaseY, so they rise above the top edge as the
        /// value grows. For example, 10 gives y = -10. Their x positions follow the current Width.
        /// </summary>
        public void resetFixedLocationControl(int nIncreaseY)
        {
            BtnClose.Location = new Point(this.Width - 32, -nIncreaseY);
            BtnMinimize.Location = new Point(this.Width - 59, -nIncreaseY);
        }

        /// <summary>
        /// Restores the collapsed layout that matches initControl: Close and Minimize at y = 58,
        /// and a 9.75pt name label at (10, 60).
        /// </summary>
        public void resetFixedLocationControlHide()
        {
            BtnClose.Location = new Point(this.Width - 32, 58);
            BtnMinimize.Location = new Point(this.Width - 59, 58);
            mPaperName.AllowDrop = true;
            mPaperName.AutoEllipsis = true;
            mPaperName.Size = new Size(200, 20);
            mPaperName.Font = new System.Drawing.Font("Malgun Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 129);
            mPaperName.ForeColor = System.Drawing.Color.FromArgb(80, 52, 29);
            mPaperName.Location = new Point(10, 60);
        }

        /// <summary>
        /// Sets the state without notifying the parent. The button shows MP_Menu_Show while the
        /// panel is hidden and MP_Menu_Hide while it is shown.
        /// </summary>
        public void setShow(bool isShow)
        {
            this.mIsShow = isShow;
            this.setBtnMenuShowBg(!this.mIsShow);
        }

        private void BtnMenuShow_MouseEnter(object sender, EventArgs e)
        {
            BtnMenuShow.Cursor = Cursors.Hand;
        }

        private void BtnMenuShow_MouseLeave(object sender, EventArgs e)
        {
            BtnMenuShow.Cursor = Cursors.Default;
        }

        /// <summary>
        /// While the parent's mIsTimerMenuCtrlShow is set, the click is only passed to
        /// preTranslateUserMsged and its result is ignored, so the menu is not toggled. Otherwise
        /// the menu toggles only when that call returns true.
        /// </summary>
        private void BtnMenuShow_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.mParent.mIsTimerMenuCtrlShow)
            {
                this.mParent.preTranslateUserMsged();
                return;
            }
            if (!this.mParent.preTranslateUserMsged())
                return;
            this.showMenuControl();
        }

        private void setBtnMenuShowBg(bool bShow)
        {
            if (bShow)
            {
                BtnMenuShow.BackgroundImage = Resources.MP_Menu_Show;
                return;
            }
            BtnMenuShow.BackgroundImage = Resources.MP_Menu_Hide;
        }

        /// <summary>
        /// A press that the parent's preTranslateUserMsging reports as taken does not arm a drag,
        /// so the moves that follow return early.
        /// </summary>
        private void MenuControl_MouseDown(object sender, MouseEventArgs e)
        {
            if ((this.mParent.preTranslateUserMsging()))
                return;
            this.mIsMouseDown = true;
            this.mParent.doMoveFormStart();
        }

        /// <summary>
        /// The first move after an armed press switches into dragging. mIsMouseDown is then
        /// cleared, because mIsMouseMove alone keeps the drag going. A move with no press armed and
        /// no drag in progress is ignored.
        /// </summary>
        private void MenuControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.mIsMouseMove)
            {
                if (this.mIsMouseDown)
                {
                    this.mIsMouseMove = true;
                }
                else
                {
                    return;
                }
            }
            this.mIsMouseDown = false;
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doMoveForm();
        }

        /// <summary>
        /// A release after dragging only ends the move. A release without any movement acts as a
        /// click on the bar and toggles the menu under the same timer rule as
        /// BtnMenuShow_MouseClick.
        /// </summary>
        private void MenuControl_MouseUp(object sender, MouseEventArgs e)
        {
            this.mIsMouseDown = false;
            if ((this.mIsMouseMove))
            {
                this.mParent.doMoveFormEnd();
                mIsMouseMove = false;
                return;
            }
            if (this.mParent.mIsTimerMenuCtrlShow)
            {
                this.mParent.preTranslateUserMsged();
                return;
            }
            else if (this.mParent.preTranslateUserMsged())
            {
                this.showMenuControl();
            }
        }

        /// <summary>
        /// The image is chosen from the value before the flip. For example, when mIsShow is false,
        /// the button gets MP_Menu_Hide, mIsShow becomes true and the parent is asked to show the
        /// panel. This matches what setShow(true) would display.
        /// </summary>
        private void showMenuControl()
        {
            this.setBtnMenuShowBg(this.mIsShow);
            this.mIsShow = !this.mIsShow;
            this.mParent.showMenuControl(this.mIsShow);
        }

        private void BtnMinimize_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doMinimize();
        }

        private void BtnMinimize_MouseEnter(object sender, EventArgs e)
        {
            BtnMinimize.BackgroundImage = Resources.MP_Min_S;
            BtnMinimize.Cursor = Cursors.Hand;
        }

        private void BtnMinimize_MouseLeave(object sender, EventArgs e)
        {
            BtnMinimize.BackgroundImage = Resources.MP_Min_N;
            BtnMinimize.Cursor = Cursors.Default;
        }

        private void BtnClose_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doCloseMyPaper();
        }

        private void BtnClose_MouseEnter(object sender, EventArgs e)
        {
            BtnClose.BackgroundImage = Resources.MP_Close_S;
            BtnClose.Cursor = Cursors.Hand;
        }

        private void BtnClose_MouseLeave(object sender, EventArgs e)
        {
            BtnClose.BackgroundImage = Resources.MP_Close_N;
            BtnClose.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds the help address from the configured URL plus a "?Lan=" parameter holding the
        /// current locale's ISO code, and starts the "iexplore" process with it. This handler does
        /// not consult preTranslateUserMsged.
        /// </summary>
        private void BtnHelp_MouseClick(object sender, MouseEventArgs e)
        {
            string url = ConfigServerPath.m_defUrlHelp + "?Lan=" + Manager.getInstance().mLocaleIsoCode;
            System.Diagnostics.Process.Start("iexplore", url);
        }

        private void BtnHelp_MouseEnter(object sender, EventArgs e)
        {
            BtnHelp.BackgroundImage = Resources.MP_Help_S;
            BtnHelp.Cursor = Cursors.Hand;
        }

        private void BtnHelp_MouseLeave(object sender, EventArgs e)
        {
            BtnHelp.BackgroundImage = Resources.MP_Help_N;
            BtnHelp.Cursor = Cursors.Default;
        }

        private void BtnInfor_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doMyPaperInfo();
        }

        private void BtnInfor_MouseEnter(object sender, EventArgs e)
        {
            BtnInfor.BackgroundImage = Resources.MP_Info_S;
        }

        private void BtnInfor_MouseLeave(object sender, EventArgs e)
        {
            BtnInfor.BackgroundImage = Resources.MP_Info_N;
        }

        private void BtnImportBook_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doImportBook();
        }

        /// <summary>
        /// The hover highlight appears only when logged in. Otherwise the normal image stays, so
        /// the button does not look active.
        /// </summary>
        private void BtnImportBook_MouseEnter(object sender, EventArgs e)
        {
            if (Manager.getInstance().IsLogin)
            {
                BtnImportBook.BackgroundImage = Resources.MP_ImportBook_S;
                return;
            }
            BtnImportBook.BackgroundImage = Resources.MP_ImportBook_N;
        }

        private void BtnImportBook_MouseLeave(object sender, EventArgs e)
        {
            BtnImportBook.BackgroundImage = Resources.MP_ImportBook_N;
        }

        private void BtnSynch_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doSynch();
        }

        /// <summary>
        /// The pair of images depends on the login state: the hover versions here and the plain
        /// ones on leave. doLoginBtnStatus sets the same plain images from a flag passed by the
        /// caller.
        /// </summary>
        private void BtnSynch_MouseEnter(object sender, EventArgs e)
        {
            if (Manager.getInstance().IsLogin)
            {
                BtnSynch.BackgroundImage = Resources.MP_Login_S;
                return;
            }
            BtnSynch.BackgroundImage = Resources.MP_Logout_S;
        }

        private void BtnSynch_MouseLeave(object sender, EventArgs e)
        {
            if (Manager.getInstance().IsLogin)
            {
                BtnSynch.BackgroundImage = Resources.MP_Login;
                return;
            }
            BtnSynch.BackgroundImage = Resources.MP_Logout;
        }

        public void doLoginBtnStatus(bool isLogin)
        {
            if (isLogin)
            {
                BtnSynch.BackgroundImage = Resources.MP_Login;
                return;
            }
            BtnSynch.BackgroundImage = Resources.MP_Logout;
        }

        private void BtnSynchPaper_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.doSynchPaper();
        }

        private void BtnSynchPaper_MouseEnter(object sender, EventArgs e)
        {
            if (Manager.getInstance().IsLogin)
            {
                BtnSynchPaper.BackgroundImage = Resources.MP_Synch_S;
                return;
            }
            BtnSynchPaper.BackgroundImage = Resources.MP_Synch_N;
        }

        private void BtnSynchPaper_MouseLeave(object sender, EventArgs e)
        {
            BtnSynchPaper.BackgroundImage = Resources.MP_Synch_N;
        }

        /// <summary>
        /// Clicking the paper name does not go through preTranslateUserMsged.
        /// </summary>
        private void mPaperName_MouseClick(object sender, MouseEventArgs e)
        {
            this.mParent.showPaperName();
        }

        public void setPaperName(string strPaperName)
        {
            mPaperName.Text = strPaperName;
        }

        private void BtnPref_MouseEnter(object sender, EventArgs e)
        {
            BtnPref.Cursor = Cursors.Hand;
        }

        private void BtnPref_MouseLeave(object sender, EventArgs e)
        {
            BtnPref.Cursor = Cursors.Default;
        }

        private void BtnPref_MouseUp(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.showPreference(true, false);
        }

        private void CbxCategory_MouseEnter(object sender, EventArgs e)
        {
            CbxCategory.Cursor = Cursors.Hand;
        }

        private void CbxCategory_MouseLeave(object sender, EventArgs e)
        {
            CbxCategory.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Combo indices are shifted down by 2 before they reach the parent. When logged in, the PC
        /// entry gives -2, the "all" entry gives -1 and the first user category gives 0.
        /// SelectionChangeCommitted fires only on a user's choice, so setting SelectedIndex in code
        /// does not reach this handler.
        /// </summary>
        private void CbxCategory_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            int num = (sender as ComboBox).SelectedIndex;
            num -= 2;
            this.mParent.doChangeCategory(num);
        }

        /// <summary>
        /// Returns the raw combo index, without the shift of 2 that the other category methods
        /// apply. It returns -1 when nothing is selected and falls back to 1 if reading the index
        /// throws.
        /// </summary>
        public int getSelectCategoryIndex()
        {
            int result;
            try
            {
                result = CbxCategory.SelectedIndex;
            }
            catch (Exception)
            {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Shifts the parent's category number up by 2 into a combo index. For example, 0 selects
        /// the first user category at index 2. An out-of-range index throws inside the try, which
        /// swallows it. The shifted value is then passed to setUserCategoryIndex whether or not the
        /// combo accepted it.
        /// </summary>
        public void setSelectCategoryIndex(int nIndex)
        {
            nIndex += 2;
            try
            {
                CbxCategory.SelectedIndex = nIndex;
            }
            catch (Exception)
            {
            }
            this.mParent.setUserCategoryIndex(nIndex);
        }

        /// <summary>
        /// Rebuilds the list from scratch. The PC entry always sits at index 0. When logged in, an
        /// "all" entry is added at index 1 and the user categories follow from index 2, which is
        /// where the shift of 2 comes from. The selection is 1 when logged in and 0 otherwise.
        /// Because it is set in code, the parent is not notified.
        /// </summary>
        public void addCatetoryName()
        {
            CbxCategory.Items.Clear();
            Manager instance = Manager.getInstance();
            List<UserCategoryItem> cagetoryList = instance.mUserCategoryMgr.getCagetoryList();
            this.CbxCategory.Items.Add(new CategoryKeyValue(ConfigValue.m_defCategoryKey_PC, ConfigValue.m_defCategoryName_PC));
            if (instance.IsLogin)
            {
                this.CbxCategory.Items.Add(new CategoryKeyValue(ConfigValue.m_defCategoryKey_MivaLiaAll, ConfigValue.m_defCategoryName_MivaLiaAll));
                foreach (UserCategoryItem current in cagetoryList)
                {
                    CbxCategory.Items.Add(new CategoryKeyValue(current.getCode(), current.getName()));
                }
                CbxCategory.SelectedIndex = 1;
                return;
            }
            CbxCategory.SelectedIndex = 0;
        }

        public void removeAllCatetoryName()
        {
            CbxCategory.Items.Clear();
        }

        /// <summary>
        /// Only the Return key starts a search, and only when preTranslateUserMsged allows it.
        /// </summary>
        private void EditSearchBook_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!this.mParent.preTranslateUserMsged())
                {
                    return;
                }
                this.doSearchBook();
            }
        }

        private void EditSearchBook_TextChanged(object sender, EventArgs e)
        {
        }

        private void BtnSearchMyPaper_MouseClick(object sender, MouseEventArgs e)
        {
            if (!this.mParent.preTranslateUserMsged())
            {
                return;
            }
            this.mParent.preTranslateUserMsged();
            this.doSearchBook();
        }

        private void BtnSearchBookInit_MouseEnter(object sender, EventArgs e)
        {
            BtnSearchBookInit.Cursor = Cursors.Hand;
        }

        private void BtnSearchBookInit_MouseLeave(object sender, EventArgs e)
        {
            BtnSearchBookInit.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Passed to the parent without any preTranslateUserMsged check.
        /// </summary>
        private void BtnSearchBookInit_MouseClick(object sender, MouseEventArgs e)
        {
            this.mParent.doRollbackCategoryFromSearchbook();
        }

        /// <summary>
        /// The text is trimmed first, so whitespace-only input counts as empty and shows message
        /// 9201. If the parent's doSearchBook returns false, message 9202 is shown. The box is
        /// cleared on every path, including after a successful search.
        /// </summary>
        private void doSearchBook()
        {
            Manager instance = Manager.getInstance();
            string text = EditSearchBook.Text.Trim();
            if (text.Equals(""))
            {
                MessageBox.Show(instance.getStringTable(9201), instance.getStringTable(8202));
                EditSearchBook.Text = "";
                return;
            }
            if (!this.mParent.doSearchBook(text))
            {
                MessageBox.Show(instance.getStringTable(9202), instance.getStringTable(8202));
            }
            EditSearchBook.Text = "";
        }

        private void BtnCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void BtnCategory_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.FillRectangle(Brushes.Bisque, e.Bounds);
        }

        private void BtnMivaLiaLogo_MouseClick(object sender, MouseEventArgs e)
        {
            this.mParent.showMivaLia();
        }

        private void BtnMivaLiaLogo_MouseEnter(object sender, EventArgs e)
        {
            BtnMivaLiaLogo.Cursor = Cursors.Hand;
        }

        private void BtnMivaLiaLogo_MouseLeave(object sender, EventArgs e)
        {
            BtnMivaLiaLogo.Cursor = Cursors.Default;
        }
    }
}
