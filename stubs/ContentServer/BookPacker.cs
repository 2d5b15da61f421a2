// Part of the book service stand-in (see Program.cs): makes the encrypted copy of a DRM book
// that one buyer downloads on one device.

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using UData9Lib;

namespace ContentServer
{
    /// <summary>
    /// Makes the copy of a DRM book that one buyer gets on one device, the way the reader opens it:
    /// - EPUB: the ZIP stays readable (container, package file, NCX, nav document and styles are
    ///   plain, so the reader can register the book), and each chapter (XHTML) and each picture
    ///   inside is encrypted on its own with getRightsKey(drm, userId, identKey, deviceId), where
    ///   identKey is the EPUB's unique identifier (the reader keeps it as the book's ident key).
    /// - PDF: the whole file is encrypted with getRightsKey(drm, "", cid, deviceId), the key the
    ///   shelf hands to the PDF viewer.
    /// </summary>
    public class BookPacker
    {
        public static byte[] packPdf(byte[] pdf, string strDrm, string strCid, string strDeviceId)
        {
            string strKey = "";
            Data9.getRightsKey(out strKey, strDrm, "", strCid, strDeviceId);

            byte[] cipher = null;
            Data9.encryptBytes(out cipher, pdf, strKey);

            return cipher;
        }

        public static byte[] packEpub(byte[] epub, string strDrm, string strUserId, string strDeviceId)
        {
            using (ZipArchive src = new ZipArchive(new MemoryStream(epub), ZipArchiveMode.Read))
            {
                string strIdent = "";
                HashSet<string> setEncrypt = new HashSet<string>();
                readPackage(src, out strIdent, setEncrypt);

                string strKey = "";
                Data9.getRightsKey(out strKey, strDrm, strUserId, strIdent, strDeviceId);

                MemoryStream outStream = new MemoryStream();
                using (ZipArchive dst = new ZipArchive(outStream, ZipArchiveMode.Create, true))
                {
                    foreach (ZipArchiveEntry entry in src.Entries)
                    {
                        byte[] data = readEntry(entry);
                        CompressionLevel level = CompressionLevel.Optimal;

                        if (setEncrypt.Contains(entry.FullName))
                        {
                            byte[] cipher = null;
                            Data9.encryptBytes(out cipher, data, strKey);
                            data = cipher;
                            level = CompressionLevel.NoCompression;
                        }
                        else if (entry.FullName.Equals("mimetype"))
                        {
                            level = CompressionLevel.NoCompression;
                        }

                        ZipArchiveEntry newEntry = dst.CreateEntry(entry.FullName, level);
                        using (Stream s = newEntry.Open())
                        {
                            s.Write(data, 0, data.Length);
                        }
                    }
                }

                return outStream.ToArray();
            }
        }

        /// <summary>
        /// Reads the EPUB's unique identifier (trimmed) and the ZIP names of the chapters and
        /// pictures named in the manifest (not the nav document).
        /// </summary>
        public static void readPackage(ZipArchive zip, out string strIdent, HashSet<string> setEncrypt)
        {
            strIdent = "";

            XmlDocument container = loadXml(zip, "META-INF/container.xml");
            string strOpfPath = "";
            foreach (XmlElement rootFile in container.GetElementsByTagName("rootfile"))
            {
                strOpfPath = rootFile.GetAttribute("full-path");
                break;
            }

            XmlDocument opf = loadXml(zip, strOpfPath);
            string strOpfFolder = "";
            int nSlash = strOpfPath.LastIndexOf('/');
            if (nSlash >= 0)
            {
                strOpfFolder = strOpfPath.Substring(0, nSlash + 1);
            }

            string strUniqueId = opf.DocumentElement.GetAttribute("unique-identifier");
            foreach (XmlNode node in opf.GetElementsByTagName("*"))
            {
                XmlElement elem = node as XmlElement;
                if (elem == null)
                {
                    continue;
                }

                if (elem.LocalName.Equals("identifier") && strIdent.Equals("")
                    && elem.GetAttribute("id").Equals(strUniqueId))
                {
                    strIdent = elem.InnerText.Trim();
                }
                else if (elem.LocalName.Equals("item"))
                {
                    string strMediaType = elem.GetAttribute("media-type");
                    string strProperties = elem.GetAttribute("properties");
                    bool bChapter = strMediaType.Equals("application/xhtml+xml") && !strProperties.Contains("nav");
                    bool bPicture = strMediaType.StartsWith("image/");

                    if (bChapter || bPicture)
                    {
                        string strHref = Uri.UnescapeDataString(elem.GetAttribute("href"));
                        setEncrypt.Add(normalizePath(strOpfFolder + strHref));
                    }
                }
            }
        }

        private static XmlDocument loadXml(ZipArchive zip, string strName)
        {
            ZipArchiveEntry entry = zip.GetEntry(strName);
            if (entry == null)
            {
                throw new InvalidDataException("EPUB without " + strName);
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            using (Stream s = entry.Open())
            {
                doc.Load(s);
            }

            return doc;
        }

        private static byte[] readEntry(ZipArchiveEntry entry)
        {
            using (Stream s = entry.Open())
            {
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Resolves "." and ".." in a ZIP path: "OEBPS/Text/../Images/a.png" gives
        /// "OEBPS/Images/a.png".
        /// </summary>
        private static string normalizePath(string strPath)
        {
            List<string> listPart = new List<string>();
            foreach (string part in strPath.Split('/'))
            {
                if (part.Equals("") || part.Equals("."))
                {
                    continue;
                }

                if (part.Equals(".."))
                {
                    if (listPart.Count > 0)
                    {
                        listPart.RemoveAt(listPart.Count - 1);
                    }
                    continue;
                }

                listPart.Add(part);
            }

            return string.Join("/", listPart);
        }
    }
}
