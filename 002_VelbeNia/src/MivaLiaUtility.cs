/*
 * Static wrappers around System.Web.HttpUtility URL encoding; the manifest parsers decode each
 * href through urlDecode.
 */
namespace VelbeNia
{
    public class MivaLiaUtility
    {
                
       
        public static string urlEncode(string strData)
        {
            return System.Web.HttpUtility.UrlEncode(strData);
        }
        public static string urlDecode(string strData)
        {
            return System.Web.HttpUtility.UrlDecode(strData);
        }
    }
}
