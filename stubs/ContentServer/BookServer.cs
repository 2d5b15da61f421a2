// Part of the book service stand-in (see Program.cs): the HTTP side, which takes the reader's
// requests and sends back each reply computed from the data folder.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using UData9Lib;

namespace ContentServer
{
    /// <summary>
    /// Answers the reader's requests over HttpListener. Service requests are POSTs whose form
    /// fields are each encrypted with the device id D; D itself comes in the UPAPER_DID header,
    /// encrypted with the seed key. Replies are the reply XML encrypted with the key the reader
    /// uses for that reply, as Base64 text with a Content-Length. Every answer is computed from
    /// the data folder (library.xml, books/, covers/, locale/).
    /// </summary>
    public class BookServer
    {
        private HttpListener m_listener = null;
        private string m_strDataFolder = "";
        private int m_nPort = 0;

        public BookServer(int nPort, string strDataFolder)
        {
            m_nPort = nPort;
            m_strDataFolder = Path.GetFullPath(strDataFolder);
        }

        public string getAddress()
        {
            return "http://127.0.0.1:" + m_nPort + "/";
        }

        public void start()
        {
            m_listener = new HttpListener();
            m_listener.Prefixes.Add(getAddress());
            m_listener.Prefixes.Add("http://localhost:" + m_nPort + "/");
            m_listener.Start();
        }

        /// <summary>
        /// Serves until the listener is stopped; each request runs on a pool thread.
        /// </summary>
        public void run()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx = null;
                try
                {
                    ctx = m_listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }

