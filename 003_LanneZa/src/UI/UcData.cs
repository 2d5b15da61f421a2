/*
 * Downloads one content file over HTTP and records the outcome in public fields for the caller to
 * read afterward. The constructors store the server URL, base local path and keys. doWorking sends
 * the request through ServerProtocol and reads the response headers to pick a file extension and
 * the DRM flag. It then either parses a short text reply as a server result, or streams the body
 * to disk while reporting progress through the BackgroundWorker and UcProgressCtrl.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Management;
using System.Windows.Forms;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;

namespace LanneZa.UI
{
    public class UcData
    {
        public Boolean mIsDownloadDone = false;
        public Boolean mIsDrm = false;

        /// <summary>
        /// Every return path of doWorking sets mResultCode; only the path that finishes streaming
        /// sets RC_InitCode_Succ.
        /// </summary>
        public EM_ResultCode mResultCode = EM_ResultCode.RC_InitCode;
        public String mResultMsg = "";

        /// <summary>
        /// doWorking appends an extension chosen from Content-Disposition, so the full path is
        /// known only after the call.
        /// </summary>
        public String mLocalFilePath = "";	// 서버에서 받은 데이터를 로컬에 저장할 Path
        public String mMivaLiaKey = "";
        public String mServerUrl = "";
        public String mMbrlibsq = "";
        public string mFileType = "";

        public UcData(String serverUrl, String localFilePath, String mivaliaKey, String mbrlibsq, string strFileType)
        {
            this.mServerUrl = serverUrl;
            this.mLocalFilePath = localFilePath;
            this.mMivaLiaKey = mivaliaKey;
            this.mMbrlibsq = mbrlibsq;
            this.mFileType = strFileType;
        }

        /// <summary>
        /// Stores the same five fields as the shorter constructor.
        /// </summary>
        public UcData(string serverUrl, string localFilePath, string mivaliaKey, string mbrlibsq, string strIsBuy, string strSvcSq, string strFileType)
        {
            this.mServerUrl = serverUrl;
            this.mLocalFilePath = localFilePath;
            this.mMbrlibsq = mbrlibsq;
            this.mMivaLiaKey = mivaliaKey;
            this.mFileType = strFileType;
        }

        /// <summary>
        /// An HTTP error status arrives as a WebException holding the response; closing it
        /// releases the connection.
        /// </summary>
        protected static void closeErrorResponse(Exception ex)
        {
            WebException webEx = ex as WebException;
            if (webEx != null && webEx.Response != null)
            {
                webEx.Response.Close();
            }
        }

        public virtual Boolean doWorking(UcProgressCtrl progressCtrl, BackgroundWorker worker)
        {
            progressCtrl.mBookInfo = "";

            Boolean retValue = true;
            
            Manager mgr = Manager.getInstance();

            HttpWebRequest request;
            // If the request can't be built or sent, no response exists to close, so the method
            // returns at once with the header-send error code.
            if (ServerProtocol.sendData4_DownloadContent(
                out request,
                ConfigValue.m_defDrmVer,
                ConfigValue.m_defProtocolVer,
                this.mServerUrl,
                mgr.MivaliaId,
                mgr.MivaliaPwd,
                this.mMivaLiaKey,
                this.mMbrlibsq) == false)
            {
                this.mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Send;
                return false;
            }

            int nContentLength = 0;

            HttpWebResponse response = null;

            try
            {
                // GetResponse throws for HTTP error statuses as well as for network failures, and
                // both end up here with the response-receive code.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception ex)
            {              
                String strEx = ex.ToString();
                if (!mgr.isReleaseMode())
                {
                    MivaLiaLog.log(strEx);
                }
                closeErrorResponse(ex);
                this.mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_Response_Recv;

                return false;
            }


            try
            {
                response.ToString();

                string strContentLength = response.GetResponseHeader("Content-Length");
                strContentLength = strContentLength.Trim();

                string strContentDisposition = response.GetResponseHeader("Content-Disposition");
                strContentDisposition = strContentDisposition.Trim();

                // Any file type other than "PDF" is treated as EPUB. The DRM extension is tested
                // first; if neither suffix matches, mLocalFilePath keeps no extension and mIsDrm
                // stays false.
                if (this.mFileType.Equals("PDF"))
                {
                    if (strContentDisposition.EndsWith(ConfigValue.m_defDrmPdfFileExtention))
                    {
                        this.mIsDrm = true;
                        this.mLocalFilePath += ConfigValue.m_defDrmPdfFileExtention;
                    }
                    else if (strContentDisposition.EndsWith(ConfigValue.m_defPdfFileExtention))
                    {
                        this.mLocalFilePath += ConfigValue.m_defPdfFileExtention;
                    }
                }
                else
                {
                    if (strContentDisposition.EndsWith(ConfigValue.m_defDrmEpubFileExtention))
                    {
                        this.mIsDrm = true;
                        this.mLocalFilePath += ConfigValue.m_defDrmEpubFileExtention;
                    }
                    else if (strContentDisposition.EndsWith(ConfigValue.m_defEpubFileExtention))
                    {
                        this.mLocalFilePath += ConfigValue.m_defEpubFileExtention;
                    }
                }   
                // deleteFile is called on the final path, extension included, before anything is
                // written there.
                Utility.deleteFile(this.mLocalFilePath);


                try
                {
                    // An unparsable length sets the size error code and 0, which sends the
                    // response into the short-reply branch below.
                    nContentLength = Int32.Parse(strContentLength);
                }
                catch (Exception ex)
                {
                    this.mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv_Size;
                    nContentLength = 0;
                }

                // A body of 2000 bytes or less is taken as a text result message from the server,
                // not as content, and this branch always returns false. It also ensures
                // nContentLength is above 2000 when the progress percentage below divides by it.
                if (nContentLength <= 2000)
                {
                    Stream serverStream = response.GetResponseStream();
                    StreamReader readerStream = new StreamReader(serverStream, Encoding.Default);	// 응답을 반환한다.

                    string strRecvData = readerStream.ReadToEnd();
                    response.Close();
                    string strResultMsg = "";

                    ServerResultMsg serverResultMsg = new ServerResultMsg();
                    // parsingMsg_ContentsDownload writes mResultCode through its out parameter,
                    // replacing any size error set above; the message and the parse result stay
                    // local.
                    Boolean parsing = serverResultMsg.parsingMsg_ContentsDownload(out mResultCode, out strResultMsg, ConfigValue.m_defDrmVer, mgr.MivaliaId, mgr.mDeviceID, strRecvData);

                    return false;
                }
                else
                {
                    // A large body with no Content-Disposition has no file name to go by, so it is
                    // rejected with entry 9706 from the string table as mResultMsg.
                    if (strContentDisposition.Equals(""))
                    {
                        this.mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv_File;
                        mResultMsg = mgr.getStringTable(9706);
                        response.Close();

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!mgr.isReleaseMode())
                {
                    MivaLiaLog.log(ex.ToString());
                }
                this.mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv;
                response.Close();

                return false;
            }
         
            Stream responseStream = null;
            FileStream f = null;

            try
            {
                responseStream = response.GetResponseStream();
                f = File.Create(this.mLocalFilePath);

                    long dwContentRecvSize = 0;
                    int percentage = 0;

                    int bytesSize = 0;
                    byte[] fileContents = new byte[20 * 1024];	// 20k바이트 씩 읽는다.

                    while (true)
                    {
                        bytesSize = responseStream.Read(fileContents, 0, fileContents.Length);	// 20k 바이트만큼 읽어들인다.
                        if (bytesSize <= 0)
                        {
                            break;
                        }

                        f.Write(fileContents, 0, bytesSize);
                        dwContentRecvSize += bytesSize;

                        // With nContentLength 100000, after 20480 bytes this gives 2048000 /
                        // 100000 = 20, which the decrement below reports as 19. Holding the
                        // running total in a long keeps dwContentRecvSize * 100 from overflowing
                        // an int on large files.
                        percentage = (int)((dwContentRecvSize * 100) / nContentLength);

                        if (progressCtrl != null)
                        {
                            // Cancellation is checked only between chunks, after the chunk just
                            // read has already been written to the file.
                            if (worker.CancellationPending)
                            {
                                retValue = false;
                                break;
                            }
                            // Subtracting one keeps in-loop progress at 99 or below while the
                            // received bytes don't exceed Content-Length, so 100 is never shown
                            // from inside the loop.
                            percentage--;
                            if (percentage < 0) percentage = 0;

                            worker.ReportProgress(percentage, "Progress: " + percentage.ToString());
                            progressCtrl.OnJobEvent(new JobEventEventArgs("ThreadName", "Progress: " + percentage.ToString()));
                        }


                    }

                    f.Close();
                    response.Close();

                    percentage = 99;
                    worker.ReportProgress(percentage, "Progress: " + percentage.ToString());
                    progressCtrl.OnJobEvent(new JobEventEventArgs("", ""));

            }
            catch (Exception ex)
            {
                if (!mgr.isReleaseMode())
                {
                    MivaLiaLog.log(ex.ToString());
                }
                this.mResultCode = EM_ResultCode.RC_ContentsDn_DownloadWrite;
                response.Close();
                if (f != null)
                {
                    f.Close();
                }

                // Any read or write failure deletes the partly written file at mLocalFilePath.
                Utility.deleteFile(this.mLocalFilePath);

                return false;
            }

            // After a cancel, retValue is false and this 99 report is skipped. The two lines after
            // it still mark the download done with the success code, while the method returns
            // false.
            if (retValue && progressCtrl != null)
            {
                worker.ReportProgress(99, "99");
                progressCtrl.OnJobEvent(new JobEventEventArgs("ThreadName", "Progress:99"));
            }

            this.mIsDownloadDone = true;
            this.mResultCode = EM_ResultCode.RC_InitCode_Succ;

            return retValue;
        }
    }
}
