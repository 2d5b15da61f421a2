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
