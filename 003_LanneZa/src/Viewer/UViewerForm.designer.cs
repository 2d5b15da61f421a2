using System;
using System.Drawing;
using System.Windows.Forms;
using LanneZa.Pref;
using LanneZa.Mgmt;

namespace LanneZa.Viewer {
	public partial class UViewerForm {
		#region Event Handler
		private void HcClipL_Layout_MouseEnter(object sender, EventArgs e) {
			switch(Manager.getInstance().getPreference().m_nViewSize) {
			case (int)EM_ViewerPageSize.VPS_1280D:
			case (int)EM_ViewerPageSize.VPS_1024D:
				HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_S;
				break;
			default:
				HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_S_Single;
				break;
			}
		}

		private void HcClipL_Layout_MouseLeave(object sender, EventArgs e) {
			switch(Manager.getInstance().getPreference().m_nViewSize) {
			case (int)EM_ViewerPageSize.VPS_1280D:
			case (int)EM_ViewerPageSize.VPS_1024D:
				HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_N;
				break;
			default:
				HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_N_Single;
				break;
			}
		}

		public void nextPage() {
			int nTrackPageIndex = 1;
			switch(Manager.getInstance().getPreference().m_nViewSize) {
			case (int)EM_ViewerPageSize.VPS_1280D:
			case (int)EM_ViewerPageSize.VPS_1024D:
				nTrackPageIndex = CurrentPanel.nextPage(true);
				break;
			default:
				nTrackPageIndex = CurrentPanel.nextPage(false);
				break;
			}
			setTrackBarPageIndex(nTrackPageIndex);
		}

		private void HcClipR_Layout_MouseClick(object sender, MouseEventArgs e) {
			showMenu_SelectionEnd(CurrentPanel.getBrowser());
			if(!CurrentPanel.isChangablePage()) return;
			int nTrackPageIndex = 1;
			switch(Manager.getInstance().getPreference().m_nViewSize) {
			case (int)EM_ViewerPageSize.VPS_1280D:
			case (int)EM_ViewerPageSize.VPS_1024D:
				nTrackPageIndex = CurrentPanel.nextPage(true);
				break;
			default:
				nTrackPageIndex = CurrentPanel.nextPage(false);
				break;
			}
			setTrackBarPageIndex(nTrackPageIndex);
		}

		private void HcClipR_Layout_MouseEnter(object sender, EventArgs e) {
			HcClipR_Layout.BackgroundImage = Properties.Resources.Hc_Clip_R_S;
		}

		private void HcClipR_Layout_MouseLeave(object sender, EventArgs e) {
			HcClipR_Layout.BackgroundImage = Properties.Resources.Hc_Clip_R_N;
		}

		public void setTrackBarInit(int nPageTotalSize, int nCurPageIndex) {
			if(InvokeRequired) {
				setTrackBarInitCallback d = new setTrackBarInitCallback(setTrackBarInit);
				this.Invoke(d, new object[] { nPageTotalSize, nCurPageIndex });
			} else {
				if(nCurPageIndex > nPageTotalSize || nCurPageIndex <= 0) return;
				mNavInfo.init(nPageTotalSize, nCurPageIndex);
				this.Navi_TrackBar.Maximum = mNavInfo.TrackTotalSize;
				this.Navi_TrackBar.Value = mNavInfo.TrackIndex;
			}
		}
		public void setTrackBarPageIndex(int nCurPageIndex) {
			if(nCurPageIndex <= 0) return;
			mNavInfo.setPageIndex(nCurPageIndex);
			this.Navi_TrackBar.Value = mNavInfo.TrackIndex;
		}

		private void trackBar1_MouseDown(object sender, MouseEventArgs e) {

		}

		private void trackBar1_ValueChanged(object sender, EventArgs e) {
			int nTrackIndex = this.Navi_TrackBar.Value;
			this.mNavInfo.setTrackbarIndex(nTrackIndex);
			nTrackIndex++;
			this.CurrentPanel.movePage(nTrackIndex, true);
		}

		private void trackBar1_MouseUp(object sender, MouseEventArgs e) {

		}

