using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// File, path, time and text helpers shared by the reader. Paths may mix '\' and '/'.
    /// </summary>
    static class Utility
    {
        public static void createDirectory(string strPath)
        {
            if (!Directory.Exists(strPath))
                Directory.CreateDirectory(strPath);
        }

        public static bool existFile(string strPath)
        {
            return File.Exists(strPath);
        }

        public static bool deleteFile(string strPath)
        {
            try
            {
                if (File.Exists(strPath))
                    File.Delete(strPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a folder with all it holds, or a single file when given a file path.
        /// </summary>
        public static void deleteFileAll(string strPath)
        {
            if (Directory.Exists(strPath))
                Directory.Delete(strPath, true);
            else
                deleteFile(strPath);
        }

        /// <summary>
        /// Splits an address or path ("file:///C:/a/b.html", "C:\a\b.html") into its folder and
        /// file name, both with '\' separators and no trailing separator on the folder.
        /// </summary>
        public static void extractFileInfos(out string strFolder, out string strFile, string strUrl)
        {
            string strPath = strUrl;

            if (strPath.StartsWith("file:///"))
                strPath = strPath.Substring("file:///".Length);

            int nQuery = strPath.IndexOfAny(new char[] { '#', '?' });
            if (nQuery > -1)
                strPath = strPath.Substring(0, nQuery);

            strPath = strPath.Replace('/', '\\');
            strFolder = extractFilePath(strPath).TrimEnd('\\');
            strFile = extractFileName(strPath);
        }

        public static string extractFileName(string strPath)
        {
            int n = strPath.LastIndexOfAny(new char[] { '\\', '/' });
            return strPath.Substring(n + 1);
        }

        /// <summary>
        /// The folder part of a path, with its trailing separator.
        /// </summary>
        public static string extractFilePath(string strPath)
        {
            int n = strPath.LastIndexOfAny(new char[] { '\\', '/' });
            return strPath.Substring(0, n + 1);
        }

        /// <summary>
        /// Now, in a form DateTime.Parse reads back; also the id of bookmarks, highlights and memos.
        /// </summary>
        public static string getDatatime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        public static string getKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        public static List<string> parseTokenStringBySlash(string strPath)
        {
            List<string> listToken = new List<string>();

            foreach (string strToken in strPath.Split(new char[] { '\\', '/' }))
            {
                if (!strToken.Equals(""))
                    listToken.Add(strToken);
            }

            return listToken;
        }

        /// <summary>
        /// Resolves src, relative to the folder whose parts are listRootPath, to an absolute path
        /// with '\' separators; "../" steps up a part.
        /// </summary>
        public static string makeAbsolutePath(List<string> listRootPath, string strBaseFolder, string strSrc)
        {
            List<string> listPath = new List<string>(listRootPath);

            foreach (string strToken in parseTokenStringBySlash(strSrc))
            {
                if (strToken.Equals(".."))
                {
                    if (listPath.Count > 0)
                        listPath.RemoveAt(listPath.Count - 1);
                }
                else if (!strToken.Equals("."))
                {
                    listPath.Add(strToken);
                }
            }

            string strPath = string.Join("\\", listPath.ToArray());
            if (strBaseFolder.StartsWith("\\") || strBaseFolder.StartsWith("/"))
                strPath = "\\" + strPath;

            return strPath;
        }

        /// <summary>
        /// Saves a PNG of the image at src scaled into w x h.
        /// </summary>
        public static void saveThumbImage(string strSrc, string strDst, int nWidth, int nHeight)
        {
            using (FileStream fs = new FileStream(strSrc, FileMode.Open, FileAccess.Read))
            using (Image src = Image.FromStream(fs))
            using (Bitmap thumb = new Bitmap(nWidth, nHeight))
            {
                using (Graphics g = Graphics.FromImage(thumb))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(src, 0, 0, nWidth, nHeight);
                }
                using (FileStream fsDst = File.Create(strDst))
                    thumb.Save(fsDst, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Breaks text into lines that fit the width in the given font, at spaces where it can,
        /// and measures the block.
        /// </summary>
        public static StringCollections getWordwrapped(string strText, Control control, int nWidth, Font font)
        {
            StringCollections sc = new StringCollections();

            using (Graphics g = control.CreateGraphics())
            {
                foreach (string strPara in strText.Replace("\r", "").Split('\n'))
                {
                    string strLine = "";

                    foreach (string strWord in strPara.Split(' '))
                    {
                        string strNext = strLine.Equals("") ? strWord : strLine + " " + strWord;

                        if (!strLine.Equals("") && g.MeasureString(strNext, font).Width > nWidth)
                        {
                            sc.mStringList.Add(strLine);
                            strLine = strWord;
                        }
                        else
                        {
                            strLine = strNext;
                        }
                    }
                    sc.mStringList.Add(strLine);
                }

                foreach (string strLine in sc.mStringList)
                {
                    SizeF size = g.MeasureString(strLine, font);
                    sc.mWidth = Math.Max(sc.mWidth, size.Width);
                    sc.mLineHeight = Math.Max(sc.mLineHeight, size.Height);
                }
                sc.mHeight = sc.mLineHeight * sc.mStringList.Count;
            }

            return sc;
        }
    }
}
