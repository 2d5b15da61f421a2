/*
 * Turns encrypted server responses into result codes and messages for the client. Each public
 * method first builds a key with Data9: getRightsKey uses the DRM version, user ID and device ID,
 * while getRightsObjectKey is used for the rights-object and group-product calls. It decrypts the
 * cipher text into an XML string and passes it to a private parser. The parser reads named
 * children of an expected root element. The public method then maps the server's code string to an
 * EM_ResultCode and looks up a message from the Manager singleton. The class holds no fields, so
 * calls do not depend on one another and need no set order.
 */
using System;
using System.Xml;
using UData9Lib;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;

namespace LanneZa.Mgmt.Protocol
{
    // 전송 결과
    public class ServerResultMsg
    {
        /// <summary>
        /// The class has no state, so one instance can serve any number of parse calls.
        /// </summary>
        public ServerResultMsg()
        {
        }

        // 컨텐츠 다운로드 - CsReqUrl.Contents_Download URL
        public bool parsingMsg_ContentsDownload(out EM_ResultCode emResultCode, out string strResultMsg,
                                                  string strDrmVer, string strUserId, string strDeviceId, string strCipherText)
        {
            // Every path here returns false, including every server code, so a caller can only
            // learn the outcome from emResultCode and strResultMsg.
            strResultMsg = "";
            Manager Mng = Manager.getInstance();
            string strXmlResult = "";
            string sRightsKey = "";

            // The decrypted text in strXmlResult is what _parsingMsg later reads; a false return
            // from decryptString stops the method before any parsing.
            Data9.getRightsKey(out sRightsKey, strDrmVer, strUserId, strDeviceId);
            if (Data9.decryptString(out strXmlResult, strCipherText, sRightsKey) == false)
            {
                emResultCode = EM_ResultCode.RC_ContentsDn_ErrMsg_Decryption;
                strResultMsg = Mng.getStringTable(ST.login_decodefailed);
                return false;
            }

            string strResultCode = "";

            // _parsingMsg fails on text that is not well-formed XML or whose root is not Response;
            // that case reports RC_ContentsDn_ErrMsg_NoDefineXml with the same decode-failure
            // message as a failed decryption.
            if (!_parsingMsg(out strResultCode, out strResultMsg, strXmlResult))
            {
                emResultCode = EM_ResultCode.RC_ContentsDn_ErrMsg_NoDefineXml;
                strResultMsg = Mng.getStringTable(ST.login_decodefailed);
                return false;
            }

            // 보유권판에 등록되지 않은 컨텐츠입니다.
            if (strResultCode.Equals("1"))
            {
                // Codes are compared as exact strings, and _parsingMsg does not trim Code, so a
                // value such as " 1" with spaces falls through to the unknown-code branch.
                emResultCode = EM_ResultCode.RC_ContentsDn_NoInMyPaper;
                strResultMsg = Mng.getStringTable(ST.msg_contentDn_noInMypaper);// "보유권판에 등록되지 않은 컨텐츠입니다.";
            }
                // 인증 및 암호화가 실패하였습니다.
            else if (strResultCode.Equals("2"))
            {
                emResultCode = EM_ResultCode.RC_ContentsDn_UnkonwnDevice;
                strResultMsg = Mng.getStringTable(ST.msg_contentDn_unknownDevice);// "인증 및 암호화가 실패하였습니다.";
            }
                // 등록되지 않은 사용자 정보입니다
            else if (strResultCode.Equals("3"))
            {
                emResultCode = EM_ResultCode.RC_ContentsDn_UnkonwnUserInfo;
                strResultMsg = Mng.getStringTable(ST.msg_contentDn_unkonwnUser);// "등록되지 않은 사용자 정보입니다";
            }
                // 서버 에러가 발생하였습니다.
            else if (strResultCode.Equals("4"))
            {
                // Codes 4, 5 and 1001 and any unlisted code all show the serverErr_occur message;
                // only emResultCode tells them apart.
                emResultCode = EM_ResultCode.RC_ContentsDn_ServerError;
                strResultMsg = Mng.getStringTable(ST.serverErr_occur);
            }
                // 서버에 컨텐츠가 존재하지 않습니다.
            else if (strResultCode.Equals("5"))
            {
                emResultCode = EM_ResultCode.RC_ContentsDn_NoInServer;
                strResultMsg = Mng.getStringTable(ST.serverErr_occur);
            }
            else if (strResultCode.Equals("1001")) // 1001 : 서버 점검 중입니다
            {
                emResultCode = EM_ResultCode.RC_ContentsDn_ServerError2;
                strResultMsg = Mng.getStringTable(ST.serverErr_occur);
            }
            // 컨텐츠 다운로드를 실패하였습니다.
            else
            {
                // Code "0" has no branch in this method, so it lands here like any unlisted value.
                emResultCode = EM_ResultCode.RC_ContentsDn_ErrMsg_UnknownRC;
                strResultMsg = Mng.getStringTable(ST.serverErr_occur);
            }

            return false;
        }