		private void MenuClose_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void MenuPageViewStyle_Click(object sender, EventArgs e) {
			if(this.CurrentPanel != null)
				this.CurrentPanel.cmdPageingToResizePageView();
			PrefData pref = Manager.getInstance().getPreference();
			switch(Manager.getInstance().getPreference().m_nViewSize) {
			case (int)EM_ViewerPageSize.VPS_1280D: pref.m_nViewSize = (int)EM_ViewerPageSize.VPS_1280S; break;
			case (int)EM_ViewerPageSize.VPS_1024D: pref.m_nViewSize = (int)EM_ViewerPageSize.VPS_1024S; break;
			case (int)EM_ViewerPageSize.VPS_1280S: pref.m_nViewSize = (int)EM_ViewerPageSize.VPS_1280D; break;
			case (int)EM_ViewerPageSize.VPS_1024S: pref.m_nViewSize = (int)EM_ViewerPageSize.VPS_1024D; break;
			}
			pref.savePref();
			if(m_bFullScreen) {
				Screen screen = Screen.FromPoint(new Point(this.Left, this.Top));
				changeViewerPageSizeByUserMode(screen.Bounds.Width, screen.Bounds.Height);
				this.FormBorderStyle = FormBorderStyle.None;
				this.WindowState = FormWindowState.Maximized;
				this.Left = screen.Bounds.Left;
				this.Top = screen.Bounds.Top;
				this.Size = new Size(screen.Bounds.Width, screen.Bounds.Height);
			} else {
				changeViewerPageSize();
			}
		}

		private void MenuMaximize_Click(object sender, EventArgs e) {
			this.m_bFullScreen = !this.m_bFullScreen;
			Screen screen = Screen.FromPoint(new Point(this.Left, this.Top));
			if(this.m_bFullScreen) {
				m_bUserMode = true;
				PrefData pref = Manager.getInstance().getPreference();
				switch(Manager.getInstance().getPreference().m_nViewSize) {
				case (int)EM_ViewerPageSize.VPS_1280D: break;
				case (int)EM_ViewerPageSize.VPS_1024D: break;
				case (int)EM_ViewerPageSize.VPS_1280S: break;
				case (int)EM_ViewerPageSize.VPS_1024S: break;
				}
				pref.savePref();
				changeViewerPageSizeByUserMode(screen.Bounds.Width, screen.Bounds.Height);
				this.FormBorderStyle = FormBorderStyle.None;
				this.WindowState = FormWindowState.Maximized;
				this.Left = screen.Bounds.Left;
				this.Top = screen.Bounds.Top;
				this.Size = new Size(screen.Bounds.Width, screen.Bounds.Height);
				this.ViewerFrame.Location = new Point(0, 0);
				this.TransparencyKey = System.Drawing.Color.FromArgb(0, 1, 0, 2);
			} else {
				m_bUserMode = false;
				changeViewerPageSize();
				this.FormBorderStyle = FormBorderStyle.None;
				this.WindowState = FormWindowState.Normal;
				this.Left = screen.Bounds.Left;
				this.Top = screen.Bounds.Top;
				this.Size = new Size(screen.Bounds.Width, screen.Bounds.Height);
				this.ViewerFrame.Location = new Point(0, 0);
				this.TransparencyKey = System.Drawing.Color.FromArgb(0, 1, 0, 1);
			}
			_reinitMenuImage_FullScreen(m_bFullScreen);
		}

		private void Menu_Toc_Click(object sender, EventArgs e) {
			if(m_BookItem.getEPubVer().Equals("3")) {
				showTocView();
			} else {
				Point pt = this.ViewerFrame.Location;
				int x = pt.X;
				int y = this.ViewerFrame.Location.Y;
				Form comment = new LanneZa.Toc.TocForm(
					this,
					this.Left + this.m_nShowFormX + x,
					this.Top + this.m_nShowFormY + y,
					430,
					this.Viewer_Panel.Height,
					this.m_BookItem
				);
				comment.FormBorderStyle = FormBorderStyle.None;
				comment.ShowDialog();
			}
		}

