using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanneZa.Tests
{
    /// <summary>
    /// Every test class derives from this: the first use empties the test host's HOME (obj/testhome,
    /// set with MONO_IOMAP by the run settings the test project writes), where "My Documents" and
    /// the application data live.
    /// </summary>
    public abstract class TestEnv
    {
        public static readonly string Home;

        static TestEnv()
        {
            Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Assert.EndsWith("/obj/testhome", Home);
            if (Directory.Exists(Home))
                Directory.Delete(Home, true);
            Directory.CreateDirectory(Home);

            // The program reads its string tables and marker files beside its exe; here that is
            // the test output folder, not the test host's.
            LanneZa.Mgmt.ConfigPath.m_defProcExePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        }

        /// <summary>
        /// Each test starts as the program does: no shelf read yet and no login remembered.
        /// </summary>
        protected TestEnv()
        {
            LanneZa.Mgmt.Manager.getInstance().getBookContainer().Dispose();
            File.Delete(LanneZa.Mgmt.ConfigPath.m_defPathRecentUser);
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up; answers whether it
        /// holds.
        /// </summary>
        public static bool pump(Func<bool> until, int nMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(nMs);
            while (!until() && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return until();
        }

        /// <summary>
        /// A field of one of the program's objects, public or not, by name.
        /// </summary>
        public static object field(object target, string strName)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo fi = type.GetField(strName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                    return fi.GetValue(target);
            }
            throw new MissingFieldException(strName);
        }

        /// <summary>
        /// Calls a method of one of the program's objects, public or not, by name and argument
        /// count, as its event would.
        /// </summary>
        public static object call(object target, string strName, params object[] args)
        {
            foreach (MethodInfo mi in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (mi.Name.Equals(strName) && mi.GetParameters().Length == args.Length)
                    return mi.Invoke(target, args);
            }
            throw new MissingMethodException(strName);
        }

        /// <summary>
        /// The shelf, with its one-shot notice check off (the notice is another job's): its timer
        /// outlives the form and would open the notice in a later test.
        /// </summary>
        public static LanneZa.Mypaper.MyPaperForm newShelf()
        {
            LanneZa.Mypaper.MyPaperForm form = new LanneZa.Mypaper.MyPaperForm();
            ((System.Windows.Forms.Timer)field(form, "mNotiTimerLoad")).Stop();
            return form;
        }

        /// <summary>
        /// Runs act and answers the message box it shows; returns that box's text, or null.
        /// </summary>
        public static string answerMessageBox(Action act)
        {
            string strText = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                {
                    if (f.GetType().Name.Equals("MessageBoxForm"))
                    {
                        timer.Stop();
                        strText = (string)field(f, "msgbox_text");
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            act();
            timer.Stop();
            return strText;
        }

        /// <summary>
        /// A new folder under the test home.
        /// </summary>
        public static string newFolder()
        {
            string strPath = Path.Combine(Home, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPath);
            return strPath;
        }
    }
}