        /// <summary>
        /// - 로그인 정보 얻기 위해 서버로부터 받은 결과 파싱
        /// </summary>
        /// <param name="emResultCode">- 결과 정보(super class의 enum)</param>
        /// <param name="strResultMsg">- 결과 메시지[string type]</param>
        /// <param name="outNickName">- 유저 닉네임 정보</param>
        /// <param name="outUpaperId">- upaper아이디 정보</param>
        /// <param name="strDrmVer">- DRM 버전 정보</param>
        /// <param name="strUserId">- 유저아이디 정보</param>
        /// <param name="strDeviceId">- 디바이스 아이디 정보</param>
        /// <param name="strCipherText">- 암호문[DOMAIN - LOGIN 으로 요청하여 받은 결과로 암호키(Rights Sys) 처리 대상임]</param>
        public bool parsingLoginMsg(out EM_ResultCode emResultCode, out string strResultMsg
                                    , out string outNickName, out string outUpaperId
                                    , string strDrmVer, string strUserId, string strDeviceId, string strCipherText)
        {
            // Codes "0" (success) and "-2" return true, with an empty message. Every other code,
            // listed or not, returns false.
            Manager cManager = Manager.getInstance();
            // The out values are cleared first because every early return below must leave them
            // assigned.
            outNickName = "";
            outUpaperId = "";
            string strXmlResult = "";
            {
                string sRightsKey = "";

                Data9.getRightsKey(out sRightsKey, strDrmVer, strUserId, strDeviceId);
                if (Data9.decryptString(out strXmlResult, strCipherText, sRightsKey) == false)
                {
                    // A failed decryption reports RC_Login_ErrMsg_UnknownRC, the same code as an
                    // unrecognised server code, and only the message differs.
                    emResultCode = EM_ResultCode.RC_Login_ErrMsg_UnknownRC;
                    // 복호화를 실패 하였습니다.
                    strResultMsg = cManager.getStringTable(ST.login_decodefailed);
                    return false;
                }
            }

            string strResultCode = "";
            // _parsingMsg_Login fills the nickname and id straight from the XML, and nothing below
            // clears them. A caller therefore still receives them when the code is "1" or "-1" and
            // the method returns false.
            if (!_parsingMsg_Login(out strResultCode, out strResultMsg, out outNickName, out outUpaperId, strXmlResult))
            {
                // A parse failure after a good decryption is reported as
                // RC_InitCode_CallCenter_Knock, not as a login code.
                emResultCode = EM_ResultCode.RC_InitCode_CallCenter_Knock;
                // 복호화를 실패 하였습니다.
                strResultMsg = cManager.getStringTable(ST.login_decodefailed);
                return false;
            }

            // 성공, 또는 약관 미동의 또는 개인정보 미동의 인 경우
            if (strResultCode.Equals("0") || strResultCode.Equals("-2"))
            {
                emResultCode = EM_ResultCode.RC_InitCode_Succ;
                strResultMsg = "";
                return true;
            }
            // 로그인에 실패하였습니다.
            else if (strResultCode.Equals("1"))
            {
                emResultCode = EM_ResultCode.RC_Login_Fail;
                strResultMsg = cManager.getStringTable(ST.msg_contentDn_unkonwnUser);
            }
                // 기기 등록 되지 않음
            else if (strResultCode.Equals("-1"))
            {
                // Code "-1" gets the RC_Login_Succ_NoDevice code, but the method still returns
                // false like the other failures.
                emResultCode = EM_ResultCode.RC_Login_Succ_NoDevice;
                strResultMsg = cManager.getStringTable(ST.msg_contentDn_unknownDevice, ST.msg_deviceReg_failed);
            }
            //1001 : 서버 점검 중입니다
            else if (strResultCode.Equals("1001"))
            {
                emResultCode = EM_ResultCode.RC_Login_UnknownServerError;
                // 서버 에러가 발생 하였습니다.
                strResultMsg = cManager.getStringTable(ST.serverErr_occur);
            }
            else
            {
                emResultCode = EM_ResultCode.RC_Login_ErrMsg_UnknownRC;
                // 서버 에러가 발생 하였습니다.
                strResultMsg = cManager.getStringTable(ST.serverErr_occur);
            }
            return false;
        }

