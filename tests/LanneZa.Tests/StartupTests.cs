/*
 * Tests the program's start-up. They check that the string table follows the locale code stored in
 * the registry, and that every id the sources ask for is in both XML tables. They also run the
 * program's entry point and check that it shows the shelf or opens a book's viewer. While the
 * entry point's message loop runs, a WinForms timer looks through the open forms and closes them,
 * which lets the invoked entry point return. The tests share the Manager singleton, the registry
 * value and the ConfigPath paths, and they run one at a time as TestEnv sets up.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using LanneZa.Mgmt;
using LanneZa.Splash;
using LanneZa.Viewer;
using Microsoft.Win32;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The start, and the resources and string tables every window reads.
    /// </summary>
    public class StartupTests : TestEnv
    {
        /// <summary>
        /// CreateSubKey opens each key when it already exists, so a repeated call only overwrites
        /// LocaleCode.
        /// </summary>
        private static void setLocale(string strCode)
        {
            Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("WelvaBexBooks").CreateSubKey("PCViewer").SetValue("LocaleCode", strCode);
        }

        [Fact]
        public void stringTable_followsChosenLanguage()
        {
            Manager mgr = Manager.getInstance();
            // A first run: the marker beside the program has the tables copied.
            File.WriteAllText(Path.Combine(ConfigPath.m_defProcExePath, "firstRun.txt"), "");

            // Loading Korean and then English on the same manager checks that a second load
            // replaces the first table rather than keeping it.
            setLocale("ko");
            Assert.True(mgr.loadLocaleStringTable());
            Assert.Equal("목차", mgr.getStringTable(7509));
            Assert.True(File.Exists(ConfigPath.m_LocalePath + "StringTable_ko.xml"));

            setLocale("en");
            Assert.True(mgr.loadLocaleStringTable());
            Assert.Equal("Contents", mgr.getStringTable(7509));
        }

        /// <summary>
        /// Every string-table id the sources ask for (literals, decimal or hex, and the ST and
        /// StringTable constants) is in both tables.
        /// </summary>
        [Fact]
        public void stringTables_holdEveryIdTheCodeUses()
        {
            HashSet<int> ids = new HashSet<int>();
            // The lazy group takes the argument text up to the first ')' that is followed by one
            // of ; , ) + or '.'. For example, "getStringTable(0x1D4F);" gives "0x1D4F", which
            // parses as 7503. An argument that only names a constant gives no literal; the field
            // scan below covers those.
            Regex call = new Regex(@"getStringTable\(\s*([^;]*?)\)\s*[;,)+.]");
            // The word boundaries skip digits inside identifiers, such as the 1 in X1.
            Regex literal = new Regex(@"\b(0x[0-9a-fA-F]+|\d+)\b");
            foreach (string strFile in Directory.GetFiles(Path.Combine(BookService.repoRoot(), "003_LanneZa", "src"), "*.cs", SearchOption.AllDirectories))
            {
                foreach (Match m in call.Matches(File.ReadAllText(strFile)))
                {
                    // A hex literal is parsed in base 16 and any other in base 10. A value beyond
                    // int range makes the test throw.
                    foreach (Match n in literal.Matches(m.Groups[1].Value))
                        ids.Add(n.Value.StartsWith("0x") ? System.Convert.ToInt32(n.Value, 16) : int.Parse(n.Value));
                }
            }
            // Each public static field is unboxed as int, so a field of any other type makes the
            // test throw InvalidCastException.
            foreach (System.Type type in new System.Type[] { typeof(ST), typeof(StringTable) })
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    ids.Add((int)field.GetValue(null));
            }

            foreach (string strCode in new string[] { "ko", "en" })
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(BookService.repoRoot(), "003_LanneZa", "ULocales", "StringTable_" + strCode + ".xml"));
                HashSet<int> tableIds = new HashSet<int>();
                // Every Str element needs a numeric id attribute, or int.Parse throws.
                foreach (XmlElement str in doc.DocumentElement.SelectNodes("Str"))
                    tableIds.Add(int.Parse(str.GetAttribute("id")));

                // Id 0 is never required to be in a table.
                ids.ExceptWith(new int[] { 0 });
                // The assertion is made on the list of missing ids, so a failure shows which ones
                // they are.
                Assert.Empty(new List<int>(ids).FindAll(id => !tableIds.Contains(id)));
            }
        }

        /// <summary>
        /// Started plainly, the program shows the splash, then the shelf with the PC books.
        /// </summary>
        [Fact]
        public void start_showsShelfWithPcBooks()
        {
            Manager mgr = Manager.getInstance();
            // Without the remembered user and with the paths reloaded, the start below runs as a
            // plain start.
            File.Delete(ConfigPath.m_defPathRecentUser);
            ConfigPath.loadUserDefaultPath();
            mgr.initFirst("");
            EpubWriter epub = new EpubWriter();
            epub.Title = "Shelved Before";
            epub.Chapters.Add("<p>Text.</p>");
            LanneZa.BookItems.Book book = LanneZa.BookItems.BoolRegister.regItem("", mgr, epub.write(Path.Combine(newFolder(), "pc.epub")), 120, 160);
            // The first category is the PC shelf that savePC writes.
            LanneZa.BookItems.Category pc = mgr.getBookContainer().getBPaper()[0];
            pc.addBookItem(0, book);
            pc.savePC();
            // As at a new start: the shelf is read again from its files.
            mgr.getBookContainer().Dispose();

            List<string> listSeen = new List<string>();
            int nTicks = 0;
            // A WinForms timer ticks on the UI thread, so it only fires while a message loop runs,
            // here the one the entry point starts.
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                // Iterating over a copy lets forms be closed during the loop without changing the
                // collection being enumerated.
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    // The first-run help opens over the shelf; the shelf is read once it is gone
                    // and closed on the tick after.
                    if (form is LanneZa.Mypaper.HelpUI.MyPaperHelpForm)
                    {
                        form.Close();
                        return;
                    }
                }
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    // Because of short-circuiting, nTicks only counts ticks on which the shelf is
                    // visible. The third such tick collects the titles and the fourth closes the
                    // shelf, which ends the loop. A tick that closes the help form returns early
                    // and counts nothing.
                    if (form is LanneZa.Mypaper.MyPaperForm && form.Visible && ++nTicks >= 3)
                    {
                        if (nTicks == 3)
                            collectTitles(form, listSeen);
                        else
                            form.Close();
                    }
                }
            };
            timer.Start();

            // Main runs synchronously with no arguments and returns only after its loop has ended.
            typeof(Manager).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            timer.Stop();

            Assert.Contains("Shelved Before", listSeen);
        }

        private static void collectTitles(Control parent, List<string> listTitles)
        {
            // Each nested control is searched depth-first, and every BookItemView that holds a
            // book adds its title.
            foreach (Control control in parent.Controls)
            {
                LanneZa.Mypaper.BookItemView view = control as LanneZa.Mypaper.BookItemView;
                if (view != null && view.mBook != null)
                    listTitles.Add(view.mBook.getTitle());
                collectTitles(control, listTitles);
            }
        }

        /// <summary>
        /// Started with an image book's file, the program imports it behind the splash and opens
        /// it alone in the comic viewer; an EPUB 3 text book opens in the text viewer.
        /// </summary>
        [Fact]
        public void start_withEPubFile_opensItInItsViewer()
        {
            EpubWriter epub = new EpubWriter();
            epub.Title = "Started Comic";
            epub.EbookType = "01";
            epub.Pictures.Add(Color.Red);
            epub.Pictures.Add(Color.Blue);
            string strFile = epub.write(Path.Combine(newFolder(), "start.epub"));

            List<string> listOpened = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 300;
            // Each viewer is recorded under its type name together with the title of the manager's
            // mOneBook, and then closed so that the invoked entry point can return.
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (form is CatoonViewerForm || form is UViewerForm)
                    {
                        if (form is UViewerForm)
                        {
                            // An EPUB 3 book's TOC panel lists its nav document's labels.
                            call(form, "Menu_Toc_Click", null, null);
                            // This records whether the TOC panel holds a label that contains
                            // "Chapter 1".
                            listOpened.Add("TOC:" + (ViewerHost.label((Panel)field(form, "mTocView"), "Chapter 1") != null));
                        }
                        listOpened.Add(form.GetType().Name + ":" + Manager.getInstance().mOneBook.getTitle());
                        form.Close();
                    }
                }
            };
            timer.Start();

            typeof(Manager).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { strFile } });
            // This makes a version 3 book with two chapters, titled "Reader v3".
            EpubWriter text = ViewerHost.book(3, 2);
            typeof(Manager).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { text.write(Path.Combine(newFolder(), "start3.epub")) } });
            timer.Stop();

            // The text viewer's TOC entry comes before its type entry because it is added first
            // within the same tick.
            Assert.Equal(new string[] { "CatoonViewerForm:Started Comic", "TOC:True", "UViewerForm:Reader v3" }, listOpened.ToArray());

            // A file that is not an EPUB opens nothing, and the program ends quietly.
            strFile = Path.Combine(newFolder(), "notabook.epub");
            File.WriteAllText(strFile, "not a book");
            typeof(Manager).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { strFile } });
            // The timer is already stopped, so this call has to return without the test closing
            // any form, and the list stays at three entries.
            Assert.Equal(3, listOpened.Count);
        }
    }

    /// <summary>
    /// Gives FormCollection a typed enumeration, so that its forms can be copied into a
    /// List&lt;Form&gt; before some of them are closed.
    /// </summary>
    static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
                yield return form;
        }
    }
}
