using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Viewer;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The text viewer opened on a test-made EPUB as the shelf opens it, under Xvfb.
    /// </summary>
    public class TextViewerTests : TestEnv
    {
        [Fact]
        public void read_turnsPages_goesOnToNextChapter_andKeepsPosition()
        {
            using (ViewerHost host = new ViewerHost())
            {
                // book(version, chapters): the first argument is the EPUB version the
                // table-of-contents theory passes, the second the number of chapters.
                host.open(host.import(ViewerHost.book(2, 2)));
                int nTotal = host.Info.PageTotalSize;
                // Page indexes start at 1.
                Assert.Equal(1, host.Info.PageIndex);

                host.call(host.Form, "HcClipL_Layout_MouseClick", null, null);
                // Going back from the first page only gives a message.
                Assert.Contains(host.Messages, m => m.Contains("첫 페이지"));

                host.call(host.Form, "HcClipR_Layout_MouseClick", null, null);
                // Each turn moves two pages: 1 to 3, 3 to 5 and back, by click, page keys or arrow
                // keys alike.
                Assert.Equal(3, host.Info.PageIndex);
                host.key(Keys.PageDown);
                Assert.Equal(5, host.Info.PageIndex);
                host.key(Keys.PageUp);
                Assert.Equal(3, host.Info.PageIndex);
                host.key(Keys.Right);
                Assert.Equal(5, host.Info.PageIndex);
                host.key(Keys.Left);
                Assert.Equal(3, host.Info.PageIndex);

                TrackBar slider = (TrackBar)field(host.Form, "Navi_TrackBar");
                // On page 3 the slider stands at 2; its maximum is one below the page total.
                Assert.Equal(nTotal - 1, slider.Maximum);
                Assert.Equal(2, slider.Value);
                slider.Value = nTotal - 1;
                // Gives the slider's change time to reach the page.
                host.pump(300);
                Assert.Equal(nTotal - 1, host.Info.PageIndex);

                host.call(host.Form, "HcClipR_Layout_MouseClick", null, null);
                // The next chapter loads asynchronously: wait for chapter 2 and a turnable page,
                // then 500 ms more before reading the page.
                host.pumpUntil(() => host.Info.TocIndex == 2 && host.Panel.isChangablePage());
                host.pump(500);
                Assert.Equal(1, host.Info.PageIndex);
                host.call(host.Form, "HcClipR_Layout_MouseClick", null, null);
                host.close();
                // One more turn takes chapter 2 to page 3, and the position is saved on closing,
                // chapter index included.
                Assert.Contains("<TI>2</TI>", File.ReadAllText(host.Book.getDefRootPath() + "BookData.xml"));

                host.open(host.reload());
                Assert.Equal(2, host.Info.TocIndex);
                // Reopening returns to chapter 2, page 3.
                Assert.Equal(3, host.Info.PageIndex);
                slider = (TrackBar)field(host.Form, "Navi_TrackBar");
                slider.Value = slider.Maximum;
                host.call(host.Form, "HcClipR_Layout_MouseClick", null, null);
                // Going on from the last page of the last chapter only gives a message.
                Assert.Contains(host.Messages, m => m.Contains("마지막 페이지"));
            }
        }
    
        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void toc_listsChapters_andJumpsToTheChosenOne(int nVersion)
        {
            using (ViewerHost host = new ViewerHost())
            {
                host.open(host.import(ViewerHost.book(nVersion, 3)));
                Label chapter3 = null;
                // Version 2 shows the contents as a TocForm dialog; version 3 as the in-window
                // panel mTocView, hidden once a chapter is chosen.
                if (nVersion == 2)
                {
                    host.onDialog("TocForm", f =>
                    {
                        chapter3 = ViewerHost.label(f, "Chapter 3");
                        Assert.NotNull(ViewerHost.label(f, "Chapter 1"));
                        host.call(f, "lblOpenToc_MouseClick", chapter3, null);
                    });
                    host.call(host.Form, "Menu_Toc_Click", null, null);
                }
                else
                {
                    host.call(host.Form, "Menu_Toc_Click", null, null);
                    Panel toc = (Panel)field(host.Form, "mTocView");
                    Assert.True(toc.Visible);
                    chapter3 = ViewerHost.label(toc, "Chapter 3");
                    Assert.NotNull(ViewerHost.label(toc, "Chapter 1"));
                    host.call(toc, "lblOpenToc_MouseClick", chapter3, null);
                    Assert.False(toc.Visible);
                }
                Assert.NotNull(chapter3);
                // Chapter 3 loads asynchronously and opens at its first page.
                host.pumpUntil(() => host.Info.TocIndex == 3 && host.Panel.isChangablePage());
                host.pump(500);
                Assert.Equal(1, host.Info.PageIndex);
                Assert.Empty(host.Messages);
            }
        }
    
        [Fact]
        public void search_listsHitsWithSentences_andMovesToTheChosenPage()
        {
            using (ViewerHost host = new ViewerHost())
            {
                host.open(host.import(ViewerHost.book(2, 2)));
                List<string> listRows = new List<string>();
                host.onDialog("SearchForm", f =>
                {
                    Control rows = (Control)field(f, "ListsItemPanel2");
                    TextBox edit = (TextBox)field(f, "mEditCtrlSearch");
                    // An empty word and "zebra" give no rows; searching "lantern" twice gives the
                    // same first row, written toc|sentence|page.
                    foreach (string strWord in new string[] { "", "zebra", "lantern", "lantern" })
                    {
                        edit.Text = strWord;
                        host.call(f, "mBtnSearch_MouseClick", null, null);
                        listRows.Add(rows.Controls.Count == 0 ? "" : field(rows.Controls[0], "m_strToc") + "|" + field(rows.Controls[0], "m_strSentence") + "|" + field(rows.Controls[0], "m_nPageIndex"));
                    }
                    // The first row points at page 4; clicking it twice leaves the view at index
                    // 3, as asserted below.
                    host.call(f, "SearchResultItemView_MouseClick", rows.Controls[0], null);
                    host.call(f, "SearchResultItemView_MouseClick", rows.Controls[0], null);
                });
                host.call(host.Form, "MenuSearch_Click", null, null);

                Assert.Equal("", listRows[0]);
                Assert.Equal("", listRows[1]);
                Assert.Contains("A lantern glows here.", listRows[2]);
                Assert.EndsWith("|4", listRows[2]);
                Assert.Equal(listRows[2], listRows[3]);
                Assert.Equal(3, host.Info.PageIndex);
                // The browser keeps the search position set by the chosen result.
                Assert.NotEqual(-1, field(field(host.Panel, "browser"), "m_nSearchStart"));
            }
        }
    
        [Fact]
        public void bookmarks_byRibbons_listedJumpedToAndDeleted_andInfoShowsTheBook()
        {
            using (ViewerHost host = new ViewerHost())
            {
                host.open(host.import(ViewerHost.book(2, 2)));
                // The right ribbon on pages 1 and 2 marks page 2; after the turn, the left ribbon
                // on pages 3 and 4 marks page 3.
                host.call(host.Form, "BookMark_R_MouseClick", null, null);
                host.call(host.Form, "HcClipR_Layout_MouseClick", null, null);
                host.call(host.Form, "BookMark_L_MouseClick", null, null);
                Assert.Equal(new[] { 2, 3 }, host.Book.getBookMarkList().ConvertAll(b => b.m_nPageIndex));
                host.call(host.Form, "HcClipR_Layout_MouseClick", null, null);

                int nInfoLabels = 0;
                host.onDialog("ListsForm", f =>
                {
                    Control info = (Control)field(f, "ListsItemPanel");
                    // Drawn pixels counted in the 40 by 20 area at (198, 120) of the info panel;
                    // more than 30 is taken as the publisher label drawn.
                    nInfoLabels = ViewerHost.ink(info.Controls[0], new System.Drawing.Rectangle(198, 120, 40, 20));
                    host.call(f, "btn_Bookmark_MouseClick", null, null);
                    Control rows = (Control)field(f, "ListsItemPanel2");
                    Assert.Equal(2, rows.Controls.Count);
                    // Deletes the first bookmark, page 2, then jumps through the row left, page 3.
                    host.call(f, "btn_Delete_MouseClick", rows.Controls[0].Controls[0], null);
                    host.call(f, "ListsItemView_Bookmark_MouseClick", rows.Controls[0], null);
                });
                host.call(host.Form, "MenuLists_Click", null, null);

                Assert.True(nInfoLabels > 30, "publisher label drawn: " + nInfoLabels + LanneZa.Mgmt.Manager.getInstance().getStringTable(8092) + "/" + LanneZa.Mgmt.Manager.getInstance().getStringTable(8091));
                Assert.Equal(new[] { 3 }, host.Book.getBookMarkList().ConvertAll(b => b.m_nPageIndex));
                Assert.Equal(3, host.Info.PageIndex);
            }
        }
    
        [Fact]
        public void highlightAndMemo_fromSelection_removedByMenu_andKeptAcrossReopen()
        {
            using (ViewerHost host = new ViewerHost())
            {
                host.open(host.import(ViewerHost.book(2, 2)));
                // A drag along one line selects its text.
                host.mouse(60, 110, 400, 110);
                string strHighlight = host.Info.SelectionText;
                Assert.Contains("hills", strHighlight);
                host.menu("contextMenuSelection", "contextMenuSelection_Highlight");

                host.mouse(60, 200, 400, 200);
                string strMemo = host.Info.SelectionText;
                host.onDialog("MemoForms", f =>
                {
                    ((TextBox)field(f, "EditMemo")).Text = "my note";
                    host.call(f, "BtnOk_MouseClick", null, null);
                });
                host.menu("contextMenuSelection", "contextMenuSelection_Memo");
                Assert.Equal(strHighlight, host.Book.getHighlightList()[0].m_strData);
                Assert.Equal(strMemo, host.Book.getMemoList()[0].m_strData);

                // A click inside the highlight opens its own context menu.
                host.mouse(100, 110, 100, 110);
                host.menu("contextMenuHighlight", "contextMenuHighlight_Del");
                Assert.Empty(host.Book.getHighlightList());
                host.close();

                host.open(host.reload());
                Assert.Empty(host.Book.getHighlightList());
                Assert.Equal(strMemo, host.Book.getMemoList()[0].m_strData);
                string strShown = null;
                host.onDialog("MemoForms", f =>
                {
                    strShown = ((TextBox)field(f, "EditMemo")).Text;
                    host.call(f, "BtnCancel_MouseClick", null, null);
                });
                // A click on the memo's text opens its dialog with the saved note.
                host.mouse(100, 200, 100, 200);
                Assert.Equal("my note", strShown);
            }
        }
    
        [Fact]
        public void preferences_savedAndApplied_pageCountFollowsFontSize()
        {
            using (ViewerHost host = new ViewerHost())
            {
                host.open(host.import(ViewerHost.book(2, 2)));
                int nPages = host.Info.PageTotalSize;
                Control pageBar = (Control)field(host.Form, "Navi_Panel");
                host.onDialog("PrefForm", f =>
                {
                    ComboBox fonts = (ComboBox)field(f, "PrefFontFace");
                    fonts.SelectedIndex = fonts.Items.Count - 1;
                    foreach (string strRadio in new[] { "radioFontSize_4", "radioLineSpace_3", "radioBgColor_2", "radioAlign_1", "radioViewPageSize_3", "radioPageNavi_1" })
                        host.call(f, strRadio + "_MouseClick", null, null);
                    host.call(f, "PrefBtnOk_Click_1", null, null);
                });
                host.call(host.Form, "MenuPref_Click", null, null);
                // Waits for the page to be laid out again at x = 0 after the new preferences.
                host.pumpUntil(() => host.Panel.getBrowser().Location.X == 0);
                host.pump(500);

                string strPref = File.ReadAllText(LanneZa.Mgmt.ConfigPath.m_defFilePreference);
                // Each choice is saved as the index of its radio button.
                Assert.Contains("<FS>4</FS><LS>3</LS><BC>2</BC><A>1</A><VS>3</VS><PN>1</PN>", strPref);
                Assert.False(host.Panel.isDoublePageView());
                // A larger font spreads the same text over more pages.
                Assert.True(host.Info.PageTotalSize > nPages, host.Info.PageTotalSize + " pages after " + nPages);
                Assert.True(pageBar.Visible);

                host.onDialog("PrefForm", f =>
                {
                    host.call(f, "radioFontSize_0_MouseClick", null, null);
                    host.call(f, "PrefBtnOk_Click_1", null, null);
                });
                host.call(host.Form, "MenuPref_Click", null, null);
                Assert.True(pageBar.Visible);

                // The next start reads them back.
                host.close();
                // initFirst reads the preference file again, as the next start would.
                LanneZa.Mgmt.Manager.getInstance().initFirst("");
                Assert.Equal(3, LanneZa.Mgmt.Manager.getInstance().getPreference().m_nViewSize);
            }
        }
    
        [Fact]
        public void layout_singleAndDoublePage_fullScreen_moveAndResize()
        {
            using (ViewerHost host = new ViewerHost())
            {
                UViewerForm form = host.open(host.import(ViewerHost.book(2, 2)));
                int nDoubleWidth = host.Panel.Width;
                host.call(form, "MenuPageViewStyle_Click", null, null);
                host.pumpUntil(() => host.Panel.getBrowser().Location.X == 0);
                Assert.False(host.Panel.isDoublePageView());
                Assert.True(host.Panel.Width < nDoubleWidth);
                host.call(form, "MenuPageViewStyle_Click", null, null);
                Assert.True(host.Panel.isDoublePageView());

                Rectangle screen = Screen.FromControl(form).Bounds;
                host.call(form, "MenuMaximize_Click", null, null);
                // Maximized, the viewer fills the screen's bounds.
                Assert.Equal(screen.Size, form.Size);
                host.call(form, "MenuMaximize_Click", null, null);
                Assert.Equal(FormWindowState.Normal, form.WindowState);

                Point start = form.Location;
                // The title-bar handlers read Cursor.Position rather than event arguments: a move
                // of (30, 20) moves the window by the same.
                Cursor.Position = new Point(400, 300);
                host.call(form, "HcT1_Layout_MouseDown", null, null);
                Cursor.Position = new Point(430, 320);
                host.call(form, "HcT1_Layout_MouseMove", null, null);
                host.call(form, "HcT1_Layout_MouseUp", null, null);
                Assert.Equal(new Point(start.X + 30, start.Y + 20), form.Location);

                Control corner = (Control)field(form, "HcRb_Layout");
                Control frame = (Control)field(form, "ViewerFrame");
                int nWidth = frame.Width;
                // The corner handlers use the event's coordinates: from x 10 to 110 widens the
                // frame by 100.
                host.call(form, "HcRb_Layout_MouseDown", corner, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                host.call(form, "HcRb_Layout_MouseUp", corner, new MouseEventArgs(MouseButtons.Left, 1, 110, 60, 0));
                host.pump(500);
                Assert.Equal(nWidth + 100, frame.Width);
            }
        }
    
        [Fact]
        public void links_inBookJumpToChapterAndFragment_outsideGoesToTheBrowser()
        {
            using (ViewerHost host = new ViewerHost())
            {
                string strLog = host.browserLog();
                host.open(host.import(ViewerHost.book(2, 2)));
                TrackBar slider = (TrackBar)field(host.Form, "Navi_TrackBar");
                slider.Value = slider.Maximum;
                host.pump(300);

                // On the last page, the link at this point goes to page 1 of the same chapter.
                host.mouse(575, 90, 575, 90);
                Assert.Equal(1, host.Info.PageIndex);

                slider.Value = slider.Maximum;
                host.pump(300);
                // The link at this point goes to a fragment in chapter 2, found on page 5.
                host.mouse(510, 90, 510, 90);
                host.pumpUntil(() => host.Info.TocIndex == 2 && host.Panel.isChangablePage());
                host.pump(300);
                Assert.Equal(5, host.Info.PageIndex);

                // An address outside the book goes to the browser, whose log records it.
                host.call(host.Form, "executeAnchor", "http://example.com/x?a=1");
                Assert.Contains("http://example.com/x?a=1", ViewerHost.read(strLog));
            }
        }

        [Fact]
        public void share_itemsBuildTheirAddressesFromTheSelection()
        {
            using (ViewerHost host = new ViewerHost())
            {
                string strLog = host.browserLog();
                host.open(host.import(ViewerHost.book(2, 2)));
                host.mouse(60, 110, 400, 110);
                // Trimmed and URL-encoded, as each share address carries it.
                string strText = System.Web.HttpUtility.UrlEncode(host.Info.SelectionText.Trim());
                host.menu("contextMenuSelection", "contextMenuSelection_GSearch");
                host.menu("contextMenuSelection", "contextMenuSelection_Facebook");
                host.menu("contextMenuSelection", "contextMenuSelection_Twiter");

                string[] listOpened = ViewerHost.read(strLog).Trim().Split('\n');
                Assert.Equal("http://www.google.co.kr/m/search?q=" + strText, listOpened[0]);
                Assert.Contains("&caption=Reader+v2&description=" + strText + "&", listOpened[1]);
                // The status carries the selection, a CRLF, then "- Reader v2", encoded as a
                // whole.
                Assert.Equal("http://twitter.com/?status=" + System.Web.HttpUtility.UrlEncode(host.Info.SelectionText.Trim() + "\r\n- Reader v2"), listOpened[2]);
            }
        }
    
        [Fact]
        public void drmBook_opensForItsUserOnly()
        {
            using (ViewerHost host = new ViewerHost())
            using (new BookService())
            {
                LanneZa.Mgmt.Manager mgr = LanneZa.Mgmt.Manager.getInstance();
                mgr.initFirst("");
                mgr.setId("reader", "reader123", "Reader", "reader", "1");
                string strFile = Path.Combine(TestEnv.newFolder(), "B1001.upub");
                EpubWriter writer = ViewerHost.book(3, 2);
                writer.ChapterDeclaration = "";
                byte[] epub = File.ReadAllBytes(writer.write(strFile + ".epub"));
                // Packed for the user "reader" on this device ID, so another user's key does not
                // open it.
                File.WriteAllBytes(strFile, ContentServer.BookPacker.packEpub(epub, LanneZa.Mgmt.ConfigValue.m_defDrmVer, "reader", mgr.mDeviceID));
                Book book = BoolRegister.regItemByMivaLia(mgr, LanneZa.Mgmt.Utility.getKey(), "B1001", "Locked", "1001", "2024-03-02", "9999-12-31", "C01", "EPUB");
                Assert.NotNull(BoolRegister.regItemByMivaLia_EPUB(book, mgr, strFile));

                host.open(book);
                Assert.StartsWith("Chapter 1 Paragraph 1 of chapter 1", host.Info.NodeData);
                Assert.Empty(host.Messages);
                host.call(host.Form, "Menu_Toc_Click", null, null);     // the nav document's labels
                Assert.NotNull(ViewerHost.label((Panel)field(host.Form, "mTocView"), "Chapter 1"));
                host.close();

                // Another user: the service gives no rights, and the file's key is not theirs.
                mgr.setId("someone", "pw", "Someone", "someone", "1");
                // For another user, the cover click gives no viewer and shows a message.
                Assert.Null(host.clickCover(book));
                Assert.NotEmpty(host.Messages);
                host.Messages.Clear();
                host.openViewer(book);
                Assert.NotEmpty(host.Messages);
                // The viewer opened directly shows a message and none of the book's text.
                Assert.DoesNotContain("Paragraph", host.Info.NodeData);
            }
        }
    }
}
