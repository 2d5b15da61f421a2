using System;
using System.Configuration;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// Addresses of the book service, all built from the one appSettings value ServerUrl
    /// (App.config), so that a run points at the service it is given.
    /// </summary>
    class ConfigServerPath
    {
        public static string m_defMivaLiaUrl = ConfigurationManager.AppSettings["ServerUrl"].TrimEnd('/');
        public static string m_defMivaLiaUrl_IndexPage = m_defMivaLiaUrl + "/index.html";
        public static string m_defUserRegUrl = m_defMivaLiaUrl + "/member/join.html";
        public static string m_defUrlHelp = m_defMivaLiaUrl + "/help.html";
        public static string m_defLogin = m_defMivaLiaUrl + "/api/login";
        public static string m_defMyPaper = m_defMivaLiaUrl + "/api/mypaper";
        public static string m_defBookInfo = m_defMivaLiaUrl + "/api/bookinfo";
        public static string m_defDownloadBook = m_defMivaLiaUrl + "/api/download";
        public static string m_defProdGrpList = m_defMivaLiaUrl + "/api/prodgrplist";
        public static string m_defBuyBook_PrepareDetail = m_defMivaLiaUrl + "/store/basket?basket=";
        public static string m_defDownloadPath_Noti = m_defMivaLiaUrl + "/api/noti";
        public static string m_defDownloadPath_RO = m_defMivaLiaUrl + "/api/ro";
        public static string m_defDownloadPath_ServerTime = m_defMivaLiaUrl + "/api/servertime";
        public static string m_defLocaleTableInfo = m_defMivaLiaUrl + "/locale/Locales.xml";
        public static string m_defLocaleTableRootPath = m_defMivaLiaUrl + "/locale/";
    }
}
