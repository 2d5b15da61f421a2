using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace LanneZa.Tests
{
    /// <summary>
    /// Writes small EPUB 2 (NCX) or EPUB 3 (nav) books for the tests: text chapters, or for an
    /// image book (ebook_type 01) one picture per chapter.
    /// </summary>
    public class EpubWriter
    {
        public string Title = "Test Book";
        public string Author = "Tester";
        /// <summary>
        /// Each writer gets a fresh identifier, so separately written books never share one.
        /// </summary>
        public string Id = "urn:uuid:" + System.Guid.NewGuid().ToString();
        public int Version = 2;
        public string EbookType = "";
        public List<string> Chapters = new List<string>();
        public List<Color> Pictures = new List<Color>();
        public Size PictureSize = new Size(40, 60);
        public string ReadDirection = "";
        public bool EmptySubEntries = false;
        /// <summary>
        /// Written ahead of every chapter file, and public so a test can change or drop the
        /// declaration.
        /// </summary>
        public string ChapterDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

        public string write(string strPath)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(strPath)))
            {
                // Written first, since the EPUB container format requires mimetype to be the first
                // entry.
                add(zip, "mimetype", "application/epub+zip");
                add(zip, "META-INF/container.xml", "<?xml version=\"1.0\"?><container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles><rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>");

                StringBuilder manifest = new StringBuilder();
                StringBuilder spine = new StringBuilder();
                StringBuilder nav = new StringBuilder();
                // Pictures win over chapters. When any picture is set, Chapters is ignored and
                // there is one chapter per picture.
                int nCount = Pictures.Count > 0 ? Pictures.Count : Chapters.Count;

                for (int i = 1; i <= nCount; i++)
                {
                    string strBody;
                    if (Pictures.Count > 0)
                    {
                        // Picture i goes to images/p{i}.png, counting from 1. The third picture,
                        // for example, is p3.png, shown by ch3.xhtml.
                        add(zip, "OEBPS/images/p" + i + ".png", png(Pictures[i - 1], PictureSize));
                        manifest.Append("<item id=\"p" + i + "\" href=\"images/p" + i + ".png\" media-type=\"image/png\"/>");
                        strBody = "<img src=\"images/p" + i + ".png\" alt=\"\"/>";
                    }
                    else
                    {
                        strBody = Chapters[i - 1];
                    }
                    add(zip, "OEBPS/ch" + i + ".xhtml", ChapterDeclaration + "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>Chapter " + i + "</title></head><body>" + strBody + "</body></html>");
                    manifest.Append("<item id=\"ch" + i + "\" href=\"ch" + i + ".xhtml\" media-type=\"application/xhtml+xml\"/>");
                    spine.Append("<itemref idref=\"ch" + i + "\"/>");
                    // EPUB 3 lists chapters in nav.xhtml, EPUB 2 in NCX navPoints. Only the NCX
                    // form can carry the empty sub-entry, which shares its parent's playOrder.
                    if (Version == 3)
                        nav.Append("<li><a href=\"ch" + i + ".xhtml\">Chapter " + i + "</a></li>");
                    else
                        nav.Append("<navPoint id=\"n" + i + "\" playOrder=\"" + i + "\"><navLabel><text>Chapter " + i + "</text></navLabel><content src=\"ch" + i + ".xhtml\"/>" + (EmptySubEntries ? "<navPoint id=\"s" + i + "\" playOrder=\"" + i + "\"><navLabel><text/></navLabel><content src=\"ch" + i + ".xhtml#c" + i + "\"/></navPoint>" : "") + "</navPoint>");
                }

                // The cover is always a 40x60 SteelBlue picture, whatever the picture size.
                add(zip, "OEBPS/cover.png", png(Color.SteelBlue));
                // An empty EbookType or ReadDirection leaves its meta element out entirely rather
                // than writing an empty value.
                string strMeta = EbookType.Equals("") ? "" : "<meta name=\"ebook_type\" content=\"" + EbookType + "\"/>";
                strMeta += ReadDirection.Equals("") ? "" : "<meta name=\"ReadDirection\" content=\"" + ReadDirection + "\"/>";
                if (Version == 3)
                {
                    add(zip, "OEBPS/nav.xhtml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><html xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:epub=\"http://www.idpf.org/2007/ops\"><head><title>Contents</title></head><body><nav epub:type=\"toc\"><ol>" + nav + "</ol></nav></body></html>");
                    manifest.Append("<item id=\"nav\" href=\"nav.xhtml\" media-type=\"application/xhtml+xml\" properties=\"nav\"/><item id=\"cover\" href=\"cover.png\" media-type=\"image/png\" properties=\"cover-image\"/>");
                }
                else
                {
                    add(zip, "OEBPS/toc.ncx", "<?xml version=\"1.0\" encoding=\"utf-8\"?><ncx xmlns=\"http://www.daisy.org/z3986/2005/ncx/\" version=\"2005-1\"><head/><docTitle><text>" + Title + "</text></docTitle><navMap>" + nav + "</navMap></ncx>");
                    manifest.Append("<item id=\"ncx\" href=\"toc.ncx\" media-type=\"application/x-dtbncx+xml\"/><item id=\"cover\" href=\"cover.png\" media-type=\"image/png\"/>");
                }

                // The package version is written as "2.0" or "3.0". Only EPUB 2 names the NCX in
                // the spine's toc attribute.
                add(zip, "OEBPS/content.opf", "<?xml version=\"1.0\" encoding=\"utf-8\"?><package xmlns=\"http://www.idpf.org/2007/opf\" version=\"" + Version + ".0\" unique-identifier=\"bookid\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:title>" + Title + "</dc:title><dc:creator>" + Author + "</dc:creator><dc:publisher>Test Press</dc:publisher><dc:date>2020-01-02</dc:date><dc:identifier id=\"bookid\">" + Id + "</dc:identifier>" + strMeta + "</metadata><manifest>" + manifest + "</manifest><spine" + (Version == 3 ? "" : " toc=\"ncx\"") + ">" + spine + "</spine></package>");
            }
            return strPath;
        }

        public static byte[] png(Color color)
        {
            return png(color, new Size(40, 60));
        }

        public static byte[] png(Color color, Size size)
        {
            using (Bitmap bmp = new Bitmap(size.Width, size.Height))
            using (MemoryStream ms = new MemoryStream())
            {
                // The Graphics is disposed before saving, so the fill has been drawn into the
                // bitmap.
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private static void add(ZipOutputStream zip, string strName, string strText)
        {
            add(zip, strName, Encoding.UTF8.GetBytes(strText));
        }

        /// <summary>
        /// Each entry is opened, written whole and closed before the next one starts.
        /// </summary>
        private static void add(ZipOutputStream zip, string strName, byte[] data)
        {
            zip.PutNextEntry(new ZipEntry(strName));
            zip.Write(data, 0, data.Length);
            zip.CloseEntry();
        }
    }
}
