/*
 * A borderless side panel that lists search matches for a viewer window, placed and sized from the
 * constructor arguments and tinted from the preferences when it loads. The search button clears
 * the list and asks the parent viewer to search the typed word. Each match handed to
 * addSearchResult becomes a clickable row in ListsItemPanel2. Clicking a row either continues the
 * search past that row or moves the parent to the match's page and closes the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using LanneZa.Viewer;
using LanneZa.Mgmt;
using LanneZa.Pref;

namespace LanneZa.Search
{
    public partial class SearchForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Parent viewer that runs the searches and moves pages on this panel's behalf.
        /// </summary>
        private UViewerForm mParent = null;
        private int X, Y, mWidth, mHeight;
        /// <summary>
        /// Batch size for searches: every 50th row after the first batch is a continuation row, and
        /// a continuation search asks for this many matches.
        /// </summary>
        private int mSearchItemSize = 50;
        /// <summary>
        /// Running count of rows added since the last search-button click.
        /// </summary>
        private int mSearchResultItemSize = 0;

        public SearchForm(UViewerForm parent, int x, int y, int width, int height)
        {
            InitializeComponent();

            mParent = parent;
            X = x;
            Y = y;
            mWidth = width;
            mHeight = height;
        }

        /// <summary>
        /// The FormBorderStyle set here replaces the designer's tool-window border. The width stays
        /// fixed at 430 and only the height follows the constructor. Both list panels start 41
        /// pixels down, under the menu bar, so they are 41 pixels shorter than the form.
        /// </summary>
        private void SearchForm_Load(object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.Location = new Point(X,Y);
            this.Size = new Size(430, mHeight);
            this.ListsPanel.Size = new Size(430, mHeight);
            this.ListsItemPanel.Size = new Size(417, mHeight - 41);
            this.ListsItemPanel2.Size = new Size(417, mHeight - 41);
            this.edge_BgColor.Size = new Size(10, mHeight);

            PrefData g_PrefData = Manager.getInstance().getPreference();
            // The right-edge strip takes its colour from the background colour saved in the
            // preferences.
            this.edge_BgColor.BackColor = PrefData.getBgColor(g_PrefData.m_nBgColor);
            this.edge_Shadow.Size = new Size(10, mHeight);
        }

        private void SearchForm_Shown(object sender, EventArgs e)
        {
           
        }
        private void SearchForm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        
        private void SearchForm_Validated(object sender, EventArgs e)
        {        
        }

        private void mBtnSearch_Click(object sender, EventArgs e)
        {
           
        }

        public void addSearchResult(int nResult, int nStartIndex, int nEndIndex, int nPageIndex, String strSentence)
        {
            // A result of 0 or -1 adds nothing, and so does any other negative value, because only
            // positive results reach the branch below.
            if(nResult == 0){
                return;
            }else if(nResult == -1){
                return;
            }else if(nResult > 0){
                // Line breaks become spaces so the sentence shows on one line in the row.
                strSentence = strSentence.Replace("\r\n", " ");
                strSentence = strSentence.Replace("\n", " ");

                PrefData g_PrefData = Manager.getInstance().getPreference();
                int viewerWidth = 388, viewerHeight = 42;

                mSearchResultItemSize++;
                // Worked example with a batch of 50: row 51 gives div 1 and mod 1, so it becomes a
                // continuation row, as do rows 101 and 151. Rows 1 to 50 and row 50 itself (mod 0)
                // are ordinary rows.
                int div = mSearchResultItemSize / mSearchItemSize;
                int mod = mSearchResultItemSize % mSearchItemSize;

                if(mod==1 && div >=1)
                {
                    SearchResultItemView spanel = new SearchResultItemView("목차명", strSentence, nPageIndex, nStartIndex, nEndIndex, 0, 0, viewerWidth, viewerHeight);
                    // The flag marks this row so that a click continues the search instead of
                    // opening its page.
                    spanel.setResearchingFlag(true);

                    this.ListsItemPanel2.Controls.Add(spanel);
                    spanel.BackColor = System.Drawing.Color.White;
                    spanel.Cursor = System.Windows.Forms.Cursors.Hand;
                    spanel.Name = "panel2";
                    spanel.Margin = new System.Windows.Forms.Padding(0);
                    spanel.Size = new System.Drawing.Size(viewerWidth, viewerHeight);
                    spanel.MouseClick += new MouseEventHandler(this.SearchResultItemView_MouseClick);

                }else{
                    SearchResultItemView spanel = new SearchResultItemView(mSearchResultItemSize.ToString() + " 목차명", strSentence, nPageIndex, nStartIndex, nEndIndex, 0, 0, viewerWidth, viewerHeight);
                    this.ListsItemPanel2.Controls.Add(spanel);

                    spanel.BackColor = System.Drawing.Color.White;
                    spanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    spanel.Cursor = System.Windows.Forms.Cursors.Hand;
                    spanel.Name = "panel2";
                    spanel.Margin = new System.Windows.Forms.Padding(0);
                    spanel.Size = new System.Drawing.Size(viewerWidth, viewerHeight);
                    spanel.MouseClick += new MouseEventHandler(this.SearchResultItemView_MouseClick);
                }
            }
        }

        private void SearchResultItemView_MouseClick(object sender, EventArgs e)
        {
            SearchResultItemView searchView = (SearchResultItemView)sender;
            // A continuation row is used once. The flag is cleared and the row is repainted before
            // the next batch is requested, starting one position past this row's end index.
            if (searchView.mIsResearching)
            {
                searchView.mIsResearching = false;
                searchView.Invalidate();

                String strWordT = this.mEditCtrlSearch.Text.Trim();
                // If the box is empty no search is made, but the row has already lost its flag.
                if (!strWordT.Equals(""))
                {
                    mParent.doSearchingWord(strWordT, mSearchItemSize, searchView.mEndIndex + 1);
                }
            }
            else
            {
                // An ordinary row moves the viewer to the match's page and range, then closes the
                // panel.
                mParent.doMovingPage(searchView.m_nPageIndex, searchView.mStartIndex, searchView.mEndIndex);
                Close();
            }
        }


		private void btn_Close_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Close();
		}

        private void mBtnSearch_MouseClick(object sender, MouseEventArgs e)
        {
            // Old rows and their count are cleared before the new search starts.
            this.ListsItemPanel2.Controls.Clear();
            mSearchResultItemSize = 0;
            // The trimmed word is passed on even when it is empty. Only the continuation click
            // checks for empty text.
            String strWord = this.mEditCtrlSearch.Text.Trim();

            mParent.doSearchingWord(strWord);
        }

        /// <summary>
        /// The enter and leave handlers swap between the normal and hover images of the search
        /// button.
        /// </summary>
        private void mBtnSearch_MouseEnter(object sender, EventArgs e)
        {
			mBtnSearch.BackgroundImage = Properties.Resources.BI_Btn_Search_S;
        }

        private void mBtnSearch_MouseLeave(object sender, EventArgs e)
        {
			mBtnSearch.BackgroundImage = Properties.Resources.BI_Btn_Search_N;
        }
    }
}