		private void MenuPref_Click(object sender, EventArgs e) {
			Point pt = this.ViewerFrame.Location;
			int x = pt.X;
			int y = this.ViewerFrame.Location.Y;
			PrefForm formPref = new PrefForm(this,
				this.Left + this.m_nShowFormX + x,
				this.Top + this.m_nShowFormY + y,
				430,
				this.Viewer_Panel.Height
			);
			formPref.FormBorderStyle = FormBorderStyle.None;

			formPref.ShowDialog();
			if(formPref.IsChangedPref) {
				this.CurrentPanel.doChangingPreference();
			}
			if(formPref.IsChangedViewSize) {
				this.changeViewerPageSize();
			}
			if(formPref.IsChangedPageNavi) {
				Navi_Panel.Show();
			} else {
				Navi_Panel.Hide();
			}
			if(formPref.IsChangedBgColor) {
				PrefData pref = Manager.getInstance().getPreference();
				Color color = PrefData.getBgColor(pref.m_nBgColor);
				if(this.CurrentPanel.isDoublePageView()) {
					this._changeBgColor(color);
				} else {
					this._changeBgColor_Single(color);
				}
			}
		}

		private void MenuLists_Click(object sender, EventArgs e) {
			Point pt = this.ViewerFrame.Location;
			int x = pt.X;
			int y = this.ViewerFrame.Location.Y;
			Form comment = new LanneZa.Lists.ListsForm(
				this,
				this.Left + this.m_nShowFormX + x,
				this.Top + this.m_nShowFormY + y,
				430,
				this.Viewer_Panel.Height,
				this.m_BookItem
			);
			comment.FormBorderStyle = FormBorderStyle.None;
			comment.ShowDialog();
		}

		private void MenuSearch_Click(object sender, EventArgs e) {
			Point pt = this.ViewerFrame.Location;
			int x = pt.X;
			int y = this.ViewerFrame.Location.Y;
			this.mSearchForm = new LanneZa.Search.SearchForm(
				this,
				this.Left + this.m_nShowFormX + x,
				this.Top + this.m_nShowFormY + y,
				430,
				this.Viewer_Panel.Height
			);
			mSearchForm.FormBorderStyle = FormBorderStyle.None;
			mSearchForm.ShowDialog();
		}

		public void doSearchingWord(string strSearchWord) {
			if(!strSearchWord.Equals("")) {
				this.mSearchResultItemSize = 0;
				CurrentPanel.cmdSearch(strSearchWord, this.mSearchItemSize + 1); //+1 은 빈페이지를 넣기위한 값.
			}
		}

		public void doSearchingWord(string strWord, int nSearchItemSize, int nStartIndex) {
			CurrentPanel.cmdSearch(strWord, nSearchItemSize, nStartIndex);
		}

		public void doMovingPage(int nPageIndex, int nHighlightStartIndex, int nHighlightEndIndex) {
			CurrentPanel.movePage(nPageIndex, nHighlightStartIndex, nHighlightEndIndex);
		}

		public void doAddingSearchResult(int nResult, int nStartIndex, int nEndIndex, int nPageIndex, string strSentence) {
			if(this.InvokeRequired) {
				doAddingSearchResultCallback d = new doAddingSearchResultCallback(doAddingSearchResult);
				this.Invoke(d, new object[] { nResult, nStartIndex, nEndIndex, nPageIndex, strSentence });
			} else {
				this.mSearchForm.addSearchResult(nResult, nStartIndex, nEndIndex, nPageIndex, strSentence);
			}
		}

		public void doChangingToc(int nTocIndex) {
			CurrentPanel.changeToc(nTocIndex);
		}

		public void doChangingToc(int nTocIndex, string strFragment) {
			CurrentPanel.changeToc(nTocIndex, strFragment);
		}
		public void doChangingToc(string strAbsolutePath) {
			int nTocIndex = this.m_BookItem.getTocIndexByAbsolutePath(strAbsolutePath);
			CurrentPanel.changeToc(nTocIndex);
			hideTocView();
		}
		public void doChangingTocByLists(int nTocIndex, int nListsIndex, EM_UserAction userAction) {
			CurrentPanel.changingTocByLists(nTocIndex, nListsIndex, userAction);
		}
		public void deleteList(EM_ListsType emListType, int nTocIndex, string strDateKey) {
			CurrentPanel.cmdDeleteList(emListType, nTocIndex, strDateKey);
		}