        // 기기 등록 - CsReqUrl.Register_Device URL
        public bool parsingMsg_RegDevice(out EM_ResultCode emResultCode, out string strResultMsg,
                                         string strDrmVer, string strUserId, string strDeviceId, string strCipherText)
        {
            // Follows the same decrypt, parse and map steps as the login path, but uses
            // _parsingMsg, which reads only Code and Msg.
            Manager cManager = Manager.getInstance();
            string strXmlResult = "";
            {
                string sRightsKey = "";

                Data9.getRightsKey(out sRightsKey, strDrmVer, strUserId, strDeviceId);
                // This path goes on to _parsingMsg whatever decryptString returns. A failed
                // decryption therefore shows up only if the resulting text does not parse.
                Data9.decryptString(out strXmlResult, strCipherText, sRightsKey);
            }

            string strResultCode = "";

            if (!_parsingMsg(out strResultCode, out strResultMsg, strXmlResult))
            {
                emResultCode = EM_ResultCode.RC_InitCode_CallCenter_Knock;
                strResultMsg = cManager.getStringTable(ST.login_decodefailed);
                return false;
            }

            // 기기 등록 성공
            if (strResultCode.Equals("0"))
            {
                emResultCode = EM_ResultCode.RC_InitCode_Succ;
                // Only code "0" returns true. Its message is a fixed literal rather than a
                // string-table entry.
                strResultMsg = "성공";
                return true;
            }
            // 기기 교체 초과입니다.
            else if (strResultCode.Equals("1"))
            {
                emResultCode = EM_ResultCode.RC_RegDevice_Over;
                strResultMsg = cManager.getStringTable(ST.msg_change_device_over); // "기기 교체 초과입니다. 콜센터에 문의하세요";
            }
            // Test -> (협의결과)승인 대기 중 입니다
            else if (strResultCode.Equals("2"))
            {
                emResultCode = EM_ResultCode.RC_RegDevice_ReadyPeriod;
                // Several string-table keys are passed in one lookup for the waiting-period case.
                strResultMsg = cManager.getStringTable(ST.msg_sum_subs_soon, ST.msg_devicereg_soon, ST.msg_devicereg_wait); // "회원님의 구독 기간은__월__일입니다. 기기 등록은__월 __일부터 가능합니다. 잠시만 기다려 주세요.";
            }
            // 등록되지 않은 사용자 정보입니다
            else if (strResultCode.Equals("3"))
            {
                emResultCode = EM_ResultCode.RC_RegDevice_NoUserInfo;
                strResultMsg = cManager.getStringTable(ST.msg_contentDn_unkonwnUser); // "등록되지 않은 사용자 정보입니다";
            }
            else if (strResultCode.Equals("1001")) // 1001 : 서버 점검 중입니다
            {
                emResultCode = EM_ResultCode.RC_RegDevice_UnknownServerError;
                // 서버 에러가 발생 하였습니다.
                strResultMsg = cManager.getStringTable(ST.serverErr_occur);
            }
            else
            {
                emResultCode = EM_ResultCode.RC_RegDevice_ErrMsg_UnknownRC;
                // 서버 에러가 발생 하였습니다.
                strResultMsg = cManager.getStringTable(ST.serverErr_occur);
            }
            // Every code other than "0" returns false, and emResultCode tells the cases apart.
            return false;
        }

