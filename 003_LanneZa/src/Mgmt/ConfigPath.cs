/*
 * Builds, as static strings, the file and folder paths the program reads and writes. Locale tables
 * and downloads sit under the local application data folder. User data sits under DefUserDefPath
 * plus m_defCompanyNamePath, with per-account folders named by the user id. Static initializers
 * compute the first values from the Personal folder. loadUserDefaultPath may move DefUserDefPath
 * to a registry value, but the derived paths follow only when reInitPath runs afterwards.
 */
namespace LanneZa.Mgmt
{

    using System.Windows.Forms;
    using System;
    using Microsoft.Win32;

    class ConfigPath
    {

        public static string m_defCompanyNameKo = "예시회사";
        public static string m_defCompanyNamePath = "MivaLia2";

        /// <summary>
        /// Folder of the running executable; Manager looks up the bundled ULocales tables and
        /// firstRun.txt here.
        /// </summary>
        public static string m_defProcExePath = System.Windows.Forms.Application.StartupPath;

        /// <summary>
        /// Locale tables and downloads live in local app data under WelvaBexBooks, while user files
        /// live under DefUserDefPath\MivaLia2.
        /// </summary>
        public static string m_LocalAppDataRootPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)  + @"\" + "WelvaBexBooks" + @"\";
        public static string m_LocalePath = m_LocalAppDataRootPath + "ULocales" + @"\";
        public static string m_tmpPathRoot = m_LocalAppDataRootPath + "DownloadBook" + @"\";

        /// <summary>
        /// Root for all user paths. Static initializers run in textual order, so the fields below
        /// are built from the Personal folder. A later change to this field reaches them only
        /// through reInitPath.
        /// </summary>
        public static string DefUserDefPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);


        public static string m_defPathUser = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "ids" + @"\";
        public static string m_defPathRecentUser = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "ids" + @"\" + "recentUId.rid";
        public static string m_defPathResources = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "resources";
        /// <summary>
        /// Before any login the account folder is "pc", the same id initFirst uses when nobody is
        /// logged in.
        /// </summary>
        public static string m_defPathRoot = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "pc" + @"\";
        public static string m_defViewerUpdatePath = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "pc" + @"\" + "Update" + @"\";

        public static string m_defPathCategory = m_defPathRoot + @"category" + @"\";
        public static string m_defFilePreference = m_defPathCategory + @"pref.xml";
        /// <summary>
        /// Built from DefUserDefPath with a fixed "pc" folder rather than from m_defPathCategory.
        /// reInitPath does not rebuild it, so it keeps its type-initialization value under the
        /// Personal folder.
        /// </summary>
        public static string m_defFilePref_Paper = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "pc" + @"\" + "category" + @"\" + "PrefPaper.xml";
        public static string m_defFilePref_Shortcut = m_defPathCategory + @"PrefShortcut.xml";
        public static string m_defPathBook = m_defPathRoot + @"Books" + @"\";
        /// <summary>
        /// Like m_defFilePref_Paper, this is fixed to the "pc" folder and is not rebuilt by
        /// reInitPath. m_defPathBook, by contrast, follows the account id.
        /// </summary>
        public static string m_defPathBook_PC = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "pc" + @"\" + "Books" + @"\";
        


        public static string m_tmpPathLog = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "Log" + @"\";

        public static string m_tmpFileLog = m_tmpPathLog + @"mivalia.log";

        public static string mUserCategoryPath = m_defPathRoot + @"category" + @"\" + @"User";
        public static string mUserCategoryFile = mUserCategoryPath + @"\" + @"userCate.xml";
        public static string m_UserCategoryPCFile = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "pc" + @"\" + "category" + @"\" + "pc.xml";


        /// <summary>
        /// Shared paths are always rebuilt. Per-user paths are rebuilt only for a non-empty
        /// MivaliaId and otherwise keep their previous values. Example: DefUserDefPath "C:\Docs"
        /// and id "pc" give "C:\Docs\MivaLia2\pc\category\pref.xml".
        /// </summary>
        public static void reInitPath(Manager mgr)
        {
            m_defPathUser = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "ids" + @"\";
            m_defPathRecentUser = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "ids" + @"\" + "recentUId.rid";
            m_defPathResources = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "resources";

            m_defViewerUpdatePath = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "pc" + @"\" + "Update" + @"\";

            m_tmpPathLog = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + "Log" + @"\";
            m_tmpFileLog = m_tmpPathLog + "mivalia.log";

            // Uses the literal folder name instead of m_defCompanyNamePath, so the two agree only
            // while that field keeps its initial value. The file stays in the "pc" folder whatever
            // account is active.
            m_UserCategoryPCFile = DefUserDefPath + @"\" + "MivaLia2" + @"\" + "pc" + @"\" + "category" + @"\" + "pc.xml";


            // An empty id, which logOut leaves behind, keeps the previous account's per-user paths
            // unchanged.
            if (mgr.MivaliaId.Equals(""))
                return;

            m_defPathRoot = DefUserDefPath + @"\" + m_defCompanyNamePath + @"\" + mgr.MivaliaId + @"\";
            m_defPathCategory = m_defPathRoot + @"category" + @"\";
            m_defFilePreference = m_defPathCategory + @"pref.xml";
            m_defFilePref_Shortcut = m_defPathCategory + @"PrefShortcut.xml";
            m_defPathBook = m_defPathRoot + @"Books" + @"\";

            mUserCategoryPath = m_defPathRoot + @"category" + @"\" + @"User";
            mUserCategoryFile = mUserCategoryPath + @"\" + @"userCate.xml";

        }

        /// <summary>
        /// Sets DefUserDefPath from the BookRootPath registry value under the current user,
        /// creating the key chain if it is absent. A missing value converts to "". A blank or
        /// whitespace-only value, or any registry error, falls back to the Personal folder. Only
        /// DefUserDefPath changes here; reInitPath must run afterwards for the derived paths to
        /// follow.
        /// </summary>
        public static void loadUserDefaultPath()
        {
            //경로설정
            string keyName = "BookRootPath";

            try
            {
                RegistryKey keyExplorer = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("MivaLia").CreateSubKey("PCViewer");
                string strPath = Convert.ToString(keyExplorer.GetValue(keyName));

                strPath = strPath.Trim();

                if (strPath.Equals(""))
                {
                    DefUserDefPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    DefUserDefPath = strPath;
                }
            }
            catch (Exception e)
            {
                DefUserDefPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        /// <summary>
        /// Writes the root to the same registry value that loadUserDefaultPath reads, and returns
        /// false on any exception. It does not change DefUserDefPath for the running process.
        /// </summary>
        public static bool saveUserDefaultPath(string strPath)
        {
            try
            {
                string keyName = "BookRootPath";

                RegistryKey keyExplorer = Registry.CurrentUser.CreateSubKey("SOFTWARE").CreateSubKey("MivaLia").CreateSubKey("PCViewer");
                keyExplorer.SetValue(keyName, strPath);
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

    }
}
