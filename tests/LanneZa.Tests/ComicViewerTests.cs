using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using LanneZa.Mypaper;
using LanneZa.Viewer;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// Image books opened from the shelf in the comic viewer (CatoonViewerForm, ImgContentPanel).
    /// </summary>
    public class ComicViewerTests : TestEnv
    {
        /// <summary>
        /// Each picture is a different colour, so the centre pixel alone tells which page is shown.
        /// </summary>
        private static readonly Color[] mColors = { Color.Red, Color.Lime, Color.Blue };
        private const BindingFlags mAll = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly Manager mgr;

        public ComicViewerTests()
        {
            ConfigPath.m_defProcExePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            mgr = Manager.getInstance();
            mgr.loadLocaleStringTable();
            mgr.initFirst("");
            // The Manager is shared, so the view size is set here rather than left from an earlier
            // test.
            mgr.getPreference().m_nViewSize = (int)EM_ViewerPageSize.VPS_1024D;
        }

        private Book importComic(string strReadDirection, Size size)
        {
            EpubWriter epub = new EpubWriter();
            epub.EbookType = "01";
            epub.ReadDirection = strReadDirection;
            epub.PictureSize = size;
            epub.Pictures.AddRange(mColors);
            return BoolRegister.regItem("", mgr, epub.write(Path.Combine(newFolder(), "comic.epub")), 120, 160);
        }

        /// <summary>
        /// Opens the book as a click on its cover in the shelf does, and waits for the viewer.
        /// </summary>
        private static CatoonViewerForm openFromShelf(Book book)
        {
            // The viewer list is shared across tests. Clearing it makes the search below find only
            // the viewer this click opens.
            Manager.getInstance().mViewerFormList.Clear();
            MyPaperForm shelf = newShelf();
            call(shelf, "BookItemView_MouseUp", new BookItemView(book, Manager.getInstance(), 1, 1), new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            CatoonViewerForm viewer = null;
            // The viewer appears only after messages are processed. The lambda assigns viewer as
            // it polls.
            Assert.True(pump(() => (viewer = Manager.getInstance().mViewerFormList.Find(f => f is CatoonViewerForm) as CatoonViewerForm) != null && viewer.Visible));
            return viewer;
        }

        /// <summary>
        /// The colour drawn at the middle of the viewer's picture panel.
        /// </summary>
        private static Color shown(CatoonViewerForm viewer)
        {
            ImgContentPanel panel = (ImgContentPanel)field(viewer, "ImgViewer_Panel");
            using (Bitmap bmp = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(bmp, new Rectangle(0, 0, panel.Width, panel.Height));
                // Rebuilding the colour from its ARGB value drops any known-colour name, so only
                // the value counts.
                return Color.FromArgb(bmp.GetPixel(panel.Width / 2, panel.Height / 2).ToArgb());
            }
        }

        /// <summary>
        /// The panel's picture lies inside the panel and fills it on one side (to the whole
        /// percent the scaling works in).
        /// </summary>
        private static void assertFitted(ImgContentPanel panel)
        {
            Image img = (Image)field(panel, "mCatoonImage");
            Assert.InRange(img.Width, 1, panel.Width);
            Assert.InRange(img.Height, 1, panel.Height);
            // A side counts as full above 98 percent. For example, in a 500x800 panel a picture
            // scaled to 480x800 passes on its height.
            Assert.True(img.Width * 100 > panel.Width * 98 || img.Height * 100 > panel.Height * 98, img.Size + " in " + panel.Size);
        }

        [Fact]
        public void firstPicture_showsShrunkToFitPanel()
        {
            // The picture is made larger than the panel would normally hold, so it must be shrunk.
            CatoonViewerForm viewer = openFromShelf(importComic("", new Size(600, 1000)));

            Assert.Equal(Color.Red.ToArgb(), shown(viewer).ToArgb());
            assertFitted((ImgContentPanel)field(viewer, "ImgViewer_Panel"));
            viewer.Close();
        }

        [Theory]
        [InlineData("1", "HcClipR_Layout_MouseClick", "HcClipL_Layout_MouseClick")]
        [InlineData("0", "HcClipL_Layout_MouseClick", "HcClipR_Layout_MouseClick")]
        public void pageTurns_byClipsAndKeys_showEachPictureInTurn(string strReadDirection, string strForward, string strBack)
        {
            CatoonViewerForm viewer = openFromShelf(importComic(strReadDirection, new Size(40, 60)));
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

            Assert.Equal(Color.Red.ToArgb(), shown(viewer).ToArgb());
            call(viewer, strForward, null, click);
            Assert.Equal(Color.Lime.ToArgb(), shown(viewer).ToArgb());
            // Space turns forward like the forward clip.
            call(viewer, "CatoonViewerForm_KeyDown", null, new KeyEventArgs(Keys.Space));
            Assert.Equal(Color.Blue.ToArgb(), shown(viewer).ToArgb());
            // On the last page, PageDown only shows a "last page" message, and the page does not
            // change.
            Assert.Contains("마지막 페이지", answerMessageBox(() => call(viewer, "CatoonViewerForm_KeyDown", null, new KeyEventArgs(Keys.PageDown))));
            Assert.Equal(Color.Blue.ToArgb(), shown(viewer).ToArgb());

            call(viewer, "CatoonViewerForm_KeyDown", null, new KeyEventArgs(Keys.PageUp));
            Assert.Equal(Color.Lime.ToArgb(), shown(viewer).ToArgb());
            call(viewer, strBack, null, click);
            Assert.Equal(Color.Red.ToArgb(), shown(viewer).ToArgb());
            // Going back from the first page likewise shows a message and stays put.
            Assert.Contains("첫 페이지", answerMessageBox(() => call(viewer, strBack, null, click)));
            Assert.Equal(Color.Red.ToArgb(), shown(viewer).ToArgb());
            viewer.Close();
        }

        [Fact]
        public void fullScreenAndBack_thenMoveAndResizeByFrame()
        {
            CatoonViewerForm viewer = openFromShelf(importComic("", new Size(918, 1224)));
            ImgContentPanel panel = (ImgContentPanel)field(viewer, "ImgViewer_Panel");
            Size normal = panel.Size;
            Rectangle screen = Screen.PrimaryScreen.Bounds;

            call(viewer, "MenuMaximize_Click", null, EventArgs.Empty);
            Assert.Equal(screen.Size, viewer.Size);
            Assert.True(panel.Width > normal.Width && panel.Height > normal.Height);
            Assert.Equal(Color.Red.ToArgb(), shown(viewer).ToArgb());

            call(viewer, "MenuMaximize_Click", null, EventArgs.Empty);
            Assert.Equal(normal, panel.Size);

            Point start = viewer.Location;
            // The cursor moves by (40, 20) between press and move, so the frame must move by the
            // same amount.
            Cursor.Position = new Point(300, 300);
            call(viewer, "HcT1_Layout_MouseDown", null, null);
            Cursor.Position = new Point(340, 320);
            // The move handler reads Cursor.Position, so the wait lets the new position take
            // effect first.
            pump(() => Cursor.Position.X == 340);
            call(viewer, "HcT1_Layout_MouseMove", null, null);
            call(viewer, "HcT1_Layout_MouseUp", null, null);
            Assert.Equal(new Point(start.X + 40, start.Y + 20), viewer.Location);

            Control corner = (Control)field(viewer, "HcRb_Layout");
            // Dragging the bottom-right corner from (0, 0) to (500, 100) enlarges the window. The
            // picture must then refit the larger panel.
            call(viewer, "HcRb_Layout_MouseDown", corner, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            call(viewer, "HcRb_Layout_MouseMove", corner, new MouseEventArgs(MouseButtons.Left, 0, 500, 100, 0));
            call(viewer, "HcRb_Layout_MouseUp", corner, new MouseEventArgs(MouseButtons.Left, 1, 500, 100, 0));
            Assert.True(panel.Width > normal.Width && panel.Height > normal.Height);
            assertFitted(panel);
            Assert.Equal(Color.Red.ToArgb(), shown(viewer).ToArgb());
            viewer.Close();
        }

        [Fact]
        public void close_savesPosition_andNextOpenStartsThere()
        {
            Book book = importComic("", new Size(40, 60));
            // The book is put on the first shelf and saved, so a shelf reloaded from disk below
            // holds it.
            Category pc = mgr.getBookContainer().getBPaper()[0];
            pc.addBookItem(0, book);
            Assert.True(pc.savePC());
            mgr.mLocaleIsoCode = "en";      // closed by its English menu
            CatoonViewerForm viewer = openFromShelf(book);
            viewer.nextPage();
            viewer.nextPage();
            Control menu = (Control)field(viewer, "MenuPanel2");
            // The close item is found by position in the English menu, 30 pixels from the right
            // edge.
            call(menu.GetChildAtPoint(new Point(menu.Width - 30, 11)), "OnClick", EventArgs.Empty);
            pump(() => !viewer.Visible);
            // After two page turns from the first picture the saved index is 2, the third (blue)
            // picture. So the position counts from zero.
            Assert.Contains("<PI>2</PI>", File.ReadAllText(book.getDefRootPath() + "BookData.xml"));

            // A fresh container read from disk makes the reopened book depend only on saved data.
            Container shelf = new Container();
            shelf.load(mgr, null);
            viewer = openFromShelf(shelf.getBPaper()[0].getBookItemList().Find(b => b.getDefRootPath().Equals(book.getDefRootPath())));
            Assert.Equal(Color.Blue.ToArgb(), shown(viewer).ToArgb());
            viewer.Close();
        }

        [Fact]
        public void drmBook_showsForItsUser_andDamagedPictureGivesMessage()
        {
            using (BookService service = new BookService())
            {
                string strMsg, strNick, strId;
                Assert.Equal(EM_ResultCode.RC_InitCode_Succ, ServerManager.doLogIn("reader", "reader123", out strMsg, out strId, out strNick, "1"));
                mgr.setId("reader", "reader123", strId, "reader", "1");
                Book book = BoolRegister.regItemByMivaLia_V3(mgr, "B1002", "B1002", "Little Robot", "Mina Park", "Lanneza Comics", "1002",
                    "2024-03-03 11:00:00", "9999-12-31 23:59:59", "C02", "0", "", "", "EPUB");

                CatoonViewerForm viewer = openFromShelf(book);
                Assert.True(book.isDRM());
                // A plain PNG has 'P' as its second byte. The stored picture must not be a plain
                // PNG copy.
                Assert.NotEqual((byte)'P', File.ReadAllBytes(book.getResCatoonImgPath(0))[1]);
                // The picture shown must match the one in the service's own EPUB.
                Assert.Equal(centreOf(Path.Combine(service.DataFolder, "books", "B1002.epub"), "OEBPS/Images/p1.png"), shown(viewer).ToArgb());

                // One hundred zero bytes replace the second picture. Turning to it must give a
                // damage message instead of a picture.
                File.WriteAllBytes(book.getResCatoonImgPath(1), new byte[100]);
                Assert.Contains("손상", answerMessageBox(() => viewer.nextPage()));
                viewer.Close();
            }
        }

        private static int centreOf(string strEpub, string strEntry)
        {
            using (ZipFile zip = new ZipFile(strEpub))
            using (Bitmap bmp = new Bitmap(zip.GetInputStream(zip.GetEntry(strEntry))))
            {
                return bmp.GetPixel(bmp.Width / 2, bmp.Height / 2).ToArgb();
            }
        }
    }
}
