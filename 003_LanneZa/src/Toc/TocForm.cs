/*
 * Shows a borderless table-of-contents window and hands the reader's choice back to the viewer.
 * The constructor only stores the parent viewer, the book and the position and height. The Load
 * handler then sizes the panels to that height, tints the edge strip from the preferences and
 * calls addToc. addToc fills TocItemPanel2 with one clickable label per entry. A click turns the
 * label's path into an index through the book and passes it, with the fragment, to the parent's
 * doChangingToc before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanneZa.BookItems;
using LanneZa.Pref;
using LanneZa.Properties;
using LanneZa.Viewer;

namespace LanneZa.Toc
{
    /// <summary>
    /// 목차 폼
    /// </summary>
    public partial class TocForm : Form
    {
        #region Class inner member variable
        Book m_BookItem;                 // 이펍 객체
        UViewerForm mParent;             // 이펍 뷰어 폼
        /// <summary>
        /// The Load handler reads X and Y for the form's location and mHeight for the height of the
        /// form, panels and edge strip.
        /// </summary>
        int X, Y, mWidth, mHeight;       // 위치 및 크기
        #endregion

        /// <summary>
        /// 생성자
        /// </summary>
        public TocForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="parent">이펍 뷰어 폼</param>
        /// <param name="x">x 위치</param>
        /// <param name="y">y 위치</param>
        /// <param name="width">폭</param>
        /// <param name="height">높이</param>
        /// <param name="bookItem">이펍 객체</param>
        public TocForm(UViewerForm parent
                   , int x, int y, int width, int height
                   , Book bookItem)
        {
            // The arguments are only stored here and take effect when the Load handler runs.
            InitializeComponent();

            mParent = parent;           // 이펍 뷰어 폼
            m_BookItem = bookItem;      // 이펍 객체
            X = x;                      // x 위치
            Y = y;                      // y 위치
            mWidth  = width;            // 폭
            mHeight = height;           // 높이
        }

        /// <summary>
        /// Form Load 이벤트
        /// </summary>
        private void TocForm_Load(object sender, EventArgs e)
        {
            FormBorderStyle   = FormBorderStyle.None;   // Border Style
            WindowState       = FormWindowState.Normal; // WindowState

            Location          = new Point(X, Y);        // Location
            // The width stays fixed at 430 to match the designer layout, so only the height
            // follows the caller.
            this.Size         = new Size(430, mHeight); // this Size
            TocPanel.Size     = new Size(430, mHeight); // TOC Panel Size

            // 41 is the height of the header strip (the menu background images are 41 high), so a
            // height of 800 leaves 759 pixels for the list.
            TocItemPanel.Size = new Size(417, mHeight-41); // TOC item들이 차지하는 공간
            TocItemPanel2.Size = new Size(417, mHeight-41); // TOC item들이 차지하는 공간

            edge_BgColor.Size = new Size(10,  mHeight); // 테두리
            
            PrefData pref = Mgmt.Manager.getInstance().getPreference();

            // The 10-pixel edge strip takes the reader's preferred background colour, so it blends
            // with the page behind it.
            edge_BgColor.BackColor = PrefData.getBgColor(pref.m_nBgColor);

            edge_Shadow.Size = new Size(10,  mHeight); // shadow

            addToc(TocItemPanel); // TOC item panel에 TOC를 추가한다.

            // The title is set after the list is built, replacing the designer's text with
            // string-table entry 7509.
            btn_Toc_Title.Text = Mgmt.Manager.getInstance().getStringTable(7509);
        }

        /// <summary>
        /// TOC ListView에 TOC ListViewItem을 추가한다.
        /// </summary>
        /// <param name="tocView"></param>
        public void addToc(Panel tocView)
        {
            // Clearing first keeps a repeated call from adding every entry a second time.
            this.TocItemPanel2.Controls.Clear();
            // toc items
            List<BookToc> userToc = m_BookItem.getTocListNcx(); 
            
            // The NCX list is preferred, and the book's other TOC list is used only when the NCX
            // list is empty.
            if(userToc.Count == 0)
            {
                userToc = m_BookItem.getTocList();
            }

            // Each entry adds three controls in order: a 10-pixel spacer, a 22-pixel label and a
            // second 10-pixel spacer. Each entry therefore takes 42 pixels of the flow panel, the
            // same as the designer's panel1.
            foreach(BookToc item in userToc)
            {
                var itemPanel = new TocListItemView();
                itemPanel.Margin = new Padding(0);
                itemPanel.Name = "panel1";
                itemPanel.Size = new Size(360, 10);
                TocItemPanel2.Controls.Add(itemPanel); // TOC item에 대한 여백

                // The label carries the entry's href and fragment, which the click handler later
                // reads back as m_strPath and m_strFrag.
                Label lblOpenToc = new UxLabel(item.m_strHref, item.m_strFrag);
                lblOpenToc.AllowDrop = true;
                lblOpenToc.AutoEllipsis = true;
                lblOpenToc.Location = new System.Drawing.Point(0, 10);
                lblOpenToc.Margin = new System.Windows.Forms.Padding(0);
                lblOpenToc.Size = new System.Drawing.Size(360, 22);
                // Depth is compared as a string. "2" gets five leading spaces and "3" gets nine,
                // both at 10 pt. Any other value, including "1", gets two spaces at 12 pt.
                switch ( item.m_strDepth )
                {
                    case "2":
                        lblOpenToc.Text = "     " + item.m_strTitle;
                        lblOpenToc.Font = new System.Drawing.Font("Malgun Gothic", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
                        break;
                    case "3":
                        lblOpenToc.Text = "         " + item.m_strTitle;
                        lblOpenToc.Font = new System.Drawing.Font("Malgun Gothic", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
                        break;
                    default:
                        lblOpenToc.Text = "  " + item.m_strTitle;
                        lblOpenToc.Font = new System.Drawing.Font("Malgun Gothic", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
                        break;
                }
                lblOpenToc.ForeColor = System.Drawing.Color.Black;
                lblOpenToc.Cursor = System.Windows.Forms.Cursors.Hand;
                lblOpenToc.MouseClick += new MouseEventHandler(lblOpenToc_MouseClick);
                TocItemPanel2.Controls.Add(lblOpenToc);

                var itemPanel2 = new TocListItemView(true);
                itemPanel2.Margin = new Padding(0);
                itemPanel2.Name = "panel1";
                itemPanel2.Size = new Size(360, 10);
                TocItemPanel2.Controls.Add(itemPanel2); // TOC item에 대한 여백
            }
        }

        /// <summary>
        /// 목차에서 목차 명을 선택하면 해당 페이지로 이동한다.
        /// </summary>
        private void lblOpenToc_MouseClick(object sender, MouseEventArgs e)
        {
            UxLabel item = (UxLabel)sender;

            if( item == null ) return;

            int index = m_BookItem.getTocIndexByAbsolutePath(item.m_strPath);

            // Only a positive index navigates. For 0 or a negative result nothing happens and the
            // form stays open.
            if (index > 0)
            {
                // The parent navigates first, and only then does the form close itself.
                this.mParent.doChangingToc(index, item.m_strFrag);
                Close();
            }
        }

        /// <summary>
        /// TOC ListView에서 빈 공간 클릭(TOC ListView을 닫는다.)
        /// </summary>
        private void TocClosePanel_MouseClick(object sender, MouseEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// TOC ListViewItem에서 TOC페이지로 이동한다.
        /// </summary>
        private void TocListItemView_MouseClick(object sender, EventArgs e)
        {
            // This follows the same path-to-index steps as the label handler, but reads the fields
            // of a TocListItemView.
            TocListItemView item = (TocListItemView)sender;

            if (item == null) return;

            int index = m_BookItem.getTocIndexByAbsolutePath(item.m_strPath);
            if (index > 0)
            {
                this.mParent.doChangingToc(index, item.m_strFrag);
                Close();
            }
        }

        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void btn_Close_MouseEnter(object sender, EventArgs e)
        {
           // Hovering shows the highlighted close image, and MouseLeave restores the normal one.
           btn_Close.BackgroundImage = Resources.BI_Btn_Close_S;
        }

        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
           btn_Close.BackgroundImage = Resources.BI_Btn_Close_N;
        }
    }
}