        // 서버 타임 - CsReqUrl.Server_Time URL
        public bool parsingMsg_ServerTime(out EM_ResultCode emResultCode, out string strResultMsg, out string strResultValue,
                                          string strDrmVer, string strUserId, string strDeviceId, string strCipherText)
        {
            Manager cManager = Manager.getInstance();
            // strResultValue is cleared so that it is assigned on the early failure return.
            strResultValue = "";
            string strXmlResult = "";
            {
                string sRightsKey = "";

                Data9.getRightsKey(out sRightsKey, strDrmVer, strUserId, strDeviceId);
                Data9.decryptString(out strXmlResult, strCipherText, sRightsKey);
            }

            string strResultCode = "";

            // _parsingMsg_ServerTime never fills strResultCode or strResultMsg, so no code mapping
            // follows. Any document whose root is ServerTime counts as success, and strResultMsg
            // stays empty.
            if (!_parsingMsg_ServerTime(out strResultCode, out strResultMsg, out strResultValue, strXmlResult))
            {
                emResultCode = EM_ResultCode.RC_InitCode_CallCenter_Knock;
                // 서버 타임을 선택할 수 없습니다. 서버 에러가 발생하였습니다.
                strResultMsg = cManager.getStringTable(ST.msg_serverTime_unknown, ST.serverErr_occur);
                return false;
            }

            // strResultValue now holds the root's inner text exactly as received, with no parsing
            // or trimming.
            emResultCode = EM_ResultCode.RC_InitCode_Succ;
            return true;
        }

