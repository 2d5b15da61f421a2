using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mypaper;
using LanneZa.Mypaper.Menu;
using LanneZa.Splash;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The shelf window's jobs, started as Program.Main starts them (splash, then the shelf), with
    /// its handlers called as the clicks and drops would call them.
    /// </summary>
    public class ShelfTests : TestEnv, IDisposable
    {
        private readonly Manager mgr = Manager.getInstance();
        private readonly string mIeLog = Path.Combine(Home, "iexplore.log");

        private readonly Dialogs mDialogs = new Dialogs();
        private static readonly List<Exception> mErrors = new List<Exception>();

        static ShelfTests()
        {
            Application.ThreadException += (s, e) => mErrors.Add(e.Exception);
        }

        public ShelfTests()
        {
            mErrors.Clear();
            foreach (string strDir in Directory.GetDirectories(Home))
                Directory.Delete(strDir, true);
            foreach (string strFile in Directory.GetFiles(Home))
                File.Delete(strFile);
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", mIeLog);
            string strBin = Path.Combine(BookService.repoRoot(), "stubs", "bin");
            if (!Environment.GetEnvironmentVariable("PATH").Contains(strBin))
                Environment.SetEnvironmentVariable("PATH", strBin + ":" + Environment.GetEnvironmentVariable("PATH"));
            mgr.mViewerFormList.Clear();
            mgr.loadLocaleStringTable();
        }

        public void Dispose()
        {
            mDialogs.Dispose();
        }

        // ---- helpers -------------------------------------------------------------------------

        /// <summary>
        /// Answers the dialogs that open while a test runs (they are modal, so a timer on the UI
        /// thread does it): message boxes are noted ("caption|text") and answered OK, other forms
        /// are noted and handed to the test's answer (which closes them), else closed. Windows shown
        /// without a modal loop (splash, shelf, viewers) are left alone.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            public readonly List<string> Messages = new List<string>();
            public readonly List<Form> Forms = new List<Form>();
            public Func<Form, bool> Answer = f => false;
            private readonly HashSet<Form> mKnown = new HashSet<Form>();
            private readonly Timer mTimer = new Timer();

            public Dialogs()
            {
                mTimer.Interval = 100;
                mTimer.Tick += tick;
                mTimer.Start();
            }

            private void tick(object sender, EventArgs e)
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (mKnown.Contains(form) || !form.Visible || !form.Modal)
                        continue;
                    if (form.GetType().Name.Equals("MessageBoxForm"))
                    {
                        mKnown.Add(form);
                        Messages.Add(form.Text + "|" + field(form, "msgbox_text"));
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (!Answer(form))
                    {
                        mKnown.Add(form);
                        Forms.Add(form);
                        // Painted first, as a user sees a dialog before closing it (the adult
                        // notice keeps what it painted and disposes it on closing).
                        form.Refresh();
                        form.Close();
                    }
                    else
                    {
                        mKnown.Add(form);
                        Forms.Add(form);
                    }
                }
            }

            public void Dispose()
            {
                mTimer.Dispose();
            }
        }

        private static readonly MouseEventArgs mLeft = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
        private static readonly MouseEventArgs mRight = new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0);

        /// <summary>
        /// Starts as Program.Main does in a new process (no shelf read, the help settings read from
        /// their file): the splash loads the library, then the shelf is shown (the first-run help
        /// answered by the dialogs, else turned off).
        /// </summary>
        private MyPaperForm start(bool bHelp = false, int nRows = 3, int nCols = 6)
        {
            if (!bHelp)
                new Mypaper.HelpUI.HelpUIInfo().setHelpUIValue_MyPaper("0");
            mgr.getBookContainer().Dispose();
            typeof(Manager).GetField("mHelpUIInfo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mgr, new Mypaper.HelpUI.HelpUIInfo());
            Application.Run(new SplashWnd());
            mgr.mConfigData.mBookcaseRow = nRows;
            mgr.mConfigData.mBookcaseCol = nCols;
            MyPaperForm form = newShelf();
            form.Show();
            Assert.True(mErrors.Count == 0, String.Join("\n", mErrors));
            pump(() => !(bool)field(form, "m_bFirstPainting") && (!bHelp || mDialogs.Forms.Count > 0), 5000);
            return form;
        }

        /// <summary>
        /// Closes the shelf; no handler may have thrown on the way.
        /// </summary>
        private static void end(Form form)
        {
            form.Dispose();
            Assert.True(mErrors.Count == 0, String.Join("\n", mErrors));
        }

        private static MenuControl menu(MyPaperForm form)
        {
            return (MenuControl)field(form, "mMenuControls");
        }

        /// <summary>
        /// Titles of the books on the shelf lines now shown.
        /// </summary>
        private static List<string> shown(MyPaperForm form)
        {
            List<string> titles = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                foreach (Control view in ((Control)field(form, "mBookcaseLine" + i)).Controls)
                    titles.Add(((BookItemView)view).mBook.getTitle());
            }
            return titles;
        }

        private static BookItemView view(MyPaperForm form, string strTitle)
        {
            for (int i = 0; i < 5; i++)
            {
                foreach (Control view in ((Control)field(form, "mBookcaseLine" + i)).Controls)
                {
                    if (((BookItemView)view).mBook.getTitle().Equals(strTitle))
                        return (BookItemView)view;
                }
            }
            return null;
        }

        private static string epub(string strTitle, string strFolder)
        {
            EpubWriter epub = new EpubWriter();
            epub.Title = strTitle;
            epub.Chapters.Add("<h1 id=\"c1\">" + strTitle + "</h1><p>Text.</p>");
            return epub.write(Path.Combine(strFolder, strTitle.Replace(' ', '_') + ".epub"));
        }

        /// <summary>
        /// EPUB files dropped on the shelf window, as the drop calls the form.
        /// </summary>
        private static void drop(MyPaperForm form, params string[] files)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, files);
            DragEventArgs enter = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            call(form, "MyPaperForm_DragEnter", form, enter);
            if (enter.Effect != DragDropEffects.None)
                call(form, "MyPaperForm_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Starts through Program.Main as a new process would (nothing read yet) and closes what it
        /// shows: the shelf once painted, its titles returned, or the viewer of the file given.
        /// </summary>
        private static List<string> runMain(params string[] args)
        {
            Manager.getInstance().getBookContainer().Dispose();
            List<string> titles = null;
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && (f is Viewer.UViewerForm || f is MyPaperForm && !(bool)field(f, "m_bFirstPainting")));
                    if (open is MyPaperForm)
                    {
                        // Its notice timer would outlive it and ask in a later test.
                        ((Timer)field(open, "mNotiTimerLoad")).Stop();
                        titles = shown((MyPaperForm)open);
                    }
                    if (open != null)
                        open.Close();
                };
                timer.Start();
                typeof(Manager).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            return titles;
        }

        // ---- shelf: pages, search ------------------------------------------------------------

        [Fact]
        public void shelf_pagesByNumbersAndArrows()
        {
            string strFolder = newFolder();
            MyPaperForm form = start(false, 1, 2);
            drop(form, Enumerable.Range(1, 5).Select(i => epub("Book " + i, strFolder)).ToArray());

            // 5 books, 2 a page: pages of 2, 2 and 1.
            List<string> page1 = shown(form);
            Control navi = (Control)field(form, "Navigation");
            call(form, "Navigation_MouseClick", navi.Controls.OfType<MyPaperNavigationLabel>().First(l => l.Text.Equals("3")), mLeft);
            List<string> page3 = shown(form);
            call(form, "BtnNaviPrev_MouseClick", form, mLeft);
            List<string> page2 = shown(form);
            call(form, "BtnNaviNext_MouseClick", form, mLeft);
            call(form, "BtnNaviNext_MouseClick", form, mLeft);

            Assert.Equal(page3, shown(form));
            Assert.Equal(new[] { 2, 2, 1 }, new[] { page1.Count, page2.Count, page3.Count });
            Assert.Equal(5, page1.Concat(page2).Concat(page3).Distinct().Count());
            end(form);
        }

        [Fact]
        public void searchTitles_emptyAndUnmatchedWordsAreTold_clearShowsAllAgain()
        {
            string strFolder = newFolder();
            MyPaperForm form = start();
            drop(form, epub("Alpha Tale", strFolder), epub("Beta Tale", strFolder));
            MenuControl m = menu(form);
            TextBox edit = (TextBox)field(m, "EditSearchBook");

            foreach (string strWord in new[] { "  ", "Gamma", "Alpha" })
            {
                edit.Text = strWord;
                call(m, "BtnSearchMyPaper_MouseClick", m, mLeft);
            }

            Assert.Equal(new[] { mgr.getStringTable(8202) + "|" + mgr.getStringTable(9201), mgr.getStringTable(8202) + "|" + mgr.getStringTable(9202) }, mDialogs.Messages);
            Assert.Equal(new[] { "Alpha Tale" }, shown(form));
            call(m, "BtnSearchBookInit_MouseClick", m, mLeft);
            Assert.Equal(new[] { "Alpha Tale", "Beta Tale" }, shown(form).OrderBy(t => t));
            end(form);
        }

        // ---- import, delete ------------------------------------------------------------------

        /// <summary>
        /// Chooses files in the open-file dialog as a user would: names typed, Open pressed.
        /// </summary>
        private static void chooseFiles(Form dialog, string[] files)
        {
            List<Control> all = new List<Control>();
            for (int i = 0; i < all.Count || i == 0; i++)
                all.AddRange((i == 0 ? dialog : all[i - 1]).Controls.Cast<Control>());
            ComboBox name = all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = String.Join(" ", files.Select(f => "\"" + f + "\""));
            all.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
        }

        [Fact]
        public void importByDialogThenDrop_listsNonEPubAsFailed()
        {
            string strFolder = newFolder();
            string strBad = Path.Combine(strFolder, "notes.epub");
            File.WriteAllText(strBad, "not a book");
            string[] chosen = { epub("Dialog One", strFolder), epub("Dialog Two", strFolder) };
            MyPaperForm form = start();
            mDialogs.Answer = f => f.Text.Equals(mgr.getStringTable(8072)) && f.BeginInvoke(new Action(() => chooseFiles(f, chosen))) != null;

            call(menu(form), "BtnImportBook_MouseClick", form, mLeft);
            drop(form, epub("Dropped", strFolder), strBad);

            Assert.Equal(new[] { "Dialog One", "Dialog Two", "Dropped" }, shown(form).OrderBy(t => t));
            Assert.Single(mDialogs.Messages);
            Assert.StartsWith(mgr.getStringTable(8073) + "|", mDialogs.Messages[0]);
            Assert.Contains("[" + strBad + "]", mDialogs.Messages[0]);
            end(form);
        }

        [Fact]
        public void deleteByContextMenu_otherBooksStayAfterARestart()
        {
            string strFolder = newFolder();
            MyPaperForm form = start();
            drop(form, epub("Keep One", strFolder), epub("Gone", strFolder), epub("Keep Two", strFolder));

            BookItemView gone = view(form, "Gone");
            call(form, "BookItemView_MouseDown", gone, mRight);
            call(form, "MenuItemDelBook_Click", form, EventArgs.Empty);
            Assert.Equal(new[] { "Keep One", "Keep Two" }, shown(form).OrderBy(t => t));
            end(form);

            List<string> titles = runMain();
            Assert.Equal(new[] { "Keep One", "Keep Two" }, titles.OrderBy(t => t));
        }

        [Fact]
        public void singleFileOpen_addsTheFileToThePcShelf_whichKeepsItsBooks()
        {
            string strFolder = newFolder();
            MyPaperForm form = start();
            drop(form, epub("Shelved", strFolder));
            end(form);

            runMain(epub("Opened Alone", strFolder));

            Assert.Equal(new[] { "Opened Alone", "Shelved" }, runMain().OrderBy(t => t));
        }

        // ---- login, sync, notice, categories, logout -------------------------------------------

        /// <summary>
        /// Logs in through the menu's login button and LoginForm (a wrong password first when
        /// asked), the shelf then synced through SynchForm; the category panel that opens after a
        /// sync is closed.
        /// </summary>
        private void login(MyPaperForm form, bool bWrongFirst)
        {
            mDialogs.Answer = f =>
            {
                if (f is Login.LoginForm)
                {
                    f.BeginInvoke(new Action(() =>
                    {
                        ((TextBox)field(f, "edtId")).Text = "reader";
                        ((CheckBox)field(f, "chkBoxPersistLogin")).Checked = true;
                        if (bWrongFirst)
                        {
                            ((TextBox)field(f, "edtPwd")).Text = "wrong";
                            call(f, "btnLogin_Click", f, EventArgs.Empty);
                        }
                        ((TextBox)field(f, "edtPwd")).Text = "reader123";
                        call(f, "btnLogin_Click", f, EventArgs.Empty);
                    }));
                    return true;
                }
                return f is SynchForm || f is UI.DownloadBookForm;
            };
            call(menu(form), "BtnSynch_MouseClick", form, mLeft);
            form.showPreference(false, false);
        }

        private const string mWebBooks = "Harbor Notes,Little Robot,River Tales,The Borrowed Summer,바람의 노래";

        [Fact]
        public void login_noticeSyncAndCategories_keptAtNextStart_logout()
        {
            using (BookService service = new BookService())
            {
                string strLibrary = Path.Combine(service.DataFolder, "library.xml");
                File.WriteAllText(strLibrary, File.ReadAllText(strLibrary).Replace("Reader's shelf", "Reader's shelf &amp; desk"));
                MyPaperForm form = start();
                login(form, true);

                Assert.True(mgr.IsLogin);
                Assert.Equal(new[] { mgr.getStringTable(8001) + "|" + mgr.getStringTable(ST.msg_contentDn_unkonwnUser) }, mDialogs.Messages.Where(t => t.StartsWith(mgr.getStringTable(8001) + "|")));
                Assert.Contains("/notice.html?id=reader", (string)field(mDialogs.Forms.OfType<Noti.NotiForm>().First(), "m_strUrl"));
                Assert.Equal(mWebBooks, String.Join(",", shown(form).OrderBy(t => t, StringComparer.Ordinal)));

                MenuControl m = menu(form);
                ComboBox combo = (ComboBox)field(m, "CbxCategory");
                Assert.Equal(new[] { ConfigValue.m_defCategoryName_PC, ConfigValue.m_defCategoryName_MivaLiaAll }, combo.Items.Cast<object>().Select(o => o.ToString()));
                combo.SelectedIndex = 0;
                call(m, "CbxCategory_SelectionChangeCommitted", combo, EventArgs.Empty);
                Assert.Empty(shown(form));
                combo.SelectedIndex = 1;
                call(m, "CbxCategory_SelectionChangeCommitted", combo, EventArgs.Empty);
                Assert.Equal(5, shown(form).Count);

                // A shelf list that can't be written is reported as not saved.
                Category web = mgr.getBookContainer().getBPaper().First(c => c.getSize() > 0);
                string strList = (string)field(web, "m_strFilePath");
                File.Delete(strList);
                Directory.CreateDirectory(strList);
                Assert.False(web.saveBookList());
                Directory.Delete(strList);
                Assert.True(web.saveBookList());
                end(form);

                form = start();
                Assert.True(mgr.IsLogin);
                Assert.Equal(mWebBooks, String.Join(",", shown(form).OrderBy(t => t, StringComparer.Ordinal)));

                call(m = menu(form), "BtnSynch_MouseClick", form, mLeft);
                Assert.False(mgr.IsLogin);
                Assert.Empty(shown(form));
                end(form);

                form = start();
                Assert.False(mgr.IsLogin);
                end(form);
            }
        }

        // ---- open server books -----------------------------------------------------------------

        [Fact]
        public void openServerBooks_endedRentalRefused_downloadOnFirstOpen_adultWarned_viewerByKind()
        {
            using (BookService svc = new BookService())
            {
                string strLib = Path.Combine(svc.DataFolder, "library.xml");
                File.WriteAllText(strLib, File.ReadAllText(strLib).Replace("drm=\"1\" cover=\"covers/B1001.png\" adult=\"0\"", "drm=\"1\" cover=\"covers/B1001.png\" adult=\"1\""));
                string strPdfLog = Path.Combine(Home, "pdf.log");
                Environment.SetEnvironmentVariable("MIVALIAPDF_LOG", strPdfLog);
                Environment.SetEnvironmentVariable("MIVALIAPDF_NOWINDOW", "1");
                MyPaperForm form = start();
                login(form, false);
                mDialogs.Forms.Clear();
                string[] titles = { "The Borrowed Summer", "바람의 노래", "Little Robot", "Harbor Notes" };
                Assert.DoesNotContain(titles, t => view(form, t).mBook.isExistContent());

                foreach (string strTitle in titles)
                    call(form, "BookItemView_MouseUp", view(form, strTitle), mLeft);

                Assert.Equal(new[] { mgr.getStringTable(8061) + "|" + mgr.getStringTable(9282, 9222) }, mDialogs.Messages);
                // The download dialog closes itself, often before the dialogs see it: its files tell.
                Assert.Equal(titles.Skip(1), titles.Where(t => view(form, t).mBook.isExistContent()));
                Assert.Equal(new[] { "AdultAlertForm" }, mDialogs.Forms.Select(f => f.GetType().Name).Where(n => n != "DownloadBookForm"));
                Assert.Equal(new[] { "UViewerForm", "CatoonViewerForm" }, mgr.mViewerFormList.Select(f => f.GetType().Name));
                Book pdf = view(form, "Harbor Notes").mBook;
                string strArgs = " " + pdf.getDefRootPath() + "B1003.pdf -lang " + mgr.getLangCodeFromLocaleCode() + " -zoom 150 -bg-color #FF0000 -printable 1 -data9-key ";
                Assert.True(pump(() => File.Exists(strPdfLog) && File.ReadAllLines(strPdfLog).Length == 1, 20000));
                // The stand-in read the downloaded file with the key it was given: a PDF of 3 pages.
                Assert.StartsWith("B1003.pdf pages=3" + strArgs, File.ReadAllLines(strPdfLog)[0]);
                foreach (Form viewer in mgr.mViewerFormList.ToList())
                    viewer.Close();
                end(form);
            }
        }

        // ---- help, info, pages in the browser, close -----------------------------------------

        [Fact]
        public void firstRunHelp_dontShowAgainKeptAtTheNextStart()
        {
            mDialogs.Answer = f => f is Mypaper.HelpUI.MyPaperHelpForm && f.BeginInvoke(new Action(() =>
            {
                call(f, "mChkOpenWnd_MouseClick", field(f, "mChkOpenWnd"), mLeft);
                call(f, "mBtnClose_Click", f, EventArgs.Empty);
            })) != null;
            end(start(true));
            Assert.IsType<Mypaper.HelpUI.MyPaperHelpForm>(Assert.Single(mDialogs.Forms));

            MyPaperForm form = start(true);
            Assert.Single(mDialogs.Forms);
            end(form);
        }

        [Fact]
        public void info_andPagesInTheBrowser()
        {
            MyPaperForm form = start();
            MenuControl m = menu(form);
            call(m, "BtnInfor_MouseClick", m, mLeft);
            call(m, "BtnHelp_MouseClick", m, mLeft);
            call(m, "BtnMivaLiaLogo_MouseClick", m, mLeft);
            mDialogs.Answer = f => f is Login.LoginForm && f.BeginInvoke(new Action(() =>
            {
                call(f, "btnRegUser_Click", f, EventArgs.Empty);
                call(f, "btnMivaLia_Click", f, EventArgs.Empty);
                call(f, "btnCancel_Click", f, EventArgs.Empty);
            })) != null;
            call(m, "BtnSynch_MouseClick", m, mLeft);

            Assert.Equal(new[] { "InforForm", "LoginForm" }, mDialogs.Forms.Where(f => !(f is Mypaper.HelpUI.MyPaperHelpForm)).Select(f => f.GetType().Name));
            Assert.True(pump(() => File.Exists(mIeLog) && File.ReadAllLines(mIeLog).Length == 4, 10000));
            string strLang = "?Lan=" + mgr.mLocaleIsoCode;
            Assert.Equal(new[] { ConfigServerPath.m_defUrlHelp + strLang, ConfigServerPath.m_defMivaLiaUrl, ConfigServerPath.m_defUserRegUrl + strLang, ConfigServerPath.m_defMivaLiaUrl_IndexPage + strLang },
                File.ReadAllLines(mIeLog).OrderBy(l => l == ConfigServerPath.m_defUrlHelp + strLang ? 0 : l == ConfigServerPath.m_defMivaLiaUrl ? 1 : l.Contains("join") ? 2 : 3));
            end(form);
        }

        [Fact]
        public void close_asksThenClosesViewersAndEnds()
        {
            MyPaperForm form = start();
            drop(form, epub("Open Book", newFolder()));
            call(form, "BookItemView_MouseUp", view(form, "Open Book"), mLeft);
            Form viewer = mgr.mViewerFormList.Single();
            Assert.True(pump(() => viewer.Visible, 5000));

            call(menu(form), "BtnClose_MouseClick", form, mLeft);

            Assert.Equal(mgr.getStringTable(8224) + "|" + mgr.getStringTable(9001), mDialogs.Messages.Single());
            Assert.True(viewer.IsDisposed);
            Assert.True(form.IsDisposed);
            Assert.True(mErrors.Count == 0, String.Join("\n", mErrors));
        }
    }
}