		private void UViewerForm_Load(object sender, EventArgs e) {
			this.Text = "폴리오::" + m_BookItem.getTitle();
			this.BringToFront();
			m_BookItem.mShowBook = true;
		}

		public void executeAnchor(string strUri) {
			UtilLandmark uLm = new UtilLandmark();
			uLm.parsing(strUri);
			if(uLm.isFileProtocol()) {
				string temp = strUri.ToLower();
				temp = temp.Substring(8, strUri.Length - 8);
				if(uLm.getLinkType() == EM_LinkType.LinkType_HtmlInner) {
					int nTocIndex = CurrentPanel.getOpenBookInfo().TocIndex;
					string strFragmentID = uLm.getFragmentId();
					this.doChangingToc(nTocIndex, strFragmentID);
				} else if(uLm.getLinkType() == EM_LinkType.LinkType_HtmlOutter) {
					string fragmentId = uLm.getFragmentId();
					int nTocIndex = m_BookItem.getTocIndexByAbsolutePath(strUri);
					if(fragmentId.Equals("")) this.doChangingToc(nTocIndex);
					else this.doChangingToc(nTocIndex, fragmentId);
				} else if(MessageBox.Show(temp, "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
						Verb = "open",
						FileName = temp,
						UseShellExecute = true
					});
				}
			} else {
				Uri uri;
				if(Uri.TryCreate(strUri, UriKind.Absolute, out uri)
					&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto)) {
					openAddress(strUri);
				}
			}

