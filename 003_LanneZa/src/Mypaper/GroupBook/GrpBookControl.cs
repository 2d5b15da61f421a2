/*
 * Shows one group of books as a pop-up list inside MyPaperForm and routes the user's choice back
 * to that form. showBook stores the group and, depending on its buy code, rebuilds a scrolling
 * list with one white row and one 1-pixel divider per child book; only children with a non-empty
 * m_strMbrLibSq can get a clickable title and an open button. The open handlers, the close picture
 * and the basket button all begin with hideGrpBookControl, which tells the parent, empties the
 * list and hides the control. The open handlers then pass the chosen book to mParent.openBooks,
 * and the basket button passes a '#'-joined request to mParent.buyBooks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Properties;

namespace LanneZa.Mypaper.GroupBook
{
    /// <summary>
    /// 묶음책 컨트롤.
    /// </summary>
    public class GrpBookControl : UserControl
    {
        /// <summary>
        /// 디폴트 컨트롤 사이즈.
        /// </summary>
        public static int mDefWidth = 400;

        /// <summary>
        /// 디폴트 컨트롤 사이즈.
        /// </summary>
        public static int mDefHeight = 390;

        /// <summary>
        /// Group drawn by the last showBook call. The open and basket handlers read it, so showBook
        /// must run before any of them; hiding the control does not clear it.
        /// </summary>
        private BookItemGroup mGrpBook;
        /// <summary>
        /// Form that owns this pop-up. It is told when the control hides, and it receives the open
        /// and buy requests.
        /// </summary>
        private readonly MyPaperForm mParent;
        private IContainer components;
        private Panel panel2;
        private Label mBtnBasket;
        private FlowLayoutPanel ChildBookFrmPanel;
        private Label label1;
        private Panel GrpInfoPanel;
        private Label lblAuthor;
        private Label lblTitle;
        private PictureBox pictureBox1;
        private PictureBox mBtnClose;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent"></param>
        public GrpBookControl(MyPaperForm parent)
        {
            InitializeComponent();
            mParent = parent;
        }

        /// <summary>
        /// 묶음책 컨트롤에 묶음책 정보를 보여준다.
        /// </summary>
        /// <param name="grpBook">묶음책 정보.</param>
        public void showBook(BookItemGroup grpBook)
        {
            mGrpBook = grpBook;

            // Exactly "1" selects createOwnerBook, and any other code selects createLimitedBook.
            // Both methods clear and refill the same list panel, so calling showBook again
            // replaces the earlier rows.
            if (mGrpBook.m_strBuyCode.Equals("1"))
            {
                createOwnerBook();
            }
            else
            {
                createLimitedBook();
            }
        }

        /// <summary>
        /// 소장용 단행본들을 그린다.
        /// </summary>
        private void createOwnerBook()
        {
            // Clearing first keeps rows from a previously shown group out of the list.
            ChildBookFrmPanel.Controls.Clear();
            Manager manager = Manager.getInstance();

            lblTitle.Text = mGrpBook.m_strTitle;
            lblAuthor.Text = mGrpBook.m_strAuthor + " | " + mGrpBook.m_strCompany;

            mBtnBasket.Image = Resources.MP_GB_Buy;
            mBtnBasket.Text = manager.getStringTable(7514);

            // Becomes true as soon as one child has an empty m_strMbrLibSq, and this is the only
            // thing that enables the basket button at the end.
            bool bShowBasketEnable = false;

            var childBookList = mGrpBook.getChildBookList();

            // 394 matches the designer width of ChildBookFrmPanel. Each row takes 50 pixels plus a
            // 1-pixel divider, so five rows fill the panel's 255-pixel height exactly (5 × 51 =
            // 255).
            var lblWidth = 394;
            var panelHeight = 50;
            var lblTitleWidth = 280;
            var btnReadBookX = 300;

            // A sixth row overflows the panel (6 × 51 = 306 > 255), and with AutoScroll on, a
            // vertical scrollbar then takes part of the client width. Rows and titles therefore
            // shrink by 20 pixels and the open button moves 20 pixels left.
            if (childBookList.Count > 5)
            {
                lblWidth = 374;
                lblTitleWidth = 260;
                btnReadBookX = 280;
            }

            foreach (var book in childBookList)
            {
                Panel childPanel = new Panel();
                childPanel.BackColor = Color.White;
                childPanel.Margin = new Padding(0);
                childPanel.Size = new Size(lblWidth, panelHeight);
                childPanel.BorderStyle = BorderStyle.None;

                Label lblBookTitle = new Label();
                lblBookTitle.AllowDrop = true;
                lblBookTitle.AutoEllipsis = true;
                lblBookTitle.Font = new Font("Malgun Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte) 129);
                lblBookTitle.Location = new Point(10, 10);
                lblBookTitle.Margin = new Padding(0);
                // The click handlers read the sender's Name back as the key for
                // getBookByUPaperKey, so the title label and the open button must both carry
                // m_strMivaLiaKey.
                lblBookTitle.Name = book.m_strMivaLiaKey;
                lblBookTitle.Size = new Size(lblTitleWidth, 21);
                lblBookTitle.TabIndex = 7;
                lblBookTitle.Text = book.m_strTitle;

                // A non-empty m_strMbrLibSq makes the title black, gives it a hand cursor and
                // makes it clickable. An empty value leaves the title grey (177,177,177) with no
                // handler, so that book cannot be opened from its row.
                if (!book.m_strMbrLibSq.Equals(""))
                {
                    lblBookTitle.ForeColor = Color.Black;
                    lblBookTitle.Cursor = Cursors.Hand;
                    lblBookTitle.MouseClick += lblOpenBook_MouseClick;
                }
                else
                {
                    lblBookTitle.ForeColor = Color.FromArgb(177, 177, 177);
                }

                childPanel.Controls.Add(lblBookTitle);

                // Only openable books get the open button, placed to the right of the title at
                // btnReadBookX.
                if (!book.m_strMbrLibSq.Equals(""))
                {
                    Label btnReadBook = new Label();
                    btnReadBook.AutoSize = false;
                    btnReadBook.Text = manager.getStringTable(7516);
                    btnReadBook.BackColor = Color.Transparent;
                    btnReadBook.Font = new Font("Gulim", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte) 129);
                    btnReadBook.TextAlign = ContentAlignment.MiddleCenter;
                    btnReadBook.Image = Resources.MP_GB_OpenBook;
                    btnReadBook.Location = new Point(btnReadBookX, 12);
                    btnReadBook.Name = book.m_strMivaLiaKey;
                    btnReadBook.Size = new Size(89, 27);
                    btnReadBook.TabIndex = 1;
                    btnReadBook.TabStop = false;
                    btnReadBook.MouseClick += BtnOpenBook_MouseClick;
                    childPanel.Controls.Add(btnReadBook);
                }

                if (book.m_strMbrLibSq.Equals(""))
                {
                    bShowBasketEnable = true;
                }

                // The row and its divider are added as separate flow items, which is why each book
                // costs 51 pixels of list height.
                ChildBookFrmPanel.Controls.Add(childPanel);
                Panel labelLine = new Panel();
                labelLine.BackColor = Color.FromArgb(221, 205, 175);
                labelLine.Margin = new Padding(0);
                labelLine.Size = new Size(lblWidth, 1);
                labelLine.BorderStyle = BorderStyle.None;

                ChildBookFrmPanel.Controls.Add(labelLine);
            }

            // Example: three children whose m_strMbrLibSq values are "a", "" and "b" include one
            // empty value, so the basket is enabled. If all three were non-empty, it would be
            // disabled.
            if (bShowBasketEnable)
            {
                mBtnBasket.Enabled = true;
            }
            else
            {
                mBtnBasket.Enabled = false;
            }

            ChildBookFrmPanel.Focus();
        }

        /// <summary>
        /// 대여용 단행본들을 그린다.
        /// </summary>
        private void createLimitedBook()
        {
            ChildBookFrmPanel.Controls.Clear();
            Manager manager = Manager.getInstance();

            lblTitle.Text = mGrpBook.m_strTitle;
            lblAuthor.Text = mGrpBook.m_strAuthor + " | " + mGrpBook.m_strCompany;

            mBtnBasket.Image = Resources.MP_GB_Rent;
            mBtnBasket.Text = manager.getStringTable(7515);

            bool bShowBasketEnable = false;

            var childBookList = mGrpBook.getChildBookList();

            // Stays true unless some child is both limited (isUnLimited false) and has a non-empty
            // m_strMbrLibSq. While it is true, every title below is grey and unclickable, and no
            // date or open button is drawn.
            bool isAllOpenBook = true;
            foreach (var book in childBookList)
            {
                if (!book.isUnLimited() && !book.m_strMbrLibSq.Equals(""))
                {
                    isAllOpenBook = false;
                }
            }
            {
                var lblWidth = 394;
                {
                    var panelHeight = 50;
                    {
                        var lblTitleWidth = 280;
                        {
                            var btnOpenBookX = 300;

                            // The same 20-pixel narrowing as in createOwnerBook applies once more
                            // than five rows overflow the 255-pixel list.
                            if (childBookList.Count > 5)
                            {
                                lblWidth = 374;
                                lblTitleWidth = 260;
                                btnOpenBookX = 280;
                            }

                            foreach (var book in childBookList)
                            {
                                Panel childPanel = new Panel();
                                childPanel.BackColor = Color.White;
                                childPanel.Margin = new Padding(0);
                                childPanel.Size = new Size(lblWidth, panelHeight);
                                childPanel.BorderStyle = BorderStyle.None;

                                Label lblBookTitle = new Label();
                                lblBookTitle.AllowDrop = true;
                                lblBookTitle.AutoEllipsis = true;
                                lblBookTitle.Font = new Font("Malgun Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte) 129);
                                lblBookTitle.Location = new Point(10, 10);
                                lblBookTitle.Margin = new Padding(0);
                                lblBookTitle.Name = book.m_strMivaLiaKey;
                                lblBookTitle.Size = new Size(lblTitleWidth, 21);
                                lblBookTitle.TabIndex = 7;
                                lblBookTitle.Text = book.m_strTitle;

                                // Unlike createOwnerBook, a non-empty m_strMbrLibSq is not enough
                                // here; isAllOpenBook must also be false. Example: children
                                // (unlimited, "x") and (limited, "") leave isAllOpenBook true, so
                                // both titles stay grey.
                                if (!book.m_strMbrLibSq.Equals("") && !isAllOpenBook)
                                {
                                    lblBookTitle.ForeColor = Color.Black;
                                    lblBookTitle.Cursor = Cursors.Hand;
                                    lblBookTitle.MouseClick += lblOpenBook_MouseClick;
                                }
                                else
                                {
                                    lblBookTitle.ForeColor = Color.FromArgb(177, 177, 177);
                                }

                                childPanel.Controls.Add(lblBookTitle);

                                // The date line and the open button are drawn only when
                                // isAllOpenBook is false. The date label sits at y 30, under the
                                // title at y 10.
                                if (!isAllOpenBook)
                                {
                                    Label labelDate = new Label();
                                    labelDate.AllowDrop = true;
                                    labelDate.AutoEllipsis = true;
                                    labelDate.Font = new Font("Malgun Gothic", 8F, FontStyle.Regular, GraphicsUnit.Point, (byte)129);
                                    labelDate.Location = new Point(10, 30);
                                    labelDate.Margin = new Padding(0);
                                    labelDate.ForeColor = Color.FromArgb(255, 90, 0);
                                    labelDate.Size = new Size(lblTitleWidth, 21);

                                    // An unlimited book shows string 8068, and a limited book with
                                    // no end date shows an empty line. Any other book shows its
                                    // end date, a space, then string 8066.
                                    if (book.isUnLimited())
                                    {
                                        labelDate.Text = manager.getStringTable(8068);
                                    }
                                    else if (book.m_strEndDate.Equals(""))
                                    {
                                        labelDate.Text = "";
                                    }
                                    else
                                    {
                                        labelDate.Text = book.m_strEndDate + " " + manager.getStringTable(8066);
                                    }

                                    childPanel.Controls.Add(labelDate);

                                    // Even in the dated layout, the open button still requires a
                                    // non-empty m_strMbrLibSq.
                                    if (!book.m_strMbrLibSq.Equals(""))
                                    {
                                        Label btnReadBook = new Label();
                                        btnReadBook.AutoSize = false;
                                        btnReadBook.Text = manager.getStringTable(7516);
                                        btnReadBook.Font = new Font("Gulim", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)129);
                                        btnReadBook.TextAlign = ContentAlignment.MiddleCenter;
                                        btnReadBook.Image = Resources.MP_GB_OpenBook;
                                        btnReadBook.Location = new Point(btnOpenBookX, 12);
                                        btnReadBook.Name = book.m_strMivaLiaKey;
                                        btnReadBook.Size = new Size(89, 27);
                                        btnReadBook.TabIndex = 1;
                                        btnReadBook.TabStop = false;
                                        btnReadBook.MouseClick += BtnOpenBook_MouseClick;
                                        childPanel.Controls.Add(btnReadBook);
                                    }
                                }

                                // This basket test ignores isAllOpenBook. In the example above,
                                // the empty second child enables the basket even though no title
                                // is clickable.
                                if (book.m_strMbrLibSq.Equals(""))
                                {
                                    bShowBasketEnable = true;
                                }

                                ChildBookFrmPanel.Controls.Add(childPanel);
                                Panel labelLine = new Panel();
                                labelLine.BackColor = Color.FromArgb(221, 205, 175);
                                labelLine.Margin = new Padding(0);
                                labelLine.Size = new Size(lblWidth, 1);
                                labelLine.BorderStyle = BorderStyle.None;
                                ChildBookFrmPanel.Controls.Add(labelLine);
                            }

                            if (bShowBasketEnable)
                            {
                                mBtnBasket.Enabled = true;
                            }
                            else
                            {
                                mBtnBasket.Enabled = false;
                            }

                            ChildBookFrmPanel.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the heading text from the string table when the control first loads; showBook never
        /// changes label1.
        /// </summary>
        private void GrpBookControl_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();
            label1.Text = manager.getStringTable(8062);

            ChildBookFrmPanel.Focus();
        }

        /// <summary>
        /// Shared first step of every click path. Controls.Clear only detaches the rows from the
        /// list, and the handlers still hold the clicked label through sender, so its Name stays
        /// readable afterwards.
        /// </summary>
        private void hideGrpBookControl()
        {
            mParent.hideGroupBookCtrl();
            ChildBookFrmPanel.Controls.Clear();
            Hide();
        }

        /// <summary>
        /// [열기]버튼 클릭시.
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event message</param>
        private void BtnOpenBook_MouseClick(object sender, EventArgs e)
        {
            hideGrpBookControl();

            //여기서 책을 연다.
            Label labelOpenBook = (Label)sender;
            string key = labelOpenBook.Name;

            // The third argument repeats showBook's buy-code test, so the parent learns which
            // layout the book came from, together with the group's isAdult flag.
            mParent.openBooks(mGrpBook.getBookByUPaperKey(key), mGrpBook.isAdult(), mGrpBook.m_strBuyCode.Equals("1"));
        }

        /// <summary>
        /// 단행본 제목 클릭시.
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event message</param>
        private void lblOpenBook_MouseClick(object sender, MouseEventArgs e)
        {
            // Does the same as BtnOpenBook_MouseClick, for clicks on a clickable title label.
            hideGrpBookControl();

            //여기서 책을 연다.
            Label labelOpenBook = (Label)sender;
            string key = labelOpenBook.Name;

            mParent.openBooks(mGrpBook.getBookByUPaperKey(key), mGrpBook.isAdult(), mGrpBook.m_strBuyCode.Equals("1"));
        }

        private void mBtnClose_MouseClick(object sender, MouseEventArgs e)
        {
            hideGrpBookControl();
        }

        private void donBasket()
        {
            // Hides first. mGrpBook is kept across the hide, so it is still available for building
            // the request below.
            hideGrpBookControl();
            Manager manager = Manager.getInstance();
            Category cat = mGrpBook.getParent();
            // The fields are positional and joined with '#': MivaliaId, MivaliaPwd, m_defDrmVer,
            // m_defProtocolVer and the parent category's m_strSvcSq, then mGrpProdSq and
            // m_strBuyCode, with no trailing '#'. Reordering them changes what buyBooks receives.
            string products = manager.MivaliaId + "#"
                              + manager.MivaliaPwd + "#" + ConfigValue.m_defDrmVer
                              + "#" + ConfigValue.m_defProtocolVer + "#" + cat.m_strSvcSq + "#";

            products = products + mGrpBook.mGrpProdSq + "#" + mGrpBook.m_strBuyCode;
            mParent.buyBooks(products);
        }

        /// <summary>
        /// 구매하기 버튼 클릭시.
        /// </summary>
        /// <param name="sender">Message sender</param>
        /// <param name="e">Event message</param>
        private void mBtnBasket_MouseClick(object sender, MouseEventArgs e)
        {
            donBasket();
        }

        private void btn_BookInfo_Title_MouseEnter(object sender, EventArgs e)
        {
            
        }

        private void btn_BookInfo_Title_MouseLeave(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called with disposing true. Child
            // controls, including any rows still in the list, are disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.mBtnBasket = new System.Windows.Forms.Label();
            this.ChildBookFrmPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.GrpInfoPanel = new System.Windows.Forms.Panel();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.mBtnClose = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.GrpInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(205)))), ((int)(((byte)(175)))));
            this.panel2.Controls.Add(this.mBtnBasket);
            this.panel2.Location = new System.Drawing.Point(3, 97);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(394, 35);
            this.panel2.TabIndex = 1;
            // 
            // mBtnBasket
            // 
            this.mBtnBasket.BackColor = System.Drawing.Color.Transparent;
            this.mBtnBasket.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mBtnBasket.ForeColor = System.Drawing.Color.White;
            this.mBtnBasket.Image = global::LanneZa.Properties.Resources.MP_GB_Buy;
            this.mBtnBasket.Location = new System.Drawing.Point(300, 4);
            this.mBtnBasket.Name = "mBtnBasket";
            this.mBtnBasket.Size = new System.Drawing.Size(89, 27);
            this.mBtnBasket.TabIndex = 36;
            this.mBtnBasket.Text = "도서정보";
            this.mBtnBasket.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mBtnBasket.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mBtnBasket_MouseClick);
            // 
            // ChildBookFrmPanel
            // 
            this.ChildBookFrmPanel.AutoScroll = true;
            this.ChildBookFrmPanel.BackColor = System.Drawing.Color.White;
            this.ChildBookFrmPanel.Location = new System.Drawing.Point(3, 132);
            this.ChildBookFrmPanel.Name = "ChildBookFrmPanel";
            this.ChildBookFrmPanel.Size = new System.Drawing.Size(394, 255);
            this.ChildBookFrmPanel.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Malgun Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(176)))), ((int)(((byte)(68)))));
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = " 도서 정보";
            // 
            // GrpInfoPanel
            // 
            this.GrpInfoPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(235)))), ((int)(((byte)(217)))));
            this.GrpInfoPanel.Controls.Add(this.lblAuthor);
            this.GrpInfoPanel.Controls.Add(this.lblTitle);
            this.GrpInfoPanel.Location = new System.Drawing.Point(3, 34);
            this.GrpInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.GrpInfoPanel.Name = "GrpInfoPanel";
            this.GrpInfoPanel.Size = new System.Drawing.Size(394, 62);
            this.GrpInfoPanel.TabIndex = 4;
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblAuthor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.lblAuthor.Location = new System.Drawing.Point(10, 36);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(184, 17);
            this.lblAuthor.TabIndex = 6;
            this.lblAuthor.Text = "홍 길동  | 길동 바라기 출판사";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Malgun Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblTitle.ForeColor = System.Drawing.Color.Black;
            this.lblTitle.Location = new System.Drawing.Point(10, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(170, 21);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "바람과 함께 사라지다.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(173)))), ((int)(((byte)(153)))), ((int)(((byte)(116)))));
            this.pictureBox1.Location = new System.Drawing.Point(3, 96);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(394, 1);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // mBtnClose
            // 
            this.mBtnClose.BackgroundImage = global::LanneZa.Properties.Resources.MP_GB_Close;
            this.mBtnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mBtnClose.Location = new System.Drawing.Point(358, 0);
            this.mBtnClose.Name = "mBtnClose";
            this.mBtnClose.Size = new System.Drawing.Size(34, 34);
            this.mBtnClose.TabIndex = 6;
            this.mBtnClose.TabStop = false;
            this.mBtnClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mBtnClose_MouseClick);
            // 
            // GrpBookControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(61)))), ((int)(((byte)(27)))));
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.mBtnClose);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.GrpInfoPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ChildBookFrmPanel);
            this.Controls.Add(this.panel2);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GrpBookControl";
            this.Size = new System.Drawing.Size(423, 390);
            this.Load += new System.EventHandler(this.GrpBookControl_Load);
            this.panel2.ResumeLayout(false);
            this.GrpInfoPanel.ResumeLayout(false);
            this.GrpInfoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