                ThreadPool.QueueUserWorkItem(handleContext, ctx);
            }
        }

        public void stop()
        {
            m_listener.Stop();
        }

        private void handleContext(object state)
        {
            HttpListenerContext ctx = (HttpListenerContext)state;
            string strPath = ctx.Request.Url.AbsolutePath;
            int nStatus = 200;

            try
            {
                Library lib = Library.load(m_strDataFolder);

                if (strPath.StartsWith("/api/"))
                {
                    nStatus = handleApi(ctx, lib, strPath.Substring(5));
                }
                else if (strPath.StartsWith("/covers/") || strPath.StartsWith("/locale/"))
                {
                    nStatus = sendFile(ctx, lib.getDataPath(strPath.Substring(1)));
                }
                else
                {
                    nStatus = sendPage(ctx, lib, strPath);
                }
            }
            catch (Exception ex)
            {
                nStatus = 500;
                Console.WriteLine("error: " + ex.Message);
                try
                {
                    sendBytes(ctx, 500, "text/plain", Encoding.UTF8.GetBytes("server error"), null);
                }
                catch (Exception)
                {
                }
            }

            Console.WriteLine(ctx.Request.HttpMethod + " " + strPath + " " + nStatus);
        }

        #region service requests

        private int handleApi(HttpListenerContext ctx, Library lib, string strName)
        {
            if (!ctx.Request.HttpMethod.Equals("POST"))
            {
                return sendBytes(ctx, 405, "text/plain", Encoding.UTF8.GetBytes("POST only"), null);
            }

            // D, the device id: the seed-key form from the header. Without it no reply could be
            // read by the device, so the request is refused.
            string strDeviceId = "";
            string strSeedKey = "";
            Data9.getUpaperSeedKey(out strSeedKey);
            string strHeader = ctx.Request.Headers["UPAPER_DID"];
            if (strHeader == null || !Data9.decryptString(out strDeviceId, Uri.UnescapeDataString(strHeader), strSeedKey)
                || strDeviceId.Equals(""))
            {
                return sendBytes(ctx, 403, "text/plain", Encoding.UTF8.GetBytes("unknown device"), null);
            }

            Dictionary<string, string> mapField = readFields(ctx.Request, strDeviceId);
            string strId = getField(mapField, "id");
            string strDrmVer = getField(mapField, "dver");
            if (strDrmVer.Equals(""))
            {
                strDrmVer = "3";
            }

            if (strName.Equals("login"))
            {
                return doLogin(ctx, lib, mapField, strId, strDrmVer, strDeviceId);
            }
            else if (strName.Equals("servertime"))
            {
                return sendCipher(ctx, "<ServerTime>" + getNow() + "</ServerTime>", rightsKey(strDrmVer, strId, strDeviceId));
            }
            else if (strName.Equals("ro"))
            {
                return doRO(ctx, lib, mapField, strId, strDrmVer);
            }
            else if (strName.Equals("noti"))
            {
                return doNoti(ctx, lib, mapField, strId, strDrmVer, strDeviceId);
            }
            else if (strName.Equals("mypaper"))
            {
                return doMyPaper(ctx, lib, mapField, strId, strDrmVer, strDeviceId);
            }
            else if (strName.Equals("bookinfo"))
            {
                return doBookInfo(ctx, lib, mapField, strId, strDrmVer, strDeviceId);
            }
            else if (strName.Equals("download"))
            {
                return doDownload(ctx, lib, mapField, strId, strDrmVer, strDeviceId);
            }
            else if (strName.Equals("prodgrplist"))
            {
                return doProdGrpList(ctx, lib, mapField, strId, strDrmVer, strDeviceId);
            }

            return sendBytes(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such service"), null);
        }

        /// <summary>
        /// &lt;Response&gt;&lt;Code/&gt;&lt;Msg/&gt;&lt;NickName/&gt;&lt;UpaperId/&gt;&lt;/Response&gt;: Code 0 on
        /// success, 1 for a wrong id or password.
        /// </summary>
        private int doLogin(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                            string strId, string strDrmVer, string strDeviceId)
        {
            LibUser user = lib.findUser(strId, getField(mapField, "pwd"));
            StringBuilder sb = new StringBuilder();

            sb.Append("<Response>");
            if (user == null)
            {
                sb.Append(elem("Code", "1")).Append(elem("Msg", "wrong id or password"));
            }
            else
            {
                sb.Append(elem("Code", "0")).Append(elem("Msg", ""));
                sb.Append(elem("NickName", user.m_strNickName)).Append(elem("UpaperId", user.m_strId));
            }
            sb.Append("</Response>");

            return sendCipher(ctx, sb.ToString(), rightsKey(strDrmVer, strId, strDeviceId));
        }

        /// <summary>
        /// Rights object of one content id: Code 0 while it may be read, 3 when the rental has
        /// ended, 1 when the user does not hold it, 2 for an unknown user or wrong password.
        /// </summary>
        private int doRO(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                         string strId, string strDrmVer)
        {
            string strCid = getField(mapField, "cid");
            LibUser user = lib.findUser(strId, getField(mapField, "pwd"));
            LibHolding holding = (user == null) ? null : user.findHolding(strCid);

            string strCode = "0";
            string strEndDate = "";
            string strPrintable = "0";
            if (user == null)
            {
                strCode = "2";
            }
            else if (holding == null)
            {
                strCode = "1";
            }
            else
            {
                strEndDate = holding.m_strEndDate;
                strPrintable = holding.m_strPrintable;
                if (holding.isEnded(DateTime.Now))
                {
                    strCode = "3";
                }
            }

            string strXml = "<Book>" + elem("Code", strCode) + elem("ServerTime", getNow()) + elem("Cid", strCid)
                            + elem("EndDate", strEndDate) + elem("Printable", strPrintable) + "</Book>";

            return sendCipher(ctx, strXml, objectKey(strDrmVer, strId, strCid));
        }

        private int doNoti(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                           string strId, string strDrmVer, string strDeviceId)
        {
            LibUser user = lib.findUser(strId, getField(mapField, "pwd"));
            string strXml = "";

            if (user == null || lib.m_strNotiTitle.Equals(""))
            {
                strXml = "<Noti>" + elem("Cnt", "0") + "</Noti>";
            }
            else
            {
                strXml = "<Noti>" + elem("Cnt", "1") + elem("Title", lib.m_strNotiTitle)
                         + elem("Summary", lib.m_strNotiSummary) + elem("Url", fullUrl(ctx, lib.m_strNotiUrl)) + "</Noti>";
            }

            return sendCipher(ctx, strXml, rightsKey(strDrmVer, strId, strDeviceId));
        }

        /// <summary>
        /// The purchased shelf: categories first, then the group products and single books the
        /// user holds (bought volumes of a group are listed by the group reply, not here).
        /// </summary>
        private int doMyPaper(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                              string strId, string strDrmVer, string strDeviceId)
        {
            string strKey = rightsKey(strDrmVer, strId, strDeviceId);
            LibUser user = lib.findUser(strId, getField(mapField, "pwd"));
            if (user == null)
            {
                return sendCipher(ctx, "<Response>" + elem("Code", "1") + elem("Msg", "wrong id or password") + "</Response>", strKey);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("<MyPaper>");
            sb.Append(elem("PaperName", user.m_strPaperName));
            sb.Append(elem("ServerTime", getNow()));

            sb.Append("<CategoryList>");
            foreach (LibCategory cate in lib.m_listCategory)
            {
                sb.Append("<Category>").Append(elem("Key", cate.m_strKey)).Append(elem("Name", cate.m_strName));
                sb.Append(elem("Order", cate.m_strOrder)).Append(elem("SvcSq", cate.m_strSvcSq)).Append("</Category>");
            }
            sb.Append("</CategoryList>");

            sb.Append("<BookList>");
            foreach (LibGroupHolding gh in user.m_listGroup)
            {
                LibGroup grp = lib.findGroup(gh.m_strGrpProdSq);
                if (grp == null)
                {
                    continue;
                }

                sb.Append("<GrpBook>");
                sb.Append(elem("Title", grp.m_strTitle)).Append(elem("FileType", grp.m_strFileType));
                sb.Append(elem("Author", grp.m_strAuthor)).Append(elem("Company", grp.m_strPublisher));
                sb.Append(elem("Cover", fullUrl(ctx, grp.m_strCover))).Append(elem("GrpProdSq", grp.m_strGrpProdSq));
                sb.Append(elem("BookCount", grp.m_listVolume.Count.ToString())).Append(elem("CateKey", gh.m_strCateKey));
                sb.Append(elem("Adult", grp.m_strAdult)).Append(elem("BuyCode", gh.m_strBuyCode));
                sb.Append(elem("BuyDate", gh.m_strBuyDate));
                sb.Append("</GrpBook>");
            }
            foreach (LibHolding h in user.m_listBook)
            {
                LibProduct prod = lib.findProduct(h.m_strCid);
                if (prod != null)
                {
                    appendBook(sb, ctx, prod, h);
                }
            }
            sb.Append("</BookList>");
            sb.Append("</MyPaper>");

            return sendCipher(ctx, sb.ToString(), strKey);
        }

        /// <summary>
        /// Details of a book the user holds (the reader asks for PDFs): metadata, DRM flag and the
        /// page table of contents from the data.
        /// </summary>
        private int doBookInfo(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                               string strId, string strDrmVer, string strDeviceId)
        {
            string strCid = getField(mapField, "cid");
            string strKey = objectKey(strDrmVer, strId, strCid);
            LibUser user = lib.findUser(strId);
            LibProduct prod = lib.findProduct(strCid);
            if (user == null || prod == null || user.findHolding(strCid) == null
                || !getField(mapField, "did").Equals(strDeviceId))
            {
                return sendCipher(ctx, "<Response>" + elem("Code", "1") + elem("Msg", "not on the shelf") + "</Response>", strKey);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("<Book><MetaData>");
            sb.Append(elem("Cid", prod.m_strCid)).Append(elem("Title", prod.m_strTitle));
            sb.Append(elem("Author", prod.m_strAuthor)).Append(elem("Company", prod.m_strPublisher));
            sb.Append(elem("PubDate", prod.m_strPubDate)).Append(elem("Des", prod.m_strDescription));
            sb.Append(elem("Drm", prod.m_bDrm ? "1" : "0"));
            sb.Append("</MetaData><Spine>");
            foreach (string[] toc in prod.m_listToc)
            {
                sb.Append("<Item>").Append(elem("Dep", toc[0])).Append(elem("PageIndex", toc[1]));
                sb.Append(elem("Title", toc[2])).Append("</Item>");
            }
            sb.Append("</Spine></Book>");

            return sendCipher(ctx, sb.ToString(), strKey);
        }

        /// <summary>
        /// The book file: a DRM book made for this user and device (.upub / .udf), any other as it
        /// is (.epub / .pdf). Failures are short encrypted replies: Code 1 not held, 2 unknown
        /// device, 3 unknown user, 5 file missing.
        /// </summary>
        private int doDownload(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                               string strId, string strDrmVer, string strDeviceId)
        {
            string strKey = rightsKey(strDrmVer, strId, strDeviceId);
            string strCid = getField(mapField, "cid");
            LibUser user = lib.findUser(strId, getField(mapField, "pwd"));
            LibProduct prod = lib.findProduct(strCid);

            string strCode = "";
            if (!getField(mapField, "did").Equals(strDeviceId))
            {
                strCode = "2";
            }
            else if (user == null)
            {
                strCode = "3";
            }
            else if (user.findHolding(strCid) == null)
            {
                strCode = "1";
            }
            else if (prod == null || !File.Exists(lib.getDataPath(prod.m_strFile)))
            {
                strCode = "5";
            }

            if (!strCode.Equals(""))
            {
                return sendCipher(ctx, "<Response>" + elem("Code", strCode) + elem("Msg", "") + "</Response>", strKey);
            }

            byte[] file = File.ReadAllBytes(lib.getDataPath(prod.m_strFile));
            bool bPdf = prod.m_strFileType.Equals("PDF");
            string strExt = bPdf ? ".pdf" : ".epub";

            if (prod.m_bDrm)
            {
                if (bPdf)
                {
                    file = BookPacker.packPdf(file, strDrmVer, prod.m_strCid, strDeviceId);
                    strExt = ".udf";
                }
                else
                {
                    file = BookPacker.packEpub(file, strDrmVer, user.m_strId, strDeviceId);
                    strExt = ".upub";
                }
            }

            string strDisposition = "attachment; filename=" + prod.m_strCid + strExt;

            return sendBytes(ctx, 200, "application/octet-stream", file, strDisposition);
        }

        /// <summary>
        /// The volumes of a group product the user holds, in order:
        /// &lt;GrpProdList&gt;&lt;Code/&gt;&lt;GrpProdSq/&gt;&lt;BuyCode/&gt;&lt;BookCount/&gt;
        /// &lt;BookList&gt;&lt;Book&gt;...&lt;/Book&gt;&lt;/BookList&gt;&lt;/GrpProdList&gt;,
        /// each Book with the children of a shelf Book; a volume not bought has an empty MbrLibSq
        /// and EndDate. Code 0 ok, 1 group not held, 2 unknown user. The key is
        /// getRightsObjectKey(dver, id, deviceId).
        /// </summary>
        private int doProdGrpList(HttpListenerContext ctx, Library lib, Dictionary<string, string> mapField,
                                  string strId, string strDrmVer, string strDeviceId)
        {
            string strKey = objectKey(strDrmVer, strId, strDeviceId);
            string strGrpProdSq = getField(mapField, "grpprodsq");
            LibUser user = lib.findUser(strId, getField(mapField, "pwd"));
            LibGroup grp = lib.findGroup(strGrpProdSq);
            LibGroupHolding gh = (user == null) ? null : user.findGroupHolding(strGrpProdSq);

            StringBuilder sb = new StringBuilder();
            sb.Append("<GrpProdList>");
            if (user == null)
            {
                sb.Append(elem("Code", "2"));
            }
            else if (grp == null || gh == null)
            {
                sb.Append(elem("Code", "1"));
            }
            else
            {
                sb.Append(elem("Code", "0")).Append(elem("GrpProdSq", grp.m_strGrpProdSq));
                sb.Append(elem("BuyCode", gh.m_strBuyCode)).Append(elem("BookCount", grp.m_listVolume.Count.ToString()));
                sb.Append("<BookList>");
                foreach (string strCid in grp.m_listVolume)
                {
                    LibProduct prod = lib.findProduct(strCid);
                    if (prod == null)
                    {
                        continue;
                    }

                    LibHolding h = null;
                    foreach (LibHolding vol in gh.m_listVolume)
                    {
                        if (vol.m_strCid.Equals(strCid))
                        {
                            h = vol;
                        }
                    }
                    if (h == null)
                    {
                        h = new LibHolding();
                        h.m_strCid = strCid;
                        h.m_strCateKey = gh.m_strCateKey;
                        h.m_strEndDate = "";
                    }

                    appendBook(sb, ctx, prod, h);
                }
                sb.Append("</BookList>");
            }
            sb.Append("</GrpProdList>");

            return sendCipher(ctx, sb.ToString(), strKey);
        }

        private void appendBook(StringBuilder sb, HttpListenerContext ctx, LibProduct prod, LibHolding h)
        {
            sb.Append("<Book>");
            sb.Append(elem("MbrLibSq", h.m_strMbrLibSq)).Append(elem("FileType", prod.m_strFileType));
            sb.Append(elem("Cid", prod.m_strCid)).Append(elem("Title", prod.m_strTitle));
            sb.Append(elem("Author", prod.m_strAuthor)).Append(elem("Publisher", prod.m_strPublisher));
            sb.Append(elem("Cover", fullUrl(ctx, prod.m_strCover))).Append(elem("BuyDate", h.m_strBuyDate));
            sb.Append(elem("EndDate", h.m_strEndDate)).Append(elem("CateKey", h.m_strCateKey));
            sb.Append(elem("Adult", prod.m_strAdult)).Append(elem("Printable", h.m_strPrintable));
            sb.Append("</Book>");
        }

        #endregion service requests

        #region pages

        /// <summary>
        /// Plain pages the reader opens in the web browser (portal, sign-up, help, notice, store
        /// basket, paper page): a short HTML page naming what was asked.
        /// </summary>
        private int sendPage(HttpListenerContext ctx, Library lib, string strPath)
        {
            string strTitle = "Content service";
            string strBody = "<p>" + SecurityElement.Escape(strPath) + "</p>";

            if (strPath.Equals("/notice.html"))
            {
                strTitle = lib.m_strNotiTitle;
                strBody = "<p>" + SecurityElement.Escape(lib.m_strNotiSummary) + "</p>";
            }
            else if (strPath.Equals("/store/basket"))
            {
                strTitle = "Basket";
                strBody = "<p>" + SecurityElement.Escape(readBasket(lib, ctx.Request.QueryString["basket"])) + "</p>";
            }

            string strHtml = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><title>" + SecurityElement.Escape(strTitle)
                             + "</title></head><body><h1>" + SecurityElement.Escape(strTitle) + "</h1>" + strBody + "</body></html>";

            return sendBytes(ctx, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(strHtml), null);
        }

        /// <summary>
        /// The basket is "id#pwd#drm#proto#svcsq#grpProdSq#buyCode" encrypted with the store seed
        /// key; the page names the group product asked for.
        /// </summary>
        private string readBasket(Library lib, string strBasket)
        {
            string strSeedKey = "";
            string strPlain = "";
            Data9.getMivaliaSeedKey(out strSeedKey, "");
            if (strBasket == null || !Data9.decryptString(out strPlain, strBasket, strSeedKey))
            {
                return "unreadable basket";
            }

            string[] parts = strPlain.Split('#');
            if (parts.Length < 7)
            {
                return "unreadable basket";
            }

            LibGroup grp = lib.findGroup(parts[5]);
            string strTitle = (grp == null) ? parts[5] : grp.m_strTitle;

            return "user " + parts[0] + ": " + strTitle + " (buy code " + parts[6] + ")";
        }

        private int sendFile(HttpListenerContext ctx, string strFile)
        {
            if (strFile.Equals("") || !File.Exists(strFile))
            {
                return sendBytes(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"), null);
            }

            string strType = "application/octet-stream";
            string strExt = Path.GetExtension(strFile).ToLowerInvariant();
            if (strExt.Equals(".png"))
            {
                strType = "image/png";
            }
            else if (strExt.Equals(".jpg") || strExt.Equals(".jpeg"))
            {
                strType = "image/jpeg";
            }
            else if (strExt.Equals(".xml"))
            {
                strType = "text/xml; charset=utf-8";
            }

            return sendBytes(ctx, 200, strType, File.ReadAllBytes(strFile), null);
        }

        #endregion pages

        #region helpers

        /// <summary>
        /// Form fields: URL-decoded, then decrypted with the device id. A field that does not
        /// decrypt is kept as "", so it matches nothing.
        /// </summary>
        private Dictionary<string, string> readFields(HttpListenerRequest req, string strDeviceId)
        {
            Dictionary<string, string> mapField = new Dictionary<string, string>();
            string strBody = "";
            using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                strBody = sr.ReadToEnd();
            }

            foreach (string pair in strBody.Split('&'))
            {
                int nEq = pair.IndexOf('=');
                if (nEq <= 0)
                {
                    continue;
                }

                string strName = pair.Substring(0, nEq);
                string strValue = Uri.UnescapeDataString(pair.Substring(nEq + 1).Replace('+', ' '));
                string strPlain = "";
                Data9.decryptString(out strPlain, strValue, strDeviceId);
                mapField[strName] = strPlain;
            }

            return mapField;
        }

        private static string getField(Dictionary<string, string> mapField, string strName)
        {
            string strValue = "";
            if (!mapField.TryGetValue(strName, out strValue))
            {
                return "";
            }

            return strValue;
        }

        private static string rightsKey(string strDrmVer, string strId, string strDeviceId)
        {
            string strKey = "";
            Data9.getRightsKey(out strKey, strDrmVer, strId, strDeviceId);

            return strKey;
        }

        private static string objectKey(string strDrmVer, string strId, string strContentId)
        {
            string strKey = "";
            Data9.getRightsObjectKey(out strKey, strDrmVer, strId, strContentId);

            return strKey;
        }

        private static string getNow()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string elem(string strName, string strValue)
        {
            return "<" + strName + ">" + SecurityElement.Escape(strValue == null ? "" : strValue) + "</" + strName + ">";
        }

        /// <summary>
        /// A path of the data ("covers/a.png" or "/notice.html") as a full address on the host the
        /// request came to.
        /// </summary>
        private static string fullUrl(HttpListenerContext ctx, string strPath)
        {
            if (strPath == null || strPath.Equals(""))
            {
                return "";
            }

            if (strPath.StartsWith("http://") || strPath.StartsWith("https://"))
            {
                return strPath;
            }

            return ctx.Request.Url.GetLeftPart(UriPartial.Authority) + "/" + strPath.TrimStart('/');
        }

        private int sendCipher(HttpListenerContext ctx, string strXml, string strKey)
        {
            string strCipher = "";
            Data9.encryptString(out strCipher, "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + strXml, strKey);

            return sendBytes(ctx, 200, "text/plain; charset=utf-8", Encoding.ASCII.GetBytes(strCipher), null);
        }

        private int sendBytes(HttpListenerContext ctx, int nStatus, string strType, byte[] body, string strDisposition)
        {
            HttpListenerResponse res = ctx.Response;
            res.StatusCode = nStatus;
            res.ContentType = strType;
            res.SendChunked = false;
            res.ContentLength64 = body.Length;
            if (strDisposition != null)
            {
                res.AddHeader("Content-Disposition", strDisposition);
            }

            res.OutputStream.Write(body, 0, body.Length);
            res.OutputStream.Close();

            return nStatus;
        }

        #endregion helpers
    }
}