        // 구매한 판매권 리스트 - CsReqUrl.RightsObjuect
        public bool parsingMsg_RO(out EM_ResultCode emResultCode, out string strResultMsg,
                                    out string outCid, out string outEndDate, out string outServerTime, out string outPrintable,
                                    string strDrmVer, string strUserId, string strContentId, string strCipherText)
        {
            // All out values are cleared up front so that every early return leaves them assigned.
            strResultMsg = "";
            outCid = "";
            outEndDate = "";
            outServerTime = "";
            outPrintable = "";

            Manager cManager = Manager.getInstance();
            string strXmlResult = "";
            {
                string sRightsKey = "";

                // The key for rights objects is derived from the content ID where the other calls
                // use the device ID.
                Data9.getRightsObjectKey(out sRightsKey, strDrmVer, strUserId, strContentId);
                if (Data9.decryptString(out strXmlResult, strCipherText, sRightsKey) == false)
                {
                    emResultCode = EM_ResultCode.RC_InitCode_CallCenter_Knock;
                    // " 구매한 판매권 리스트를 확인 할 수 없습니다.";   // 복호화를 실패 하였습니다.;
                    strResultMsg = cManager.getStringTable(ST.msg_boughtList__unknown, ST.login_decodefailed);
                    return false;
                }
            }

            string strResultCode = "";

            // _parsingMsg_RO expects a Book root and fills the content id, end date, server time
            // and printable flag.
            if (!_parsingMsg_RO(out strResultCode, out strResultMsg, out outCid, out outEndDate, out outServerTime, out outPrintable, strXmlResult))
            {
                // This failure reuses the message keys of the server-time failure.
                emResultCode = EM_ResultCode.RC_InitCode_CallCenter_Knock;
                // 서버 타임을 선택할 수 없습니다. 서버 에러가 발생하였습니다.
                strResultMsg = cManager.getStringTable(ST.msg_serverTime_unknown, ST.serverErr_occur);
                return false;
            }

            // 성공
            if (strResultCode.Equals("0"))
            {
                emResultCode = EM_ResultCode.RC_InitCode_Succ;
                strResultMsg = "성공.";
                return true;
            }
            // 만료된 기간입니다. //서버과
            else if (strResultCode.Equals("3"))
            {
                // Code "3" (expired period) returns true like "0". A caller must check
                // emResultCode to tell RC_RO_PastPeriod from success, and in both cases the out
                // values carry what the XML held.
                emResultCode = EM_ResultCode.RC_RO_PastPeriod;
                strResultMsg = cManager.getStringTable(ST.msg_RO_pastPeriod); // strResultMsg = "만료된 기간입니다.";
                return true;
            }
            // 구매 권한이 없습니다
            else if (strResultCode.Equals("1"))
            {
                emResultCode = EM_ResultCode.RC_RO_NoRight;
                // Codes "1", "2", "1001" and any unlisted code return false, and the out values
                // stay as parsed.
                strResultMsg = cManager.getStringTable(ST.msg_RO_noRight, ST.login_decodefailed);
            }
            // 회원 정보가 없습니다
            else if (strResultCode.Equals("2"))
            {
                emResultCode = EM_ResultCode.RC_RO_NoUserInfo;
                strResultMsg = cManager.getStringTable(ST.msg_contentDn_unkonwnUser);// "등록되지 않은 사용자 정보입니다";
            }
            else if (strResultCode.Equals("1001")) // 1001 : 서버 점검 중입니다
            {
                emResultCode = EM_ResultCode.RC_RO_UnknownServerError;
                strResultMsg = cManager.getStringTable(ST.serverErr_occur);
            }
            else
            {
                emResultCode = EM_ResultCode.RC_RO_ErrMsg_UnknownRC;
                strResultMsg = cManager.getStringTable(ST.serverErr_occur);
            }

            return false;
        }

        /// <summary>
        /// Returns nothing and does no parsing: strXmlResult hands the decrypted XML back to the
        /// caller unchanged. emResultCode starts as success and changes only when decryption fails.
        /// </summary>
        public void parsingMsg_GrpProdList(out EM_ResultCode emResultCode, out string strResultMsg, out string strXmlResult,
                                            string strDrmVer, string strUserId, string strContentId, string strCipherText)
        {
            strResultMsg = "";

            emResultCode = EM_ResultCode.RC_InitCode_Succ;
            Manager cManager = Manager.getInstance();
            strXmlResult = "";
            {
                string sRightsKey = "";

                // The third key input is the device ID held by the Manager singleton.
                Data9.getRightsObjectKey(out sRightsKey, strDrmVer, strUserId, cManager.mDeviceID);
                if (Data9.decryptString(out strXmlResult, strCipherText, sRightsKey) == false)
                {
                    emResultCode = EM_ResultCode.RC_InitCode_CallCenter_Knock;
                    // On a failed decryption strXmlResult keeps whatever decryptString left in it,
                    // and the caller should go by emResultCode.
                    strResultMsg = cManager.getStringTable(ST.msg_boughtList__unknown, ST.login_decodefailed);
                }
            }
        }

        /// <summary>
        /// Returns the notice count from _parsingMsg_Noti: -1 when parsing fails or no Cnt element
        /// is found, 0 when Cnt is 0, otherwise the Cnt value. Only one title, summary and url are
        /// returned.
        /// </summary>
        public int parsingMsg_Noti(out string outTitle, out string outSummary, out string outUrl,
                                    string strDrmVer, string strUserId, string strDeviceId, string strCipherText)
        {
            outTitle = "";
            outSummary = ""; 
            outUrl = "";

            Manager cManager = Manager.getInstance();
            string strXmlResult = "";
            {
                string sRightsKey = "";

                Data9.getRightsKey(out sRightsKey, strDrmVer, strUserId, strDeviceId);
                Data9.decryptString(out strXmlResult, strCipherText, sRightsKey);
            }

            // When several Title, Summary or Url elements appear, the last of each wins, because
            // the parser overwrites on every match.
            int nCnt = _parsingMsg_Noti(out outTitle, out outSummary, out outUrl, strXmlResult);
            
            return nCnt;
        }







