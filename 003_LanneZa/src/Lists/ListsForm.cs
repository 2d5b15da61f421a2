/*
 * Shows a side panel over the viewer with four tabs for one book: book details, bookmarks,
 * highlights and memos. The constructor that takes a parent and a book must be used, because the
 * Load handler sizes the form from the stored height and builds the details tab from the stored
 * book. The field m_emListsType records the selected tab. It is shared by every click and hover
 * handler and by _setSelectionMenu, which swap the button images, title fonts and visible panel to
 * match it. Clicking a list row asks the parent viewer to jump to that entry and then closes the
 * form, while a row's delete button asks the parent to remove the entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace LanneZa.Lists
{
    public partial class ListsForm : Form
    {
        /// <summary>
        /// Selected tab; the MouseLeave handlers read it to decide whether a button keeps its
        /// selected (_S) image or goes back to the normal (_N) one.
        /// </summary>
        Mgmt.EM_ListsType m_emListsType;
        /// <summary>
        /// Book whose details and bookmark, highlight and memo lists are shown; the row handlers
        /// read its lists again at click time, using the row's stored index.
        /// </summary>
        private BookItems.Book m_BookItem;
        private Viewer.UViewerForm mParent;
        /// <summary>
        /// Screen position and height given by the caller and applied in ListsForm_Load; the form
        /// width is fixed at 430 there.
        /// </summary>
        int X, Y, mWidth, mHeight;
        /// <summary>
        /// Only builds the designer controls, leaving parent, book and geometry unset.
        /// </summary>
        public ListsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the viewer that receives navigation and delete requests, the book to list and the
        /// requested bounds; nothing is laid out until Load runs.
        /// </summary>
        public ListsForm(Viewer.UViewerForm parent, int x, int y, int width, int height, BookItems.Book bookItem)
        {
            InitializeComponent();
            mParent = parent;
            this.m_BookItem = bookItem;
            this.X = x; this.Y = y;
            this.mWidth = width; this.mHeight = height;
        }

        /// <summary>
        /// Runs once when the form is first shown and turns the designer layout into a borderless
        /// panel sized to the caller's height, opening on the details tab.
        /// </summary>
        private void ListsForm_Load(object sender, EventArgs e)
        {
            // Overrides the designer's FixedToolWindow border, so the client area is the whole
            // form and the 41-pixel menu bar sits at the very top.
            FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Location = new Point(X, Y);

            // Every vertical size follows mHeight; the list panels lose 41 pixels for the menu
            // bar, so mHeight 675 gives list panels 634 pixels high.
            this.Size = new Size(430, mHeight);
            this.ListsPanel.Size = new Size(430, mHeight);
            this.ListsItemPanel.Size = new Size(417, mHeight - 41);
            this.ListsItemPanel2.Size = new Size(417, mHeight - 41);
            
            // The 10-pixel strip at x 420 is the right edge of the panel; its colour follows the
            // user's background preference so the shadow image blends into the page behind.
            this.edge_BgColor.Size = new Size(10, mHeight);
            Pref.PrefData data = Mgmt.Manager.getInstance().getPreference();
            this.edge_BgColor.BackColor = Pref.PrefData.getBgColor(data.m_nBgColor);
            this.edge_Shadow.Size = new Size(10, mHeight);

            // Details is always the first tab; this must be set before the handlers run so the
            // details button keeps its selected image on mouse leave.
            m_emListsType = Mgmt.EM_ListsType.Info;

            this.btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
            // Only the details panel is visible at start; the flow panel for list rows stays
            // hidden until a list tab is picked.
            this.ListsItemPanel2.Hide();
            this._showLists_BookInfo();

            // Menu captions come from the manager's string table, replacing the designer's fixed
            // text.
            btn_BookInfo_Title.Text = Mgmt.Manager.getInstance().getStringTable(7510);
            btn_Bookmark_Title.Text = Mgmt.Manager.getInstance().getStringTable(7511);
            btn_Highlight_Title.Text = Mgmt.Manager.getInstance().getStringTable(7512);
            btn_Memo_Title.Text = Mgmt.Manager.getInstance().getStringTable(7513);
        }
        /// <summary>
        /// Rebuilds the details tab: clears ListsItemPanel, adds a BookInfoView filling its height,
        /// and places a read-only text box with the book description inside that view.
        /// </summary>
        private void _showLists_BookInfo()
        {
            // Clearing first matters because this runs on load and again whenever the details tab
            // is reselected; without it views would stack up.
            this.ListsItemPanel.Controls.Clear();
            BookInfoView infoView = new BookInfoView(m_BookItem);
            ListsItemPanel.Controls.Add(infoView);
            infoView.BackColor = Color.Transparent;
            infoView.BorderStyle = BorderStyle.None;
            infoView.Location = new Point(0, 0);
            infoView.Size = new Size(388, ListsItemPanel.Height);
            infoView.TabIndex = 1;
            // The description box starts 287 pixels down inside the view and runs to its bottom,
            // so its height is ListsItemPanel.Height - 287 and stays positive only when mHeight
            // exceeds 328.
            TextBox b = new TextBox();
            infoView.Controls.Add(b);
            b.Font = new Font("Malgun Gothic", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            b.AllowDrop = true;
            b.Location = new Point(15, 287);
            b.Multiline = true;
            b.Name = "textBox1";
            b.ReadOnly = true;
            b.ScrollBars = ScrollBars.Vertical;
            b.Size = new Size(373, ListsItemPanel.Height - 287);
            b.TabIndex = 100;
            b.BorderStyle = BorderStyle.None;
            b.Text = this.m_BookItem.getDescription();
            // HideSelection plus Select(0, 0) leave the caret at the start with no text
            // highlighted when the tab appears.
            b.HideSelection = true;
            b.Select(0, 0);
        }
        /// <summary>
        /// Fills the flow panel with one 388x42 row per bookmark, in list order, each carrying its
        /// list position as m_nIndex so click and delete handlers can find the bookmark again.
        /// </summary>
        private void _showLists_BookMark()
        {
            // The flow panel is shared by the three list tabs, so it is emptied before each
            // rebuild.
            this.ListsItemPanel2.Controls.Clear();
            int nIndex = 0;
            int nTocIndex = -1;

            Mgmt.Manager manager = Mgmt.Manager.getInstance();

            List<BookItems.BookMark> bookMarkList = this.m_BookItem.getBookMarkList();
           
            // An empty list gets one placeholder row with a message from the string table, no
            // delete button and no click handler, so clicking it does nothing.
            if (bookMarkList.Count == 0)
            {
                ItemPanel i = new ItemPanel(nIndex++, manager.getStringTable(9501), "");
                ListsItemPanel2.Controls.Add(i);
                i.BackColor = System.Drawing.Color.White;
                i.Margin = new System.Windows.Forms.Padding(0);
                i.Name = "panel1";
                i.Size = new System.Drawing.Size(388, 42);
                return;
            }

            foreach (BookItems.BookMark bookMarkData in bookMarkList)
            {
                if (nTocIndex != bookMarkData.m_nTocIndex)
                {
                    nTocIndex = bookMarkData.m_nTocIndex;
                }
                // nIndex counts up from 0 in the same order as bookMarkList, so row k always
                // refers to bookMarkList[k] at build time.
                ItemPanel i = new ItemPanel(nIndex++, bookMarkData.m_strData, bookMarkData.m_strDate);
                ListsItemPanel2.Controls.Add (i);

                // Each row gets its own delete button at (15, 4); btn_Delete_MouseClick finds the
                // row through the button's Parent.
                PictureBox btn_Delete = new PictureBox();
                i.Controls.Add(btn_Delete);
                btn_Delete.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Delete;
                btn_Delete.Location = new System.Drawing.Point(15, 4);
                btn_Delete.Name = "btn_Delete";
                btn_Delete.Size = new System.Drawing.Size(34, 34);
                btn_Delete.TabIndex = 35;
                btn_Delete.TabStop = false;
                btn_Delete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Delete_MouseClick);


                i.BackColor = System.Drawing.Color.White;
                i.Margin = new System.Windows.Forms.Padding(0);
                i.Name = "panel1";
                i.Size = new System.Drawing.Size(388, 42);
                // A click on the row body, outside the delete button, jumps to the bookmark and
                // closes the form.
                i.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListsItemView_Bookmark_MouseClick);
            }
        }
        /// <summary>
        /// Same row building as the bookmark tab, over the book's highlight list, with a different
        /// empty-list message and click handler.
        /// </summary>
        private void _showLists_Highlight()
        {
            this.ListsItemPanel2.Controls.Clear();
            int nIndex = 0;
            int nTocIndex = -1;

            Mgmt.Manager manager = Mgmt.Manager.getInstance();

            List<BookItems.UserDataEx> highlightList = this.m_BookItem.getHighlightList();

            if (highlightList.Count == 0)
            {
                ItemPanel i = new ItemPanel(nIndex++, manager.getStringTable(9502), "");
                ListsItemPanel2.Controls.Add(i);
                i.BackColor = System.Drawing.Color.White;
                i.Margin = new System.Windows.Forms.Padding(0);
                i.Name = "panel1";
                i.Size = new System.Drawing.Size(388, 42);
                return;
            }

            foreach (BookItems.UserDataEx highlightData in highlightList)
            {
                
                if(nTocIndex != highlightData.m_nTocIndex)
                {
                    nTocIndex = highlightData.m_nTocIndex ;
                }
                // Row index k matches highlightList[k], which ListsItemView_Highlight_MouseClick
                // relies on.
                ItemPanel i = new ItemPanel(nIndex++, highlightData.m_strData, highlightData.m_strDate);
                ListsItemPanel2.Controls.Add(i);

                PictureBox btn_Delete = new PictureBox();
                i.Controls.Add(btn_Delete);
                btn_Delete.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Delete;
                btn_Delete.Location = new System.Drawing.Point(15, 4);
                btn_Delete.Name = "btn_Delete";
                btn_Delete.Size = new System.Drawing.Size(34, 34);
                btn_Delete.TabIndex = 35;
                btn_Delete.TabStop = false;
                btn_Delete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Delete_MouseClick);
                i.BackColor = System.Drawing.Color.White;
                i.Margin = new System.Windows.Forms.Padding(0);
                i.Name = "panel1";
                i.Size = new System.Drawing.Size(388, 42);
                i.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListsItemView_Highlight_MouseClick);
            }
        }
        /// <summary>
        /// Same row building as the bookmark tab, over the book's memo list, with its own
        /// empty-list message and click handler.
        /// </summary>
        private void _showLists_Memo()
        {
            this.ListsItemPanel2.Controls.Clear();
            int nIndex = 0;
            int nTocIndex = -1;

            Mgmt.Manager manager = Mgmt.Manager.getInstance();

            List<BookItems.UserDataEx> memoList = this.m_BookItem.getMemoList();

            if (memoList.Count == 0)
            {
                ItemPanel i = new ItemPanel(nIndex++, manager.getStringTable(9503), "");
                ListsItemPanel2.Controls.Add(i);
                i.BackColor = System.Drawing.Color.White;
                i.Margin = new System.Windows.Forms.Padding(0);
                i.Name = "panel1";
                i.Size = new System.Drawing.Size(388, 42);
                return;
            }

            foreach (BookItems.UserDataEx memoData in memoList)
            {
                if(nTocIndex != memoData.m_nTocIndex)
                {
                    nTocIndex = memoData.m_nTocIndex;
                }
                // Row index k matches memoList[k], which ListsItemView_Memo_MouseClick relies on.
                ItemPanel i = new ItemPanel(nIndex++, memoData.m_strData, memoData.m_strDate);
                ListsItemPanel2.Controls.Add(i);

                PictureBox btn_Delete = new PictureBox();
                i.Controls.Add(btn_Delete);
                btn_Delete.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Delete;
                btn_Delete.Location = new System.Drawing.Point(15, 4);
                btn_Delete.Name = "btn_Delete";
                btn_Delete.Size = new System.Drawing.Size(34, 34);
                btn_Delete.TabIndex = 35;
                btn_Delete.TabStop = false;
                btn_Delete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Delete_MouseClick);
                i.BackColor = System.Drawing.Color.White;
                i.Margin = new System.Windows.Forms.Padding(0);
                i.Name = "panel1";
                i.Size = new System.Drawing.Size(388, 42);
                i.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListsItemView_Memo_MouseClick);
            }
        }

        #region Menu events.
        /// <summary>
        /// Switches back to the details tab; the title label's click handler does the same steps.
        /// </summary>
        private void btn_BookInfo_MouseClick(object sender, MouseEventArgs e)
        {
            // Reselecting details is ignored, so the view is not rebuilt and its text box keeps
            // its scroll position.
            if (m_emListsType == Mgmt.EM_ListsType.Info) return;
            m_emListsType = Mgmt.EM_ListsType.Info;
            btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
            this._setSelectionMenu();
            this.ListsItemPanel2.Hide();
            // These two lines must come after _setSelectionMenu, because for the details tab it
            // ends with ListsItemPanel hidden and the flow panel shown.
            this.ListsItemPanel.Show();
            _showLists_BookInfo();
        }

        /// <summary>
        /// Hover always shows the selected image; MouseLeave decides whether to keep it.
        /// </summary>
        private void btn_BookInfo_MouseEnter(object sender, EventArgs e)
        {
            btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
        }

        /// <summary>
        /// Keeps the selected image while details is the active tab, otherwise restores the normal
        /// one.
        /// </summary>
        private void btn_BookInfo_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Info)
            { 
                btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
                return; 
            }
            btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_N;
        }
        /// <summary>
        /// Hovering the caption also lights the button behind it, bolds the caption and shows a
        /// hand cursor.
        /// </summary>
        private void btn_BookInfo_Title_MouseEnter(object sender, EventArgs e)
        {
            btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
            btn_BookInfo_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            btn_BookInfo_Title.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_BookInfo.Invalidate();
        }

        /// <summary>
        /// Restores bold caption and selected image only when details is the active tab; the cursor
        /// always returns to default.
        /// </summary>
        private void btn_BookInfo_Title_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Info)
            {
                btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
                btn_BookInfo_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            }
            else
            {
                btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_N;
                btn_BookInfo_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            }
            btn_BookInfo_Title.Cursor = System.Windows.Forms.Cursors.Default;
            btn_BookInfo.Invalidate();
        }
        private void btn_BookInfo_Title_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Info) return;
            m_emListsType = Mgmt.EM_ListsType.Info;
            btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_S;
            this._setSelectionMenu();
            this.ListsItemPanel2.Hide();
            this.ListsItemPanel.Show();
            _showLists_BookInfo();
        }
        /// <summary>
        /// Unlike the details tab, there is no early return here, so clicking the active bookmark
        /// tab rebuilds its rows.
        /// </summary>
        private void btn_Bookmark_MouseClick(object sender, MouseEventArgs e)
        {
            m_emListsType = Mgmt.EM_ListsType.BookMark;
            btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_S;
            // Set the tab first; _setSelectionMenu resets the other three buttons from it and
            // leaves the flow panel showing.
            _setSelectionMenu();
            this._showLists_BookMark();
        }

        private void btn_Bookmark_MouseEnter(object sender, EventArgs e)
        {
            btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_S;
        }

        /// <summary>
        /// Keeps the selected image only while bookmarks is the active tab.
        /// </summary>
        private void btn_Bookmark_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.BookMark)
            {
                btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_S;
                return;
            }
            btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_N;
        }
        /// <summary>
        /// Handles a click on a bookmark row: looks up the bookmark by the row's index, asks the
        /// parent viewer to go to its TOC entry, then closes the form.
        /// </summary>
        private void ListsItemView_Bookmark_MouseClick(object sender, EventArgs e)
        {
            ItemPanel p = (ItemPanel)sender;

            // The list is read at click time, so the row index must still match the book's current
            // list order.
            List<BookItems.BookMark> memoList = this.m_BookItem.getBookMarkList();
            try
            {
                // An index past the end throws; the catch below swallows it, no navigation happens
                // and the form still closes.
                BookItems.BookMark bookMark = memoList[p.m_nIndex];
                if (bookMark != null)
                {
                    // Passes the TOC index, the row index and the action that identifies the
                    // bookmark list as the source.
                    mParent.doChangingTocByLists(bookMark.m_nTocIndex, p.m_nIndex, Mgmt.EM_UserAction.ViewListsBookmark);
                }
            }
            catch (Exception ex)
            {
            }
            // Runs whether or not the lookup worked, so any row click dismisses the panel.
            this.Close();
        }

        /// <summary>
        /// Same hover behaviour as the details caption, for the bookmark button.
        /// </summary>
        private void btn_Bookmark_Title_MouseEnter(object sender, EventArgs e)
        {
            btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_S;
            btn_Bookmark_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            btn_Bookmark_Title.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_Bookmark.Invalidate();
        }

        private void btn_Bookmark_Title_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.BookMark)
            {
                btn_Bookmark_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
                btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_S;
            }
            else
            {
                btn_Bookmark_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
                btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_N;
            }
            btn_Bookmark_Title.Cursor = System.Windows.Forms.Cursors.Default;
            btn_Bookmark.Invalidate(); 
        }

        /// <summary>
        /// Caption click does the same as clicking the bookmark button.
        /// </summary>
        private void btn_Bookmark_Title_MouseClick(object sender, MouseEventArgs e)
        { 
            m_emListsType = Mgmt.EM_ListsType.BookMark;
            btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_S;
            _setSelectionMenu();
            this._showLists_BookMark();
        }
        /// <summary>
        /// Selects the highlight tab and rebuilds its rows, again with no early return when it is
        /// already active.
        /// </summary>
        private void btn_Highlight_MouseClick(object sender, MouseEventArgs e)
        {
            m_emListsType = Mgmt.EM_ListsType.Highlight;
            btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_S;
            _setSelectionMenu();
            this._showLists_Highlight();
        }

        private void btn_Highlight_MouseEnter(object sender, EventArgs e)
        {
            btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_S; 
        }

        /// <summary>
        /// Keeps the selected image only while highlights is the active tab.
        /// </summary>
        private void btn_Highlight_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Highlight)
            {
                btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_S;
                return;
            }
            btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_N;
        }
        /// <summary>
        /// Same steps as the bookmark row click, over the highlight list and with the highlight
        /// action value.
        /// </summary>
        private void ListsItemView_Highlight_MouseClick(object sender, EventArgs e)
        {
            ItemPanel p = (ItemPanel)sender;

            List<BookItems.UserDataEx> highlightList = this.m_BookItem.getHighlightList();
            try
            {
                BookItems.UserDataEx highlight = highlightList[p.m_nIndex];
                if (highlight != null)
                {
                    mParent.doChangingTocByLists(highlight.m_nTocIndex, p.m_nIndex, Mgmt.EM_UserAction.ViewListsHighlight);
                }
            }
            catch (Exception ex)
            {
            }
            
            // Always closes, even when the lookup threw and was swallowed.
            this.Close();
        }

        private void btn_Highlight_Title_MouseEnter(object sender, EventArgs e)
        {
            btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_S;
            btn_Highlight_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            btn_Highlight_Title.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_Highlight.Invalidate();
        }

        /// <summary>
        /// Chooses bold or regular caption and selected or normal image from the active tab.
        /// </summary>
        private void btn_Highlight_Title_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Highlight)
            {
                btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_S;
                btn_Highlight_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            }
            else
            {
                btn_Highlight_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
                btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_N;
            }
            btn_Highlight_Title.Cursor = System.Windows.Forms.Cursors.Default;
            btn_Highlight.Invalidate();
        }

        /// <summary>
        /// Caption click does the same as clicking the highlight button.
        /// </summary>
        private void btn_Highlight_Title_MouseClick(object sender, MouseEventArgs e)
        {
            m_emListsType = Mgmt.EM_ListsType.Highlight;
            btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_S;
            _setSelectionMenu();
            this._showLists_Highlight();
        }
        /// <summary>
        /// Selects the memo tab and rebuilds its rows.
        /// </summary>
        private void btn_Memo_MouseClick(object sender, MouseEventArgs e)
        {
            m_emListsType = Mgmt.EM_ListsType.Memo;
            btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_S;
            _setSelectionMenu();
            this._showLists_Memo();
        }

        private void btn_Memo_MouseEnter(object sender, EventArgs e)
        {
            btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_S;
        }

        /// <summary>
        /// Keeps the selected image only while memos is the active tab.
        /// </summary>
        private void btn_Memo_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Memo)
            {
                btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_S;
                return;
            }
            btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_N;
        }
        /// <summary>
        /// Same steps as the bookmark row click, over the memo list and with the memo action value.
        /// </summary>
        private void ListsItemView_Memo_MouseClick(object sender, EventArgs e)
        {
            ItemPanel p = (ItemPanel)sender;

            List<BookItems.UserDataEx> memoList = this.m_BookItem.getMemoList();
            try
            {
                BookItems.UserDataEx memo = memoList[p.m_nIndex];
                if (memo != null)
                {
                    mParent.doChangingTocByLists(memo.m_nTocIndex, p.m_nIndex, Mgmt.EM_UserAction.ViewListsMemo);
                }
            }
            catch (Exception ex)
            {
            }
            this.Close();
        }

        private void btn_Memo_Title_MouseEnter(object sender, EventArgs e)
        {
            btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_S;
            btn_Memo_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            btn_Memo_Title.Cursor = System.Windows.Forms.Cursors.Hand;
            btn_Memo.Invalidate();
        }

        /// <summary>
        /// Chooses bold or regular caption and selected or normal image from the active tab.
        /// </summary>
        private void btn_Memo_Title_MouseLeave(object sender, EventArgs e)
        {
            if (m_emListsType == Mgmt.EM_ListsType.Memo)
            {
                btn_Memo_Title.Font = new Font("Gulim", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
                btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_S;
            }
            else
            {
                btn_Memo_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
                btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_N;
            }
            btn_Memo_Title.Cursor = System.Windows.Forms.Cursors.Default;
            btn_Memo.Invalidate();
        }

        /// <summary>
        /// Caption click does the same as clicking the memo button.
        /// </summary>
        private void btn_Memo_Title_MouseClick(object sender, MouseEventArgs e)
        {
            m_emListsType = Mgmt.EM_ListsType.Memo;
            btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_S;
            _setSelectionMenu();
            this._showLists_Memo();
        }

        /// <summary>
        /// Resets every button other than the active one to its normal image and regular font, and
        /// sets panel visibility as a side effect of the last branch that runs.
        /// </summary>
        private void _setSelectionMenu()
        {
            // Trace for BookMark: this branch shows ListsItemPanel, but the Highlight branch then
            // hides it, so the flow panel ends visible. For Info, the later branches leave the
            // flow panel visible too, which is why the details callers swap the panels afterwards.
            if (m_emListsType != Mgmt.EM_ListsType.Info)
            {
                this.ListsItemPanel.Show();
                this.ListsItemPanel2.Hide();
                btn_BookInfo.BackgroundImage = Properties.Resources.BI_Btn_BookInfo_N;
                btn_BookInfo_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            }
            // For any tab other than BookMark this branch runs, so at least two of these last
            // three branches always hide ListsItemPanel and show ListsItemPanel2.
            if (m_emListsType != Mgmt.EM_ListsType.BookMark)
            {
                this.ListsItemPanel.Hide();
                this.ListsItemPanel2.Show();
                btn_Bookmark.BackgroundImage = Properties.Resources.BI_Btn_Bookmark_N;
                btn_Bookmark_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            } 
            
            if (m_emListsType != Mgmt.EM_ListsType.Highlight)
            {
                this.ListsItemPanel.Hide();
                this.ListsItemPanel2.Show();
                btn_Highlight.BackgroundImage = Properties.Resources.BI_Btn_Highlight_N;
                btn_Highlight_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));;
            }
            if (m_emListsType != Mgmt.EM_ListsType.Memo)
            {
                this.ListsItemPanel.Hide();
                this.ListsItemPanel2.Show();
                btn_Memo.BackgroundImage = Properties.Resources.BI_Btn_Memo_N;
                btn_Memo_Title.Font = new Font("Gulim", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));
            } 
        }

      

        #endregion

        /// <summary>
        /// Closes without notifying the parent.
        /// </summary>
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Close button uses the plain image swap: normal on leave, selected on enter, with no
        /// selected-tab state.
        /// </summary>
        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
            this.btn_Close.BackgroundImage = Properties.Resources.BI_Btn_Close_N;
        }

        private void btn_Close_MouseEnter(object sender, EventArgs e)
        {
            this.btn_Close.BackgroundImage = Properties.Resources.BI_Btn_Close_S;
        }

        private void btn_Bookmark_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes a row from the flow panel, renumbers the rows after it, then asks the parent
        /// viewer to delete the matching bookmark, highlight or memo by TOC index and date.
        /// </summary>
        private void btn_Delete_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            try
            {
                // The delete button is placed directly in its row, so its Parent is the ItemPanel.
                ItemPanel item = (ItemPanel)(p.Parent);
                // Rows after the deleted one move up one place, as the book's list does.
                ListsItemPanel2.Controls.Remove(item);
                // Example: deleting row 1 of rows 0, 1, 2 leaves rows 0 and 1; the old row 2
                // becomes 1, matching the list once the entry is gone.
                foreach (Control c in ListsItemPanel2.Controls)
                {
                    if (c is ItemPanel && ((ItemPanel)c).m_nIndex > item.m_nIndex)
                    {
                        ((ItemPanel)c).m_nIndex--;
                    }
                }

                // The deleted row's own m_nIndex is not changed by the loop above, so it still
                // names the entry's position in the book's list.
                if (m_emListsType == Mgmt.EM_ListsType.BookMark)
                {
                    List<BookItems.BookMark> bookMarkList = this.m_BookItem.getBookMarkList();
                    BookItems.BookMark bookMark = bookMarkList[item.m_nIndex];
                    // The entry is found by its row index but handed to the parent by TOC index
                    // and date.
                    mParent.deleteList(m_emListsType, bookMark.m_nTocIndex, bookMark.m_strDate);
                }

                else if (m_emListsType == Mgmt.EM_ListsType.Highlight)
                {
                    List<BookItems.UserDataEx> highlightList = this.m_BookItem.getHighlightList();
                    BookItems.UserDataEx highlight = highlightList[item.m_nIndex];
                    mParent.deleteList(m_emListsType, highlight.m_nTocIndex, highlight.m_strDate);
                }

                else if (m_emListsType == Mgmt.EM_ListsType.Memo)
                {
                    List<BookItems.UserDataEx> listsMemo = this.m_BookItem.getMemoList();
                    BookItems.UserDataEx memo = listsMemo[item.m_nIndex];
                    mParent.deleteList(m_emListsType, memo.m_nTocIndex, memo.m_strDate);
                }
               
            }
            catch (Exception ex)
            {
            }
           
            
        }

    }
}
