using System.Drawing;
using System.IO;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// Importing EPUB files into the PC shelf.
    /// </summary>
    public class BookImportTests : TestEnv
    {
        private readonly Manager mgr;

        public BookImportTests()
        {
            mgr = Manager.getInstance();
            mgr.initFirst("");
        }

        /// <summary>
        /// Chapters carry ids c1 and c2, matching the "#c1" and "#c2" anchors the writer gives
        /// empty sub-entries. Those sub-entries are written only in the NCX, so with version 3 the
        /// flag has no effect.
        /// </summary>
        private static EpubWriter textBook(int nVersion)
        {
            EpubWriter epub = new EpubWriter();
            epub.Version = nVersion;
            epub.Title = "Book v" + nVersion;
            epub.EmptySubEntries = true;
            epub.Chapters.Add("<h1 id=\"c1\">One</h1><p>First chapter text.</p>");
            epub.Chapters.Add("<h1 id=\"c2\">Two</h1><p>Second chapter text.</p>");
            return epub;
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void importEPub_makesBookFolder_andRefusesDuplicate(int nVersion)
        {
            // The folder name puts a space and an ampersand in the source path, so the import must
            // cope with both.
            string strFolder = Directory.CreateDirectory(Path.Combine(newFolder(), "Tom & Jerry")).FullName;
            string strFile = textBook(nVersion).write(Path.Combine(strFolder, "book.epub"));

            Book book = BoolRegister.regItem("", mgr, strFile, 120, 160);

            Assert.NotNull(book);
            string strRoot = book.getDefRootPath();
            Assert.Contains("Book v" + nVersion, File.ReadAllText(strRoot + "BookInfo.xml"));
            // "Tester" is the writer's default author, so this checks that the creator was read.
            Assert.Contains("Tester", File.ReadAllText(strRoot + "BookInfo.xml"));
            Assert.True(File.Exists(strRoot + "BookToc.xml"));
            Assert.True(File.Exists(strRoot + "BookData.xml"));
            // Chapter files keep their place under OEBPS inside the book root.
            Assert.True(File.Exists(strRoot + "OEBPS/ch2.xhtml"));
            Assert.True(File.Exists(book.getThumbPath()));
            Assert.True(new Book("2", book.m_strMgmtKey, book.mCategoryKey).load(mgr));

            // A second import of the same file gives null and makes no second book.
            Assert.Null(BoolRegister.regItem("", mgr, strFile, 120, 160));
        }

        [Fact]
        public void importImageBook_listsPicturesInToc()
        {
            EpubWriter epub = new EpubWriter();
            // Type "01" makes an image book. Each picture becomes its own chapter, named p1.png,
            // p2.png and so on.
            epub.EbookType = "01";
            epub.Pictures.Add(Color.Red);
            epub.Pictures.Add(Color.Green);
            string strFile = epub.write(Path.Combine(newFolder(), "comic.epub"));

            Book book = BoolRegister.regItem("", mgr, strFile, 120, 160);

            Assert.True(book.isContentType_ImgBook());
            string strToc = File.ReadAllText(book.getDefRootPath() + "BookToc.xml");
            Assert.Contains("<Catoon>", strToc);
            Assert.Contains("p2.png", strToc);
        }
    }
}
