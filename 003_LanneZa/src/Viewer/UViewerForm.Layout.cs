/*
 * Lays out the viewer form's hardcover frame panels, page-edge strips, clips, bookmark markers and
 * menu panels for a two-page view and two single-page views, and handles bookmark display and the
 * left-clip page turn. Each layout method works out the viewer size from the screen size, records
 * the form size in mViewerFormWidth and mViewerFormHeight, copies the viewer's origin and size
 * into Viewer_Panel's m_n fields, sizes ViewerFrame, and ends by calling
 * _reInitializeComponentByFullscreen. The flags m_bBookMark_L and m_bBookMark_R are shared state:
 * changeBookMarkInfo fills them from the book's bookmarks, the click handlers flip them while
 * adding or deleting through CurrentPanel, and showBookMark turns them into visible markers. Page
 * turns call CurrentPanel.prevPage with a double-page flag chosen from the preference's view size,
 * and the returned index goes to setTrackBarPageIndex.
 */
using LanneZa.Mgmt;
using System.Windows.Forms;
using System.Drawing;
using LanneZa.Pref;


namespace LanneZa.Viewer
{
	public partial class UViewerForm : System.Windows.Forms.Form
	{
		/**
		 * 필요한 컴포넌트 요구
		 */
		private void _reInitializeComponent(bool bUserMode, int nScreenWidth, int nScreenHeight, Color bgColor)
		{
			PrefData pref = Manager.getInstance().getPreference();

			// 화면 설정
			this.FormBorderStyle = FormBorderStyle.None;
			this.WindowState = FormWindowState.Normal;
			this.Size = new Size(nScreenWidth, nScreenHeight);

			// 뷰어 조정
			int nValidViewerWidth = 0;
			int nValidViewerHeight = 0;
			HardcoverPanel.Size = new System.Drawing.Size(nScreenWidth, nScreenHeight);
			if (bUserMode)
			{
				nValidViewerWidth = nScreenWidth - 106;
				nValidViewerHeight = nScreenHeight - 59;
			}
			else
			{
				nValidViewerWidth = nScreenWidth - 106;
				nValidViewerHeight = nValidViewerWidth / 6 * 4;
			}
			Viewer_Panel.BackColor = bgColor;
			Viewer_Panel.Location = new Point(53, 36);
			Viewer_Panel.setViewerSize(nValidViewerWidth, nValidViewerHeight);
			Viewer_Panel.m_nX = 53;
			Viewer_Panel.m_nY = 36;
			Viewer_Panel.m_nViewerWidth = nValidViewerWidth;
			Viewer_Panel.m_nViewerHeight = nValidViewerHeight;

			// 폼의 전체 크기
			int nViewerFormWidth = nScreenWidth;
			int nViewerFormHeight = 36 + nValidViewerHeight + 23;
			mViewerFormWidth = nViewerFormWidth;
			mViewerFormHeight = nViewerFormHeight;

			// 하드커버 배경 조정
			int nHcCt_Layout_L_right = (nScreenWidth / 2) - 60;
			int nHcCt_Layout_L_width = (nHcCt_Layout_L_right + 120) - nHcCt_Layout_L_right;
			int nHcRt_Layout_left = (nScreenWidth - 3) - 100;
			int nHcBc_Layout_L_top = nViewerFormHeight - 100;

			HcLt_Layout.BackgroundImage = Properties.Resources.Hc_Lt_Panel;
			HcLt_Layout.Location = new Point(3, 0);
			HcLt_Layout.Size = new Size(100, 100);
			HcLt_Layout.Show();

			HcT1_Layout.Location = new Point(103, 0);
			HcT1_Layout.Size = new Size(nHcCt_Layout_L_right - 103, 100);
			HcT1_Layout.Show();

			HcCt_Layout.BackgroundImage = Properties.Resources.Hc_Ct_Panel;
			HcCt_Layout.Location = new Point(nHcCt_Layout_L_right, 0);
			HcCt_Layout.Size = new Size(nHcCt_Layout_L_width, 100);

			HcT2_Layout.Location = new Point(nHcCt_Layout_L_right + nHcCt_Layout_L_width, 0);
			HcT2_Layout.Size = new Size(nHcRt_Layout_left - (nHcCt_Layout_L_right + nHcCt_Layout_L_width), 100);

			HcRt_Layout.BackColor = Color.Transparent;
			HcRt_Layout.Location = new Point(nHcRt_Layout_left, 0);
			HcRt_Layout.Size = new Size(100, 100);


			HcL_Layout.BackgroundImage = Properties.Resources.Hc_L_Panel;
			HcL_Layout.Location = new Point(3, 100);
			HcL_Layout.Size = new Size(100, nHcBc_Layout_L_top - 100);
			HcL_Layout.Show();

			HcR_Layout.Location = new Point(nHcRt_Layout_left, 100);
			HcR_Layout.Size = new Size(100, nHcBc_Layout_L_top - 100);

			HcLb_Layout.BackgroundImage = Properties.Resources.Hc_Lb_Panel;
			HcL_Layout.BackgroundImageLayout = ImageLayout.Tile;
			HcLb_Layout.Location = new Point(3, nHcBc_Layout_L_top);
			HcLb_Layout.Size = new Size(100, 100);
			HcLb_Layout.Show();

			HcB1_Layout.Location = new Point(103, nHcBc_Layout_L_top);
			HcB1_Layout.Size = new Size(nHcCt_Layout_L_right - 103, 100);
			HcB1_Layout.Show();

			HcBc_Layout.BackgroundImage = Properties.Resources.Hc_Bc_Panel;
			HcBc_Layout.Location = new Point(nHcCt_Layout_L_right, nHcBc_Layout_L_top);
			HcBc_Layout.Size = new System.Drawing.Size(nHcCt_Layout_L_width, 100);

			HcB2_Layout.Location = new Point(nHcCt_Layout_L_right + nHcCt_Layout_L_width, nHcBc_Layout_L_top);
			HcB2_Layout.Size = new Size(nHcRt_Layout_left - (nHcCt_Layout_L_right + nHcCt_Layout_L_width), 100);

			HcRb_Layout.Location = new Point(nHcRt_Layout_left, nHcBc_Layout_L_top);
			HcRb_Layout.Size = new Size(100, 100);

			Hc_Back.Hide();

			// 두께지 레이어
			int nLLeft = 53;
			int nRRight = nViewerFormWidth - nLLeft;
			int nTTop = 42;
			int nBBottom = (36 + nValidViewerHeight + 10 - 16) + 16 - 10;
			LeftPaperLayout_LT.BackColor = bgColor;
			LeftPaperLayout_LT.BackgroundImage = Properties.Resources.LeftPagerLayout_LT;
			LeftPaperLayout_LT.Location = new Point(33, 26);
			LeftPaperLayout_LT.Size = new Size(20, 16);
			LeftPaperLayout_LT.Show();
			LeftPaperLayout_RT.BackColor = bgColor;
			LeftPaperLayout_RT.Location = new Point(nRRight, 26);
			LeftPaperLayout_RT.Size = new Size(20, 16);

			LeftPaperLayout_L.BackColor = bgColor;
			LeftPaperLayout_L.BackgroundImage = Properties.Resources.LeftPagerLayout_L;
			LeftPaperLayout_L.Location = new Point(33, nTTop);
			LeftPaperLayout_L.Size = new Size(20, (36 + nValidViewerHeight + 10 - 16) - nTTop);
			LeftPaperLayout_L.Show();
			LeftPaperLayout_R.BackColor = bgColor;
			LeftPaperLayout_R.Location = new Point(nRRight, nTTop);
			LeftPaperLayout_R.Size = new Size(20, (36 + nValidViewerHeight + 10 - 16) - nTTop);

			LeftPaperLayout_LB.BackColor = bgColor;
			LeftPaperLayout_LB.BackgroundImage = Properties.Resources.LeftPagerLayout_LB;
			LeftPaperLayout_LB.Location = new Point(33, (36 + nValidViewerHeight + 10 - 16));
			LeftPaperLayout_LB.Size = new Size(20, 16);
			LeftPaperLayout_LB.Show();
			LeftPaperLayout_RB.BackColor = bgColor;
			LeftPaperLayout_RB.Location = new Point(nRRight, (36 + nValidViewerHeight + 10 - 16));
			LeftPaperLayout_RB.Size = new Size(20, 16);

			LeftPaperLayout_T.Location = new Point(nLLeft, 26);
			LeftPaperLayout_T.Size = new Size(nRRight - nLLeft, 10);
			LeftPaperLayout_B.Location = new Point(nLLeft, nBBottom);
			LeftPaperLayout_B.Size = new Size(nRRight - nLLeft, 10);

			// 클립 온도계

			// 스상 밑 40
			int nClipTop = nViewerFormHeight - 40 - 200;

			// 클립 Layout
			int nClipLLeft = 0;
			int nClipRright = nScreenWidth - 100;

			// 클립 두께지
			int nClipLwidth = 200;
			int nClipRwith = 200;
			int nClipLLeftEx = nClipLLeft + 33;
			int nClipRRightEx = nScreenWidth - 53;

			HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_N;
			HcClipL_Layout.Location = new Point(nClipLLeft, nClipTop);
			HcClipL_Layout.Size = new Size(100, nClipLwidth);
			HcClipL_Layout.Show();
			HcClipL_Layout_Paper.BackColor = bgColor;
			HcClipL_Layout_Paper.Location = new Point(nClipLLeftEx, nClipTop);
			HcClipL_Layout_Paper.Size = new Size(20, nClipLwidth);
			HcClipL_Layout_Paper.Show();

			HcClipR_Layout.Location = new Point(nClipRright, nClipTop);
			HcClipR_Layout.Size = new Size(100, nClipRwith);
			HcClipR_Layout_Paper.BackColor = bgColor;
			HcClipR_Layout_Paper.Location = new Point(nClipRRightEx, nClipTop);
			HcClipR_Layout_Paper.Size = new Size(20, nClipRwith);

			// 북마크
			BookMark_L.BackColor = bgColor;
			BookMark_L.Location = new Point(3, 100);
			BookMark_L.Size = new Size(50, 40);
			BookMark_L.Show();
			BookMark_L_S.Location = new Point(51, 109);
			BookMark_L_S.Size = new Size(45, 24);
			BookMark_L_S.Show();

			BookMark_R.BackColor = bgColor;
			BookMark_R.Location = new Point(nScreenWidth - 3 - 50, 100);
			BookMark_R.Size = new Size(50, 40);

			BookMark_R_S.Location = new Point(nScreenWidth + 2 - 3 - 50 - 45, 109);
			BookMark_R_S.Size = new Size(45, 24);

			int nMenuPanel0Left = (nScreenWidth / 2) + 60;
			int nMenuPanel1Left = (nScreenWidth + 4) - 3 - 30 - 20 - 180;  // 잘못된 폭 계산 +4 조정
			int nMenuPanel0Top = 13;
			int nMenuPanel1Top = 13;
			MenuPanel1.Location = new Point(nMenuPanel0Left, nMenuPanel0Top);
			MenuPanel1.Size = new Size(211, 22);
			MenuPanel2.Location = new Point(nMenuPanel1Left, nMenuPanel1Top);
			MenuPanel2.Size = new Size(180, 22);

			_reinitMenuImage();

			// 네비게이션 패널
			Navi_Panel.Location = new Point(0, nViewerFormHeight);
			if (pref.IsPageNavi())
			{
				Navi_Panel.Show();
			}
			else
			{
				Navi_Panel.Hide();
			}




			// Variate
			ViewerFrame.Size = new Size(nScreenWidth, nViewerFormHeight + 62);
			_reInitializeComponentByFullscreen();
		}

