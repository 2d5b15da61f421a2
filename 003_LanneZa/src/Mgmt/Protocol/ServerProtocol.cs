/*
 * Builds and opens form-encoded HTTP POST requests to a content server, one static method per
 * request kind, and hands each request back through an out parameter after its body has been
 * written. Most methods first test the protocol version string and read the device ID from the
 * Manager singleton. They then encrypt each non-empty field with Data9.encryptString, using that
 * ID as the key, URL-encode the result and append name=value pairs to a StringBuilder. The device
 * ID is also encrypted with the seed key from Data9.getUpaperSeedKey and sent in the UPAPER_DID
 * header. A second version test creates the request, sets headers, method and length, and writes
 * the UTF-8 body; reading the response is left to whoever holds req.
 */
namespace LanneZa.Mgmt.Protocol
{
    using UData9Lib;
    using System;
    using System.Linq;
    using System.Text;
    using LanneZa.Mgmt;
    using System.Net;
    using System.IO;
    using System.Web;

    /// <summary>
    /// Keeps no fields of its own; between calls it depends only on the Manager singleton's
    /// mDeviceID, the ConfigValue defaults and whatever Data9 supplies, so the methods can be
    /// called in any order.
    /// </summary>
    public class ServerProtocol
    {
        /// <summary>
        /// Login request for protocol version "1": id, pwd, dver, utype and dtype are each
        /// encrypted with the device ID and skipped when empty. Unlike most builders here it sends
        /// neither a did body field nor a dver header. For any other version the body stays empty,
        /// no request is created, req is null and the result is still true, so callers must test
        /// req as well as the return value.
        /// </summary>
        public static bool sendDataToServerLogin(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd, string strDeviceType, string strUserType)
        {
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            // The version is matched as an exact string, so "01" or "1 " count as other versions,
            // and a null version throws here rather than being treated as unknown.
            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                // Read once and used as the encryption key for every field below, so all fields of
                // one request share the same key.
                string strDeviceID = mgr.mDeviceID;

                // An empty string means "leave this field out"; a null argument throws at Equals
                // instead of being skipped.
                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    // URL-encoding comes after encryption so that whatever characters the cipher
                    // text holds cannot split the form into extra pairs at '&' or '='.
                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    // The first pair is written without a leading '&'; every later pair supplies
                    // its own.
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                // The header form of the device ID uses the seed key rather than the device ID as
                // its key, so it differs from the per-field values; it is built inside the version
                // test and stays empty for other versions.
                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strUserType.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strUserType, strDeviceID);
                    sbBody.Append("&utype=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strDeviceType.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDeviceType, strDeviceID);
                    sbBody.Append("&dtype=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            // Assigned before the second test so the out parameter is set on every path, including
            // unknown versions, which C# requires.
            req = null;

            // The same version test is repeated; the body built above is used only when it passes
            // here too.
            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                // ContentLength must be a byte count, not a character count, so the UTF-8 bytes
                // are taken first; for a body of "id=ab" that is 5 bytes, and a two-byte character
                // such as "é" would add 2.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                // string.Format with no arguments returns the URL unchanged unless it holds
                // braces, which are read as format syntax. This line, the cast and
                // WebRequest.Create all sit outside the try, so a malformed URL or a non-HTTP
                // scheme reaches the caller as an exception rather than as false.
                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // Headers must be set before GetRequestStream, because HttpWebRequest refuses
                    // header changes once writing has started. The protocol header comes from
                    // ConfigValue, not from strProtocolVer.
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    // The seed-key form of the device ID is URL-encoded for the header as well.
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    // With Expect100Continue off, the body goes out with the headers instead of
                    // waiting for a 100 Continue reply. The flag lives on the ServicePoint shared
                    // by all requests to this host.
                    req.ServicePoint.Expect100Continue = false;

                    // GetRequestStream opens the connection and can throw on network failure; the
                    // catch turns that into false. The response is not fetched here, and req is
                    // left ready for GetResponse.
                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    // Exception text is logged only outside release mode. In release mode the
                    // false result is the only sign of failure, and req still holds the partly
                    // built request.
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Version "1" request whose body carries only id, pwd and dver, built as in the login
        /// method. It also sends strDrmVer unencrypted in a dver header, next to the encrypted dver
        /// body field.
        /// </summary>
        public static bool sendData4_ServerTime(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd)
        {
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);
                // The value goes to the UPAPER_DID header only; this builder has no did body
                // field.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // The dver header carries strDrmVer exactly as given, even when it is empty
                    // and the body field was left out.
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// 책정보 프로토콜 전송하기
        /// </summary>
        public static bool sendData4_BookInfo(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strCid)
        {
            // Accepts only protocol version "3" and sends no password; the body carries id, did,
            // cid and dver in that order. The UPAPER_PROTO_VER header still comes from
            // ConfigValue, not from the "3" tested here.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("3"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                // The seed key is fetched before the did field but is used only afterwards, for
                // the header value.
                Data9.getUpaperSeedKey(out strUpaperSeedKey);

                // The did body field is the device ID encrypted with itself as key, a different
                // value from the seed-keyed UPAPER_DID header.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strDeviceID);

                // did is appended on every version-"3" call, whatever the other arguments hold.
                sbBody.Append("&did=");
                sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                // strEncryptDeviceID is overwritten here with the seed-keyed form. This must stay
                // after the did append: the body has already taken the self-keyed value, and the
                // header below reads the variable's final value.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strCid.Equals(""))
                {
                    string strTmp = "";

                    // cid is encrypted with the device ID like the other fields and dropped when
                    // empty.
                    Data9.encryptString(out strTmp, strCid, strDeviceID);
                    sbBody.Append("&cid=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("3"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // The plain DRM version header goes first; the header order follows the Add
                    // calls.
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// 바우처 전송하기
        /// </summary>
        public static bool sendData4_RO(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd, string strCid)
        {
            // Version "1" request with id, pwd, did, cid and dver in that order. It uses the same
            // split as the book-info builder: did in the body is self-keyed, and the header is
            // seed-keyed.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);
                // The self-keyed device ID for the body is computed first, before the variable is
                // reused for the header value.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strDeviceID);

                sbBody.Append("&did=");
                sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                // Overwrites the body value with the seed-keyed header value; moving this above
                // the did append would put the header form into the body.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strCid.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strCid, strDeviceID);
                    sbBody.Append("&cid=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // Unlike the login builder, this one sends the dver header.
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// 기기등록 프로토콜 전송
        /// </summary>
        public static bool sendData4_AddDevice(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd, string strDeviceType, string strDevideAlias)
        {
            // Version "1" request that appends device type and alias after the encrypted id, pwd
            // and dver fields. These last two are handled differently from the rest, and there is
            // no did body field.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
                // type is appended raw, neither encrypted nor URL-encoded, so the caller must pass
                // a value without '&', '=' or '%' for the pair to arrive as one field.
                if (!strDeviceType.Equals(""))
                {
                    sbBody.Append("&type=");
                    sbBody.Append(strDeviceType);
                }
                // alias is URL-encoded through Data9 but not encrypted, so it travels readable in
                // the body.
                if (!strDevideAlias.Equals(""))
                {
                    sbBody.Append("&alias=");
                    sbBody.Append(Data9.urlEncode(strDevideAlias));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // The headers match the other version-"1" builders; the type and alias fields
                    // change only the body.
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// 나의 컨텐츠에 대한 프로토콜 전송
        /// </summary>
        public static bool sendData4_MyPaper(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd)
        {
            // Accepts protocol versions "1", "2" or "3". Unlike the other builders, it puts the
            // caller's strProtocolVer in the UPAPER_PROTO_VER header. The body holds id, pwd and
            // dver; there is no did field and no dver header.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            // Both version tests list the same three strings and must be kept in step. Otherwise a
            // body would be built without a request, or a request sent with an empty body.
            if (strProtocolVer.Equals("1") || strProtocolVer.Equals("2") || strProtocolVer.Equals("3"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1") || strProtocolVer.Equals("2") || strProtocolVer.Equals("3"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // Here the header echoes the version the caller passed, so "2" or "3" reach
                    // the server as given instead of the ConfigValue default.
                    req.Headers.Add("UPAPER_PROTO_VER", strProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    // A fresh CookieContainer lets cookies set by the response be collected on
                    // req; this builder leaves Expect100Continue at its default.
                    req.CookieContainer = new CookieContainer();

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }
        /// <summary>
        /// DOWNLOAD_CONTENT프로토콜 전송
        /// </summary>
        public static bool sendData4_DownloadContent(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd, string strCid, string strMbrLibSq)
        {
            // Version "1" download request: id, pwd, did, cid, dver and mbrlibsq, each encrypted
            // with the device ID, plus a cookie container on the request.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);

                // Self-keyed device ID for the did field, taken before the variable is switched to
                // the seed-keyed header form below.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strDeviceID);

                sbBody.Append("&did=");
                sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strCid.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strCid, strDeviceID);
                    sbBody.Append("&cid=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
                // mbrlibsq comes last in the body and, like the other fields, is encrypted and
                // dropped when empty.
                if (!strMbrLibSq.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strMbrLibSq, strDeviceID);
                    sbBody.Append("&mbrlibsq=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    // Unlike the partner and AxPridania download builders, this one attaches a
                    // cookie container and does not change Expect100Continue.
                    req.CookieContainer = new CookieContainer();

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Like the download builder, but with no password and an extra apptype field after
        /// mbrlibsq. It also disables Expect100Continue on the host's ServicePoint before the
        /// request exists. For example, with strId "u", strCid "c" and the rest empty, the body is
        /// "id=E(u)&amp;did=D&amp;cid=E(c)", where E is encryption keyed by the device ID.
        /// </summary>
        public static bool sendData4_DownloadContent_AxPridania(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strCid, string strMbrLibSq, string strAppType)
        {
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);

                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strDeviceID);

                sbBody.Append("&did=");
                sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strCid.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strCid, strDeviceID);
                    sbBody.Append("&cid=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
                if (!strMbrLibSq.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strMbrLibSq, strDeviceID);
                    sbBody.Append("&mbrlibsq=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
                // apptype is encrypted with the device ID like the rest and is skipped when empty.
                if (!strAppType.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strAppType, strDeviceID);
                    sbBody.Append("&apptype=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                // new Uri throws UriFormatException for a malformed URL here, outside the try.
                // FindServicePoint returns the point shared by every request to that host, so the
                // flag set here affects later requests too; it is set again on req.ServicePoint
                // below.
                ServicePoint p = ServicePointManager.FindServicePoint(new Uri(strServerUrl));
                p.Expect100Continue = false;

                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Version "1" request with id, did, cid, dver, buy and svcsq, without a password. strIsBuy
        /// and strSvcSq are encrypted like the rest and left out when empty.
        /// </summary>
        public static bool sendData4_DownloadContent_AxPartner(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strCid, string strIsBuy, string strSvcSq)
        {
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);

                // The did body value is keyed by the device ID itself; the seed-keyed value
                // replaces it in the variable only after it has been appended.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strDeviceID);

                sbBody.Append("&did=");
                sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strCid.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strCid, strDeviceID);
                    sbBody.Append("&cid=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                // The buy flag is sent under the name buy and svcsq after it; both are optional
                // and follow dver.
                if (!strIsBuy.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strIsBuy, strDeviceID);
                    sbBody.Append("&buy=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strSvcSq.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strSvcSq, strDeviceID);
                    sbBody.Append("&svcsq=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// GrpPROD_LIST프로토콜 전송
        /// </summary>
        public static bool sendData4_ProdGrpList(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd, string strGrpProdSq, string strCategoryKey, string strBuyCode)
        {
            // Version "1" listing request: id, pwd and did, then grpprodsq, tabkey (taken from
            // strCategoryKey) and buycode, with dver appended last rather than after pwd. For
            // example, with strId "a", an empty password and the rest filled, the body is
            // "id=E(a)&did=D&grpprodsq=E(g)&tabkey=E(k)&buycode=E(b)&dver=E(v)".
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);

                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strDeviceID);

                sbBody.Append("&did=");
                sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strGrpProdSq.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strGrpProdSq, strDeviceID);
                    sbBody.Append("&grpprodsq=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                // The caller's category key goes out under the name tabkey.
                if (!strCategoryKey.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strCategoryKey, strDeviceID);
                    sbBody.Append("&tabkey=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strBuyCode.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strBuyCode, strDeviceID);
                    sbBody.Append("&buycode=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }


                // dver is placed after the listing fields, so its position in this body differs
                // from the other builders.
                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }

        // 웹서버에 전송할 데이터
        public static bool sendDataToServer(out HttpWebRequest req, string strVersion, string strServerUrl, string strId, string strPwd
                                            , string strDeviceID, string strCID, string strDrmVer)
        {
            // Handles two versions. For "1" it encrypts id and pwd and sends device headers and a
            // cookie container. For "0" it sends id and pwd only URL-encoded, with no custom
            // headers and no logging on failure. Any other version still builds the plain body in
            // the else branch but sends nothing, returning true with req null.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strVersion.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                // strDeviceID2, the Manager's device ID, is the value that is encrypted and used
                // as key. The strDeviceID parameter is only tested for emptiness, to decide
                // whether a did field is sent.
                string strDeviceID2 = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID2);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID2);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                // With a non-empty caller ID, the body gets a self-keyed did field before the
                // variable is switched to the seed-keyed header value.
                if (!strDeviceID.Equals(""))
                {
                    string strUpaperSeedKey = "";
                    Data9.getUpaperSeedKey(out strUpaperSeedKey);

                    Data9.encryptString(out strEncryptDeviceID, strDeviceID2, strDeviceID2);
                    sbBody.Append("&did=");
                    sbBody.Append(Data9.urlEncode(strEncryptDeviceID));

                    Data9.encryptString(out strEncryptDeviceID, strDeviceID2, strUpaperSeedKey);
                }
                else
                {
                    // Without a caller ID there is no did field, but the seed-keyed header value
                    // is still built so the header below is never left empty by this branch.
                    string strUpaperSeedKey = "";
                    Data9.getUpaperSeedKey(out strUpaperSeedKey);

                    Data9.encryptString(out strEncryptDeviceID, strDeviceID2, strUpaperSeedKey);

                }

                // cid and the DRM version are URL-encoded only, not encrypted, and the version
                // goes under the name ver rather than the dver used elsewhere.
                if (!strCID.Equals(""))
                {
                    sbBody.Append("&cid=");
                    sbBody.Append(Data9.urlEncode(strCID));
                }

                if (!strDrmVer.Equals(""))
                {
                    sbBody.Append("&ver=");
                    sbBody.Append(Data9.urlEncode(strDrmVer));
                }
            }
            else
            {
                // Every version other than "1" takes this branch, so id and pwd travel only
                // URL-encoded; only "0" actually sends the result.
                if (!strId.Equals(""))
                {
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strId));
                }

                if (!strPwd.Equals(""))
                {
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strPwd));
                }
            }

            req = null;

            // Version "0" request: no UPAPER or ostype headers, and the catch discards the
            // exception, so failures are never logged.
            if (strVersion.Equals("0"))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // The two send blocks test different strings and never both run for one call.
            if (strVersion.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // No dver header is sent by this builder, and the protocol header comes from
                    // ConfigValue.
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    // As with the MyPaper and download builders, cookies from the response are
                    // gathered on req, and Expect100Continue is left unchanged.
                    req.CookieContainer = new CookieContainer();

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// NOTICE_LIST프로토콜 전송
        /// </summary>
        public static bool sendData4_Noti(out HttpWebRequest req, string strDrmVer, string strProtocolVer, string strServerUrl, string strId, string strPwd)
        {
            // Version "1" request with id, pwd and dver. Its body and headers match the
            // server-time builder, including the plain dver header and the Expect100Continue
            // setting.
            StringBuilder sbBody = new StringBuilder();
            string strEncryptDeviceID = "";

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                string strDeviceID = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strId, strDeviceID);
                    sbBody.Append("id=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                if (!strPwd.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strPwd, strDeviceID);
                    sbBody.Append("&pwd=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }

                string strUpaperSeedKey = "";
                Data9.getUpaperSeedKey(out strUpaperSeedKey);
                // Only the UPAPER_DID header uses this value; this builder has no did body field.
                Data9.encryptString(out strEncryptDeviceID, strDeviceID, strUpaperSeedKey);

                if (!strDrmVer.Equals(""))
                {
                    string strTmp = "";

                    Data9.encryptString(out strTmp, strDrmVer, strDeviceID);
                    sbBody.Append("&dver=");
                    sbBody.Append(Data9.urlEncode(strTmp));
                }
            }

            req = null;

            if (strProtocolVer.Equals("1"))
            {
                Manager mgr = Manager.getInstance();

                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(sbBody.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // strDrmVer is sent here as given, while the body holds its encrypted form.
                    req.Headers.Add("dver", strDrmVer);
                    req.Headers.Add("UPAPER_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("UPAPER_DID", Data9.urlEncode(strEncryptDeviceID));
                    req.Headers.Add("ostype", ConfigValue.m_defOSName);

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = bytes.Length;
                    req.ServicePoint.Expect100Continue = false;

                    Stream requestStream = req.GetRequestStream();
                    requestStream.Write(bytes, 0, bytes.Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    if (!mgr.isReleaseMode())
                        MivaLiaLog.log(ex.ToString());

                    return false;
                }

            }

            return true;
        }
    }
}