			hideTocView();
		}
		/// <summary>
		/// Opens a web address with the shell. Where the shell has nothing to open it with (Mono
		/// without a desktop), the address goes to iexplore as the program's other web pages do.
		/// </summary>
		private void openAddress(string strUrl) {
			try {
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { Verb = "open", FileName = strUrl, UseShellExecute = true });
			} catch(Exception) {
				try { System.Diagnostics.Process.Start("iexplore", strUrl); } catch(Exception) { }
			}
		}

		#region Highlight 이벤트 핸들러
		/// <summary>
		/// 하이라이팅 컨텍스트 메뉴 출력
		/// </summary>
		public void showMenu_Highlight(int x, int y) {
			if(InvokeRequired) {
				showMenu_HighlightCallback callback = new showMenu_HighlightCallback(showMenu_Highlight);
				this.Invoke(callback, new object[] { x, y });
			} else {
				this.contextMenuHighlight.Show(this.Location.X + Viewer_Panel.m_nX + x, this.Location.Y + Viewer_Panel.m_nY + y);
			}
		}

		private void contextMenuHighlight_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if(e.ClickedItem == this.contextMenuHighlight_Del) {
				OpenBookInfo openBookInfo = CurrentPanel.getOpenBookInfo();
				CurrentPanel.cmdDeleteList(EM_ListsType.Highlight, openBookInfo.TocIndex, openBookInfo.SelectionId);
			}
		}
		#endregion

		#region Seletion 이벤트 핸들러
		/// <summary>
		/// 선택 영역 컨텍스트 메뉴 출력
		/// </summary>
		public void showMenu_Selection(Control control, int x, int y) {
			if(InvokeRequired) {
				showMenu_SelectionCallback callback = new showMenu_SelectionCallback(showMenu_Selection);
				this.Invoke(callback, new object[] { control, x, y });
			} else {
				if(Manager.getInstance().mLocaleIsoCode.Equals("ko")) {
					this.contextMenuSelection.Show(control, x, y);
				} else {
					this.contextMenuSelection_en.Show(control, x, y);
				}
			}
		}

		/// <summary>
		/// 선택 영역 컨텍스트 메뉴 숨기고 선택 영역을 clear한다.
		/// </summary>
		public void showMenu_SelectionEnd(Control control) {
			if(InvokeRequired) {
				showMenu_SelectionEndCallback callback = new showMenu_SelectionEndCallback(showMenu_SelectionEnd);
				this.Invoke(callback, new object[] { control });
			} else {
				if(Manager.getInstance().mLocaleIsoCode.Equals("ko")) {
					if(this.contextMenuSelection.Visible) {
						this.contextMenuSelection.Hide();
					}
				} else {
					if(this.contextMenuSelection_en.Visible) {
						this.contextMenuSelection_en.Hide();
					}
				}

				CurrentPanel.cmdClearSelection();
			}
		}

		private void contextMenuSelection_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if(e.ClickedItem == this.contextMenuSelection_Highlight) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string timeStamp = Utility.getDatatime();
				CurrentPanel.cmdAddList(EM_ListsType.Highlight, timeStamp, info.SelectionStartIndex, info.SelectionEndIndex);
				m_BookItem.addHighlight(info.TocIndex, info.TocEPubPath, info.SelectionStartIndex, info.SelectionEndIndex, info.PageIndex, info.SelectionText, timeStamp);
			} else if(e.ClickedItem == this.contextMenuSelection_GSearch) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string selectionText = info.SelectionText.Trim();
				selectionText = System.Web.HttpUtility.UrlEncode(selectionText); //UTF-8로 엔코딩으로됨
				string url = "http://www.google.co.kr/m/search?q=" + selectionText;
				openAddress(url);
			} else if(e.ClickedItem == this.contextMenuSelection_Facebook) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string selectionText = info.SelectionText.Trim();
				selectionText = System.Web.HttpUtility.UrlEncode(selectionText);
				string epubName = System.Web.HttpUtility.UrlEncode(this.m_BookItem.getTitle());
				string url = "http://www.facebook.com/dialog/feed";
				url += "?app_id=YOUR_FACEBOOK_APP_ID";
				url += "&link=";
				url += ConfigServerPath.m_defMivaLiaUrl;
				url += "/";
				url += "&name=MIVALIA";
				url += "&picture=";
				url += ConfigServerPath.m_defMivaLiaUrl;
				url += "/sns/icon.png";
				url += "&caption=";
				url += epubName;
				url += "&description=";
				url += selectionText;
				url += "&redirect_uri=";
				url += ConfigServerPath.m_defMivaLiaUrl;
				url += "/sns/facebook/";
				openAddress(url);
			} else if(e.ClickedItem == this.contextMenuSelection_Twiter) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string selectionText = info.SelectionText.Trim();
				string url = "http://twitter.com/?status=";
				url += System.Web.HttpUtility.UrlEncode(selectionText + "\r\n- " + this.m_BookItem.getTitle());
				openAddress(url);
			} else if(e.ClickedItem == this.contextMenuSelection_Memo) {
				this.contextMenuSelection.Hide();
				this.showMemoForm(true);
			}
		}

		private void contextMenuSelection_en_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			if(e.ClickedItem == this.contextMenuSelection_Highlight_en) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string timeStamp = Utility.getDatatime();
				CurrentPanel.cmdAddList(EM_ListsType.Highlight, timeStamp, info.SelectionStartIndex, info.SelectionEndIndex);
				m_BookItem.addHighlight(info.TocIndex, info.TocEPubPath, info.SelectionStartIndex, info.SelectionEndIndex, info.PageIndex, info.SelectionText, timeStamp);
			} else if(e.ClickedItem == this.contextMenuSelection_GSearch_en) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string selectionText = info.SelectionText.Trim();
				selectionText = System.Web.HttpUtility.UrlEncode(selectionText);
				string url = "http://www.google.com/m/search?q=" + selectionText;
				openAddress(url);
			} else if(e.ClickedItem == this.contextMenuSelection_Facebook_en) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string selectionText = info.SelectionText.Trim();
				selectionText = System.Web.HttpUtility.UrlEncode(selectionText);
				string epubName = System.Web.HttpUtility.UrlEncode(this.m_BookItem.getTitle());
				string url = "http://www.facebook.com/dialog/feed";
				url += "?app_id=YOUR_FACEBOOK_APP_ID";
				url += "&link=";
				url += ConfigServerPath.m_defMivaLiaUrl;
				url += "/";
				url += "&name=MIVALIA";
				url += "&picture=";
				url += ConfigServerPath.m_defMivaLiaUrl;
				url += "/sns/icon.png";
				url += "&caption=";
				url += epubName;
				url += "&description=";
				url += selectionText;
				url += "&redirect_uri=";
				url += ConfigServerPath.m_defMivaLiaUrl;
				url += "/sns/facebook/";
				openAddress(url);
			} else if(e.ClickedItem == this.contextMenuSelection_Twiter_en) {
				OpenBookInfo info = CurrentPanel.getOpenBookInfo();
				string selectionText = info.SelectionText.Trim();
				string url = "http://twitter.com/?status=";
				url += System.Web.HttpUtility.UrlEncode(selectionText + "\r\n- " + this.m_BookItem.getTitle());
				openAddress(url);
			} else if(e.ClickedItem == this.contextMenuSelection_Memo_en) {
				this.contextMenuSelection_en.Hide();
				this.showMemoForm(true);
			}

			CurrentPanel.cmdClearSelection();
		}
		#endregion

		#region Memo 이벤트 핸들러
		/// <summary>
		/// 메모 작성 폼을 보여주면서, 메모의 결과 처리를 담당한다.
		/// </summary>
		/// <param name="isWriteMemo">새로운 메모를 작성인가, 기존의 메모를 보여주는 것인가?</param>
		public void showMemoForm(bool isWriteMemo) {
			if(InvokeRequired) {
				showMemoFormCallback callback = new showMemoFormCallback(showMemoForm);
				this.Invoke(callback, new object[] { isWriteMemo });
			} else {
				Memo.MemoForms form = null;
				if(isWriteMemo) {
					form = new Memo.MemoForms();
				} else {
					OpenBookInfo info = CurrentPanel.getOpenBookInfo();
					form = new Memo.MemoForms(this.m_BookItem.getMemoComment(info.SelectionId), info.SelectionId);
				}
				form.ShowDialog();
				if(EM_ResultCode.Insert == form.mResultCode) { // 입력
					OpenBookInfo info = CurrentPanel.getOpenBookInfo();
					CurrentPanel.cmdAddList(EM_ListsType.Memo, form.mUserDataId, info.SelectionStartIndex, info.SelectionEndIndex);
					m_BookItem.addMemo(info.TocIndex, info.TocEPubPath, info.SelectionStartIndex, info.SelectionEndIndex, info.PageIndex, info.SelectionText, form.mUserDataId);
					m_BookItem.addMemoComment(form.mStrMemo);
				} else if(EM_ResultCode.Delete == form.mResultCode) { // 폼에서 삭제
					OpenBookInfo info = CurrentPanel.getOpenBookInfo();
					CurrentPanel.cmdDeleteList(EM_ListsType.Memo, info.TocIndex, info.SelectionId);
				}
			}
		}
		#endregion

		private void button1_Click_1(object sender, EventArgs e) {
			Bitmap screenshot = Viewer_Panel.GetImage();
			screenshot.Save("c:\\panel.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
		}

		#region Window(form)Move Event
		private void HcT1_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcT1_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcT1_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcCt_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcCt_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcCt_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcT2_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcT2_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcT2_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcL_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcL_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcL_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcB1_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcB1_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcB1_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcBc_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcBc_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcBc_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcB2_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcB2_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcB2_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void HcR_Layout_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void HcR_Layout_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void HcR_Layout_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void Hc_Back_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void Hc_Back_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void Hc_Back_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_LT_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void LeftPaperLayout_LT_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void LeftPaperLayout_LT_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_T_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void LeftPaperLayout_T_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void LeftPaperLayout_T_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_RT_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void LeftPaperLayout_RT_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void LeftPaperLayout_RT_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_R_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void LeftPaperLayout_R_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void LeftPaperLayout_R_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_RB_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void LeftPaperLayout_RB_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void LeftPaperLayout_RB_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_B_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}

		private void LeftPaperLayout_B_MouseMove(object sender, MouseEventArgs e) {
			this._MoveForm();
		}

		private void LeftPaperLayout_B_MouseUp(object sender, MouseEventArgs e) {
			this._MoveFormEnd();
		}

		private void LeftPaperLayout_LB_MouseDown(object sender, MouseEventArgs e) {
			this._MoveFormStart();
		}
		#endregion
		#endregion
	}
}
