/*
 * Shows one book in a borderless reading window drawn as a hardcover, with paper edges, bookmarks,
 * tab menus and a page navigator. Either constructor gets the book (from the Manager singleton or
 * from the caller), hands it to the content panel, sets up the EPUB 3 table-of-contents panel and
 * applies the stored single or double page view. changeViewerPageSize reads the stored size and
 * calls a layout routine that places the frame pieces from the screen width, then swaps the tab
 * menu images for the locale. When the window handle is destroyed, the form saves the book,
 * unregisters itself from the Manager, closes the panel and releases a cover image.
 */
using CefRefLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Security.Principal;

using CefRefLib.UI;
using UData9Lib;
using LanneZa.UI;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Pref;
using LanneZa.Search;
using LanneZa.Mypaper;

namespace LanneZa.Viewer
{
    public partial class UViewerForm : Form
    {
        /// <summary>
        /// Offset of the content panel inside the form; the layout code uses the same 53 and 36
        /// literals for the panel location.
        /// </summary>
        private int m_nShowFormX = 53;
        private int m_nShowFormY = 36;

        /// <summary>
        /// Overall form width and height last computed by the layout routine; zero until it has
        /// run.
        /// </summary>
        private int mViewerFormWidth    = 0;
        private int mViewerFormHeight   = 0;

        private bool        m_bMoveViewerForm = false;
        private Point       ptMouseCurrentPos;
        private Point       ptFormCurrentPos;

        private bool        m_bUserMode = false;
        private bool        m_bFullScreen = false;

        private Point   startPoint = new Point(0,0);

        private bool    m_bBookMark_L = false;
        private bool    m_bBookMark_R = false;

        private Rectangle   theRectangle = new Rectangle(new Point(0, 0), new Size(0, 0));
        
        private int mSearchItemSize = 50;
        private int mSearchResultItemSize = 0;


        /// <summary>
        /// Book shown by this form. The default constructor closes the form when the Manager has no
        /// book to supply.
        /// </summary>
        public  LanneZa.BookItems.Book m_BookItem;
        private NavInfo mNavInfo = new NavInfo();

        private SearchForm      mSearchForm = null;
        /// <summary>
        /// Panel that receives page-view commands. It is null until a constructor assigns
        /// Viewer_Panel, which is why the page-size code checks it before use.
        /// </summary>
        private UContentPanel   CurrentPanel = null;
        /// <summary>
        /// Set only when the book reports EPUB version "3"; it stays null otherwise.
        /// </summary>
        private V3_TocContentPanel mTocView = null;
        /// <summary>
        /// Owning form passed to the second constructor; the default constructor leaves it null.
        /// </summary>
        private MyPaperForm     mParent = null;

