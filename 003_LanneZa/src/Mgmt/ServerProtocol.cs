/*
 * Builds a sign-in form body and posts it to a web-storage server, picking the body and headers by
 * protocol version. Version "1" encrypts the user ID and password with the Manager's device ID as
 * key, adds a device-ID field and an optional content ID and DRM version, and prepares an
 * encrypted device ID for a request header. Version "0" sends ID and password only URL-encoded.
 * The request is opened and its body written here, then handed to the caller through the out
 * parameter.
 */
using System;
using System.Text;
using System.Net;
using System.Security;
using System.IO;
using System.Windows.Forms;
using UData9Lib;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// Holds no state; its only work is done by the static sign-in method.
    /// </summary>
    public class ServerProtocol
    {
        public ServerProtocol()
        {
        }

        /// <summary>
        /// 웹하드에게 정보를 보낸다 (signIn 정보)
        /// </summary>
        /// <param name="req">웹하드로 데이터를 보낸 Request Object</param>
        /// <param name="strServerUrl">웹하드 url</param>
        /// <param name="strId">사용자 id</param>
        /// <param name="strPwd">사용자 password</param>
        /// <param name="strDeviceID">단말iD</param>
        /// <param name="strCID">컨텐츠ID ... added at 2010.12.8</param>
        public static bool sendDataToServer(out HttpWebRequest req, string strVersion, string strServerUrl, string strId, string strPwd, string strDeviceID, string strCID, string strDrmVer)
        {
            // Returns false only when setting headers or writing the body throws; the body is
            // written and the stream closed, but no response is read here.
            StringBuilder sb = new StringBuilder();
            // Set only for version "1", where it ends as the device ID encrypted under the key
            // from the seed-key call and becomes the device-ID header.
            string encrypted2EncDeviceID = "";

            if (strVersion.Equals("1"))
            {
                Manager mgr = Manager.getInstance();
                // The Manager's device ID doubles as the encryption key for every encrypted form
                // field.
                string strFileSeedKey = mgr.mDeviceID;

                if (!strId.Equals(""))
                {
                    string eString = "";
                    // Encrypted values are URL-encoded before appending so the ciphertext keeps
                    // its form inside the form-encoded body.
                    Data9.encryptString(out eString, strId, strFileSeedKey);
                    sb.Append("id=");
                    sb.Append(Data9.urlEncode(eString));
                }

                if (!strPwd.Equals(""))
                {
                    string ePwdString = "";
                    Data9.encryptString(out ePwdString, strPwd, strFileSeedKey);

                    sb.Append("&pwd=");
                    sb.Append(Data9.urlEncode(ePwdString));
                }

                if (!strDeviceID.Equals(""))
                {
                    string strTemp = "";
                    Data9.getMivaliaSeedKey(out strTemp, "");

                    // The "did" field is the Manager's device ID encrypted under itself, not
                    // strDeviceID; that argument only decides whether the field is sent.
                    Data9.encryptString(out encrypted2EncDeviceID, strFileSeedKey, strFileSeedKey);
                    sb.Append("&did=");
                    sb.Append(Data9.urlEncode(encrypted2EncDeviceID));

                    // Reset and reused: the header value is the same device ID encrypted with the
                    // fetched seed key instead.
                    encrypted2EncDeviceID = "";
                    Data9.encryptString(out encrypted2EncDeviceID, strFileSeedKey, strTemp);
                }
                else
                {
                    string strTemp = "";
                    Data9.getMivaliaSeedKey(out strTemp, "");

                    // Without a device-ID argument the field is left out, but the header value is
                    // still computed, so every version "1" request carries it.
                    Data9.encryptString(out encrypted2EncDeviceID, strFileSeedKey, strTemp);
                }

                // cid
                if (!strCID.Equals(""))
                {
                    sb.Append("&cid=");
                    sb.Append(Data9.urlEncode(strCID));
                }

                // added at 2011.4.13 drm version 정보에 대한 log 수집
                if (!strDrmVer.Equals(""))
                {
                    sb.Append("&ver=");
                    sb.Append(Data9.urlEncode(strDrmVer)); // strDrmVer 은 encrypting 하지 않는다. (ex: 5.4.4)
                }
            }
            else
            {
                // Version "0" sends the ID and password without encryption, only URL-encoded.
                if (!strId.Equals(""))
                {
                    sb.Append("id=");
                    sb.Append(Data9.urlEncode(strId));
                }

                if (!strPwd.Equals(""))
                {
                    sb.Append("&pwd=");
                    sb.Append(Data9.urlEncode(strPwd));
                }
            }

            //
            // HttpWebRequest 객체를 생성한다.
            //
            req = null;
            if (strVersion.Equals("0"))
            {
                // The body goes out as UTF-8 bytes and ContentLength counts those bytes, not
                // characters, so multibyte input keeps the length right.
                byte[] sendData = System.Text.Encoding.UTF8.GetBytes(sb.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    req.Method = "POST"; // http method 방식 - "POST"
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = sendData.Length;
                    // Turning off Expect: 100-continue sends the body with the headers instead of
                    // waiting for an interim server reply.
                    req.ServicePoint.Expect100Continue = false;

                    //
                    // 쓰기스트림을 생성하고 보낼 데이터를 웹하드로 보낸다.
                    //
                    Stream writeStream = req.GetRequestStream();
                    writeStream.Write(sendData, 0, sendData.Length);
                    writeStream.Close();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else if (strVersion.Equals("1"))
            {            
                Manager mgr = Manager.getInstance();

                byte[] sendData = System.Text.Encoding.UTF8.GetBytes(sb.ToString());

                req = (HttpWebRequest)WebRequest.Create(string.Format(strServerUrl));

                try
                {
                    // Headers are added before GetRequestStream, because opening the body stream
                    // starts sending the request.
                    req.Headers.Add("MIVALIA_PROTO_VER", ConfigValue.m_defProtocolVer);
                    req.Headers.Add("MIVALIA_DID", Data9.urlEncode(encrypted2EncDeviceID));

                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = sendData.Length;
                    req.ServicePoint.Expect100Continue = false;

                    //
                    // 쓰기스트림을 생성하고 보낼 데이터를 웹하드로 보낸다.
                    //
                    Stream writeStream = req.GetRequestStream();
                    writeStream.Write(sendData, 0, sendData.Length);
                    writeStream.Close();
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
