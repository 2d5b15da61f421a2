using System;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanneZa.Tests
{
    /// <summary>
    /// Every test class derives from this: the first use empties the test host's HOME (set by
    /// test.runsettings with MONO_IOMAP), where "My Documents" and the application data live.
    /// </summary>
    public abstract class TestEnv
    {
        public static readonly string Home;

        static TestEnv()
        {
            Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Assert.Equal("/tmp/lanneza-tests-home", Home);
            if (Directory.Exists(Home))
                Directory.Delete(Home, true);
            Directory.CreateDirectory(Home);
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
