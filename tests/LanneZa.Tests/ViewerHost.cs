using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Viewer;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// Opens a test-made EPUB in the text viewer as the shelf does (metadata, the manager's current
    /// book, UViewerForm(book, shelf)) and pumps the message loop until the stand-in browser's
    /// answers have arrived. Message boxes and dialogs that come up meanwhile are recorded and
    /// handed to the test or closed.
    /// </summary>
    public class ViewerHost : IDisposable
    {
        public UViewerForm Form;
        public Book Book;
        public List<string> Messages = new List<string>();
        private Dictionary<string, Action<Form>> m_dicDialog = new Dictionary<string, Action<Form>>();
        private Timer m_Timer = new Timer();
        private string m_strPath = null;

        public ViewerHost()
        {
            m_Timer.Interval = 50;
            m_Timer.Tick += delegate { handleDialogs(); };
            m_Timer.Start();
            Manager.getInstance().saveUserLocale("ko");
            Manager.getInstance().loadLocaleStringTable();
        }

        public static EpubWriter book(int nVersion, int nChapters)
        {
            EpubWriter epub = new EpubWriter();
            epub.Version = nVersion;
            epub.Title = "Reader v" + nVersion;
            for (int i = 1; i <= nChapters; i++)
            {
                StringBuilder sb = new StringBuilder("<h1 id=\"c" + i + "\">Chapter " + i + "</h1>");
                for (int p = 1; p <= 30; p++)
                    sb.Append("<p" + (p == (i == 1 ? 3 : 25) ? " id=\"deep" + i + "\"" : "") + ">Paragraph " + p + " of chapter " + i + " tells a plain story of rivers and hills. " + (p == 20 ? "A lantern glows here. " : "") + "The end of the paragraph comes after some more words.</p>");
                if (i == 1)
                    sb.Append("<p><a href=\"ch2.xhtml#deep2\">to two</a> <a href=\"#deep1\">to deep</a> <a href=\"http://example.com/x\">outside</a></p>");
                epub.Chapters.Add(sb.ToString());
            }
            return epub;
        }

        public Book import(EpubWriter epub)
        {
            Manager mgr = Manager.getInstance();
            mgr.initFirst("");
            Book = BoolRegister.regItem("", mgr, epub.write(Path.Combine(TestEnv.newFolder(), "book.epub")), 120, 160);
            Assert.NotNull(Book);
            return Book;
        }

        /// <summary>
        /// The book as the shelf loads it on the next start: the PC shelf saved and read back.
        /// </summary>
        public Book reload()
        {
            Manager mgr = Manager.getInstance();
            Category pc = mgr.getBookContainer().getBPaper()[0];
            if (!pc.getBookItemList().Contains(Book))
                pc.addBookItem(0, Book);
            Assert.True(pc.savePC());
            Container container = new Container();
            container.load(mgr, null);
            return container.getBPaper()[0].getBookItemList().Find(b => b.getKey().Equals(Book.getKey()));
        }

        /// <summary>
        /// A key press on the page as it arrives: the key routing first, then the page itself.
        /// </summary>
        public void key(Keys keys)
        {
            Control browser = Panel.getBrowser();
            Message msg = Message.Create(browser.Handle, 0x100, (IntPtr)keys, IntPtr.Zero);     // WM_KEYDOWN
            if (browser.PreProcessMessage(ref msg))
                pump(600);
            else
                call(browser, "WndProc", msg);
        }

        /// <summary>
        /// A left-button press, optional drag and release on the page, in browser coordinates.
        /// </summary>
        public void mouse(int x1, int y1, int x2, int y2)
        {
            object browser = Panel.getBrowser();
            call(browser, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            call(browser, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            call(browser, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        public void menu(string strMenu, string strItem)
        {
            call(Form, strMenu + "_ItemClicked", null, new ToolStripItemClickedEventArgs((ToolStripItem)TestEnv.field(Form, strItem)));
        }

        /// <summary>
        /// Opens the book with a click on its cover in the shelf window.
        /// </summary>
        public UViewerForm open(Book book)
        {
            Form = clickCover(book);
            Book = Form.m_BookItem;
            pumpUntil(() => Panel.getOpenBookInfo().PageTotalSize > 0 && Panel.isChangablePage() && browserShown());
            pump(400);
            return Form;
        }

        /// <summary>
        /// The viewer that a click on the book's cover in the shelf window opens, or null.
        /// </summary>
        public UViewerForm clickCover(Book book)
        {
            Manager.getInstance().mViewerFormList.Clear();
            LanneZa.Mypaper.MyPaperForm shelf = TestEnv.newShelf();
            call(shelf, "BookItemView_MouseUp", new LanneZa.Mypaper.BookItemView(book, Manager.getInstance(), 1, 1), new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            return (UViewerForm)Manager.getInstance().mViewerFormList.Find(f => f is UViewerForm);
        }

        /// <summary>
        /// Opens the viewer on the book the way the shelf does once its rights check has passed.
        /// </summary>
        public UViewerForm openViewer(Book book)
        {
            Book = book;
            book.loadMetadata();
            Manager.getInstance().setBookItem(book, 0);
            Form = new UViewerForm(book, null);
            Manager.getInstance().addViewerForm(Form);
            Form.Show();
            pumpUntil(() => Panel.getOpenBookInfo().PageTotalSize > 0 && Panel.isChangablePage() && Info.NodeData != null && browserShown());
            pump(400);
            return Form;
        }

        public UContentPanel Panel
        {
            get { return (UContentPanel)TestEnv.field(Form, "CurrentPanel"); }
        }

        public OpenBookInfo Info
        {
            get { return Panel.getOpenBookInfo(); }
        }

        private bool browserShown()
        {
            return Panel.getBrowser().Location.X == 0;
        }

        /// <summary>
        /// An iexplore on the PATH that writes each address it is given to the returned log file.
        /// </summary>
        public string browserLog()
        {
            m_strPath = Environment.GetEnvironmentVariable("PATH");
            string strFolder = TestEnv.newFolder();
            string strLog = Path.Combine(strFolder, "opened.log");
            File.WriteAllText(Path.Combine(strFolder, "iexplore"), "#!/bin/sh\necho \"$@\" >> " + strLog + "\n");
            Process.Start("chmod", "+x " + Path.Combine(strFolder, "iexplore")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", strFolder + ":" + m_strPath);
            return strLog;
        }

        public static string read(string strLog)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!File.Exists(strLog) && sw.ElapsedMilliseconds < 5000)
                System.Threading.Thread.Sleep(50);
            System.Threading.Thread.Sleep(100);
            return File.Exists(strLog) ? File.ReadAllText(strLog) : "";
        }

        public void onDialog(string strTypeName, Action<Form> action)
        {
            m_dicDialog[strTypeName] = action;
        }

        private void handleDialogs()
        {
            foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(System.Windows.Forms.Application.OpenForms)))
            {
                string strName = f.GetType().Name;
                Action<Form> action;
                if (m_dicDialog.TryGetValue(strName, out action))
                {
                    m_dicDialog.Remove(strName);
                    action(f);
                }
                else if (strName.Equals("MessageBoxForm"))
                {
                    Messages.Add(f.Text + ": " + textOf(f));
                    f.Close();
                }
            }
        }

        private static string textOf(Control c)
        {
            FieldInfo fi = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi == null ? "" : (string)fi.GetValue(c);
        }

        public void pump(int nMs)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < nMs)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        public void pumpUntil(Func<bool> done)
        {
            Assert.True(TestEnv.pump(done, 10000), "timed out waiting for the viewer");
        }

        /// <summary>
        /// Calls a handler or method of the form by name as its event would, then lets the answers in.
        /// </summary>
        public object call(object target, string strName, params object[] args)
        {
            MethodInfo mi = null;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (m.Name.Equals(strName) && m.GetParameters().Length == args.Length)
                    mi = m;
            object ret = mi.Invoke(target, args);
            pump(600);
            return ret;
        }

        /// <summary>
        /// The first label under the control whose text contains the given text.
        /// </summary>
        public static Label label(Control parent, string strText)
        {
            foreach (Control c in parent.Controls)
            {
                Label found = c as Label;
                if (found != null && found.Text.Contains(strText))
                    return found;
                found = label(c, strText);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Ink pixels (darker than mid grey) of a control drawn off screen inside a rectangle.
        /// </summary>
        public static int ink(Control c, System.Drawing.Rectangle rc)
        {
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, c.Width, c.Height));
                int n = 0;
                for (int x = rc.Left; x < rc.Right; x++)
                    for (int y = rc.Top; y < rc.Bottom; y++)
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) n++;
                return n;
            }
        }

        public void close()
        {
            if (Form != null && !Form.IsDisposed)
            {
                Form.Close();
                pump(200);
            }
        }

        public void Dispose()
        {
            close();
            // The next test's manager starts again from the default preferences.
            File.Delete(ConfigPath.m_defFilePreference);
            if (m_strPath != null)
                Environment.SetEnvironmentVariable("PATH", m_strPath);
            m_Timer.Stop();
            m_Timer.Dispose();
        }
    }
}