        /// <summary>
        /// Controls built by InitializeComponent: the Hc* pieces form the hardcover frame, the
        /// LeftPaperLayout_* pieces the paper border, and the Menu* pictures the two tab strips
        /// that the layout code places.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel HardcoverPanel;
        private LanneZa.Viewer.UI.HardCoverPanel HcRt_Layout;
        private LanneZa.Viewer.UI.HardCoverPanel HcCt_Layout;
        private System.Windows.Forms.PictureBox HcLb_Layout;
        private System.Windows.Forms.PictureBox HcL_Layout;
        private System.Windows.Forms.PictureBox HcLt_Layout;
        private System.Windows.Forms.PictureBox HcT2_Layout;
        private System.Windows.Forms.PictureBox HcT1_Layout;
        private System.Windows.Forms.PictureBox HcR_Layout;
        private System.Windows.Forms.PictureBox HcRb_Layout;
        private System.Windows.Forms.PictureBox HcB2_Layout;
        private System.Windows.Forms.PictureBox HcBc_Layout;
        private System.Windows.Forms.PictureBox HcB1_Layout;
        private LanneZa.Viewer.UI.HcClipPicture HcClipL_Layout;
        private System.Windows.Forms.PictureBox LeftPaperLayout_L;
        private System.Windows.Forms.PictureBox LeftPaperLayout_LT;
        private System.Windows.Forms.PictureBox LeftPaperLayout_LB;
        private System.Windows.Forms.PictureBox LeftPaperLayout_T;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox LeftPaperLayout_R;
        private System.Windows.Forms.PictureBox LeftPaperLayout_RT;
        private System.Windows.Forms.PictureBox LeftPaperLayout_B;
        private UContentPanel Viewer_Panel;
        private V3_TocContentPanel V3_TocPanel;
        private System.Windows.Forms.Label lbl_Toc;
        private System.Windows.Forms.PictureBox HcClipL_Layout_Paper;
        private LanneZa.Viewer.UI.HcClipPicture HcClipR_Layout;
        private System.Windows.Forms.PictureBox HcClipR_Layout_Paper;
        private System.Windows.Forms.PictureBox LeftPaperLayout_RB;
        private System.Windows.Forms.PictureBox Menu_Toc_L;
        private System.Windows.Forms.Panel MenuPanel1;
        private System.Windows.Forms.PictureBox MenuPref_R;
        private System.Windows.Forms.PictureBox Menu_Toc;
        private System.Windows.Forms.PictureBox MenuPref;
        private System.Windows.Forms.PictureBox Menu_Toc_R;
        private System.Windows.Forms.PictureBox MenuSearch_R;
        private System.Windows.Forms.PictureBox MenuLists;
        private System.Windows.Forms.PictureBox MenuSearch;
        private System.Windows.Forms.PictureBox MenuLists_R;
        private System.Windows.Forms.PictureBox MenuPageViewStyle_L;
        private System.Windows.Forms.PictureBox MenuPageViewStyle;
        private System.Windows.Forms.PictureBox MenuPageViewStyle_R;
        private System.Windows.Forms.PictureBox MenuMaximize;
        private System.Windows.Forms.PictureBox MenuMaximize_R;
        private System.Windows.Forms.PictureBox MenuClose_R;
        private System.Windows.Forms.PictureBox MenuClose;
        private System.Windows.Forms.Panel MenuPanel2;
        private System.Windows.Forms.Panel Navi_Track;
        private System.Windows.Forms.TrackBar Navi_TrackBar;
        private System.Windows.Forms.Panel Navi_Panel;
        private System.Windows.Forms.PictureBox Navi_L;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.PictureBox Navi_Bg2;
        private System.Windows.Forms.PictureBox Navi_C;
        private System.Windows.Forms.PictureBox Navi_Bg1;
        private System.Windows.Forms.PictureBox BookMark_L;
        private System.Windows.Forms.Panel ViewerFrame;
        private System.Windows.Forms.PictureBox BookMark_R;
        private System.Windows.Forms.PictureBox BookMark_R_S;
        private System.Windows.Forms.PictureBox BookMark_L_S;
        private System.Windows.Forms.PictureBox Hc_Back;
        private System.Windows.Forms.ContextMenuStrip contextMenuSelection;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Highlight;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Memo;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_GSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ContextMenuStrip contextMenuHighlight;
        private System.Windows.Forms.ToolStripMenuItem contextMenuHighlight_Del;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Facebook;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Twiter;
        private System.Windows.Forms.ContextMenuStrip contextMenuSelection_en;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Highlight_en;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Memo_en;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_GSearch_en;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Facebook_en;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelection_Twiter_en;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;

