/*
 * Performs the client's HTTP exchanges with the server: login, server time, RO download for a
 * content id, and notices. Each method has ServerProtocol build and send a request, then waits for
 * the HttpWebResponse. It rejects a reply whose Content-Length is missing, unparsable or zero,
 * reads the whole body into a string and hands it to a ServerResultMsg parser, which fills the out
 * values and chooses the result code. Failures at each stage map to a distinct EM_ResultCode, or
 * to -1 for notices. Every method except doLogIn sends the MivaliaId and MivaliaPwd held on the
 * Manager singleton instead of taking credentials as parameters.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace LanneZa.Mgmt.Protocol
{
    public class ServerManager
    {
        /** 로그인을 하고 닉네임 및 UpaperId등을 응답받는다.
         *  Input : ID, PWD, 사용자 유형
         *  Output :  오류 메시지/닉네임/UpaperId
         */
        public static EM_ResultCode doLogIn(string strId, string strPwd, out string outResultMsg, out string outNickName, out string outUpaperId, 
                                            string strUserType)
        {
            // All outputs start empty, so each early return still gives the caller defined
            // strings; only the parser fills the nickname and UpaperId.
            outResultMsg    = "";
            outNickName     = "";
            outUpaperId     = "";

            Manager mgr     = Manager.getInstance();

            HttpWebRequest request = null;
            // The device type is fixed to "PC". A false return from the send step ends the login
            // before any response is awaited.
            if (false == ServerProtocol.sendDataToServerLogin(out request, ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer, ConfigServerPath.m_defLogin,
                                                              strId, strPwd, "PC", strUserType))
            {                
                // Every network failure in this method reports the same string-table pair
                // 9701/9702 as its message, so only the returned code tells the stages apart.
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_Login_NetworErr_HeaderMsg_Send;
            }

            HttpWebResponse httpResponse = null;
            try
            {
                // GetResponse blocks until the server answers and throws a WebException for
                // transport errors and for non-success HTTP statuses, so both cases end here as a
                // receive error.
                httpResponse = (HttpWebResponse)request.GetResponse();
            }
            catch (System.Exception e)
            { 
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_Login_NetworErr_Response_Recv;
            }

            string cl_count;
            int content_length;
            try
            {
                cl_count = httpResponse.GetResponseHeader("Content-Length");
                content_length = 0;
                try
                {
                    // A missing or non-numeric header makes int.Parse throw, and that is folded
                    // into 0 so it takes the same path as an explicit zero length; for example, a
                    // reply sent without a Content-Length header fails here.
                    content_length = int.Parse(cl_count);
                }
                catch (System.Exception e)
                {
                    content_length = 0;
                }

                // 서버로부터 값이 0이면 Content-Length를 수신을 하지 못한것.
                if (content_length == 0)
                {
                    // The response is closed on this path before returning.
                    httpResponse.Close();
                    outResultMsg = mgr.getStringTable(9701, 9702);
                    return EM_ResultCode.RC_Login_NetworErr_HeaderMsg_Recv;
                }
            }
            catch (System.Exception e)
            {
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_Login_NetworErr_HeaderMsg_Recv;  
            }

            string resStr;
            Stream stream;
            StreamReader sr;
            try
            {
                resStr = "";
                try
                {
                    stream = httpResponse.GetResponseStream();
                    sr = new StreamReader(stream, Encoding.UTF8);
                    // The login body is decoded as UTF-8, while the other requests in this class
                    // use Encoding.Default.
                    resStr = sr.ReadToEnd();
                }
                catch (System.Exception e)
                {
                    outResultMsg = mgr.getStringTable(9701, 9702);
                    return EM_ResultCode.RC_Login_NetworErr_Response_GetData;  
                }
                // The response is closed only after the body has been fully read, because the
                // parsing that follows works on the string alone.
                httpResponse.Close();

                EM_ResultCode code = EM_ResultCode.RC_InitCode;
                ServerResultMsg serverResultMsg = new ServerResultMsg();
                // code is an out argument, so the parser must set it, and the RC_InitCode assigned
                // above is always replaced. The DRM version, the id and the Manager's device id go
                // to the parser along with the body.
                serverResultMsg.parsingLoginMsg(out code, out outResultMsg, out outNickName, out outUpaperId, 
                                                ConfigValue.m_defDrmVer, strId, mgr.mDeviceID, resStr);

                return code;
            }
            catch (System.Exception e)
            {
                // An exception thrown while closing or parsing lands here as the generic login
                // network error; read failures were already handled by the inner catch.
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_Login_NetworErr;   
            }
        }

        /** Upaper 서버의 현재시각을 수신한다.
         *  Input : Upaper Id
         *  Output :  오류 메시지/현재시각
         */
        public static EM_ResultCode getServerTime(out string outResultMsg, out string outResultValue)
        {
            // There is no id parameter: the id and password sent come from the Manager singleton,
            // so the result depends on what it currently holds.
            outResultMsg            = "";
            outResultValue          = "";

            Manager mgr             = Manager.getInstance();

            HttpWebRequest request  = null;
            if (false == ServerProtocol.sendData4_ServerTime(out request, 
                                                             ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer, ConfigServerPath.m_defDownloadPath_ServerTime,
                                                             mgr.MivaliaId, mgr.MivaliaPwd))
            {
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_ServerTime_NetworErr_HeaderMsg_Send;
            }

            // One try covers the response, the header check, the body read and the parse, so any
            // exception in those steps returns RC_ServerTime_NetworErr_Response_Recv.
            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();

                string cl_count = httpResponse.GetResponseHeader("Content-Length");
                int content_length = 0;

                try
                {
                    content_length = int.Parse(cl_count);
                }
                catch (System.Exception e)
                {
                    content_length = 0;
                }

                // 서버로부터 값이 0이면 Content-Length를 수신을 하지 못한것.
                if (content_length == 0)
                {
                    outResultMsg = mgr.getStringTable(9701, 9702);
                    httpResponse.Close();
                    return EM_ResultCode.RC_ServerTime_NetworErr_HeaderMsg_Recv_Size;
                }

                Stream stream = httpResponse.GetResponseStream();
                // The body is decoded with Encoding.Default rather than the UTF-8 used for login.
                StreamReader sr = new StreamReader(stream, Encoding.Default);
                string resStr = sr.ReadToEnd();
                httpResponse.Close();

                EM_ResultCode code;
                ServerResultMsg serverResultMsg = new ServerResultMsg();
                // The parser writes the server's time string into outResultValue and sets the
                // result code and message.
                serverResultMsg.parsingMsg_ServerTime(out code, out outResultMsg, out outResultValue, 
                                                      ConfigValue.m_defDrmVer, mgr.MivaliaId, mgr.mDeviceID, resStr);

                return code;
            }
            catch (System.Exception e)
            { 
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_ServerTime_NetworErr_Response_Recv;
            }
        }

        /** Content id에 해당하는 RO를 다운로드한다.
         *  Input : Content id
         *  Output :  오류 메시지/CID/End-date/Server Currenttime/Printable
         */
        public static EM_ResultCode getRO(out string outResultMsg, out string outCid, out string outEndDate, out string outServerTime, out string outPrintable,
                                          string strContentId)
        {
            // All five outputs are cleared first, so every failure path returns empty CID, end
            // date, server time and printable values.
            outResultMsg    = "";
            outCid          = "";
            outEndDate      = "";
            outServerTime   = "";
            outPrintable    = "";

            Manager mgr     = Manager.getInstance();

            HttpWebRequest request = null;
            // The content id goes into the request and is passed again to parsingMsg_RO together
            // with the reply body.
            if (false == ServerProtocol.sendData4_RO(out request, 
                                                     ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer, ConfigServerPath.m_defDownloadPath_RO,
                                                     mgr.MivaliaId, mgr.MivaliaPwd, 
                                                     strContentId))
            {
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_RO_NetworErr_HeaderMsg_Send;
            }

            // As in getServerTime, one try covers the response, the size check, the body read and
            // the parse, so an exception in any of them returns RC_RO_NetworErr_Response_Recv.
            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();

                string cl_count = httpResponse.GetResponseHeader("Content-Length");
                int content_length = 0;

                try
                {
                    content_length = int.Parse(cl_count);
                }
                catch (System.Exception e)
                {
                    content_length = 0;
                }

                // 서버로부터 값이 0이면 Content-Length를 수신을 하지 못한것.
                if (content_length == 0)
                {
                    outResultMsg = mgr.getStringTable(9701, 9702);
                    httpResponse.Close();
                    return EM_ResultCode.RC_RO_NetworErr_HeaderMsg_Recv_Size;
                }

                Stream stream = httpResponse.GetResponseStream();
                StreamReader sr = new StreamReader(stream, Encoding.Default);
                string resStr = sr.ReadToEnd();
                httpResponse.Close();

                EM_ResultCode code;
                ServerResultMsg serverResultMsg = new ServerResultMsg();
                // The parser fills the CID, end date, server time and printable values from the
                // body and decides the returned code.
                serverResultMsg.parsingMsg_RO(out code, out outResultMsg, out outCid, out outEndDate, out outServerTime, out outPrintable,
                                              ConfigValue.m_defDrmVer, mgr.MivaliaId, strContentId, resStr);

                return code;
            }
            catch (System.Exception e)
            { 
                outResultMsg = mgr.getStringTable(9701, 9702);
                return EM_ResultCode.RC_RO_NetworErr_Response_Recv;
            }
        }

        /// <summary>
        /// Returns -1 for each local or network failure (empty stored id, send failure, zero
        /// Content-Length or any exception). Otherwise it returns the integer from parsingMsg_Noti,
        /// with the title, summary and URL as out values.
        /// </summary>
        public static int getNoti(out string outTitle, out string outSummary, out string outUrl)
        {
            outTitle        = "";
            outSummary      = "";
            outUrl          = "";

            Manager mgr     = Manager.getInstance();

            // An empty stored id skips the request entirely, so -1 is returned without any network
            // traffic.
            if (mgr.MivaliaId.Equals(""))
            {
                return -1;
            }

            HttpWebRequest request = null;
            if (false == ServerProtocol.sendData4_Noti(out request, 
                                                         ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer, ConfigServerPath.m_defDownloadPath_Noti,
                                                         mgr.MivaliaId, mgr.MivaliaPwd))
            {
                return -1;
            }

            try
            {
                HttpWebResponse httpResponse = (HttpWebResponse)request.GetResponse();

                string cl_count = httpResponse.GetResponseHeader("Content-Length");
                int content_length = 0;

                try
                {
                    content_length = int.Parse(cl_count);
                }
                catch (System.Exception e)
                {
                    content_length = 0;
                }

                // 서버로부터 값이 0이면 Content-Length를 수신을 하지 못한것.
                if (content_length == 0)
                {
                    // A zero-length reply is treated like any other failure: the response is
                    // closed and -1 returned.
                    httpResponse.Close();
                    return -1;
                }

                Stream stream = httpResponse.GetResponseStream();
                StreamReader sr = new StreamReader(stream, Encoding.Default);
                string resStr = sr.ReadToEnd();
                httpResponse.Close();

                ServerResultMsg serverResultMsg = new ServerResultMsg();
                int noti = serverResultMsg.parsingMsg_Noti(out outTitle, out outSummary, out outUrl, 
                                                           ConfigValue.m_defDrmVer, mgr.MivaliaId, mgr.mDeviceID, resStr);

                // The value is passed through unchanged from the parser, so any meaning beyond -1
                // is set there.
                return noti;
            }
            catch (System.Exception e)
            { 
                return -1;
            }
        }
    }
}
