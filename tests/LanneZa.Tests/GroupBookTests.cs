using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using LanneZa.Mypaper;
using LanneZa.Mypaper.GroupBook;
using LanneZa.Viewer;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// Group products on the shelf: the volume fetch behind a click on the group, the volume panel
    /// (GrpBookControl), opening a held volume and the store basket for the volumes not held.
    /// </summary>
    public class GroupBookTests : TestEnv
    {
        /// <summary>
        /// Shared Manager singleton, so state set by one test stays for the next unless
        /// overwritten.
        /// </summary>
        private readonly Manager mgr;

        public GroupBookTests()
        {
            // The assertions compare panel texts with getStringTable, so the locale table is
            // loaded before any test runs.
            mgr = Manager.getInstance();
            mgr.loadLocaleStringTable();
            mgr.initFirst("");
        }

        /// <summary>
        /// Logs in as the sample reader (as LoginForm does) on an empty shelf folder, runs the shelf
        /// sync (as MyPaperForm.syncPaper does) and returns the group G3000 as the shelf lists it.
        /// </summary>
        private BookItemGroup syncShelf()
        {
            string strMsg, strId, strNick;
            Assert.Equal(EM_ResultCode.RC_InitCode_Succ, ServerManager.doLogIn("reader", "reader123", out strMsg, out strId, out strNick, "1"));
            mgr.setId("reader", "reader123", strId, "reader", "1");
            // The shelf folder is removed after setId and before the sync, so the group comes back
            // with no volumes fetched.
            if (Directory.Exists(ConfigPath.m_defPathRoot))
                Directory.Delete(ConfigPath.m_defPathRoot, true);

            // Dialogs stays alive over the modal sync window, so a message box or notice window it
            // raises is answered instead of blocking ShowDialog.
            using (new Dialogs())
                new SynchForm(true, 0, 0, 800, 600).ShowDialog();
            // reLoad re-reads what the sync wrote, as the shelf does after its sync window.
            mgr.reLoad();

            // Single fails the test if the shelf lists no group or more than one.
            return (BookItemGroup)mgr.mUserCategoryMgr.getBookListOnWebPaper().Single(b => b.isGroup());
        }

        /// <summary>
        /// A click on the group's shelf item: the volume fetch dialog, then the volume panel.
        /// </summary>
        private static GrpBookControl clickGroup(MyPaperForm form, BookItemGroup grp)
        {
            BookItemView view = new BookItemView(grp, Manager.getInstance(), 1, 1);
            // The private handler is called by reflection with a left-button release, as a click
            // on the view delivers it.
            call(form, "BookItemView_MouseUp", view, new MouseEventArgs(MouseButtons.Left, 1, 20, 20, 0));
            // The panel is read after the handler returns, so the fetch has finished by then.
            return (GrpBookControl)field(form, "mGroupBookCtrl");
        }

        /// <summary>
        /// The volume rows of the panel, each as its labels' texts joined by '|', the title marked
        /// with '*' when it opens the volume on a click.
        /// </summary>
        private static List<string> rows(GrpBookControl ctrl)
        {
            List<string> list = new List<string>();
            foreach (Control row in ((Control)field(ctrl, "ChildBookFrmPanel")).Controls)
            {
                // Rows one pixel high hold no volume and are left out.
                if (row.Height == 1)
                    continue;
                // A held purchased volume reads "*River Tales 1|" followed by the read text; a
                // volume not held has only its title, without '*'.
                list.Add(String.Join("|", row.Controls.Cast<Control>().Select(
                    c => (c.Cursor == Cursors.Hand ? "*" : "") + c.Text)));
            }
            return list;
        }

        private static void setLibrary(BookService svc, string strFrom, string strTo)
        {
            string strFile = Path.Combine(svc.DataFolder, "library.xml");
            string strXml = File.ReadAllText(strFile);
            // A pattern that no longer matches library.xml fails here instead of leaving Replace
            // with nothing to change.
            Assert.Contains(strFrom, strXml);
            // Replace changes every occurrence, not only the first.
            File.WriteAllText(strFile, strXml.Replace(strFrom, strTo));
        }

        /// <summary>
        /// Makes the sample group a rental (buy code 2) whose held volume 1 ends at the date.
        /// </summary>
        private static void rentGroup(BookService svc, string strEndDate)
        {
            // Every buyCode="1" in library.xml becomes 2.
            setLibrary(svc, "buyCode=\"1\"", "buyCode=\"2\"");
            // The pattern runs up to the closing GrpBook tag, so only the last Book before it,
            // volume 1, gets the end date. Its whitespace must match the file exactly.
            setLibrary(svc, "endDate=\"9999-12-31 23:59:59\" />\n      </GrpBook>", "endDate=\"" + strEndDate + "\" />\n      </GrpBook>");
        }

        /// <summary>
        /// Buy code 1 has no end date. For the rental ending 2030-06-30, the row of the unheld
        /// volume 2 also carries an empty date label, hence the trailing '|'.
        /// </summary>
        [Theory]
        [InlineData("1", "", "")]
        [InlineData("2", "2030-06-30 00:00:00", "|")]
        public void clickOnGroup_fetchesVolumes_andListsThemInItsLayout(string strBuyCode, string strEndDate, string strDateLine)
        {
            using (BookService svc = new BookService())
            {
                // The group becomes a rental only when an end date is given.
                if (!strEndDate.Equals(""))
                    rentGroup(svc, strEndDate);
                BookItemGroup grp = syncShelf();
                // The sync fetches no volumes; only the click does.
                Assert.Empty(grp.getChildBookList());

                using (MyPaperForm form = newShelf())
                using (Dialogs dialogs = new Dialogs())
                {
                    GrpBookControl ctrl = clickGroup(form, grp);

                    Assert.Empty(dialogs.Messages);
                    string strRead = mgr.getStringTable(7516);
                    // For the rental this is "2030-06-30 00:00:00 " + text 8066 + "|"; it is empty
                    // for a purchase.
                    string strDate = strEndDate.Equals("") ? "" : strEndDate + " " + mgr.getStringTable(8066) + "|";
                    Assert.Equal(new[] { "*River Tales 1|" + strDate + strRead, "River Tales 2" + strDateLine }, rows(ctrl));
                    Control basket = (Control)field(ctrl, "mBtnBasket");
                    // The basket text is 7514 for buy code 1 and 7515 for the rental.
                    Assert.Equal(mgr.getStringTable(strBuyCode.Equals("1") ? 7514 : 7515), basket.Text);
                    Assert.True(basket.Enabled);
                }
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void failedFetch_showsItsMessage_andKeepsTheVolumesKnown(bool bServiceDown)
        {
            using (BookService svc = new BookService())
            {
                BookItemGroup grp = syncShelf();
                using (MyPaperForm form = newShelf())
                using (Dialogs dialogs = new Dialogs())
                {
                    clickGroup(form, grp);
                    // true stops the service. false renames the group, so the service no longer
                    // knows G3000.
                    if (bServiceDown)
                        svc.Dispose();
                    else
                        setLibrary(svc, "<GrpBook grpProdSq=\"G3000\"", "<GrpBook grpProdSq=\"G3999\"");

                    GrpBookControl ctrl = clickGroup(form, grp);

                    // Both failures show the same single message: caption, then the cannot-get
                    // text.
                    Assert.Equal(new[] { mgr.getStringTable(StringTable.SK_MsgCaption) + ": " + mgr.getStringTable(StringTable.SK_IDS_BRIEF_INFOR_CANT_GET) }, dialogs.Messages);
                    // The two volumes from the first fetch stay listed after the failed one.
                    Assert.Equal(2, rows(ctrl).Count);
                }
            }
        }

        [Fact]
        public void readOnHeldVolume_downloadsItOnce_andOpensTheViewer()
        {
            using (BookService svc = new BookService())
            {
                BookItemGroup grp = syncShelf();
                using (MyPaperForm form = newShelf())
                using (Dialogs dialogs = new Dialogs())
                {
                    // Twice: the first open downloads B3001, and the second must open it from the
                    // local copy.
                    for (int i = 0; i < 2; i++)
                    {
                        GrpBookControl ctrl = clickGroup(form, grp);
                        // In the purchase layout the first row is title then read label, so index
                        // 1 is the read label.
                        Control read = ((Control)field(ctrl, "ChildBookFrmPanel")).Controls[0].Controls[1];
                        call(ctrl, "BtnOpenBook_MouseClick", read, EventArgs.Empty);

                        // Opening a volume hides the panel.
                        Assert.False(ctrl.Visible);
                        UViewerForm viewer = (UViewerForm)mgr.mViewerFormList.Single();
                        // The viewer appears later; the pump waits up to 5 s.
                        Assert.True(pump(() => viewer.Visible, 5000));
                        Assert.EndsWith("River Tales 1", viewer.Text);
                        Assert.True(grp.getBookByUPaperKey("B3001").isExistContent());
                        viewer.Close();
                        // The second open must find the content on disk.
                        File.Delete(Path.Combine(svc.DataFolder, "books", "B3001.epub"));
                    }
                    Assert.Empty(dialogs.Messages);
                }
            }
        }

        [Fact]
        public void basketOnGroup_handsStoreAddressWithEncryptedBasketToBrowser()
        {
            using (BookService svc = new BookService())
            {
                BookItemGroup grp = syncShelf();
                string strUrl = browserAddress(() =>
                {
                    using (MyPaperForm form = newShelf())
                    using (Dialogs dialogs = new Dialogs())
                    {
                        GrpBookControl ctrl = clickGroup(form, grp);
                        // The basket click is invoked directly on the panel's button field.
                        call(ctrl, "mBtnBasket_MouseClick", field(ctrl, "mBtnBasket"), new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                        Assert.False(ctrl.Visible);
                    }
                });

                // The handed address starts with the buy-prepare address from ConfigServerPath.
                Assert.StartsWith(ConfigServerPath.m_defBuyBook_PrepareDetail, strUrl);
                // The store page names the group and buy code it reads from the basket.
                Assert.Contains("user reader: River Tales (buy code 1)", new System.Net.WebClient().DownloadString(strUrl));
            }
        }

        [Fact]
        public void endedRentalVolume_isRefusedBeforeDownload_andOffersTheBasket()
        {
            using (BookService svc = new BookService())
            {
                // This end date has already passed, so volume 1 is an ended rental.
                rentGroup(svc, "2023-02-01 00:00:00");
                BookItemGroup grp = syncShelf();
                List<string> listMsg = null;
                string strUrl = browserAddress(() =>
                {
                    using (MyPaperForm form = newShelf())
                    using (Dialogs dialogs = new Dialogs())
                    {
                        GrpBookControl ctrl = clickGroup(form, grp);
                        // The rental layout puts the date label at index 1, so the read label is
                        // at index 2.
                        Control read = ((Control)field(ctrl, "ChildBookFrmPanel")).Controls[0].Controls[2];
                        call(ctrl, "BtnOpenBook_MouseClick", read, EventArgs.Empty);
                        listMsg = dialogs.Messages;
                    }
                });

                // One message only: text 8071, the title in brackets, a newline, then the text
                // fetched with 9282 and 9224.
                Assert.Equal(new[] { mgr.getStringTable(8071) + ": [River Tales 1]\n" + mgr.getStringTable(9282, 9224) }, listMsg);
                // The refusal comes before any viewer opens or any content downloads.
                Assert.Empty(mgr.mViewerFormList);
                Assert.False(grp.getBookByUPaperKey("B3001").isExistContent());
                // After the refusal the basket page is opened, with buy code 2.
                Assert.Contains("user reader: River Tales (buy code 2)", new System.Net.WebClient().DownloadString(strUrl));
            }
        }

        /// <summary>
        /// Runs the action with a logging iexplore first on PATH and returns the one address it
        /// was handed.
        /// </summary>
        private static string browserAddress(Action act)
        {
            string strBin = newFolder();
            string strLog = Path.Combine(strBin, "calls.log");
            // A shell script named iexplore appends its arguments to calls.log. It sits first on
            // PATH, so the address is caught without starting a browser.
            File.WriteAllText(Path.Combine(strBin, "iexplore"), "#!/bin/sh\necho \"$@\" >> " + strLog + "\n");
            // Without the execute bit the script could not be started.
            Process.Start("chmod", "+x " + Path.Combine(strBin, "iexplore")).WaitForExit();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            // The ':' separator and /bin/sh assume a Unix-like run.
            Environment.SetEnvironmentVariable("PATH", strBin + ":" + strPath);
            try
            {
                act();
            }
            finally
            {
                // PATH is restored even when the action throws, so later tests find the usual
                // commands again.
                Environment.SetEnvironmentVariable("PATH", strPath);
            }

            // The script may run after act returns, so the test waits up to 5 s for the log.
            Assert.True(pump(() => File.Exists(strLog), 5000));
            // Trim drops the newline echo writes. A second call would leave a second line in the
            // result.
            return File.ReadAllText(strLog).Trim();
        }

        [Fact]
        public void secondFetch_updatesVolumesInPlace_andTheListIsKeptOnDisk()
        {
            using (BookService svc = new BookService())
            {
                rentGroup(svc, "2030-06-30 00:00:00");
                BookItemGroup grp = syncShelf();
                using (MyPaperForm form = newShelf())
                using (Dialogs dialogs = new Dialogs())
                {
                    clickGroup(form, grp);
                    // The rental of volume 1 is extended and volume 2 is rented.
                    setLibrary(svc, "endDate=\"2030-06-30 00:00:00\" />", "endDate=\"2031-06-30 00:00:00\" />"
                               + "<Book cid=\"B3002\" mbrLibSq=\"3002\" buyDate=\"2024-04-01 10:00:00\" endDate=\"2031-06-30 00:00:00\" />");

                    GrpBookControl ctrl = clickGroup(form, grp);

                    // Example: "|2031-06-30 00:00:00 " + text 8066 + "|" + text 7516, the same for
                    // both volumes.
                    string strVolume = "|2031-06-30 00:00:00 " + mgr.getStringTable(8066) + "|" + mgr.getStringTable(7516);
                    Assert.Equal(new[] { "*River Tales 1" + strVolume, "*River Tales 2" + strVolume }, rows(ctrl));
                    // With both volumes held the basket is disabled.
                    Assert.False(((Control)field(ctrl, "mBtnBasket")).Enabled);
                    Assert.Empty(dialogs.Messages);
                }

                // reLoad reads from disk, so these values pass only if the second fetch saved the
                // list.
                mgr.reLoad();
                BookItemGroup loaded = (BookItemGroup)mgr.mUserCategoryMgr.getBookListOnWebPaper().Single(b => b.isGroup());
                // Each volume as key, title, library sequence and end date, in volume order.
                Assert.Equal(new[] { "B3001 River Tales 1 3001 2031-06-30 00:00:00", "B3002 River Tales 2 3002 2031-06-30 00:00:00" },
                             loaded.getChildBookList().Select(b => b.m_strMivaLiaKey + " " + b.m_strTitle + " " + b.m_strMbrLibSq + " " + b.m_strEndDate));
            }
        }

        #region helpers

        /// <summary>
        /// While it lives, answers each message box the program opens (recording caption and text)
        /// with Answer, and closes the shelf's notice window.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            public readonly List<string> Messages = new List<string>();
            public DialogResult Answer = DialogResult.OK;
            /// <summary>
            /// A Forms timer ticks on the UI thread, so it also fires inside a modal dialog's
            /// message loop.
            /// </summary>
            private readonly Timer mTimer = new Timer();

            public Dialogs()
            {
                mTimer.Interval = 50;
                mTimer.Tick += tick;
                mTimer.Start();
            }

            private void tick(object sender, EventArgs e)
            {
                // The forms are copied first because closing one changes OpenForms while it is
                // being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible)
                        continue;
                    if (form.GetType().Name.Equals("MessageBoxForm"))
                    {
                        // msgbox_text is a private instance field, read by reflection.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Messages.Add(form.Text + ": " + text.GetValue(form));
                        // Setting DialogResult closes the modal box with Answer.
                        form.DialogResult = Answer;
                    }
                    else if (form.GetType().Name.Equals("NotiForm"))
                    {
                        form.Close();
                    }
                }
            }

            public void Dispose()
            {
                // Disposing stops the timer; later boxes are no longer answered.
                mTimer.Dispose();
            }
        }

        #endregion helpers
    }
}