        #region Constructor ---------------------------------------------------------
        /// <summary>
        /// Takes the book from the Manager singleton. changeViewerPageSize runs before CurrentPanel
        /// is set, so at that point only the frame is laid out and the panel's page-view commands
        /// are skipped. The preference check at the end then sets the view mode. If the Manager
        /// holds no book, the form closes at once and the rest is skipped.
        /// </summary>
        public UViewerForm()
        {
            this.InitializeComponent();

            this.Viewer_Panel.setParent( this ) ;

            this.HcClipR_Layout.setDirection( false );

            this.changeViewerPageSize();

            this.m_BookItem = Manager.getInstance().mOneBook;
            if( this.m_BookItem == null ) 
            {
                Close();
                return;
            }


            this.Viewer_Panel.InitializeComponent( this.m_BookItem );
            this.CurrentPanel = this.Viewer_Panel;


            // Only EPUB 3 books get the table-of-contents panel. It is initialised with the book
            // but stays hidden until showTocView toggles it. For other versions the designer panel
            // is just hidden and mTocView stays null.
            if( m_BookItem.getEPubVer().Equals( "3" ) )
            {
                this.mTocView = this.V3_TocPanel;
                this.mTocView.setParent( this );

                this.mTocView.InitializeComponent( this.m_BookItem );
                this.mTocView.Hide();
            }
            else 
            {
                this.V3_TocPanel.Hide();
            }


            PrefData pref = Manager.getInstance().getPreference();

            // Applies the stored single or double page preference once the panel exists.
            if (pref.isDoublicPageView()) this.CurrentPanel.setDoublePageView(true);
            else this.CurrentPanel.setDoublePageView(false);
        }


        /// <summary>
        /// Same setup as the default constructor, but with a caller-supplied book and owning form
        /// and without the null-book check. The book must therefore not be null, since getEPubVer
        /// is called on it.
        /// </summary>
        public UViewerForm( Book book , MyPaperForm parent )
        {
            this.mParent = parent ;

            this.InitializeComponent();

            this.m_BookItem = book;

            this.Viewer_Panel.setParent( this ) ;

            this.HcClipR_Layout.setDirection( false );

            this.changeViewerPageSize();

            this.Viewer_Panel.InitializeComponent( this.m_BookItem ) ;
            this.CurrentPanel = this.Viewer_Panel ;

            if( m_BookItem.getEPubVer().Equals( "3" ) )
            {
                this.mTocView = this.V3_TocPanel;
                this.mTocView.setParent( this ) ;

                this.mTocView.InitializeComponent( this.m_BookItem );
                this.mTocView.Hide();
            }
            else 
            {
                this.V3_TocPanel.Hide();
            }

            PrefData pref = Manager.getInstance().getPreference();
            if (pref.isDoublicPageView()) this.CurrentPanel.setDoublePageView(true);
            else this.CurrentPanel.setDoublePageView(false);
        }
        #endregion


        #region private Mothods ------------------------------------------------------
        public void bringToFront()
        {
            this.BringToFront();
        }

        public void RemoveOwnedForm(Form ownedForm)
        {

        }

        /// <summary>
        /// Teardown runs while the window handle is destroyed. The book is flagged as no longer
        /// shown and removed from the Manager's viewer list, its data and lists are saved, the
        /// content panel is closed and the cover image released, all before the base class destroys
        /// the handle.
        /// </summary>
        protected override void DestroyHandle()
        {
            m_BookItem.mShowBook = false;

            Manager manager = Manager.getInstance();

            manager.removeViewerForm( this );

            this.m_BookItem.saveBookData();
            this.m_BookItem.saveLists();

            this.CurrentPanel.close() ;

            _destroyComponent();

            base.DestroyHandle();

            // When CEF is not running its own message-loop thread, this thread's loop is ended by
            // posting a quit message with exit code 0 after the handle is gone.
            if (!Cef.CurrentSettings.MultiThreadedMessageLoop)
            {
                NativeMethods.PostQuitMessage(0);
            }
        }

        /// <summary>
        /// Releases the image the layout routine loaded into the top-left cover piece.
        /// </summary>
        private void _destroyComponent()
        {
            this.HcLt_Layout.BackgroundImage.Dispose();
        }


