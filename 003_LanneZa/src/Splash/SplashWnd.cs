/*
 * Shows a borderless 500x300 splash image while application startup runs, then closes itself. Two
 * WinForms timers cooperate: the load timer does one-time initialization on its first tick and
 * then sets bLoad, and the delay timer closes the form on its first tick after that. The
 * initialization is the normal bookshelf load, or a single-file load when the path constructor
 * gets a path ending in the EPUB extension. The Load event reads the user path configuration, sets
 * the title and centers the window. OnPaint caches the splash bitmap on first use, and OnClosing
 * disposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneZa.Properties;
using System.Resources;

using LanneZa.Mgmt;
using LanneZa.BookItems;

namespace LanneZa.Splash
{
	/// <summary>
	/// SplashForm 에 대한 요약 설명입니다.
	/// </summary>
	public class SplashWnd : System.Windows.Forms.Form
	{
        /// <summary>
        /// True until a load handler starts its work, so the initialization body runs only once
        /// even if the load timer ticks again.
        /// </summary>
        private bool bStartLoad = true;
        /// <summary>
        /// Set only at the end of a load handler. The delay timer does nothing until it is true, so
        /// the form stays open for as long as loading takes.
        /// </summary>
        private bool bLoad = false;
        private System.Drawing.Bitmap mCacheGg = null;

        private System.Windows.Forms.Timer mTimerLoad = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer mTimerDelay = new System.Windows.Forms.Timer();
        private string mTempFilePath = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Four transparent panels, one in each corner of the 500x300 client area.
        /// </summary>
        private System.Windows.Forms.Panel panel_Transparency_1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;

		/// <summary>
		/// Always uses the normal bookshelf load, with a 3000 ms close check instead of the 2000 ms
		/// used by the path constructor.
		/// </summary>
		public SplashWnd()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

            this.mTimerLoad.Interval = 500;
            this.mTimerLoad.Tick += new EventHandler(_splashLoad_Timer);
            this.mTimerLoad.Enabled = true;

            this.mTimerDelay.Interval = 3000;
            this.mTimerDelay.Tick += new EventHandler(_splashDelay_Timer);
            this.mTimerDelay.Enabled = true;

			FormBorderStyle    = System.Windows.Forms.FormBorderStyle.None;
			WindowState        = FormWindowState.Normal;

			base.Size = new System.Drawing.Size(500, 300);

            // UserPaint with double buffering lets OnPaint draw the whole splash image itself,
            // without a separate background erase.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer,
              true);
            base.UpdateStyles();
        }

        public SplashWnd(string strFilePath)
        {
            //
            // Windows 폼 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            mTempFilePath = strFilePath;

            // Only the load handler differs between the branches; both use 500 ms load ticks and
            // 2000 ms delay ticks.
            if (mTempFilePath.EndsWith(ConfigValue.m_defEpubFileExtention))
            {
                this.mTimerLoad.Interval = 500;
                this.mTimerLoad.Tick += new EventHandler(_splash_EPubFileLoad_Timer);
                this.mTimerLoad.Enabled = true;

                this.mTimerDelay.Interval = 2000;
                this.mTimerDelay.Tick += new EventHandler(_splashDelay_Timer);
                this.mTimerDelay.Enabled = true;
            }
            else
            {
                this.mTimerLoad.Interval = 500;
                this.mTimerLoad.Tick += new EventHandler(_splashLoad_Timer);
                this.mTimerLoad.Enabled = true;

                this.mTimerDelay.Interval = 2000;
                this.mTimerDelay.Tick += new EventHandler(_splashDelay_Timer);
                this.mTimerDelay.Enabled = true;
            }

            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            WindowState = FormWindowState.Normal;

            base.Size = new System.Drawing.Size(500, 300);

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer,
              true);
            base.UpdateStyles();
        }

        private void SplashWnd_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            // Actually load user's default path.
            ConfigPath.loadUserDefaultPath();
            // The manager's paths are rebuilt after the user's default path is loaded, so this
            // call must follow loadUserDefaultPath.
            ConfigPath.reInitPath(manager);

            this.Text = manager.getStringTable(8225);

            // set the center position
            Screen screen      = Screen.FromPoint(new Point(Left, Top));
            int splashWndConstWidth  = 500;
            int splashWndConstHeight = 300;
            int screenBoundWidth     = screen.Bounds.Width;
            int screenBoundHeight    = screen.Bounds.Height;

            int totalX, totalY = 0;
            // Centers the fixed 500x300 window within the screen size, e.g. 1920x1080 gives totalX
            // = (1920-500)/2 = 710 and totalY = (1080-300)/2 = 390.
            totalX = (screenBoundWidth - splashWndConstWidth)/2;
            totalY = (screenBoundHeight - splashWndConstHeight)/2;

            this.Location = new Point(totalX, totalY);
        }

        private void _splashLoad_Timer(object sender, EventArgs e)
        {
            if (this.bStartLoad == true)
            {
                bStartLoad = false;

                Manager manager = Manager.getInstance();

                // Any failure while clearing the temporary folder is ignored, so startup
                // continues.
                try
                {   // delete every temporary files.
                    Utility.deleteFileAll(ConfigPath.m_tmpPathRoot);
                }
                catch (System.Exception)
                {
                }

                // With a recent user, the manager starts with that user's ID; otherwise it starts
                // with an empty ID.
                if (manager.initRecentUser())
                {   // If there is the recently user,
                    // user recently ID 
                    manager.initFirst(manager.RecentUId);
                }
                else
                {   // if there is no recently user, then an empty ID is set.
                    manager.initFirst("");
                }

                // Stops further load ticks; bLoad then lets the delay timer close the form.
                this.mTimerLoad.Enabled = false;

                this.bLoad = true;
            }
        }

        private void _splashDelay_Timer(object sender, EventArgs e)
        {
            if (this.bLoad == true)
            {               
                this.mTimerDelay.Enabled = false;
                this.Close();
            }
        }


        private void _splash_EPubFileLoad_Timer(object sender, EventArgs e)
        {
            if (this.bStartLoad == true)
            {   //** Bookshelf load
                try
                {
                    // The folder is built from the Personal special folder, the company path and a
                    // "def" subfolder, and its files are deleted before loading.
                    string strDefault_InnerRoot = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + ConfigPath.m_defCompanyNamePath + "\\" + "def" + "\\";

                    // delete every files.
                    LanneZa.Mgmt.Utility.deleteFileAll(strDefault_InnerRoot);
                }
                catch (System.Exception)
                {
                }

                this.bStartLoad = false;

                Manager gmanager = Manager.getInstance();

                gmanager.initFirst_OneEPubFile("");

                // get the first category of the bookshelf.
                string strIsbn = "";
                // The first element of getBPaper() is the target category; an empty list would
                // throw here.
                Category bookCategory = gmanager.getBookContainer().getBPaper()[0];

                // Returns a new Book when registration creates one. Otherwise strIsbn may carry
                // the key of a book already in the category.
                Book abookItem = BoolRegister.regItemByOneFileEPub(out strIsbn, gmanager, mTempFilePath, 
                                                                        ConfigValue.ThumImgWidth, ConfigValue.ThumImgHeight);

                if (abookItem != null)
                {
                    bookCategory.addBookItem(0, abookItem);
                    // savePC is called once more if it reports failure; the second result is not
                    // checked.
                    if (bookCategory.savePC() == false)
                    {
                        bookCategory.savePC();
                    }
                }
                else
                {
                    // An empty key means no book could be identified, so nothing is opened.
                    if (strIsbn.Equals(""))
                    {
                        abookItem = null;
                    }
                    else
                    {
                        abookItem = bookCategory.getBookByIdentKey(strIsbn);
                    }
                }

                // The chosen book, new or existing, has its metadata loaded before the manager
                // receives it; null tells the manager there is no book.
                if (abookItem != null)
                {
                    abookItem.loadMetadata();
                    gmanager.setOneEPubBook(abookItem);
                }
                else
                {
                    gmanager.setOneEPubBook(null);
                }

                this.mTimerLoad.Enabled = false;
                this.bLoad = true;            
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // The bitmap is read from resources once and reused on later paints.
            if (mCacheGg == null)
            {
                mCacheGg = LanneZa.Properties.Resources.MP_Splash;
            }

            if (mCacheGg != null)
            {
                // MakeTransparent runs on the cached bitmap at every paint, before the image is
                // drawn at the fixed 500x300 form size.
                mCacheGg.MakeTransparent();
                g.DrawImage(mCacheGg, 0, 0, 500, 300);
            }
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            // Assumes OnPaint has already set mCacheGg. The window handle is then destroyed
            // directly.
            mCacheGg.Dispose();

            base.DestroyHandle();
        }
		

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only when disposing is true; the base class is
			// always called.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashWnd));
            this.panel_Transparency_1 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel_Transparency_1
            // 
            this.panel_Transparency_1.BackColor = System.Drawing.Color.Transparent;
            this.panel_Transparency_1.Location = new System.Drawing.Point(0, 0);
            this.panel_Transparency_1.Name = "panel_Transparency_1";
            this.panel_Transparency_1.Size = new System.Drawing.Size(33, 26);
            this.panel_Transparency_1.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(468, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(32, 37);
            this.panel1.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Location = new System.Drawing.Point(0, 272);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(33, 28);
            this.panel2.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Location = new System.Drawing.Point(454, 262);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(46, 38);
            this.panel3.TabIndex = 13;
            // 
            // SplashWnd
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(1)))));
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_Transparency_1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashWnd";
            this.Text = "북리프PC뷰어";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(1)))));
            this.Load += new System.EventHandler(this.SplashWnd_Load);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
