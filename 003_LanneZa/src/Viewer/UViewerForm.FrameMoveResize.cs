/*
 * Lets the borderless viewer window be dragged and resized by hand through small layout panels
 * along its edges. The left-side panels move the window. A press records the screen mouse position
 * and the form location, each mouse move shifts the form by the mouse travel, and a release ends
 * the drag. Four corner panels resize the window. A press stores the screen press point, each move
 * erases and redraws a reversible dashed outline clamped to a minimum that depends on the saved
 * view-size preference, and a release erases the outline, clamps the final size, saves preferences
 * and applies the new bounds. Moving and resizing share the m_bMoveViewerForm flag and
 * ptMouseCurrentPos, and most steps return early while m_bFullScreen is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanneZa.Mgmt;
using LanneZa.Pref;
using LanneZa.Viewer.UI;

namespace LanneZa.Viewer
{
    public partial class UViewerForm : Form
    {
        #region 좌측 대지 레이아웃 마우스 이벤트 핸들러

        /// <summary>
        /// 좌측 대지 화면 왼쪽 아래 대지 이동 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftPaperLayout_LB_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the same _MoveForm as the other left panel, so moving the pointer over either
            // panel moves the window while m_bMoveViewerForm is set.
            _MoveForm();
        }


        /// <summary>
        /// 좌측 대지 화면 왼쪽 아래 대지 마우스 버튼 이벤트를 해제하면 움직이는 상태를 해제한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftPaperLayout_LB_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears the drag flag through _MoveFormEnd, so later mouse moves over this panel no
            // longer shift the form.
            _MoveFormEnd();
        }

        /// <summary>
        /// 왼쪽 대지 마우스 버튼을 클릭하면 대지 움직임 상태가 된다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftPaperLayout_L_MouseDown(object sender, MouseEventArgs e)
        {
            // The pressed button is not checked here or in _MoveFormStart, so any mouse button
            // starts a window drag.
            _MoveFormStart();
        }


        /// <summary>
        /// 좌측 대지 마우스를 이동시키면 Viewer 화면 이동
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftPaperLayout_L_MouseMove(object sender, MouseEventArgs e)
        {
            // Each MouseMove event moves the window by the mouse travel since the previous event,
            // not since the press.
            _MoveForm();
        }

        /// <summary>
        /// 좌측 대지에서 마우스 버튼을 해제하면 VIEWER화면을 움직이는 상태를 해제 시킨다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftPaperLayout_L_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag started on this panel; after this, _MoveForm returns without moving
            // anything.
            _MoveFormEnd();
        }

        /// <summary>
        /// 마우스 버튼을 누르면 좌측 대지를 이용해서 Viewer 화면 이동하는 상황발생
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        private void _MoveFormStart()
        {
            // In full-screen mode no drag state is recorded, and the later _MoveForm and
            // _MoveFormEnd calls also return at once.
            if (m_bFullScreen)
                return;
            m_bMoveViewerForm = true;
            // Both baselines are screen coordinates: Control.MousePosition is in screen space, and
            // so is the Location of a top-level form. Their differences can therefore be added
            // directly.
            ptMouseCurrentPos = Control.MousePosition;
            ptFormCurrentPos = this.Location;
        }
        /// <summary>
        /// 마우스 이동량만큼 Viewer 화면을 이동시킨다.
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        private void _MoveForm()
        {
            if (m_bFullScreen)
                return;
            // The form moves only while a drag started by _MoveFormStart is active; plain hovering
            // over the panel leaves the form where it is.
            if (m_bMoveViewerForm)
            {
                Point _ptMouseNowPos = Control.MousePosition;
                Point _ptFormPos = new Point(0, 0);
                // The new location is the stored form position plus the mouse travel. Example:
                // mouse stored at (500, 300) and form at (100, 50); a move to (520, 310) gives
                // (520 - 500 + 100, 310 - 300 + 50) = (120, 60).
                _ptFormPos.X = _ptMouseNowPos.X - ptMouseCurrentPos.X + ptFormCurrentPos.X;
                _ptFormPos.Y = _ptMouseNowPos.Y - ptMouseCurrentPos.Y + ptFormCurrentPos.Y;
                this.Location = _ptFormPos;

                // Both baselines advance together so the next event adds only the next increment.
                // If only the form position advanced, the travel from the original mouse point
                // would be added again on every event.
                ptFormCurrentPos = _ptFormPos;
                ptMouseCurrentPos = _ptMouseNowPos;
            }
        }

        /// <summary>
        /// Viewer 화면 무빙 종료
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        private void _MoveFormEnd()
        {
            // In full-screen mode the method returns before the flag is cleared, so the flag keeps
            // whatever value it had.
            if (m_bFullScreen)
                return;
            m_bMoveViewerForm = false;
        }
        #endregion

        #region 우측 하단 대지 마우스 이벤트 핸들러
        /// <summary>
        /// VIEWER 크기 조절 상황 발생
        /// 마우스 눌렀을 때 대지 좌표의 화면 위치 저장
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormStart(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Only the left button arms resizing. For other buttons startPoint is still recorded
            // below, but the Move handlers return early because the flag stays false.
            if (e.Button == MouseButtons.Left)
                m_bMoveViewerForm = true;
            Control control = (Control)sender;
            // The press point is converted to screen coordinates because each corner panel reports
            // e.X and e.Y relative to itself. The Move and End handlers convert their points the
            // same way, so all deltas are measured in one space.
            this.startPoint = control.PointToScreen(new Point(e.X, e.Y));
        }

        /// <summary>
        /// 마우스가 들어오면 VIEWER 가로 세로 크기 조정 커서를 표시한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRb_Layout_MouseEnter(object sender, EventArgs e)
        {
            // In full-screen mode the panel keeps the default cursor, matching the resize handlers
            // that ignore input in that mode.
            if (m_bFullScreen)
            {
                this.HcRb_Layout.Cursor = Cursors.Default;
                return;
            }
            // A diagonal NW-SE cursor is shown because dragging this corner changes width and
            // height together.
            this.HcRb_Layout.Cursor = Cursors.SizeNWSE;
        }

        /// <summary>
        /// Restores the default cursor when the pointer leaves the bottom-right panel, without
        /// checking full-screen mode.
        /// </summary>
        private void HcRb_Layout_MouseLeave(object sender, EventArgs e)
        {
            this.HcRb_Layout.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 하측 대지 마우스 버튼을 누르면 Viewer 화면 크기 조정 상태가 된다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRb_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press point. With the left button this also sets m_bMoveViewerForm, the
            // flag the bottom-right move handler checks.
            _resizeFormStart(sender, e);
        }

        /// <summary>
        /// 하측 대지 마우스 버튼을 누르면 Viewer 화면 크기 조정 상황, 최소 크기까지만 움직인다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRb_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            // Each move redraws the outline only; the form itself keeps its size until the button
            // is released.
            _resizeFormRBMove(sender, e);
        }

        /// <summary>
        /// 하측 대지에서 마우스 버튼을 올리면 Viewer 가로 세로 크기 조정 상황 종료
        /// 최소 크기까지만 가로 세로 조정 가능하다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRb_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            // The release applies the clamped size to the form and stores preferences.
            _resizeFormRBEnd(sender, e);
        }

        /// <summary>
        /// 오른쪽 하단 대지 드래그 시 Viewer 화면의 가로 세로를 조정한다.
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormRBMove(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // right-bottom
            if (!m_bMoveViewerForm) return;

            // Drawing the same rectangle again with DrawReversibleFrame erases the outline left by
            // the previous event. theRectangle must therefore always hold the last drawn frame, or
            // stale dashes stay on screen.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);

            Control control = (Control)sender;
            // The current pointer position, in the same screen space as startPoint.
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));

            // The size grows with rightward and downward travel from the press point. Example:
            // mViewerFormWidth 1200, press at x 1300, pointer now at x 1150 gives nWidth = 1200 +
            // (1150 - 1300) = 1050.
            int nWidth = mViewerFormWidth + (newPos.X - this.startPoint.X);
            int nHeight = mViewerFormHeight + (newPos.Y - this.startPoint.Y);

            Manager.getInstance().getPreference();
            // The minimum size depends on the stored view-size setting: VPS_1280D and VPS_1024D
            // allow no less than 980 x 550, and VPS_1280S and VPS_1024S no less than 550 x 550.
            // For any other value no case runs, and no new outline is drawn after the old one was
            // erased.
            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    // When either axis is at or below its minimum, that axis is pinned to the
                    // minimum and the method returns early; the other axis keeps its dragged
                    // value. Example: nWidth 900 and nHeight 700 give a 980 x 700 outline.
                    if (nWidth <= 980 || nHeight <= 550)
                    {
                        if (nWidth <= 980)
                        {
                            // ptMouseCurrentPos here records the clamped right edge in screen
                            // coordinates (form Left + 980) rather than the pointer position.
                            ptMouseCurrentPos.X = (base.Left) + 980;
                            nWidth = 980;
                        }
                        if (nHeight <= 550)
                        {
                            ptMouseCurrentPos.Y = (base.Top) + 550;
                            nHeight = 550;
                        }
                        // The outline is anchored at the form's current Left and Top, so the
                        // top-left corner stays fixed while the bottom-right corner follows the
                        // pointer.
                        theRectangle = new Rectangle(this.Left, this.Top, nWidth, nHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                        return;
                    }

                    // When both axes are within limits, ptMouseCurrentPos follows the pointer
                    // itself.
                    ptMouseCurrentPos.X = newPos.X;
                    ptMouseCurrentPos.Y = newPos.Y;

                    theRectangle = new Rectangle(this.Left, this.Top, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    // Same clamping as above, but with a 550 minimum width for these two settings.
                    // Example: nWidth 500 and nHeight 600 give a 550 x 600 outline.
                    if (nWidth <= 550 || nHeight <= 550)
                    {
                        if (nWidth <= 550)
                        {
                            ptMouseCurrentPos.X = (base.Left) + 550;
                            nWidth = 550;
                        }
                        if (nHeight <= 550)
                        {
                            ptMouseCurrentPos.Y = (base.Top) + 550;
                            nHeight = 550;
                        }
                        theRectangle = new Rectangle(this.Left, this.Top, nWidth, nHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                        return;
                    }

                    ptMouseCurrentPos.X = newPos.X;
                    ptMouseCurrentPos.Y = newPos.Y;

                    theRectangle = new Rectangle(this.Left, this.Top, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
            }

        }

        /// <summary>
        /// 오른쪽 하단 대지에서 마우스 버튼을 올리면 Viewer 가로 세로 크기 조정 상황 종료
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormRBEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Stops the move handler from drawing further outlines. In full-screen mode the method
            // has already returned, so nothing is erased or applied.
            m_bMoveViewerForm = false;

            // Erases the last outline drawn by _resizeFormRBMove. theRectangle is then reset so
            // the next drag does not begin by redrawing this frame.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));

            // The final size is recomputed from the release point with the same formula as the
            // move handler, so it matches the last outline.
            int nWidth = mViewerFormWidth + (newPos.X - this.startPoint.X);
            int nHeight = mViewerFormHeight + (newPos.Y - this.startPoint.Y);
            m_bUserMode = true;

            PrefData pref = Manager.getInstance().getPreference();

            // The final clamp uses the same per-setting minimums as the outline: 980 x 550 for the
            // D settings and 550 x 550 for the S settings. Other values leave the computed size
            // unclamped.
            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    if (nWidth < 980) nWidth = 980;
                    if (nHeight < 550) nHeight = 550;
                    break;
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    if (nWidth < 550) nWidth = 550;
                    if (nHeight < 550) nHeight = 550;
                    break;
            }
            // Saves the preference object fetched above after m_bUserMode has been set and before
            // the new size is applied.
            pref.savePref();

            // Passes the clamped size to changeViewerPageSizeByUserMode before the form's own
            // bounds change.
            changeViewerPageSizeByUserMode(nWidth, nHeight);

            // The window is made borderless and set to Normal before Size is assigned, so the new
            // size applies to a restored window.
            base.FormBorderStyle = FormBorderStyle.None;
            base.WindowState = FormWindowState.Normal;
            // Only Size changes here, and Location is left as it is, because dragging the
            // bottom-right corner keeps the top-left corner in place.
            this.Size = new Size(nWidth, nHeight);
        }
        #endregion

        #region 좌측 상단 대지 마우스 이벤트 핸들러
        /// <summary>
        /// 좌측 상단 대지 마우스 버튼을 누르면 VIEWER 크기 조정 상황 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcLt_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            // Uses the shared _resizeFormStart, so this corner uses the same startPoint and
            // m_bMoveViewerForm as the other corners.
            this._resizeFormStart(sender, e);
        }


        /// <summary>
        /// VIEWER 크기 조정 상황일 때 마우스 무빙시 크기가 조정된다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcLt_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            // Draws the top-left outline; the form itself does not move or resize until release.
            this._resizeFormLTMove(sender, e);
        }

        /// <summary>
        /// 좌측 상단 대지에서 마우스 버튼을 올렸을 때 VIEWER 크기 조정 상황 종료
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcLt_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            // The release moves and resizes the form to the last outline's bounds.
            this._resizeFormLTEnd(sender, e);
        }

        /// <summary>
        /// 좌측 상단 대지에 마우스가 들어오면 VIEWER 크기 조정 커서 표시
        /// 화면 모드이면 기본 커서를 표시한다.
        /// </summary>
        private void HcLt_Layout_MouseEnter(object sender, EventArgs e)
        {
            // In full-screen mode the default cursor is kept, because the resize handlers ignore
            // input then.
            if (m_bFullScreen)
            {
                this.HcLt_Layout.Cursor = Cursors.Default;
                return;
            }
            // A diagonal NW-SE cursor is shown, the same as for the opposite bottom-right corner.
            this.HcLt_Layout.Cursor = Cursors.SizeNWSE;
        }
        /// <summary>
        /// Restores the default cursor on leave, without checking full-screen mode.
        /// </summary>
        private void HcLt_Layout_MouseLeave(object sender, EventArgs e)
        {
            this.HcLt_Layout.Cursor = Cursors.Default;
        }


        /// <summary>
        /// 좌측 상단 대지 에서 크기 조정이 가능한 상황일 때
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormLTMove(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Without a left-button press on a corner panel the flag is false, and hovering draws
            // nothing.
            if (!m_bMoveViewerForm) return;


            // Erases the previous outline by drawing the stored rectangle a second time.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));

            // The deltas are inverted for the top-left corner: moving the pointer left or up makes
            // varWidth or varHeight positive and the window larger.
            int varWidth = startPoint.X - newPos.X;
            int varHeight = startPoint.Y - newPos.Y;

            // Example: mViewerFormWidth 1200, press at x 200, pointer at x 150 gives varWidth 50
            // and nWidth 1250.
            int nWidth = mViewerFormWidth + varWidth;
            int nHeight = mViewerFormHeight + varHeight;

            Manager.getInstance().getPreference();
            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    // Clamping for this corner keeps the right and bottom edges fixed, so the
                    // top-left corner is recomputed for each axis instead of staying at Left and
                    // Top.
                    if (nWidth <= 980 || nHeight <= 550)
                    {
                        if (nWidth <= 980)
                        {
                            nWidth = 980;
                            // With the width clamped, the left edge is placed so that the right
                            // edge stays at base.Left + mViewerFormWidth. Example: Left 100 and
                            // mViewerFormWidth 1200 give X = 100 + 1200 - 980 = 320, and 320 + 980
                            // = 1300.
                            ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 980;
                        }
                        else
                        {
                            // When the width is not clamped, the left edge moves out by varWidth,
                            // and X + nWidth still equals Left + mViewerFormWidth.
                            ptMouseCurrentPos.X = (base.Left) - varWidth;
                        }

                        if (nHeight <= 550)
                        {
                            // The same rule applies vertically: the top edge goes to Top +
                            // mViewerFormHeight - 550, so the bottom edge does not move.
                            ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                            nHeight = 550;
                        }
                        else
                        {
                            ptMouseCurrentPos.Y = (base.Top) - varHeight;
                        }
                        // Here ptMouseCurrentPos holds the outline's top-left corner, not the
                        // pointer. _resizeFormLTEnd computes the same corner and uses it as the
                        // new Location.
                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                        return;
                    }

                    // When both axes are within limits, the top-left corner moves by the full
                    // delta while the bottom-right corner stays where the form's is.
                    ptMouseCurrentPos.X = (base.Left) - varWidth;
                    ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    // Same rules with a 550 minimum on both axes for the S settings.
                    if (nWidth <= 550 || nHeight <= 550)
                    {
                        if (nWidth <= 550)
                        {
                            nWidth = 550;
                            // Example: Left 100 and mViewerFormWidth 1200 give X = 100 + 1200 -
                            // 550 = 750, keeping the right edge at 1300.
                            ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 550;
                        }
                        else
                        {
                            ptMouseCurrentPos.X = (base.Left) - varWidth;
                        }

                        if (nHeight <= 550)
                        {
                            ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                            nHeight = 550;
                        }
                        else
                        {
                            ptMouseCurrentPos.Y = (base.Top) - varHeight;
                        }
                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                        return;
                    }

                    ptMouseCurrentPos.X = (base.Left) - varWidth;
                    ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
            }
        }

        /// <summary>
        /// 왼쪽 상단 대지에서 크기 조정 중지 상황 VIEWER UI 크기 조정
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormLTEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Stops further outline drawing. In full-screen mode the method has already returned,
            // leaving the flag and outline untouched.
            m_bMoveViewerForm = false;

            // Erases the last outline and resets theRectangle before the real bounds change.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);


            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));
            // Uses the same inverted deltas as _resizeFormLTMove, taken from the release point.
            int varWidth = startPoint.X - newPos.X;
            int varHeight = startPoint.Y - newPos.Y;

            int nWidth = mViewerFormWidth + varWidth;
            int nHeight = mViewerFormHeight + varHeight;
            m_bUserMode = true;
            PrefData pref = Manager.getInstance().getPreference();

            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    // The clamping and corner placement repeat the move handler's rules, so the
                    // final bounds match the last outline. At exactly the minimum, both branches
                    // give the same corner.
                    if (nWidth < 980)
                    {
                        nWidth = 980;
                        ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 980;
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left) - varWidth;
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    }
                    break;
                
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    if (nWidth < 550)
                    {
                        nWidth = 550;
                        ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left) - varWidth;
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    }
                    break;
            }

            // Saves preferences after m_bUserMode is set and before the window is changed.
            pref.savePref();

            // Passes the clamped size on before the form's location and size are set.
            changeViewerPageSizeByUserMode(nWidth, nHeight);

            base.FormBorderStyle = FormBorderStyle.None;
            base.WindowState = FormWindowState.Normal;
            // Location must change for this corner, because growing or shrinking here moves the
            // left and top edges. It is set from the corner computed above, followed by Size.
            base.Location = new Point(ptMouseCurrentPos.X, ptMouseCurrentPos.Y);
            this.Size = new Size(nWidth, nHeight);
        }
        #endregion

        #region 좌측 하단 대지 마우스 이벤트 핸들러
        /// <summary>
        /// 좌측 하단 대지 마우스 버튼 누르면 VIEWER 크기 조정 상황 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcLb_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            // The shared press handler records startPoint and, with the left button, sets the
            // resize flag.
            _resizeFormStart(sender, e);
        }

        /// <summary>
        /// 좌측 하단 크기 조정 상황일 때 VIEWER 크기 조정 상황이다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcLb_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            // Draws the bottom-left outline; the form keeps its bounds until release.
            _resizeFormLBMove(sender, e);
        }
        /// <summary>
        /// 좌측 하단 크기 조정 상황일 때 마우스 버튼을 올리면 VIEWER 크기 조정 끝
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcLb_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            // The release applies the clamped size and the shifted left edge.
            this._resizeFormLBEnd(sender, e);
        }

        /// <summary>
        /// 화면 모드이면 기본 커서를 표시한다.
        /// </summary>
        private void HcLb_Layout_MouseEnter(object sender, EventArgs e)
        {
            // In full-screen mode the default cursor is kept, because resizing is ignored then.
            if (m_bFullScreen)
            {
                this.HcLb_Layout.Cursor = Cursors.Default;
                return;
            }
            // A NE-SW diagonal cursor is shown for the bottom-left corner.
            this.HcLb_Layout.Cursor = Cursors.SizeNESW;
        }

        private void HcLb_Layout_MouseLeave(object sender, EventArgs e)
        {
            this.HcRb_Layout.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 좌측 하단 대지 크기 조정 상황일 때 크기 조정 상황 움직일 때 VIEWER 크기 조정가능
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormLBMove(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            if (!m_bMoveViewerForm) return;

            // Erases the previous outline before computing the new one.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);

            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));

            int varWidth = 0;
            int varHeight = 0;
            // Both branches give the same signed value, varWidth = startPoint.X - newPos.X, so
            // leftward travel widens the window. Example: start x 200 and pointer x 150 give 50.
            if (newPos.X <= this.startPoint.X)
                varWidth = this.startPoint.X - newPos.X;
            else
                varWidth = -(newPos.X - this.startPoint.X);
            // Both branches give varHeight = newPos.Y - startPoint.Y, so downward travel makes the
            // window taller. Example: start y 900 and pointer y 950 give 50.
            if (newPos.Y >= this.startPoint.Y)
                varHeight = newPos.Y - this.startPoint.Y;
            else
                varHeight = -(this.startPoint.Y - newPos.Y);

            int nWidth = mViewerFormWidth + varWidth;
            int nHeight = mViewerFormHeight + varHeight;
            Manager.getInstance().getPreference();
            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    // The outer test uses <= and the inner tests use <. At exactly the minimum the
                    // else branches produce the same corner, so the outline is identical either
                    // way.
                    if (nWidth <= 980 || nHeight <= 550)
                    {
                        if (nWidth < 980)
                        {
                            nWidth = 980;
                            // With the width clamped, the right edge stays at Left +
                            // mViewerFormWidth, as for the top-left corner.
                            ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 980;
                        }
                        else
                        {
                            ptMouseCurrentPos.X = (base.Left) - varWidth;
                        }
                        if (nHeight < 550)
                        {
                            // For this corner the top edge stays at base.Top whether or not the
                            // height is clamped; only the bottom edge follows the pointer.
                            ptMouseCurrentPos.Y = (base.Top);
                            nHeight = 550;
                        }
                        else
                        {
                            ptMouseCurrentPos.Y = (base.Top);
                        }
                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                        return;
                    }

                    // When both axes are within limits, the left edge moves by varWidth and the
                    // top edge stays put.
                    ptMouseCurrentPos.X = (base.Left) - varWidth;
                    ptMouseCurrentPos.Y = (base.Top);
                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    // Same rules with a 550 minimum on both axes for the S settings.
                    if (nWidth <= 550 || nHeight <= 550)
                    {
                        if (nWidth < 550)
                        {
                            nWidth = 550;
                            ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 550;
                        }
                        else
                        {
                            ptMouseCurrentPos.X = (base.Left) - varWidth;
                        }
                        if (nHeight < 550)
                        {
                            ptMouseCurrentPos.Y = (base.Top);
                            nHeight = 550;
                        }
                        else
                        {
                            ptMouseCurrentPos.Y = (base.Top);
                        }
                        theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                        ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                        return;
                    }

                    ptMouseCurrentPos.X = (base.Left) - varWidth;
                    ptMouseCurrentPos.Y = (base.Top);
                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
            }

        }

        /// <summary>
        /// 좌측 하단 대지 마우스 조정중지
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormLBEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Ends the drag. In full-screen mode the method has already returned.
            m_bMoveViewerForm = false;

            // Erases the final outline and resets theRectangle for the next drag.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));
            int varWidth = 0;
            int varHeight = 0;
            // Uses the same signed deltas as _resizeFormLBMove, taken from the release point.
            if (newPos.X <= this.startPoint.X)
                varWidth = this.startPoint.X - newPos.X;
            else
                varWidth = -(newPos.X - this.startPoint.X);
            if (newPos.Y >= this.startPoint.Y)
                varHeight = newPos.Y - this.startPoint.Y;
            else
                varHeight = -(this.startPoint.Y - newPos.Y);

            int nWidth = mViewerFormWidth + varWidth;
            int nHeight = mViewerFormHeight + varHeight;
            m_bUserMode = true;
            PrefData pref = Manager.getInstance().getPreference();

            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    // The final clamp keeps the right edge at Left + mViewerFormWidth. The top
                    // edge stays at base.Top in both branches.
                    if (nWidth < 980)
                    {
                        nWidth = 980;
                        ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 980;
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left) - varWidth;
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top);
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top);
                    }
                    break;
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    if (nWidth < 550)
                    {
                        nWidth = 550;
                        ptMouseCurrentPos.X = (base.Left) + mViewerFormWidth - 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left) - varWidth;
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top);
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top);
                    }
                    break;
            }

            // Saves preferences after m_bUserMode is set.
            pref.savePref();

            // Passes the clamped size on before the form bounds change.
            changeViewerPageSizeByUserMode(nWidth, nHeight);

            base.FormBorderStyle = FormBorderStyle.None;
            base.WindowState = FormWindowState.Normal;
            // Location carries the shifted left edge and the unchanged top, then Size applies the
            // new dimensions.
            base.Location = new Point(ptMouseCurrentPos.X, ptMouseCurrentPos.Y);
            this.Size = new Size(nWidth, nHeight);
        }

        #endregion

        #region 우측 상단 대지 마우스 이벤트 핸들러
        /// <summary>
        /// 우측 상단 대지 마우스 누르면 VIEWER UI 크기 조정 상황 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRt_Layout_MouseDown(object sender, MouseEventArgs e)
        {
            // The shared press handler arms the resize flag for the left button and stores
            // startPoint.
            this._resizeFormStart(sender, e);
        }

        /// <summary>
        /// 우측 상단 대지 크기 조정 상황일 때 VIEWER UI 조정 상황
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRt_Layout_MouseMove(object sender, MouseEventArgs e)
        {
            // Draws the top-right outline while the button is held.
            _resizeFormRTMove(sender, e);
        }

        /// <summary>
        /// 우측 상단 대지 크기 조정 상황 마우스 버튼을 올리면 VIEWER UI 조정 종료
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRt_Layout_MouseUp(object sender, MouseEventArgs e)
        {
            // The release applies the outline's bounds to the form.
            _resizeFormRTEnd(sender, e);
        }

        /// <summary>
        /// 우측 상단 대지에 마우스가 들어오면 VIEWER UI 크기 조정 커서 표시
        /// 화면 모드가 되면 기본 커서를 표시한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HcRt_Layout_MouseEnter(object sender, EventArgs e)
        {
            // In full-screen mode the default cursor is kept.
            if (m_bFullScreen)
            {
                this.HcRt_Layout.Cursor = Cursors.Default;
                return;
            }
            // A NE-SW diagonal cursor is shown, the same as for the opposite bottom-left corner.
            this.HcRt_Layout.Cursor = Cursors.SizeNESW;
        }

        /// <summary>
        /// Resets this panel's cursor on leave, without checking full-screen mode.
        /// </summary>
        private void HcRt_Layout_MouseLeave(object sender, EventArgs e)
        {
            this.HcRt_Layout.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 우측 상단 대지 크기 조정 모드일 때 크기를 조정한다.
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormRTMove(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Returns unless a left-button press on a corner panel set the flag.
            if (!m_bMoveViewerForm) return;


            // Erases the previous outline before drawing the new one.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);

            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));

            int varWidth = 0;
            int varHeight = 0;
            // Both branches give varWidth = newPos.X - startPoint.X, so rightward travel widens
            // the window.
            if (newPos.X >= this.startPoint.X)
                varWidth = newPos.X - this.startPoint.X;
            else
                varWidth = -(this.startPoint.X - newPos.X);
            // Both branches give varHeight = startPoint.Y - newPos.Y, so upward travel makes the
            // window taller.
            if (newPos.Y <= this.startPoint.Y)
                varHeight = this.startPoint.Y - newPos.Y;
            else
                varHeight = -(newPos.Y - this.startPoint.Y);

            // Example: mViewerFormHeight 800, press at y 100, pointer at y 60 gives varHeight 40
            // and nHeight 840.
            int nWidth = mViewerFormWidth + varWidth;
            int nHeight = mViewerFormHeight + varHeight;


            Manager.getInstance().getPreference();
            // Unlike the other corners there is no early return. Each case clamps, computes the
            // corner and draws the outline once at its end.
            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    // The left edge never moves for this corner; both branches use base.Left, and
                    // only the width is clamped.
                    if (nWidth < 980)
                    {
                        nWidth = 980;
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    if (nHeight < 550)
                    {
                        // With the height clamped, the top edge is placed so that the bottom edge
                        // stays at Top + mViewerFormHeight. Example: Top 50 and mViewerFormHeight
                        // 800 give Y = 50 + 800 - 550 = 300.
                        ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                        nHeight = 550;
                    }
                    else
                    {
                        // When the height is not clamped, the top edge rises by varHeight, which
                        // keeps the bottom edge fixed.
                        ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    }
                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    // Same rules with a 550 minimum width for the S settings.
                    if (nWidth < 550)
                    {
                        nWidth = 550;
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    }
                    theRectangle = new Rectangle(ptMouseCurrentPos.X, ptMouseCurrentPos.Y, nWidth, nHeight);
                    ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
                    break;
            }
        }

        /// <summary>
        /// 우측 상단 대지에서 크기 조정 종료 상태
        /// 화면 모드이면 움직이지 않는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resizeFormRTEnd(object sender, MouseEventArgs e)
        {
            if (m_bFullScreen)
                return;
            // Ends the drag. In full-screen mode the method has already returned.
            m_bMoveViewerForm = false;

            // Erases the final outline and resets theRectangle.
            ControlPaint.DrawReversibleFrame(theRectangle, this.BackColor, FrameStyle.Dashed);
            theRectangle = new Rectangle(0, 0, 0, 0);

            Control control = (Control)sender;
            Point newPos = control.PointToScreen(new Point(e.X, e.Y));
            int varWidth = 0;
            int varHeight = 0;
            // Uses the same deltas as _resizeFormRTMove, taken from the release point.
            if (newPos.X >= this.startPoint.X)
                varWidth = newPos.X - this.startPoint.X;
            else
                varWidth = -(this.startPoint.X - newPos.X);
            if (newPos.Y <= this.startPoint.Y)
                varHeight = this.startPoint.Y - newPos.Y;
            else
                varHeight = -(newPos.Y - this.startPoint.Y);


            int nWidth = mViewerFormWidth + varWidth;
            int nHeight = mViewerFormHeight + varHeight;
            m_bUserMode = true;
            PrefData pref = Manager.getInstance().getPreference();

            // The final clamp repeats the move handler's rules: the left edge stays at base.Left,
            // and the top edge is placed so the bottom edge stays fixed.
            switch ((EM_ViewerPageSize)Manager.getInstance().getPreference().m_nViewSize)
            {
                case EM_ViewerPageSize.VPS_1280D:
                case EM_ViewerPageSize.VPS_1024D:
                    if (nWidth < 980)
                    {
                        nWidth = 980;
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    }
                    break;
                
                case EM_ViewerPageSize.VPS_1280S:
                case EM_ViewerPageSize.VPS_1024S:
                    if (nWidth < 550)
                    {
                        nWidth = 550;
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    else
                    {
                        ptMouseCurrentPos.X = (base.Left);
                    }
                    if (nHeight < 550)
                    {
                        ptMouseCurrentPos.Y = (base.Top) + mViewerFormHeight - 550;
                        nHeight = 550;
                    }
                    else
                    {
                        ptMouseCurrentPos.Y = (base.Top) - varHeight;
                    }
                    break;
            }

            // Saves preferences after m_bUserMode is set.
            pref.savePref();

            // Passes the clamped size on before the form bounds change.
            changeViewerPageSizeByUserMode(nWidth, nHeight);

            base.FormBorderStyle = FormBorderStyle.None;
            base.WindowState = FormWindowState.Normal;
            // Location keeps the left edge and takes the recomputed top edge, then Size applies
            // the new dimensions.
            base.Location = new Point(ptMouseCurrentPos.X, ptMouseCurrentPos.Y);
            this.Size = new Size(nWidth, nHeight);
        }
        #endregion

        #region Dispose method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal (disposing true) and
            // only when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base form disposal runs in both cases, after the container has been released.
            base.Dispose(disposing);
        }
        #endregion

    }
}