		// 하드커버 면지 뷰어 정렬
		private void _reInitializeComponent_Single(int nScreenWidth, int nScreenHeight, Color bgColor)
		{
			// pref is used only for the navigation-panel toggle at the end; the view-size check
			// below reads the preference again through Manager.
			PrefData pref = Manager.getInstance().getPreference();

			// 화면 설정
			Screen.FromPoint(new System.Drawing.Point(this.Left, this.Top));
			this.FormBorderStyle = FormBorderStyle.None;
			this.WindowState = FormWindowState.Normal;
			// The width is half the screen plus 60 plus 601, the same extra 601 that
			// HardcoverPanel and ViewerFrame get below; on a 1280-wide screen this is 640 + 60 +
			// 601 = 1301.
			this.Size = new Size((nScreenWidth / 2) + 60 + 601, nScreenHeight);

			// 뷰어 조정
			int nValidViewerWidth = 0;
			int nValidViewerHeight = 0;

			
			// There is no user-mode branch here, so the viewer always gets a 3:4 page. With a 1280
			// screen the width is (1280 - 106) / 2 = 587, and the height is 587 / 3 * 4 = 195 * 4
			// = 780, because the integer division runs first.
			nValidViewerWidth = (nScreenWidth - 106) / 2;
			nValidViewerHeight = nValidViewerWidth / 3 * 4;
			
			// 폼의 전체 크기
			int nViewerFormWidth = (nScreenWidth / 2) + 60;
			// The extra 43 px at the bottom is the strip that Hc_Back fills. Continuing the
			// example, 36 + 780 + 23 + 43 = 882.
			int nViewerFormHeight = 36 + nValidViewerHeight + 23 + 43;
			mViewerFormWidth = nViewerFormWidth;
			mViewerFormHeight = nViewerFormHeight;

			// 하드커버
			HardcoverPanel.Size = new System.Drawing.Size(nViewerFormWidth + 601, nViewerFormHeight);

		    // 뷰어 설정
            Viewer_Panel.BackColor = bgColor;
            // The viewer starts at x 60, just right of the 60 px left column built from HcLt, HcL
            // and HcLb, instead of at x 53 as in the two-page layout.
            Viewer_Panel.Location = new Point(60, 36);
            Viewer_Panel.setViewerSize(nValidViewerWidth, nValidViewerHeight);
            // These fields repeat the location and size set just above, so any change to one must
            // also be made to the other.
            Viewer_Panel.m_nX = 60;
            Viewer_Panel.m_nY = 36;
            Viewer_Panel.m_nViewerWidth = nValidViewerWidth;
            Viewer_Panel.m_nViewerHeight = nValidViewerHeight;

			// 하드커버 배경 조정
			int nHcRt_Layout_left = nViewerFormWidth - 3 - 100;
			// For the 882 example, the bottom row starts at 882 - 143 = 739 and nHcRt_Layout_left
			// is 700 - 103 = 597.
			int nHcBc_Layout_L_top = nViewerFormHeight - 100 - 43;
            // This is where the left column's 23 px bottom cap begins (816 in the example). HcL
            // fills the space from y 36 down to it.
            int nHcL_Layout_H = nViewerFormHeight - 23 - 43;

			// In single view the left corner becomes a 60x36 cap on the left column. HcT1 and
			// HcB1, the spans between the left corner and the centre piece, are hidden because the
			// centre piece sits right at x 60.
			HcLt_Layout.BackgroundImage = Properties.Resources.Hc_Ct_Panel_SingleFront;
			HcLt_Layout.Location = new Point(0, 0);
			HcLt_Layout.Size = new Size(60, 36);

			HcT1_Layout.Hide();

			HcCt_Layout.BackgroundImage = Properties.Resources.Hc_Ct_Panel_Single;
			HcCt_Layout.Location = new Point(60, 0);
			HcCt_Layout.Size = new Size(60, 100);
			
			HcT2_Layout.Location = new Point(114, 0);
			HcT2_Layout.Size = new Size(nHcRt_Layout_left - 114, 100);

			HcRt_Layout.Location = new Point(nHcRt_Layout_left, 0);
			HcRt_Layout.Size = new Size(100, 100);


			// The 1280 strip image is chosen only for VPS_1280S; every other view size gets the
			// 1024 image.
			if (((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize) == EM_ViewerPageSize.VPS_1280S)
			{
				HcL_Layout.BackgroundImage = Properties.Resources.Hc_L_Panel_SingleFront_1280;
			}
			else
			{
				HcL_Layout.BackgroundImage = Properties.Resources.Hc_L_Panel_SingleFront_1024;
			}			
			// No BackgroundImageLayout is set in this overload, so HcL keeps the setting from an
			// earlier layout pass: Tile after the two-page layout, Stretch after the user-mode
			// single layout.
			HcL_Layout.Location = new Point(0, 36);
			HcL_Layout.Size = new Size(60, nHcL_Layout_H - 36);
			
			HcR_Layout.Location = new Point(nHcRt_Layout_left, 100);
			HcR_Layout.Size = new Size(100, nHcBc_Layout_L_top - 100);

			HcLb_Layout.BackgroundImage = Properties.Resources.Hc_Bc_Panel_SingleFront;
			HcLb_Layout.Location = new Point(0, nHcL_Layout_H);
			HcLb_Layout.Size = new Size(60, 23);
			

			HcB1_Layout.Hide();

			HcBc_Layout.BackgroundImage = Properties.Resources.Hc_Bc_Panel_Single;
			HcBc_Layout.Location = new Point(60, nHcBc_Layout_L_top);
			HcBc_Layout.Size = new System.Drawing.Size(60, 100);

			HcB2_Layout.Location = new Point(114, nHcBc_Layout_L_top);
			HcB2_Layout.Size = new Size(nHcRt_Layout_left - 114, 100);

			HcRb_Layout.Location = new Point(nHcRt_Layout_left, nHcBc_Layout_L_top);
			HcRb_Layout.Size = new Size(100, 100);

			// Hc_Back is shown only in the single layouts. It covers the 43 px band added to the
			// form height, and the two-page layout hides it.
			Hc_Back.Show();
			Hc_Back.Location = new Point(0, nViewerFormHeight - 43);
			Hc_Back.Size = new Size(424, 43);

			// 두께지 레이어
			int nLLeft = 53;
			int nRRight = nViewerFormWidth - nLLeft;
			int nTTop = 42;
			// The expression reduces to 36 + nValidViewerHeight, so the bottom edge strip starts
			// where the viewer area ends: 816 in the example.
			int nBBottom = (36 + nValidViewerHeight + 10 - 16) + 16 - 10;
			// Only the right page-edge pieces remain in single view. The top and bottom strips
			// start at x 60 so that they line up with the viewer.
			LeftPaperLayout_LT.Hide();
			LeftPaperLayout_RT.BackColor = bgColor;
			LeftPaperLayout_RT.Location = new Point(nRRight, 26);
			LeftPaperLayout_RT.Size = new Size(20, 16);

			LeftPaperLayout_L.Hide();
			LeftPaperLayout_R.BackColor = bgColor;
			LeftPaperLayout_R.Location = new Point(nRRight, nTTop);
			LeftPaperLayout_R.Size = new Size(20, (36 + nValidViewerHeight + 10 - 16) - nTTop);

			LeftPaperLayout_LB.Hide();
			LeftPaperLayout_RB.BackColor = bgColor;
			LeftPaperLayout_RB.Location = new Point(nRRight, (36 + nValidViewerHeight + 10 - 16));
			LeftPaperLayout_RB.Size = new Size(20, 16);

			LeftPaperLayout_T.Location = new Point(60, 26);
			LeftPaperLayout_T.Size = new Size(nRRight - 60, 10);
			LeftPaperLayout_B.Location = new Point(60, nBBottom);
			LeftPaperLayout_B.Size = new Size(nRRight - 60, 10);

			// 클립 온도계

			// 스상 밑 40
			int nClipBottom = nViewerFormHeight - 40 - 43;
			// For a form height of 882: nClipBottom is 882 - 83 = 799 and nClipTop is 799 - 243 =
			// 556, so the small left clip is placed at y 596.
			int nClipTop = nClipBottom - 200 - 43;

			// 클립 Layout
			int nClipRright = nViewerFormWidth - 100;


			// 클립 두께지
			int nClipRwith = 200;
			int nClipRRightEx = nViewerFormWidth - 53;

			// The left clip becomes a narrow 30x98 single-view image at x 20, and its paper strip
			// is hidden.
			HcClipL_Layout.BackColor = Color.White;
			HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_N_Single;
			HcClipL_Layout.Location = new Point(20, nClipTop + 40);
			HcClipL_Layout.Size = new Size(30, 98);
			HcClipL_Layout.Show();
			HcClipL_Layout_Paper.Hide();

			HcClipR_Layout.Location = new Point(nClipRright, nClipTop);
			HcClipR_Layout.Size = new Size(100, nClipRwith);
			HcClipR_Layout_Paper.BackColor = bgColor;
			HcClipR_Layout_Paper.Location = new Point(nClipRRightEx, nClipTop);
			HcClipR_Layout_Paper.Size = new Size(20, nClipRwith);

			// 북마크
			BookMark_L.Hide();
			// The left bookmark is hidden here, and showBookMark also keeps it hidden whenever it
			// is called with isDoublePageView false.
			BookMark_L_S.Hide();

			BookMark_R.BackColor = bgColor;
			BookMark_R.Location = new Point(nViewerFormWidth - 3 - 50, 100);
			BookMark_R.Size = new Size(50, 40);

			BookMark_R_S.Location = new Point(nViewerFormWidth - 3 - 50 - 45, 109);
			BookMark_R_S.Size = new Size(45, 24);

			int nMenuPanel0Left = 114;
			// With a form width of 700 the result is 704 - 3 - 30 - 20 - 180 = 471, which puts the
			// 180 px panel's right edge at 651.
			int nMenuPanel1Left = (nViewerFormWidth + 4) - 3 - 30 - 20 - 180;  // 잘못된 폭 계산 +4 조정
			int nMenuPanel0Top = 13;
			int nMenuPanel1Top = 13;
			MenuPanel1.Location = new Point(nMenuPanel0Left, nMenuPanel0Top);
			MenuPanel1.Size = new Size(211, 22);
			MenuPanel2.Location = new Point(nMenuPanel1Left, nMenuPanel1Top);
			MenuPanel2.Size = new Size(180, 22);

			_reinitMenuImage();

			// 네비게이션 패널
			Navi_Panel.Location = new Point(0, nViewerFormHeight);
			// The navigation panel sits right under the layout, at y = form height, and is visible
			// only when the preference enables page navigation.
			if (pref.IsPageNavi())
			{
				Navi_Panel.Show();
			}
			else
			{
				Navi_Panel.Hide();
			}




			// Variate
			ViewerFrame.Size = new Size(nViewerFormWidth + 601, nViewerFormHeight + 62);
			// This call must come last, because it centres ViewerFrame using the size that was set
			// on the line before.
			_reInitializeComponentByFullscreen();
		}

		/**
		 * 필요한 컴포넌트 요구
		 */
		private void _reInitializeComponent_Single(bool bUserMode, int nScreenWidth, int nScreenHeight, Color bgColor)
		{
			PrefData pref = Manager.getInstance().getPreference();

			// 화면 설정
			Screen.FromPoint(new System.Drawing.Point(this.Left, this.Top));
			this.FormBorderStyle = FormBorderStyle.None;
			this.WindowState = FormWindowState.Normal;
			// The window width is half the screen plus 661, while the layout values below are
			// based on the full screen width (nViewerFormWidth = nScreenWidth).
			this.Size = new Size((nScreenWidth / 2) + 60 + 601, nScreenHeight);

			// 뷰어 조정
			int nValidViewerWidth = 0;
			int nValidViewerHeight = 0;
			// User mode fills most of the screen. On 1280x1024 it gives a 1167x922 viewer;
			// otherwise it gives the same 3:4 half-width page as the other single-view overload.
			if (bUserMode)
			{
				nValidViewerWidth = nScreenWidth - 113;
				nValidViewerHeight = nScreenHeight - 102;
			}
			else
			{
				nValidViewerWidth = (nScreenWidth - 106) / 2;
				nValidViewerHeight = nValidViewerWidth / 3 * 4;
			}

			// 폼의 전체 크기
			int nViewerFormWidth = nScreenWidth;
			// Here the form height is the full screen height. The 43 px back strip, the clips and
			// the bottom row are therefore measured up from the screen's bottom edge.
			int nViewerFormHeight = nScreenHeight;
			mViewerFormWidth = nViewerFormWidth;
			mViewerFormHeight = nViewerFormHeight;

			// 하드커버
			HardcoverPanel.Size = new System.Drawing.Size(nViewerFormWidth + 601, nViewerFormHeight);

		    // 뷰어 설정
            Viewer_Panel.BackColor = bgColor;
            Viewer_Panel.Location = new Point(60, 36);
            Viewer_Panel.setViewerSize(nValidViewerWidth, nValidViewerHeight);
            Viewer_Panel.m_nX = 60;
            Viewer_Panel.m_nY = 36;
            Viewer_Panel.m_nViewerWidth = nValidViewerWidth;
            Viewer_Panel.m_nViewerHeight = nValidViewerHeight;

			// 하드커버 배경 조정
			int nHcRt_Layout_left = nViewerFormWidth - 3 - 100;
			int nHcBc_Layout_L_top = nViewerFormHeight - 100 - 43;
            int nHcL_Layout_H = nViewerFormHeight - 23 - 43;

			HcLt_Layout.BackgroundImage = Properties.Resources.Hc_Ct_Panel_SingleFront;
			HcLt_Layout.Location = new Point(0, 0);
			HcLt_Layout.Size = new Size(60, 36);

			HcT1_Layout.Hide();

			HcCt_Layout.BackgroundImage = Properties.Resources.Hc_Ct_Panel_Single;
			HcCt_Layout.Location = new Point(60, 0);
			HcCt_Layout.Size = new Size(60, 100);
			
			HcT2_Layout.Location = new Point(114, 0);
			HcT2_Layout.Size = new Size(nHcRt_Layout_left - 114, 100);

			HcRt_Layout.Location = new Point(nHcRt_Layout_left, 0);
			HcRt_Layout.Size = new Size(100, 100);


			// The test is reversed compared with the other overload: only VPS_1024S gets the 1024
			// image, and every other size gets the 1280 one.
			if (((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize) == EM_ViewerPageSize.VPS_1024S)
			{
				HcL_Layout.BackgroundImage = Properties.Resources.Hc_L_Panel_SingleFront_1024;
			}
			else
			{
				HcL_Layout.BackgroundImage = Properties.Resources.Hc_L_Panel_SingleFront_1280;
			}
			// Stretch scales the strip image to the column's height, which changes with the screen
			// height in this overload.
			HcL_Layout.BackgroundImageLayout = ImageLayout.Stretch;
			HcL_Layout.Location = new Point(0, 36);
			HcL_Layout.Size = new Size(60, nHcL_Layout_H - 36);
			
			HcR_Layout.Location = new Point(nHcRt_Layout_left, 100);
			HcR_Layout.Size = new Size(100, nHcBc_Layout_L_top - 100);

			HcLb_Layout.BackgroundImage = Properties.Resources.Hc_Bc_Panel_SingleFront;
			HcLb_Layout.Location = new Point(0, nHcL_Layout_H);
			HcLb_Layout.Size = new Size(60, 23);

			HcB1_Layout.Hide();

			HcBc_Layout.BackgroundImage = Properties.Resources.Hc_Bc_Panel_Single;
			HcBc_Layout.Location = new Point(60, nHcBc_Layout_L_top);
			HcBc_Layout.Size = new System.Drawing.Size(60, 100);

			HcB2_Layout.Location = new Point(114, nHcBc_Layout_L_top);
			HcB2_Layout.Size = new Size(nHcRt_Layout_left - 114, 100);

			HcRb_Layout.Location = new Point(nHcRt_Layout_left, nHcBc_Layout_L_top);
			HcRb_Layout.Size = new Size(100, 100);

			Hc_Back.Show();
			Hc_Back.Location = new Point(0, nViewerFormHeight - 43);
			Hc_Back.Size = new Size(424, 43);

			// 두께지 레이어
			int nLLeft = 53;
			int nRRight = nViewerFormWidth - nLLeft;
			int nTTop = 42;
			int nBBottom = (36 + nValidViewerHeight + 10 - 16) + 16 - 10;
			LeftPaperLayout_LT.Hide();
			LeftPaperLayout_RT.BackColor = bgColor;
			LeftPaperLayout_RT.Location = new Point(nRRight, 26);
			LeftPaperLayout_RT.Size = new Size(20, 16);

			LeftPaperLayout_L.Hide();
			LeftPaperLayout_R.BackColor = bgColor;
			LeftPaperLayout_R.Location = new Point(nRRight, nTTop);
			LeftPaperLayout_R.Size = new Size(20, (36 + nValidViewerHeight + 10 - 16) - nTTop);

			LeftPaperLayout_LB.Hide();
			LeftPaperLayout_RB.BackColor = bgColor;
			LeftPaperLayout_RB.Location = new Point(nRRight, (36 + nValidViewerHeight + 10 - 16));
			LeftPaperLayout_RB.Size = new Size(20, 16);

			LeftPaperLayout_T.Location = new Point(60, 26);
			LeftPaperLayout_T.Size = new Size(nRRight - 60, 10);
			LeftPaperLayout_B.Location = new Point(60, nBBottom);
			LeftPaperLayout_B.Size = new Size(nRRight - 60, 10);

			// 클립 온도계

			// 스상 밑 40
			int nClipBottom = nViewerFormHeight - 40 - 43;
			// On a 1024-high screen nClipBottom is 1024 - 83 = 941 and nClipTop is 941 - 243 =
			// 698.
			int nClipTop = nClipBottom - 200 - 43;

			// 클립 Layout
			int nClipRright = nScreenWidth - 100;


			// 클립 두께지
			int nClipRwith = 200;
			// nScreenWidth equals nViewerFormWidth in this overload, so the right clip, the
			// bookmarks and the menu use the same x positions as the right-side frame pieces.
			int nClipRRightEx = nScreenWidth - 53;

			HcClipL_Layout.BackColor = Color.White;
			HcClipL_Layout.BackgroundImage = Properties.Resources.Hc_Clip_L_N_Single;
			HcClipL_Layout.Location = new Point(20, nClipTop + 40);
			HcClipL_Layout.Size = new Size(30, 98);
			HcClipL_Layout.Show();
			HcClipL_Layout_Paper.Hide();

			HcClipR_Layout.Location = new Point(nClipRright, nClipTop);
			HcClipR_Layout.Size = new Size(100, nClipRwith);
			HcClipR_Layout_Paper.BackColor = bgColor;
			HcClipR_Layout_Paper.Location = new Point(nClipRRightEx, nClipTop);
			HcClipR_Layout_Paper.Size = new Size(20, nClipRwith);

			// 북마크
			BookMark_L.Hide();
			BookMark_L_S.Hide();

			BookMark_R.BackColor = bgColor;
			BookMark_R.Location = new Point(nScreenWidth - 3 - 50, 100);
			BookMark_R.Size = new Size(50, 40);

			BookMark_R_S.Location = new Point(nScreenWidth - 3 - 50 - 45, 109);
			BookMark_R_S.Size = new Size(45, 24);

			int nMenuPanel0Left = 114;
			int nMenuPanel1Left = (nScreenWidth + 4) - 3 - 30 - 20 - 180;  // 잘못된 폭 계산 +4 조정
			int nMenuPanel0Top = 13;
			int nMenuPanel1Top = 13;
			MenuPanel1.Location = new Point(nMenuPanel0Left, nMenuPanel0Top);
			MenuPanel1.Size = new Size(211, 22);
			MenuPanel2.Location = new Point(nMenuPanel1Left, nMenuPanel1Top);
			MenuPanel2.Size = new Size(180, 22);

			_reinitMenuImage();

			// 네비게이션 패널
			Navi_Panel.Location = new Point(0, nViewerFormHeight);
			if (pref.IsPageNavi())
			{
				Navi_Panel.Show();
			}
			else
			{
				Navi_Panel.Hide();
			}




			// Variate
			ViewerFrame.Size = new Size(nViewerFormWidth + 601, nViewerFormHeight + 62);
			_reInitializeComponentByFullscreen();
		}

		/// <summary>
		/// Does nothing unless m_bFullScreen is set. Otherwise it turns the form into a borderless
		/// window covering the screen under its top-left corner and centres ViewerFrame inside it.
		/// </summary>
		private void _reInitializeComponentByFullscreen()
		{
			if (!m_bFullScreen)
			{
				return;
			}

			Screen resolution = Screen.FromPoint(new System.Drawing.Point(this.Left, this.Top));
			FormBorderStyle = FormBorderStyle.None;
			WindowState = FormWindowState.Normal;

 			// The position comes from the screen's Bounds but the size from its WorkingArea, so
 			// the form starts at the screen's corner and takes the work area's dimensions.
 			Left = resolution.Bounds.Left;
			Top = resolution.Bounds.Top;
			Size = new System.Drawing.Size(resolution.WorkingArea.Width, resolution.WorkingArea.Height);

			// Example: for a work area of 1280x984 and a 1301x944 ViewerFrame, the left offset is
			// (1280 - 1301) / 2 = -10 and is clamped to 0, and the top offset is (984 - 944) / 2 =
			// 20.
			int nValidLeft = (this.Width - ViewerFrame.Width) / 2;
			int nValidTop = (this.Height - ViewerFrame.Height) / 2;
			if (nValidLeft < 0)	{ nValidLeft = 0; }
			if (nValidTop < 0)	{ nValidTop = 0; }

			ViewerFrame.Location = new Point(nValidLeft, nValidTop);

			// Any pixel of the form painted in exactly this color is shown as transparent.
			TransparencyKey = Color.FromArgb(0, 1, 0, 2);
		}

		/// <summary>
		/// Recolors every piece that the two-page layout paints with bgColor, so the background can
		/// change without redoing the layout. Keep this list in step with the layout code.
		/// </summary>
		private void _changeBgColor(Color bgColor)
		{
			Viewer_Panel.BackColor = bgColor;
			LeftPaperLayout_LT.BackColor = bgColor;
			LeftPaperLayout_RT.BackColor = bgColor;
			LeftPaperLayout_L.BackColor = bgColor;
			LeftPaperLayout_R.BackColor = bgColor;
			LeftPaperLayout_LB.BackColor = bgColor;
			LeftPaperLayout_RB.BackColor = bgColor;
			HcClipL_Layout_Paper.BackColor = bgColor;
			HcClipR_Layout_Paper.BackColor = bgColor;
			BookMark_L.BackColor = bgColor;
			BookMark_R.BackColor = bgColor;
		}

		/// <summary>
		/// Recolors only the pieces that stay visible in single view; the left-side pieces are
		/// hidden in that layout.
		/// </summary>
		private void _changeBgColor_Single(Color bgColor)
		{
			Viewer_Panel.BackColor = bgColor;
			LeftPaperLayout_RT.BackColor = bgColor;
			LeftPaperLayout_R.BackColor = bgColor;
			LeftPaperLayout_RB.BackColor = bgColor;
			HcClipR_Layout_Paper.BackColor = bgColor;
			BookMark_R.BackColor = bgColor;
		}

		public void browser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		public void browser_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		public void browser_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		/// <summary>
		/// Only updates the flags and changes no controls; call showBookMark afterwards to make
		/// them visible. In double view the right page is PageIndex + 1. In single view the only
		/// page is tracked as the right one, and the left flag is cleared.
		/// </summary>
		public void changeBookMarkInfo(bool isDoublePageView, OpenBookInfo obi)
		{
			if (isDoublePageView)
			{
				m_bBookMark_L = m_BookItem.isHasBookMark(obi.TocIndex, obi.TocEPubPath, obi.PageIndex);
				m_bBookMark_R = m_BookItem.isHasBookMark(obi.TocIndex, obi.TocEPubPath, obi.PageIndex + 1);
			}
			else
			{
				m_bBookMark_L = false;
				m_bBookMark_R = m_BookItem.isHasBookMark(obi.TocIndex, obi.TocEPubPath, obi.PageIndex);
			}
		}

		public void showBookMark(bool isDoublePageView)
		{
			// When called from another thread, Invoke runs this same method on the form's UI
			// thread and waits for it to finish.
			if (this.InvokeRequired)
			{
				showBookMarkCallback d = new showBookMarkCallback(showBookMark);
				this.Invoke(d, new object[] { isDoublePageView });
			}
			else
			{
				// In double view both bookmark frames show, and the selected-state overlays _S
				// follow the flags. In single view everything on the left is hidden.
				if (isDoublePageView)
				{
					BookMark_R.Show();
					BookMark_L.Show();
					if (m_bBookMark_L)
					{
						BookMark_L_S.Show();
					}
					else
					{
						BookMark_L_S.Hide();
					}
					if (m_bBookMark_R)
					{
						BookMark_R_S.Show();
					}
					else
					{
						BookMark_R_S.Hide();
					}
				}
				else
				{
					BookMark_R.Show();
					BookMark_L.Hide();
					BookMark_L_S.Hide();
					if (m_bBookMark_R)
					{
						BookMark_R_S.Show();
					}
					else
					{
						BookMark_R_S.Hide();
					}
				}
			}
		}

		/// <summary>
		/// Clicking the left frame toggles the flag and adds or deletes the bookmark to match, then
		/// redraws the markers in the panel's current page mode.
		/// </summary>
		private void BookMark_L_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bBookMark_L = !m_bBookMark_L;
			if (m_bBookMark_L)
			{
				CurrentPanel.addBookMark_Left();
			}
			else
			{
				CurrentPanel.deleteBookMark_Left();
			}

			showBookMark(CurrentPanel.isDoublePageView());
		}
		private void BookMark_L_S_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicking the selected overlay always deletes the bookmark instead of toggling it.
			m_bBookMark_L = false;

			CurrentPanel.deleteBookMark_Left();

			showBookMark(CurrentPanel.isDoublePageView());
		}
		private void BookMark_R_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Works the same way as the left handler, but for the right page.
			m_bBookMark_R = !m_bBookMark_R;
			if (m_bBookMark_R)
			{
				CurrentPanel.addBookMark_Right();
			}
			else
			{
				CurrentPanel.deleteBookMark_Right();
			}

