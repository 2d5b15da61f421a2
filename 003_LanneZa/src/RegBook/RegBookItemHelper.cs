using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace LanneZa.RegBook
{
    /// <summary>
    /// Unpacks a book file (EPUB is a zip) into its book folder.
    /// </summary>
    class RegBookItemHelper
    {
        /// <summary>
        /// Extracts every entry of the zip into destFolder, with the password when one is given;
        /// creates destFolder first when bCreateFolder is set. Errors propagate to the caller.
        /// </summary>
        public static void unzipFolder(string strZipPath, string strDestFolder, string strPassword, bool bCreateFolder)
        {
            if (bCreateFolder && !Directory.Exists(strDestFolder))
                Directory.CreateDirectory(strDestFolder);

            FastZip fastZip = new FastZip();
            if (!string.IsNullOrEmpty(strPassword))
                fastZip.Password = strPassword;

            fastZip.ExtractZip(strZipPath, strDestFolder, null);
        }
    }
}
