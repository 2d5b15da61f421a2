using System;
using System.Windows.Forms;
using LanneZa.Mgmt;
using LanneZa.Mypaper;
using LanneZa.Splash;
using LanneZa.Viewer;

namespace LanneZa
{
    static class Program
    {
        /// <summary>
        /// With no argument the splash loads the library and the shelf opens; with an .epub file
        /// the splash imports it and the viewer for its kind opens on it alone.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Manager mgr = Manager.getInstance();
            mgr.loadLocaleStringTable();

            if (args.Length > 0 && args[0].EndsWith(ConfigValue.m_defEpubFileExtention))
            {
                Application.Run(new SplashWnd(args[0]));

                if (mgr.mOneBook != null)
                {
                    if (mgr.mOneBook.isContentType_ImgBook())
                        Application.Run(new CatoonViewerForm());
                    else
                        Application.Run(new UViewerForm());
                }
            }
            else
            {
                Application.Run(new SplashWnd());
                Application.Run(new MyPaperForm());
            }
        }
    }
}