			showBookMark(CurrentPanel.isDoublePageView());
		}
		private void BookMark_R_S_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Always deletes the right bookmark and clears its flag.
			m_bBookMark_R = false;

			CurrentPanel.deleteBookMark_Right();

			showBookMark(CurrentPanel.isDoublePageView());
		}

		public void prevPage()
		{
			int ret = 1;

			// Only the two double views, 1280D and 1024D, turn back by a spread; every other size,
			// including the single views, passes false.
			EM_ViewerPageSize deSize = (EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize;
			switch (deSize)
			{
				case EM_ViewerPageSize.VPS_1280D:
				case EM_ViewerPageSize.VPS_1024D:
					ret = CurrentPanel.prevPage(true);
					break;
				default:
					ret = CurrentPanel.prevPage(false);
					break;
			}

			setTrackBarPageIndex(ret);
		}

		private void HcClipL_Layout_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The selection menu is closed before the page check, so it closes even when no
			// previous page exists.
			showMenu_SelectionEnd(CurrentPanel.getBrowser());

			// 이전 페이지가 없는경우 리턴
			if (false == CurrentPanel.isChangablePage())
			{
				return;
			}

			int ret = 1;

			// This repeats prevPage's view-size dispatch, so any change to which sizes count as
			// double view must be made in both places.
			EM_ViewerPageSize deSize = (EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize;
			switch(deSize)
			{
				case EM_ViewerPageSize.VPS_1280D:
				case EM_ViewerPageSize.VPS_1024D:
					ret = CurrentPanel.prevPage(true);
					break;
				default:
					ret = CurrentPanel.prevPage(false);
					break;
			}

			setTrackBarPageIndex(ret);
		}
	}
} 
