using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using LanneZa.Mgmt;

namespace LanneZa.Tests
{
    /// <summary>
    /// The book service stand-in on a free port of this machine, serving a copy of the sample data
    /// folder (so a test may change it), with the program's service addresses pointed at it.
    /// </summary>
    public sealed class BookService : IDisposable
    {
        public readonly string DataFolder;
        public readonly string Url;
        private readonly ContentServer.BookServer mServer;

        public BookService()
        {
            DataFolder = TestEnv.newFolder();
            copyFolder(Path.Combine(repoRoot(), "stubs", "ContentServer", "data"), DataFolder);

            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            mServer = new ContentServer.BookServer(nPort, DataFolder);
            mServer.start();
            new Thread(mServer.run) { IsBackground = true }.Start();

            Url = "http://127.0.0.1:" + nPort;
            pointAt(Url);
        }

        /// <summary>
        /// Rebuilds every ConfigServerPath address on another service root, as App.config's
        /// ServerUrl would.
        /// </summary>
        public static void pointAt(string strUrl)
        {
            string strOld = ConfigServerPath.m_defMivaLiaUrl;
            foreach (FieldInfo field in typeof(ConfigServerPath).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                field.SetValue(null, strUrl + ((string)field.GetValue(null)).Substring(strOld.Length));
            }
        }

        public static string repoRoot()
        {
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(strDir, "LanneZa.csproj")))
                strDir = Path.GetDirectoryName(strDir.TrimEnd(Path.DirectorySeparatorChar));
            return strDir;
        }

        private static void copyFolder(string strFrom, string strTo)
        {
            foreach (string strDir in Directory.GetDirectories(strFrom, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(strDir.Replace(strFrom, strTo));
            foreach (string strFile in Directory.GetFiles(strFrom, "*", SearchOption.AllDirectories))
                File.Copy(strFile, strFile.Replace(strFrom, strTo), true);
        }

        public void Dispose()
        {
            mServer.stop();
            pointAt("http://127.0.0.1:1");
        }
    }
}
