using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using LanneZa.Mypaper;
using LanneZa.Mypaper.Pref;
using LanneZa.UI;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The shelf's settings panel (PrefControl) driven as the mouse would: moves, presses and
    /// releases at the coordinates its items are drawn at, on a shown MyPaperForm.
    /// </summary>
    public class PrefPanelTests : TestEnv
    {
        private readonly Manager mgr = Manager.getInstance();
        private static Exception sUiError;
        private MyPaperForm mForm;
        private PrefControl mPref;

        public PrefPanelTests()
        {
            // Config paths resolve from the test output folder.
            ConfigPath.m_defProcExePath = AppDomain.CurrentDomain.BaseDirectory;
            // The MivaLia2 folder under the home folder is removed, so each test starts without
            // saved settings.
            if (Directory.Exists(Home + "/MivaLia2")) { Directory.Delete(Home + "/MivaLia2", true); }
            // A fresh ConfigData, so values changed by one test are not seen by the next.
            mgr.mConfigData = new ConfigData();
            mgr.initFirst("");
            // Help overlays off, so they do not swallow the clicks; the overlay test turns two
            // back on.
            mgr.getHelpUI().setHelpUIValue_MyPaper("0");
            mgr.getHelpUI().setHelpUIValue_Comm("0");
            mgr.getHelpUI().setHelpUIValue_Cate("0");
            // ThreadException is static, so the handler is removed before it is added. Each test
            // instance leaves it subscribed once.
            Application.ThreadException -= onUiError;
            Application.ThreadException += onUiError;
            // Reset because the field is static and shared by all tests.
            sUiError = null;
        }

        /// <summary>
        /// Logs "reader" in as LoginForm does and brings the web shelf as the shelf's sync does.
        /// </summary>
        private void login()
        {
            string strMsg, strId, strNick;
            Assert.Equal(EM_ResultCode.RC_InitCode_Succ, ServerManager.doLogIn("reader", "reader123", out strMsg, out strId, out strNick, "0"));
            mgr.setId("reader", "reader123", strId, "reader", "0");
            // The sync runs in the background; the test waits for JobCompleted2.
            UcProgressCtrl2 sync = new UcProgressCtrl2(true);
            bool isDone = false;
            sync.JobCompleted2 += delegate { isDone = true; };
            sync.Start();
            Assert.True(pump(() => isDone));
            mgr.reLoad();       // as the shelf does after its sync window
        }

        /// <summary>
        /// Shows the shelf and opens its settings panel on the given tab, as the menu does.
        /// </summary>
        private void openPanel(bool isCategory)
        {
            mForm = newShelf();
            mForm.Show();
            // The form is laid out and painted before the panel opens.
            pump();
            if (isCategory) { mForm.showPreferenceWidthCategory(true); }
            else { mForm.showPreference(true, false); }
            // The panel field is set by showPreference, so it is read only afterwards.
            mPref = (PrefControl)field(mForm, "mPrefCtrl");
            pump();
        }

        /// <summary>
        /// An exception in a paint or another message handler would otherwise only end up in a
        /// dialog; closeForm fails the test with it.
        /// </summary>
        private static void onUiError(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            sUiError = e.Exception;
        }

        private void closeForm()
        {
            // A UI exception recorded by onUiError fails the test here.
            Assert.Null(sUiError);
            mForm.Hide();
            mForm.Dispose();
            pump();
        }

        /// <summary>
        /// Each press and release first moves the pointer to the same point, as a real mouse would.
        /// </summary>
        private void move(int x, int y) { mouse("OnMouseMove", x, y); }
        private void down(int x, int y) { mouse("OnMouseMove", x, y); mouse("OnMouseDown", x, y); }
        private void up(int x, int y) { mouse("OnMouseMove", x, y); mouse("OnMouseUp", x, y); }
        private void click(int x, int y) { down(x, y); up(x, y); }
        private void drag(int x0, int y0, int x1, int y1)
        {
            down(x0, y0);
            // One midpoint on the way. For example, drag(270, 370, 231, 529) passes (250, 449).
            move((x0 + x1) / 2, (y0 + y1) / 2);
            move(x1, y1);
            up(x1, y1);
        }

        private void mouse(string strMethod, int x, int y)
        {
            // Control's protected handlers are invoked by reflection, always with the left button
            // and one click.
            typeof(Control).GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(mPref, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Runs the action on the next modal dialog that opens (a CategoryForm, a message box) once
        /// it is shown.
        /// </summary>
        private static void onDialog(Action<Form> action)
        {
            // Forms already open are recorded, so only a form that opens later triggers the
            // action.
            List<Form> before = new List<Form>();
            foreach (Form f in Application.OpenForms) { before.Add(f); }
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // The form must also be visible, so the action runs once it is shown.
                    if (!before.Contains(f) && f.Visible)
                    {
                        // Stopped before the action runs, so the action runs once. A nested
                        // onDialog uses its own timer and form list.
                        timer.Stop();
                        action(f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        private static void pump()
        {
            // 20 rounds of DoEvents with 5 ms sleeps, about 100 ms.
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        private void closePanel()
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field(mPref, "BtnClose"), new object[] { EventArgs.Empty });
        }

        private static void enterName(Form dialog, string strName)
        {
            dialog.Controls["mEdtName"].Text = strName;
            ((Button)dialog.Controls["mBtnOk"]).PerformClick();
        }

        private List<string> categoryNames()
        {
            List<string> list = new List<string>();
            foreach (BookItemsUser.UserCategoryItem item in mgr.mUserCategoryMgr.getCagetoryList()) { list.Add(item.getName()); }
            return list;
        }

        [Fact]
        public void rowsAndColumns_stepWithinBounds_savedAndShelfResized()
        {
            // No book service: the language list cannot be fetched, and the tab must still work.
            openPanel(false);
            int nHeight = mForm.Height;

            // The row count starts at 3.
            click(86, 177);     // row +
            Assert.Equal(4, mgr.mConfigData.mBookcaseRow);
            // One more row adds 210 to the shelf height.
            Assert.Equal(nHeight + 210, mForm.Height);
            click(86, 177);
            click(86, 177);
            // 5 is the upper bound: the third press changes nothing.
            Assert.Equal(5, mgr.mConfigData.mBookcaseRow);
            for (int i = 0; i < 4; i++) { click(86, 108); }     // row -
            // Four presses from 5 stop at 2, the lower bound.
            Assert.Equal(2, mgr.mConfigData.mBookcaseRow);
            for (int i = 0; i < 3; i++) { click(245, 121); }    // column -
            Assert.Equal(4, mgr.mConfigData.mBookcaseCol);
            // 42 + 4 × 150 + 42 = 684.
            Assert.Equal(42 + 4 * 150 + 42, mForm.Width);
            for (int i = 0; i < 5; i++) { click(334, 121); }    // column +
            // Five presses from 4 end at 8.
            Assert.Equal(8, mgr.mConfigData.mBookcaseCol);
            // Painting now lets a paint exception reach onUiError before closeForm checks it.
            mPref.Refresh();

            closePanel();
            // The settings are written when the panel closes.
            Assert.Contains("<Row>2</Row><Col>8</Col>", File.ReadAllText(ConfigPath.m_defFilePref_Paper));
            closeForm();
        }

        [Fact]
        public void pageBar_hidden_staysHiddenAfterRestart()
        {
            openPanel(false);
            // Toggles the page bar.
            click(272, 215);
            Assert.False(((Control)field(mForm, "Navigation")).Visible);
            closePanel();
            closeForm();

            // Settings are read back from disk, as a new start does.
            mgr.mConfigData = new ConfigData();
            mgr.initFirst("");
            openPanel(false);
            Assert.False(mgr.mConfigData.mIsPageNaviShow);
            Assert.False(((Control)field(mForm, "Navigation")).Visible);
            click(272, 215);
            Assert.True(((Control)field(mForm, "Navigation")).Visible);
            closeForm();
        }

        [Fact]
        public void language_listFromService_changeDownloadsTableAndSavesChoice()
        {
            using (new BookService())
            {
                // The English table is deleted, so the change must download it.
                File.Delete(ConfigPath.m_LocalePath + "StringTable_en.xml");
                mgr.saveUserLocale("ko");   // the reader had chosen Korean before
                openPanel(false);
                List<PrefObject> list = (List<PrefObject>)field(mPref, "mObjectListLocale");
                // The saved choice comes first, then the service's list.
                Assert.Equal(new[] { "ko", "en" }, list.ConvertAll(o => o.mKey));

                click(620, 100);    // the language button opens the list
                // The dialog the choice opens is answered No.
                onDialog(f => f.DialogResult = DialogResult.No);
                click(500, 160);    // English
                // Waits up to 10 s for the download.
                pump(() => mgr.loadUserLocale().EndsWith("StringTable_en.xml"), 10000);
                mPref.Refresh();

                Assert.EndsWith("StringTable_en.xml", mgr.loadUserLocale());
                Assert.True(File.Exists(ConfigPath.m_LocalePath + "StringTable_en.xml"));
                mgr.loadLocaleStringTable();
                Assert.Equal("My Library", mgr.getStringTable(9417));
                click(114, 25);     // the tab again, in English: the column count leaves "+" free
                Assert.True(((Control)field(mPref, "LblCol")).Right < 319);
                closeForm();
            }
        }

        [Fact]
        public void downloadFolder_chosen_savedAndShown()
        {
            openPanel(false);
            string strChosen;
            // The folder dialog: its first node is picked and OK pressed, and the message that
            // follows is answered No.
            onDialog(f =>
            {
                onDialog(m => m.DialogResult = DialogResult.No);
                TreeView tree = null;
                foreach (Control c in f.Controls) { if (c is TreeView) { tree = (TreeView)c; } }
                tree.SelectedNode = tree.Nodes[0];
                foreach (Control c in f.Controls) { if (c.Text == "OK") { ((Button)c).PerformClick(); } }
            });
            // The click opens the folder dialog set up above.
            click(578, 306);
            pump();
            strChosen = ((PrefObject)field(mPref, "mLblDownloadBookPath")).mText;
            // The first node is the Desktop under the home folder.
            Assert.Equal(Path.Combine(Home, "Desktop"), strChosen);
            ConfigPath.loadUserDefaultPath();     // as the next start reads it
            Assert.Equal(strChosen, ConfigPath.DefUserDefPath);
            // Reset, so later tests read the default path.
            ConfigPath.saveUserDefaultPath("");
            ConfigPath.loadUserDefaultPath();
            closeForm();
        }

        [Fact]
        public void shortcut_categoryDroppedOnSlot_deleted_bottomBarSwitches()
        {
            using (new BookService())
            {
                login();
                mgr.mUserCategoryMgr.addCategoryItem(0, "Novels");
                mgr.mUserCategoryMgr.addCategoryItem(1, "Comics");
                mgr.mUserCategoryMgr.saveCategory();
                openPanel(false);
                string strKey = mgr.mUserCategoryMgr.getCagetoryList()[1].getCode();

                drag(270, 370, 231, 529);       // second category onto the first free slot
                closePanel();
                // The shortcut is saved with the category's code as its key.
                Assert.Contains("<Key>" + strKey + "</Key>", File.ReadAllText(ConfigPath.m_defFilePref_Shortcut));

                Control bar = (Control)field(mForm, "mShortControls");
                Label link = null;
                // Bottom-bar links are tagged with the category code.
                foreach (Control c in bar.Controls) { if (strKey.Equals(c.Tag)) { link = (Label)c; } }
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // After the link click the shelf lists category 1's books, not the web shelf.
                Assert.Equal(mgr.mUserCategoryMgr.getBookListOnCategory(1).Count, ((List<BookItems.Book>)field(mForm, "m_listBook")).Count);
                Assert.NotEqual(mgr.mUserCategoryMgr.getBookListOnWebPaper().Count, ((List<BookItems.Book>)field(mForm, "m_listBook")).Count);

                mForm.showPreference(true, false);
                click(255, 504);                // the slot's delete mark
                closePanel();
                Assert.DoesNotContain(strKey, File.ReadAllText(ConfigPath.m_defFilePref_Shortcut));
                closeForm();
            }
        }

        [Fact]
        public void categories_addRenameDeleteReorder_keptAcrossRestart()
        {
            using (new BookService())
            {
                login();
                mgr.mUserCategoryMgr.addCategoryItem(0, "Novels");
                mgr.mUserCategoryMgr.addCategoryItem(1, "Comics");
                mgr.mUserCategoryMgr.saveCategory();
                openPanel(true);
                List<string> before = categoryNames();

                onDialog(f =>
                {
                    onDialog(m => { m.Close(); enterName(f, "Poetry"); });
                    // The refusal message is closed, and the same dialog then takes "Poetry".
                    enterName(f, "  ");         // refused with a message
                });
                // The add button.
                click(50, 575);
                // A new category goes to index 0.
                Assert.Equal("Poetry", categoryNames()[0]);
                Assert.Equal(before.Count + 1, categoryNames().Count);

                onDialog(f => enterName(f, "Poems"));
                // The rename button acts on the selected category.
                click(112, 575);
                Assert.Equal("Poems", categoryNames()[0]);

                drag(112, 330, 112, 384);       // row 0 dragged onto row 2
                List<string> order = categoryNames();
                Assert.Equal("Poems", order[2]);

                click(112, 384);                // select it, then delete
                click(174, 575);
                Assert.DoesNotContain("Poems", categoryNames());
                order = categoryNames();
                click(114, 25);                 // the display tab, first made after this one
                closePanel();
                closeForm();

                mgr.reLoad();
                // The order left after the delete survives a reload.
                Assert.Equal(order, categoryNames());
            }
        }

        [Fact]
        public void webBooks_pagedAndDraggedIntoCategory_trashRemoves_keptAcrossRestart()
        {
            using (BookService service = new BookService())
            {
                // 12 more books on the shelf, 17 web books in all: two pages of 14.
                string strLib = File.ReadAllText(Path.Combine(service.DataFolder, "library.xml"));
                string strProducts = "", strBooks = "";
                // Keys B2010 to B2021, all in category C02.
                for (int i = 10; i < 22; i++)
                {
                    strProducts += "<Product cid=\"B20" + i + "\" type=\"EPUB\" file=\"books/B3001.epub\" drm=\"0\" cover=\"covers/B3001.png\" adult=\"0\" title=\"Extra " + i + "\" author=\"A\" publisher=\"P\" pubDate=\"2024-01-01\" description=\"d\" />";
                    strBooks += "<Book cid=\"B20" + i + "\" mbrLibSq=\"20" + i + "\" cate=\"C02\" buyDate=\"2024-04-01 10:00:00\" endDate=\"9999-12-31 23:59:59\" printable=\"0\" />";
                }
                // The books are inserted just before the group entry.
                strLib = strLib.Replace("</Products>", strProducts + "</Products>").Replace("<GrpBook ", strBooks + "<GrpBook ");
                File.WriteAllText(Path.Combine(service.DataFolder, "library.xml"), strLib);
                login();
                // 5 books on the sample shelf and 12 more.
                Assert.Equal(17, mgr.mUserCategoryMgr.getBookListOnWebPaper().Count);

                mgr.mUserCategoryMgr.addCategoryItem(0, "Favourites");
                mgr.mUserCategoryMgr.saveCategory();
                openPanel(true);
                BookItemsUser.UserCategoryItem cate = mgr.mUserCategoryMgr.getCagetoryList()[0];
                int nCount = cate.getList().Count;
                // Page 2 holds 17 − 14 = 3 books.
                click(647, 177);                // web shelf: next page
                List<PrefObjectBook> web = (List<PrefObjectBook>)field(mPref, "mlistBookWebPaperUnit");
                Assert.Equal(3, web.Count);
                // The first book on page 2 is web-shelf index 14.
                Assert.Equal(mgr.mUserCategoryMgr.getBookListOnWebPaper()[14], web[0].mBook);

                web[1].setSelect(true);         // as a Ctrl+click would
                click(102, 122);
                web[1].setSelect(true);
                drag(102, 122, 400, 450);       // both into the selected first category
                // The category gains two books, web[1] and the one under the press point.
                Assert.Equal(nCount + 2, cate.getList().Count);

                drag(271, 370, 632, 567);       // its first book onto the trash
                Assert.Equal(nCount + 1, cate.getList().Count);
                List<string> keys = cate.getList().ConvertAll(b => b.mBook.m_strMivaLiaKey);
                closePanel();
                closeForm();

                mgr.reLoad();
                // The category's book order survives a reload.
                Assert.Equal(keys, mgr.mUserCategoryMgr.getCagetoryList()[0].getList().ConvertAll(b => b.mBook.m_strMivaLiaKey));
            }
        }

        [Fact]
        public void helpOverlays_blockInputUntilClosed_dontShowAgainKept()
        {
            using (new BookService())
            {
                login();
                mgr.getHelpUI().setHelpUIValue_Comm("1");
                mgr.getHelpUI().setHelpUIValue_Cate("1");
                openPanel(false);
                mPref.Refresh();
                click(86, 177);                 // ignored under the overlay
                // 3 is the default row count, unchanged.
                Assert.Equal(3, mgr.mConfigData.mBookcaseRow);
                closePanel();                   // closes the overlay only
                Assert.True(mPref.Visible);
                // Closing the overlay clears its show flag.
                Assert.False(mgr.getHelpUI().isHelpUI_Comm());

                click(298, 25);                 // category tab: its own overlay
                mPref.Refresh();
                closePanel();
                Assert.False(mgr.getHelpUI().isHelpUI_Cate());
                click(622, 21);                 // the help button shows it again
                mPref.Refresh();
                // The help button sets the flag, but the saved value stays off.
                Assert.True((bool)field(mPref, "mIsShowHelpUICate"));
                closePanel();
                closeForm();
            }
        }
    }
}