        // ---------------------------- privarte functions ---------------------

        private bool _parsingMsg(out string strResultCode, out string strResultMsg, string strXmlResult)
        {
            // The out values get empty defaults so that every early return below leaves them
            // assigned.
            strResultCode = "";
            strResultMsg = "";

            XmlDocument xmldocResult = new XmlDocument();
            // With no resolver, LoadXml does not fetch DTDs or other external resources that the
            // document references.
            xmldocResult.XmlResolver = null;
            try
            {
                // Malformed text throws here, and so does an empty string, which has no root
                // element; both come back as false instead of an exception.
                xmldocResult.LoadXml(strXmlResult);
            }
            catch (Exception)
            {
                return false;
            }

            // After a successful LoadXml the document has a root element, so DocumentElement is
            // not null here.
            XmlElement xmlelementPurchase = xmldocResult.DocumentElement;

            // The root name check is case-sensitive, so a root named response is rejected.
            if (!xmlelementPurchase.Name.Equals("Response"))
            {
                return false;
            }

            try
            {
                // Only direct children of the root are scanned, and unknown names are ignored. For
                // example, <Response><Code>1</Code><Msg>x</Msg></Response> yields "1" and "x". A
                // missing Code leaves "", which callers treat as an unknown code.
                XmlNodeList xmlnodelist = xmlelementPurchase.ChildNodes;
                // 노드 반환
                for (int i = 0; i < xmlnodelist.Count; i++)
                {
                    XmlNode xmlnode = xmlnodelist.Item(i);
                    if (xmlnode.Name.Equals("Code"))
                    {
                        // InnerText is kept untrimmed, so surrounding whitespace stays part of the
                        // code.
                        strResultCode = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("Msg"))
                    {
                        strResultMsg = xmlnode.InnerText;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like _parsingMsg but also reads NickName and UpaperId.
        /// </summary>
        private bool _parsingMsg_Login(out string strResultCode, out string strResultMsg
                                        , out string outNickName, out string outUpaperId, string strXmlResult)
        {
            strResultCode = "";
            strResultMsg = "";
            outNickName = "";
            outUpaperId = "";

            XmlDocument xmldocResult = new XmlDocument();
            xmldocResult.XmlResolver = null;
            try
            {
                xmldocResult.LoadXml(strXmlResult);
            }
            catch (Exception)
            {
                return false;
            }

            XmlElement xmlelementPurchase = xmldocResult.DocumentElement;

            if (!xmlelementPurchase.Name.Equals("Response"))
            {
                return false;
            }

            try
            {
                XmlNodeList xmlnodelist = xmlelementPurchase.ChildNodes;
                // 노드 반환
                for (int i = 0; i < xmlnodelist.Count; i++)
                {
                    XmlNode xmlnode = xmlnodelist.Item(i);
                    if (xmlnode.Name.Equals("Code"))
                    {
                        strResultCode = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("Msg"))
                    {
                        strResultMsg = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("NickName"))
                    {
                        // NickName and UpaperId are trimmed, unlike Code and Msg.
                        outNickName = xmlnode.InnerText.Trim();
                    }
                    else if (xmlnode.Name.Equals("UpaperId"))
                    {
                        outUpaperId = xmlnode.InnerText.Trim();
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the other parsers, this one expects the root itself to be ServerTime and reads no
        /// Code or Msg, so those out values always stay empty.
        /// </summary>
        private bool _parsingMsg_ServerTime(out string strResultCode, out string strResultMsg, out string strResultValue, string strXmlResult)
        {
            strResultCode = "";
            strResultMsg = "";
            strResultValue = "";

            XmlDocument xmldocResult = new XmlDocument();
            xmldocResult.XmlResolver = null;
            try
            {
                xmldocResult.LoadXml(strXmlResult);
            }
            catch (Exception)
            {
                return false;
            }

            XmlElement xmlelementPurchase = xmldocResult.DocumentElement;

            if (!xmlelementPurchase.Name.Equals("ServerTime"))
            {
                return false;
            }

            // InnerText joins the text of all descendants, so <ServerTime>abc</ServerTime> gives
            // "abc" and nested elements would be run together.
            strResultValue = xmlelementPurchase.InnerText;

            return true;
        }

        /// <summary>
        /// The response root here is Book. There is no Msg child to read, so strResultMsg always
        /// comes back empty.
        /// </summary>
        private bool _parsingMsg_RO(out string strResultCode, out string strResultMsg,
                                    out string outCid, out string outEndDate, out string outServerTime, out string outPrintable, string strXmlResult)
        {
            strResultCode = "";
            strResultMsg = "";
            outCid = "";
            outEndDate = "";
            outServerTime = "";
            outPrintable = "";

            XmlDocument xmldocResult = new XmlDocument(); 
            xmldocResult.XmlResolver = null;
            try
            {
                xmldocResult.LoadXml(strXmlResult);
            }
            catch (Exception)
            {
                return false;
            }

            XmlElement xmlelementResult = xmldocResult.DocumentElement;

            if (!xmlelementResult.Name.Equals("Book"))
            {
                return false;
            }

            try
            {
                // When a child name repeats, the last occurrence wins. Missing children leave
                // their out values as "".
                XmlNodeList xmlnodelist = xmlelementResult.ChildNodes;
                // 노드 반환
                for (int i = 0; i < xmlnodelist.Count; i++)
                {
                    XmlNode xmlnode = xmlnodelist.Item(i);
                    if (xmlnode.Name.Equals("Code"))
                    {
                        strResultCode = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("ServerTime"))
                    {
                        outServerTime = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("Cid"))
                    {
                        outCid = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("EndDate"))
                    {
                        outEndDate = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("Printable"))
                    {
                        outPrintable = xmlnode.InnerText;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private int _parsingMsg_Noti(out string outTitle, out string outSummary, out string outUrl, string strXmlResult)
        {
            outTitle = "";
            outSummary = "";
            outUrl = "";
            // The count starts at -1, so a document with a Noti root but no Cnt child still
            // returns -1.
            int nCnt = -1;
            XmlDocument xmldocResult = new XmlDocument();
            xmldocResult.XmlResolver = null;
            try
            {
                xmldocResult.LoadXml(strXmlResult);
            }
            catch (Exception)
            {
                return -1;
            }

            XmlElement xmlelementResult = xmldocResult.DocumentElement;

            if (!xmlelementResult.Name.Equals("Noti"))
            {
                return -1;
            }

            try
            {
                XmlNodeList xmlnodelist = xmlelementResult.ChildNodes;
                // 노드 반환
                for (int i = 0; i < xmlnodelist.Count; i++)
                {
                    XmlNode xmlnode = xmlnodelist.Item(i);
                    if (xmlnode.Name.Equals("Cnt"))
                    {
                        // Int32.Parse throws on non-numeric or out-of-range text, and the catch
                        // below turns that into -1.
                        nCnt = Int32.Parse(xmlnode.InnerText);
                        if (nCnt == 0)
                        {
                            // Returning at once skips the children after Cnt. A Title that came
                            // before Cnt in the document stays set even though the count is 0.
                            return 0;
                        }
                    }
                    else if (xmlnode.Name.Equals("Title"))
                    {
                        outTitle = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("Summary"))
                    {
                        outSummary = xmlnode.InnerText;
                    }
                    else if (xmlnode.Name.Equals("Url"))
                    {
                        outUrl = xmlnode.InnerText;
                    }
                }
            }
            catch (Exception)
            {
                return -1;
            }

            // Any parsed count, including a negative one, is returned as given.
            return nCnt;
        }


    }
}
