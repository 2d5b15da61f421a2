using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using LanneZa.UI;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The client's protocol against the book service stand-in.
    /// </summary>
    public class ServiceTests : TestEnv
    {
        private readonly Manager mgr;

        public ServiceTests()
        {
            mgr = Manager.getInstance();
            mgr.loadLocaleStringTable();
            mgr.initFirst("");
        }

        /// <summary>
        /// Logs in as LoginForm does: the service call, then Manager.setId.
        /// </summary>
        private void logIn(string strId, string strPwd)
        {
            string strMsg, strNick, strUpaperId;
            Assert.Equal(EM_ResultCode.RC_InitCode_Succ, ServerManager.doLogIn(strId, strPwd, out strMsg, out strNick, out strUpaperId, "0"));
            mgr.setId(strId, strPwd, strNick, strId, "0");
        }

        /// <summary>
        /// Runs the shelf sync as SynchForm does and waits for its end.
        /// </summary>
        private void syncShelf()
        {
            UcProgressCtrl2 ctrl = new UcProgressCtrl2(true);
            bool bDone = false;
            ctrl.JobCompleted2 += (s, e) => bDone = true;
            ctrl.Start();
            Assert.True(pump(() => bDone));
            mgr.reLoad();
        }

        private Book shelfBook(string strCid)
        {
            List<Book> list = new List<Book>();
            mgr.getBookContainer().getBook(list);
            return list.Find(b => b.getMivaLiaKey().Equals(strCid));
        }

        private static void editLibrary(BookService service, string strFrom, string strTo)
        {
            string strPath = Path.Combine(service.DataFolder, "library.xml");
            string strXml = File.ReadAllText(strPath);
            Assert.Contains(strFrom, strXml);
            File.WriteAllText(strPath, strXml.Replace(strFrom, strTo));
        }

        /// <summary>
        /// Downloads a shelf book and registers it as DownloadBookForm does: the job it picks, run
        /// by UcProgressCtrl, the DRM flag from the file, then BoolRegister. Null when either fails.
        /// </summary>
        private Book download(Book book, out UcData job)
        {
            string strLocal = ConfigPath.m_tmpPathRoot + book.getKey();
            Utility.createDirectory(ConfigPath.m_tmpPathRoot);
            job = book.getFileType().Equals("PDF")
                ? new UcDataPDF(ConfigServerPath.m_defDownloadBook, strLocal, book.m_strMivaLiaKey, book.m_strMbrLibSq, book.getFileType())
                : new UcData(ConfigServerPath.m_defDownloadBook, strLocal, book.m_strMivaLiaKey, book.m_strMbrLibSq, book.getFileType());
            UcProgressCtrl progress = new UcProgressCtrl(job, "Thread 01", 220, 15);
            bool bDone = false;
            progress.JobCompleted += (s, e) => bDone = true;
            progress.Start();
            Assert.True(pump(() => bDone));
            if (!progress.mIsResult || !job.mIsDownloadDone)
                return null;

            book.setDRM(job.mIsDrm ? ConfigValue.m_defDrmVer : "0");
            return book.getFileType().Equals("PDF")
                ? BoolRegister.regItemByMivaLia_PDF(book, mgr, job.mLocalFilePath, progress.mBookInfo)
                : BoolRegister.regItemByMivaLia_EPUB(book, mgr, job.mLocalFilePath);
        }

        [Fact]
        public void login_rightPassword_succeeds_wrongOrUnknown_fails()
        {
            using (new BookService())
            {
                string strMsg, strNick, strId;

                Assert.Equal(EM_ResultCode.RC_InitCode_Succ, ServerManager.doLogIn("reader", "reader123", out strMsg, out strNick, out strId, "1"));
                Assert.Equal("Reader", strNick);
                Assert.Equal(EM_ResultCode.RC_Login_Fail, ServerManager.doLogIn("reader", "wrong", out strMsg, out strNick, out strId, "1"));
                Assert.Equal(EM_ResultCode.RC_Login_Fail, ServerManager.doLogIn("nobody", "reader123", out strMsg, out strNick, out strId, "1"));
            }
        }

        [Fact]
        public void rights_unlimitedAndRunningRental_read_endedRentalRefused()
        {
            using (BookService service = new BookService())
            {
                string strRunning = DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss");
                editLibrary(service, "cid=\"B1002\" mbrLibSq=\"1002\" cate=\"C02\" buyDate=\"2024-03-03 11:00:00\" endDate=\"9999-12-31 23:59:59\"",
                            "cid=\"B1002\" mbrLibSq=\"1002\" cate=\"C02\" buyDate=\"2024-03-03 11:00:00\" endDate=\"" + strRunning + "\"");
                logIn("reader", "reader123");
                syncShelf();
                string strMsg, strPrintable;

                Assert.Equal((int)ConfigValue.ReadableIndex.Success, shelfBook("B1001").isReadableContent(out strMsg, out strPrintable, mgr));
                Assert.Equal((int)ConfigValue.ReadableIndex.Success, shelfBook("B1002").isReadableContent(out strMsg, out strPrintable, mgr));
                Assert.Equal((int)ConfigValue.ReadableIndex.DisableReading, shelfBook("B1004").isReadableContent(out strMsg, out strPrintable, mgr));
            }
        }

        [Fact]
        public void rights_serverDown_givesNetworkError_evenForEndedRental()
        {
            Book unlimited, ended;
            using (new BookService())
            {
                logIn("reader", "reader123");
                syncShelf();
                unlimited = shelfBook("B1001");
                ended = shelfBook("B1004");
            }
            string strMsg, strPrintable;

            Assert.Equal((int)ConfigValue.ReadableIndex.NetworkConnectError, unlimited.isReadableContent(out strMsg, out strPrintable, mgr));
            Assert.Equal((int)ConfigValue.ReadableIndex.NetworkConnectError, ended.isReadableContent(out strMsg, out strPrintable, mgr));
        }

        [Fact]
        public void shelfSync_writesCategoriesBooksCovers_andDropsRemovedBook()
        {
            using (BookService service = new BookService())
            {
                logIn("reader", "reader123");
                syncShelf();

                Assert.Contains("<Code>C01</Code>", File.ReadAllText(ConfigPath.m_defPathCategory + "categorys.xml"));
                Assert.Contains("key=\"B1002\"", File.ReadAllText(ConfigPath.m_defPathCategory + "C02.xml"));
                Assert.Contains("key=\"G3000\"", File.ReadAllText(ConfigPath.m_defPathCategory + "C01.xml"));
                Book book = shelfBook("B1002");
                Assert.True(File.Exists(book.getDefRootPath() + "Cover.png"));
                Assert.True(File.Exists(book.getThumbPath()));
                string strFolder = book.getDefRootPath();

                editLibrary(service, "<Book cid=\"B1002\"", "<Dropped cid=\"B1002\"");
                syncShelf();

                Assert.Null(shelfBook("B1002"));
                Assert.DoesNotContain("B1002", File.ReadAllText(ConfigPath.m_defPathCategory + "C02.xml"));
                Assert.False(Directory.Exists(strFolder));
                // Both syncs have let their replies go: the service is still reachable after them.
                string strMsg, strPrintable;
                Assert.Equal((int)ConfigValue.ReadableIndex.Success, shelfBook("B1001").isReadableContent(out strMsg, out strPrintable, mgr));
            }
        }

        [Fact]
        public void download_epubAndPdf_register_bookNotOnShelf_refused()
        {
            using (BookService service = new BookService())
            {
                logIn("reader", "reader123");
                syncShelf();
                UcData job;

                Book epub = download(shelfBook("B1001"), out job);
                Assert.True(job.mIsDrm);
                Assert.Equal("바람의 노래", epub.getTitle());
                Assert.True(File.Exists(epub.getDefRootPath() + "BookToc.xml"));

                Book pdf = download(shelfBook("B1003"), out job);
                Assert.True(File.Exists(pdf.getDefRootPath() + "B1003.pdf"));
                Assert.Contains("Part Two", File.ReadAllText(pdf.getDefRootPath() + "BookToc.xml"));

                editLibrary(service, "<Book cid=\"B1002\"", "<Dropped cid=\"B1002\"");
                Assert.Null(download(shelfBook("B1002"), out job));
                Assert.Equal(EM_ResultCode.RC_ContentsDn_NoInMyPaper, job.mResultCode);
            }
        }

        [Fact]
        public void notice_givesCountTitleAndAddress()
        {
            using (new BookService())
            {
                logIn("reader", "reader123");
                string strTitle, strSummary, strUrl;

                Assert.Equal(1, ServerManager.getNoti(out strTitle, out strSummary, out strUrl));
                Assert.Equal("새 책이 들어왔습니다", strTitle);
                Assert.EndsWith("/notice.html", strUrl);
            }
        }

        [Fact]
        public void languages_listAndNewerStringTable_areFetched()
        {
            using (BookService service = new BookService())
            {
                Manager.loadLocaleString();
                Assert.Contains("twoCode=\"en\"", mgr.mLocaleKinds);

                mgr.saveUserLocale("en");
                string strServed = Path.Combine(service.DataFolder, "locale", "StringTable_en.xml");
                File.WriteAllText(strServed, File.ReadAllText(strServed).Replace("verCode=\"1\"", "verCode=\"2\"").Replace(">Member login<", ">Sign in<"));

                Assert.True(mgr.loadLocaleStringTable());
                Assert.Equal("Sign in", mgr.getStringTable(7001));
            }
        }
    }
}
