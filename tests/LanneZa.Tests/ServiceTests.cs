using System;
using System.IO;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using LanneZa.UI;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The branches of the book service's protocol that no window's test takes.
    /// </summary>
    public class ServiceTests : TestEnv
    {
        private readonly Manager mgr;

        /// <summary>
        /// Manager is one instance per process, so each test reloads its string table and re-runs
        /// initFirst instead of inheriting the previous test's state.
        /// </summary>
        public ServiceTests()
        {
            mgr = Manager.getInstance();
            mgr.loadLocaleStringTable();
            mgr.initFirst("");
        }

        /// <summary>
        /// A DRM book of the user "reader", as the shelf sync records it before its first download.
        /// </summary>
        private Book shelfBook(string strCid, string strEndDate)
        {
            mgr.setId("reader", "reader123", "Reader", "reader", "1");
            // The book's third key is the cid without its first letter: "B1002" gives "1002", the
            // mbrLibSq of the same entry in library.xml.
            return BoolRegister.regItemByMivaLia(mgr, Utility.getKey(), strCid, strCid, strCid.Substring(1), "2024-03-03 11:00:00", strEndDate, "C02", "EPUB");
        }

        private static void editLibrary(BookService service, string strFrom, string strTo)
        {
            string strPath = Path.Combine(service.DataFolder, "library.xml");
            string strXml = File.ReadAllText(strPath);
            // Fails the test if the text to replace is not there, so a changed library.xml cannot
            // leave the test running on unedited data.
            Assert.Contains(strFrom, strXml);
            File.WriteAllText(strPath, strXml.Replace(strFrom, strTo));
        }

        [Fact]
        public void rights_runningRentalCheckedAgainstServiceTime_serviceDownGivesNetworkError()
        {
            string strMsg, strPrintable;
            Book book;
            using (BookService service = new BookService())
            {
                // A rental still running, written in the library's own date format, 30 days after
                // now.
                string strRunning = DateTime.Now.AddDays(30).ToString("yyyy-MM-dd HH:mm:ss");
                editLibrary(service, "cid=\"B1002\" mbrLibSq=\"1002\" cate=\"C02\" buyDate=\"2024-03-03 11:00:00\" endDate=\"9999-12-31 23:59:59\"",
                            "cid=\"B1002\" mbrLibSq=\"1002\" cate=\"C02\" buyDate=\"2024-03-03 11:00:00\" endDate=\"" + strRunning + "\"");
                book = shelfBook("B1002", strRunning);

                // While the service runs, the running rental is readable.
                Assert.Equal((int)ConfigValue.ReadableIndex.Success, book.isReadableContent(out strMsg, out strPrintable, mgr));
            }

            // The service is disposed here, so the same book and the same check now give
            // NetworkConnectError rather than Success: the rights are asked of the service, not
            // read from the local end date.
            Assert.Equal((int)ConfigValue.ReadableIndex.NetworkConnectError, book.isReadableContent(out strMsg, out strPrintable, mgr));
        }

        [Fact]
        public void download_ofABookNoLongerOnTheShelf_isRefused()
        {
            using (BookService service = new BookService())
            {
                Book book = shelfBook("B1002", "9999-12-31 23:59:59");
                // Renaming the element takes the book off the served shelf while the file stays
                // well-formed XML.
                editLibrary(service, "<Book cid=\"B1002\"", "<Dropped cid=\"B1002\"");
                DownloadBookForm form = new DownloadBookForm(book, 0, 0, 800, 600);
                UcData job = (UcData)field(form, "mDownloadBoolProc");
                string strText = answerMessageBox(() => form.ShowDialog());

                Assert.Equal(EM_ResultCode.RC_ContentsDn_NoInMyPaper, job.mResultCode);
                // The message shown carries the result code as " : <code>]".
                Assert.Contains(" : " + (int)EM_ResultCode.RC_ContentsDn_NoInMyPaper + "]", strText);
                Assert.False(book.isExistContent());
            }
        }

        [Fact]
        public void newerStringTableOnTheService_isFetched()
        {
            using (BookService service = new BookService())
            {
                mgr.saveUserLocale("en");
                string strServed = Path.Combine(service.DataFolder, "locale", "StringTable_en.xml");
                // Raising verCode from 1 to 2 makes the served table newer, and the changed text
                // shows the fetched copy is the one in use.
                File.WriteAllText(strServed, File.ReadAllText(strServed).Replace("verCode=\"1\"", "verCode=\"2\"").Replace(">Member login<", ">Sign in<"));

                Assert.True(mgr.loadLocaleStringTable());
                Assert.Equal("Sign in", mgr.getStringTable(7001));
            }
        }
    }
}