        /// <summary>
        /// Keys the base class does not handle fall through to here. F1 and the Right arrow are
        /// then reported as handled (true), so they go no further; any other key returns false.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!base.ProcessCmdKey(ref msg, keyData))
            {
                if (keyData.Equals(Keys.F1))
                {
                    return true;
                }
                else if( keyData.Equals( Keys.Right ) )
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks the layout from the stored m_nViewSize. The D cases use the double-page layout at
        /// 1280x1024 or 1024x768, and the S cases use the single-page layout at the same sizes.
        /// Double cases lay out first and then switch the panel to double view; single cases switch
        /// the panel to single view first and then lay out. A value matching no case changes
        /// nothing. Example: VPS_1024S calls cmdPageingToDoublePageView(false), then
        /// _reInitializeComponent_Single(1024, 768, bgColor).
        /// </summary>
        private void changeViewerPageSize()
        {
            // The background colour comes from the stored colour index and is applied to the
            // content panel and to each paper piece.
            Color bgColor = PrefData.getBgColor(Manager.getInstance().getPreference().m_nBgColor);

            switch( (EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize )
            {
                case EM_ViewerPageSize.VPS_1280D:
                {
                    this._reInitializeComponent(   1280,
                                                   1024,
                                                   bgColor );
                    _reinitMenuImage_PageViewStyle(true);

                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( true );
                    }
                }break;
                case EM_ViewerPageSize.VPS_1024D:
                {
                    this._reInitializeComponent(   1024,
                                                   768,
                                                   bgColor );
                    _reinitMenuImage_PageViewStyle(true);

                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( true );
                    }
                }break;
                case EM_ViewerPageSize.VPS_1280S:
                {
                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( false );
                    }

                    this._reInitializeComponent_Single(1280,
                                                       1024,
                                                       bgColor);
                    _reinitMenuImage_PageViewStyle(false); 
                }break;
                case EM_ViewerPageSize.VPS_1024S:
                {
                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( false );
                    }

                    this._reInitializeComponent_Single(1024,
                                                       768,
                                                       bgColor);
                    _reinitMenuImage_PageViewStyle(false);
                }break;
            }
        }

        /// <summary>
        /// Same dispatch as changeViewerPageSize, but with the caller's screen size. The preference
        /// only chooses single or double layout, so the 1280 and 1024 cases of each kind behave the
        /// same here. The extra true argument selects the layout overloads that take it.
        /// </summary>
        private void changeViewerPageSizeByUserMode(int nScreenWidth, int nScreenHeight)
        {
            Color bgColor = PrefData.getBgColor(Manager.getInstance().getPreference().m_nBgColor);

            switch( (EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize )
            {
            case EM_ViewerPageSize.VPS_1280D:
                {
                    this._reInitializeComponent(    true,
                                                    nScreenWidth,
                                                    nScreenHeight,
                                                    bgColor );
                    _reinitMenuImage_PageViewStyle(true);

                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( true );
                    }
                }break;
            case EM_ViewerPageSize.VPS_1024D:
                {
                    this._reInitializeComponent(    true,
                                                    nScreenWidth,
                                                    nScreenHeight,
                                                    bgColor );
                    _reinitMenuImage_PageViewStyle(true);

                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( true );
                    }
                }break;
            case EM_ViewerPageSize.VPS_1280S:
                {
                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( false );
                    }

                    this._reInitializeComponent_Single(    true,
                                                           nScreenWidth, 
                                                           nScreenHeight,
                                                           bgColor );

                    _reinitMenuImage_PageViewStyle(false);
                }break;
            case EM_ViewerPageSize.VPS_1024S:
                {
                    if( this.CurrentPanel != null )
                    {
                        this.CurrentPanel.cmdPageingToDoublePageView( false );
                    }

                    this._reInitializeComponent_Single(    true,
                                                           nScreenWidth,
                                                           nScreenHeight,
                                                           bgColor);
                    _reinitMenuImage_PageViewStyle(false);
                }break;
            }
        }

        

        /// <summary>
        /// Toggles the table of contents for EPUB 3 books only; other books return before mTocView,
        /// which is null for them, is touched. When shown, the panel is placed exactly over the
        /// content panel and copies its position and size fields so both agree.
        /// </summary>
        private void showTocView()
        {
            if (!m_BookItem.getEPubVer().Equals("3"))
                    return;

            if (mTocView.Visible == true)
            {
                mTocView.Hide();
            }
            else
            {
                mTocView.Show();
                mTocView.Location = new Point(Viewer_Panel.m_nX, Viewer_Panel.m_nY);
                mTocView.Size = new Size(Viewer_Panel.m_nViewerWidth, Viewer_Panel.m_nViewerHeight);
                mTocView.m_nX = Viewer_Panel.m_nX;
                mTocView.m_nY = Viewer_Panel.m_nY;
                mTocView.m_nViewerWidth = Viewer_Panel.m_nViewerWidth;
                mTocView.m_nViewerHeight = Viewer_Panel.m_nViewerHeight;
            }
        }

        /// <summary>
        /// May be called from any thread. Off the UI thread it re-enters itself through Invoke,
        /// which blocks until the UI thread has run it. On the UI thread it hides the panel, and
        /// does nothing when there is none.
        /// </summary>
        public void hideTocView()
        {
            // Is this called from a background thread
            if (this.InvokeRequired)
            {
                // Yes! Use Invoke() to get thread access 
                hideTocViewCallback d = new hideTocViewCallback(hideTocView);
                this.Invoke(d, new object[] { });
            }
            else
            {
                if (mTocView != null)
                    mTocView.Hide();
            }
        }

        /// <summary>
        /// For any locale other than "ko", the two tab strips get the _en images and new positions.
        /// Each piece starts where the previous one ends, so the left strip spans 0 to 211 px, the
        /// width given to MenuPanel1. For "ko" the controls keep their existing images and places.
        /// </summary>
        private void _reinitMenuImage()
        {
            Manager manager = Manager.getInstance();

            if (!manager.mLocaleIsoCode.Equals("ko"))
            {
                this.Menu_Toc_L.Location = new Point(0, 0);
                this.Menu_Toc_L.Size = new Size(15, 22);
                this.Menu_Toc_L.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L01_en;

                this.Menu_Toc.Location = new Point(15, 0);
                this.Menu_Toc.Size = new Size(30, 22);
                this.Menu_Toc.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L02_Toc_en;

                this.Menu_Toc_R.Location = new Point(45, 0);
                this.Menu_Toc_R.Size = new Size(13, 22);
                this.Menu_Toc_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L03_en;

                this.MenuLists.Location = new System.Drawing.Point(58, 0);
                this.MenuLists.Size = new Size(29, 22);
                this.MenuLists.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L04_Lists_en;

                this.MenuLists_R.Location = new System.Drawing.Point(87, 0);
                this.MenuLists_R.Size = new Size(9, 22);
                this.MenuLists_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L05_en;

                this.MenuSearch.Location = new Point(96, 0);
                this.MenuSearch.Size = new Size(38, 22);
                this.MenuSearch.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L06_Search_en;

                this.MenuSearch_R.Location = new Point(134, 0);
                this.MenuSearch_R.Size = new Size(14, 22);
                this.MenuSearch_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L07_en;

                this.MenuPref.Location = new Point(148, 0);
                this.MenuPref.Size = new Size(48, 22);
                this.MenuPref.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L08_Pref_en;

                this.MenuPref_R.Location = new Point(196, 0);
                this.MenuPref_R.Size = new Size(15, 22);
                this.MenuPref_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_L09_en;



                this.MenuPageViewStyle_L.Location = new Point(0, 0);
                this.MenuPageViewStyle_L.Size = new Size(15, 22);
                this.MenuPageViewStyle_L.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R01_en;

                this.MenuPageViewStyle.Location = new Point(15, 0);
                this.MenuPageViewStyle.Size = new Size(53, 22);
                this.MenuPageViewStyle.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R02_ViewD_en;

                this.MenuPageViewStyle_R.Location = new Point(68, 0);
                this.MenuPageViewStyle_R.Size = new Size(11, 22);
                this.MenuPageViewStyle_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R04_en;

                this.MenuMaximize.Location = new System.Drawing.Point(79, 0);
                this.MenuMaximize.Size = new Size(43, 22);
                this.MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize_en;

                this.MenuMaximize_R.Location = new System.Drawing.Point(122, 0);
                this.MenuMaximize_R.Size = new Size(10, 22);
                this.MenuMaximize_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R06_en;

                this.MenuClose.Location = new System.Drawing.Point(132, 0);
                this.MenuClose.Size = new Size(38, 22);
                this.MenuClose.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R07_Close_en;

                this.MenuClose_R.Location = new System.Drawing.Point(170, 0);
                this.MenuClose_R.Size = new Size(15, 22);
                this.MenuClose_R.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R08_en;
            }
        }
        /// <summary>
        /// The page-style tab shows the ViewS image while the double view is active and the ViewD
        /// image while the single view is active. The _en set is used for every locale except "ko".
        /// </summary>
        private void _reinitMenuImage_PageViewStyle(bool isDoublePage)
        {
            Manager manager = Manager.getInstance();

            if (!manager.mLocaleIsoCode.Equals("ko"))
            {
                if (isDoublePage)
                    this.MenuPageViewStyle.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R03_ViewS_en;
                else
                    this.MenuPageViewStyle.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R02_ViewD_en;
            }
            else
            {
                if (isDoublePage)
                    this.MenuPageViewStyle.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R03_ViewS;
                else
                    this.MenuPageViewStyle.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R02_ViewD;
            }
        }

        /// <summary>
        /// Unlike the other menu helpers, this one tests for "en": only that locale gets the _en
        /// Normal or Maximize image, and every other locale gets the unsuffixed pair.
        /// </summary>
        private void _reinitMenuImage_FullScreen(bool isFullScreen)
        {
            Manager manager = Manager.getInstance();

            if (manager.mLocaleIsoCode.Equals("en"))
            {
                if (isFullScreen)
                    this.MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Normal_en;
                else
                    this.MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize_en;
            }
            else
            {
                if (isFullScreen)
                    this.MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Normal;
                else
                    this.MenuMaximize.BackgroundImage = global::LanneZa.Properties.Resources.TabMenu_R05_Maximize;
            }
        }

        /// <summary>
        /// Lays out the frame for the double-page cases. The content area is the width less 53 px
        /// on each side, with height (width/6)*4 in integer division; the form height adds 36 above
        /// and 23 below. For 1280: 1174 wide, 1174/6 = 195, so 780 high and a form height of 839.
        /// Cover corners are 100 px tiles at x 3 and width-103, with the 120 px centre piece at
        /// width/2-60, and the bottom row sits at form height minus 100 (739). _reinitMenuImage and
        /// _reInitializeComponentByFullscreen run last.
        /// </summary>
        private void _reInitializeComponent( int nScreenWidth, int nScreenHeight, Color bgColor )
        {
            PrefData pref = Manager.getInstance().getPreference();

            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState     = FormWindowState.Normal;
            this.Size = new Size( nScreenWidth, nScreenHeight );


            int nViewerWidth    = 0 ;
            int nViewerHeight   = 0 ; 

            this.HardcoverPanel.Size = new Size(nScreenWidth, nScreenHeight);

            nViewerWidth = nScreenWidth - ( 53 + 53 ) ;
            nViewerHeight = ( nViewerWidth / ( 6 ) ) * ( 4 );

            this.Viewer_Panel.BackColor = bgColor;
            this.Viewer_Panel.Location = new Point( 53, 36 ) ;
            this.Viewer_Panel.setViewerSize( nViewerWidth, nViewerHeight );
            this.Viewer_Panel.m_nX = 53;
            this.Viewer_Panel.m_nY = 36;
            this.Viewer_Panel.m_nViewerWidth = nViewerWidth;
            this.Viewer_Panel.m_nViewerHeight = nViewerHeight;
            
            int nFormX = nScreenWidth;
            int nFormY = 36 + nViewerHeight + 23 ;

            mViewerFormWidth  = nFormX;
            mViewerFormHeight = nFormY;


            int nCenter = (nScreenWidth) / 2 - 60;
            
            int T2Right = nCenter + 120;
            int Rt_ct_x = ( nScreenWidth ) - 3 - 100;

            int Rt_ct_y = nFormY - 100;


            this.HcLt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Lt_Panel;
            this.HcLt_Layout.Location = new Point(3, 0);
            this.HcLt_Layout.Size = new Size(100, 100);
            this.HcLt_Layout.Show();

            this.HcT1_Layout.Location = new Point(103, 0);
            this.HcT1_Layout.Size = new Size( nCenter - 103, 100 ) ;
            this.HcT1_Layout.Show();

            this.HcCt_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Ct_Panel;
            this.HcCt_Layout.Location = new Point(nCenter, 0);
            this.HcCt_Layout.Size = new Size(120, 100);

            this.HcT2_Layout.Location = new Point(T2Right, 0);
            this.HcT2_Layout.Size = new Size(Rt_ct_x - T2Right, 100);

            this.HcRt_Layout.BackColor = Color.Transparent;
            this.HcRt_Layout.Location = new Point(Rt_ct_x, 0);
            this.HcRt_Layout.Size = new Size(100, 100);

            this.HcL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_L_Panel;
            this.HcL_Layout.Location = new Point(3, 100);
            this.HcL_Layout.Size = new Size(100, Rt_ct_y - 100);
            this.HcL_Layout.Show();

            this.HcR_Layout.Location = new Point(Rt_ct_x, 100);
            this.HcR_Layout.Size = new Size(100, Rt_ct_y - 100);

            this.HcLb_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Lb_Panel;
            this.HcL_Layout.BackgroundImageLayout = ImageLayout.Tile;
            this.HcLb_Layout.Location = new Point( 3, Rt_ct_y );
            
            this.HcLb_Layout.Size = new Size(100, 100);
            this.HcLb_Layout.Show();


            int B1Right = 103;

            this.HcB1_Layout.Location = new Point(B1Right, Rt_ct_y);
            this.HcB1_Layout.Size = new Size( nCenter - B1Right, 100 ) ;
            this.HcB1_Layout.Show();

            this.HcBc_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Bc_Panel;
            this.HcBc_Layout.Location = new Point(nCenter, Rt_ct_y);
            this.HcBc_Layout.Size = new Size(120, 100);

            this.HcB2_Layout.Location = new Point(T2Right, Rt_ct_y);
            this.HcB2_Layout.Size = new Size(Rt_ct_x - T2Right, 100);

            this.HcRb_Layout.Location = new Point( Rt_ct_x, Rt_ct_y);
            this.HcRb_Layout.Size = new Size(100, 100);

            this.Hc_Back.Hide();





            int Rt_ct_leftX = 53;
            int Rt_ct_rightX = nScreenWidth - 53;
            int Rt_ct_topY = 42;
            int Rt_ct_bottomY = ( 36 + nViewerHeight + 10 ) - 16;
            int Rt_ct_ct_bottomY = Rt_ct_bottomY + 16 - 10;


            this.LeftPaperLayout_LT.BackColor = bgColor;
            this.LeftPaperLayout_LT.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LT;
            this.LeftPaperLayout_LT.Location = new Point(33, 26);
            this.LeftPaperLayout_LT.Size = new Size(20, 16);
            this.LeftPaperLayout_LT.Show();


            this.LeftPaperLayout_RT.BackColor = bgColor;
            this.LeftPaperLayout_RT.Location = new Point(Rt_ct_rightX, 26);
            this.LeftPaperLayout_RT.Size = new Size(20, 16);


            this.LeftPaperLayout_L.BackColor = bgColor;
            this.LeftPaperLayout_L.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_L;
            this.LeftPaperLayout_L.Location = new Point(33, Rt_ct_topY);
            this.LeftPaperLayout_L.Size = new Size(20, Rt_ct_bottomY - Rt_ct_topY);
            this.LeftPaperLayout_L.Show();


            this.LeftPaperLayout_R.BackColor = bgColor;
            this.LeftPaperLayout_R.Location = new Point(Rt_ct_rightX, Rt_ct_topY);
            this.LeftPaperLayout_R.Size = new Size(20, Rt_ct_bottomY - Rt_ct_topY);


            this.LeftPaperLayout_LB.BackColor = bgColor;
            this.LeftPaperLayout_LB.BackgroundImage = global::LanneZa.Properties.Resources.LeftPagerLayout_LB;
            this.LeftPaperLayout_LB.Location = new Point(33, Rt_ct_bottomY);
            this.LeftPaperLayout_LB.Size = new Size(20, 16);
            this.LeftPaperLayout_LB.Show();

            this.LeftPaperLayout_RB.BackColor = bgColor;
            this.LeftPaperLayout_RB.Location = new Point(Rt_ct_rightX, Rt_ct_bottomY);
            this.LeftPaperLayout_RB.Size = new Size(20, 16);
            

            this.LeftPaperLayout_T.Location = new Point(Rt_ct_leftX, 26 );
            this.LeftPaperLayout_T.Size = new Size(Rt_ct_rightX - Rt_ct_leftX, 10);


            this.LeftPaperLayout_B.Location = new Point(Rt_ct_leftX, Rt_ct_ct_bottomY );
            this.LeftPaperLayout_B.Size = new Size(Rt_ct_rightX - Rt_ct_leftX, 10);





            int Hc_Clip_Right_Top = ( nFormY - 40 );
            int Hc_Clip_Right_Top_new = Hc_Clip_Right_Top - 200;
            int Hc_Clip_Right_Top2 = nScreenWidth - 100;

            int R_Hc_Clip_Top = nScreenWidth - 53;

            this.HcClipL_Layout.BackgroundImage = global::LanneZa.Properties.Resources.Hc_Clip_L_N;
            this.HcClipL_Layout.Location = new Point(0, Hc_Clip_Right_Top_new);
            this.HcClipL_Layout.Size = new Size(100, 200);
            this.HcClipL_Layout.Show();



            this.HcClipL_Layout_Paper.BackColor = bgColor;
            this.HcClipL_Layout_Paper.Location = new Point(33, Hc_Clip_Right_Top_new);
            this.HcClipL_Layout_Paper.Size = new Size(20, 200);
            this.HcClipL_Layout_Paper.Show();



            this.HcClipR_Layout.Location = new Point( Hc_Clip_Right_Top2, Hc_Clip_Right_Top_new );
            this.HcClipR_Layout.Size = new Size(100, 200);


            this.HcClipR_Layout_Paper.BackColor = bgColor;
            this.HcClipR_Layout_Paper.Location = new Point(R_Hc_Clip_Top, Hc_Clip_Right_Top_new);
            this.HcClipR_Layout_Paper.Size = new Size(20, 200);



            this.BookMark_L.BackColor = bgColor;
            this.BookMark_L.Location = new Point( 3, 100 ) ;
            this.BookMark_L.Size = new Size( 50, 40 );
            this.BookMark_L.Show();

            this.BookMark_L_S.Location = new Point(51, 109);
            this.BookMark_L_S.Size = new Size(45, 24);
            this.BookMark_L_S.Show();


            this.BookMark_R.BackColor = bgColor;
            this.BookMark_R.Location = new Point(nScreenWidth - 3 - 50, 100);
            this.BookMark_R.Size = new Size(50, 40);

            this.BookMark_R_S.Location = new Point(nScreenWidth + (2) - 3 - 50 - 45, 109);
            this.BookMark_R_S.Size = new Size(45, 24);

            int nMenuPanle_Right_X      = ( nScreenWidth / 2 ) + 60;
            int nMenuPanle_Left_X = (nScreenWidth + (4)) - 3 - 30 - 20 - 180;

            this.MenuPanel1.Location = new Point(nMenuPanle_Right_X, 13);
            this.MenuPanel1.Size = new Size(211, 22);

            this.MenuPanel2.Location = new Point(nMenuPanle_Left_X, 13);
            this.MenuPanel2.Size = new Size(180, 22);


            this._reinitMenuImage();



            this.Navi_Panel.Location = new Point( 0, nFormY );

            if( pref.IsPageNavi() == true )
            {
                this.Navi_Panel.Show();
            }
            else
            {
                this.Navi_Panel.Hide();
            }


            this.ViewerFrame.Size = new Size(nScreenWidth, nFormY + 62);
            


            this._reInitializeComponentByFullscreen();
            
        }
        #endregion
    }
}
