/*
 * Downloads a book's info and then its content file, writing the file to disk on a
 * BackgroundWorker. doWorking fetches and decrypts the book info into the progress control first,
 * then downloads the content; a failure in the first step does not stop the second. Both steps
 * build their request through ServerProtocol, record failures in mResultCode and return false
 * instead of throwing. The content step picks the file extension and DRM flag from the
 * Content-Disposition header and treats small bodies as server result messages. Otherwise it
 * streams the body to mLocalFilePath while reporting progress, and deletes the partial file if
 * reading or writing throws.
 */
using System;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.ComponentModel;

using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using UData9Lib;

using LanneZa.BookItems;
using LanneZa.UI;

namespace LanneZa.UI
{
    public class UcDataPDF : UcData
    {
        /// <summary>
        /// Both constructors only forward their arguments to UcData; the second also forwards
        /// strIsBuy and strSvcSq.
        /// </summary>
        public UcDataPDF(string serverUrl, string localFilePath, string mivaliaKey, string mbrlibsq, string strFileType)
            : base(serverUrl, localFilePath, mivaliaKey, mbrlibsq, strFileType)
        {   
        }

        public UcDataPDF(string serverUrl, string localFilePath, string mivaliaKey, string mbrlibsq, string strIsBuy, string strSvcSq, string strFileType)
            : base(serverUrl, localFilePath, mivaliaKey, mbrlibsq, strIsBuy, strSvcSq, strFileType)
        {  
        }

        /// <summary>
        /// mBookInfo is cleared first, so a failed info download leaves it empty rather than
        /// holding an earlier value. The return value reflects only the content download.
        /// </summary>
        public override bool doWorking(UcProgressCtrl progressCtrl, BackgroundWorker worker)
        {
            progressCtrl.mBookInfo = "";
            doWorkingDnBookInfo(progressCtrl, worker);

            return doWorkingDnPdf(progressCtrl, worker);
        }

        /// <summary>
        /// Sends the book info request and reads the whole body as text in the system default
        /// encoding. It then derives a key from the configured DRM version, the user id and
        /// mMivaLiaKey, and decrypts the body with that key. On success the plain text is stored in
        /// progressCtrl.mBookInfo.
        /// </summary>
        public bool doWorkingDnBookInfo(UcProgressCtrl progressCtrl, BackgroundWorker worker)
        {
            Manager mgmt = Manager.getInstance();

            HttpWebRequest request;
            if (!ServerProtocol.sendData4_BookInfo(out request, ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer_BookInfo, ConfigServerPath.m_defBookInfo, mgmt.MivaliaId,  mMivaLiaKey))
            {
                mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Send;
                return false;
            }

            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception e)
            {
                string strErrorMsg = e.ToString();
                // Exception text is logged only outside release mode.
                if (!mgmt.isReleaseMode()) { MivaLiaLog.log(strErrorMsg); }

                mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_Response_Recv;
                return false;
            }

            try
            {
                Stream receiveStream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(receiveStream, Encoding.Default);

                string strEncData = readStream.ReadToEnd();
                response.Close();

                String strBookInfo = "";
                String strMivaLiaKey = "";
                Data9.getRightsObjectKey(out strMivaLiaKey, ConfigValue.m_defDrmVer, mgmt.MivaliaId, mMivaLiaKey);

                // A failed decryption returns false without setting mResultCode, so the code keeps
                // whatever value it had before.
                if (!Data9.decryptString(out strBookInfo, strEncData, strMivaLiaKey))
                {
                    return false;
                }   // if

                progressCtrl.mBookInfo = strBookInfo;
            }
            catch (System.Exception)
            {
                mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv;
                return false;
            }   // try

            return true;
        }

        /// <summary>
        /// Returns true only when the whole body was read and written without cancellation. Every
        /// failure path sets mResultCode before returning false, except the message branch, where
        /// ServerResultMsg fills it.
        /// </summary>
        private bool doWorkingDnPdf(UcProgressCtrl progressCtrl, BackgroundWorker worker)
        {
            bool bResult = true;

            Manager mgmt = Manager.getInstance();

            HttpWebRequest request;
            if (!ServerProtocol.sendData4_DownloadContent(out request, ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer, mServerUrl, mgmt.MivaliaId, mgmt.MivaliaPwd, mMivaLiaKey, mMbrlibsq))
            {
                mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Send;
                return false;
            }

            Int32 nPDFSize = 0;

            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception e)
            {
                string strErrorMsg = e.ToString();
                if (!mgmt.isReleaseMode()) { MivaLiaLog.log(strErrorMsg); }
                closeErrorResponse(e);

                mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_Response_Recv;
                return false;
            }

            try
            {
                string strInfo = response.ToString();

                string strLength = response.GetResponseHeader("Content-Length");
                strLength = strLength.Trim();

                string strContentDisposition = response.GetResponseHeader("Content-Disposition");
                strContentDisposition = strContentDisposition.Trim();

                // Any file type other than exactly "PDF" is handled as EPUB. The DRM extension is
                // tested first, so it wins when the header ends with it. If neither extension
                // matches, no suffix is added. The suffix is appended to the field itself, so the
                // path grows on each call with the same object.
                if (mFileType.Equals("PDF"))
                {
                    if (strContentDisposition.EndsWith(ConfigValue.m_defDrmPdfFileExtention) == true)
                    {
                        mIsDrm = true;
                        mLocalFilePath += ConfigValue.m_defDrmPdfFileExtention;
                    }   // if
                    else if (strContentDisposition.EndsWith(ConfigValue.m_defPdfFileExtention) == true)
                    {
                        mLocalFilePath += ConfigValue.m_defPdfFileExtention;
                    }   // else if
                }   // if
                else
                {
                    if (strContentDisposition.EndsWith(ConfigValue.m_defDrmEpubFileExtention) == true)
                    {
                        mIsDrm = true;
                        mLocalFilePath += ConfigValue.m_defDrmEpubFileExtention;
                    }   // if
                    else if (strContentDisposition.EndsWith(ConfigValue.m_defEpubFileExtention) == true)
                    {
                        mLocalFilePath += ConfigValue.m_defEpubFileExtention;
                    }   // else if
                }   // else

                // The file at the final path is removed before any size check, so an older copy is
                // gone even when this download then fails.
                Utility.deleteFile(mLocalFilePath);

                try
                {
                    // A missing or non-numeric Content-Length leaves the size at 0, which sends
                    // the response into the message branch below.
                    nPDFSize = Int32.Parse(strLength);
                }
                catch (System.Exception)
                {
                    mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv_Size;
                    nPDFSize = 0;
                }   // catch


                // A body of 2000 bytes or less is read as text and parsed by ServerResultMsg,
                // which sets mResultCode. The method then returns false whatever code was parsed.
                if (nPDFSize <= 2000)  // 에러 메시지
                {
                    Stream receiveStream = response.GetResponseStream();
                    StreamReader readStream = new StreamReader(receiveStream, Encoding.Default);

                    string strMsg = readStream.ReadToEnd();
                    response.Close();
                    string strFileID = "";

                    ServerResultMsg msg = new ServerResultMsg();
                    msg.parsingMsg_ContentsDownload(out mResultCode, out strFileID, ConfigValue.m_defDrmVer, mgmt.MivaliaId, mgmt.mDeviceID, strMsg);

                    return false;
                }
                else  // PDF 관련 메시지
                {
                    // A larger body with no Content-Disposition gives no extension to match, so it
                    // is refused with a string-table message.
                    if (strContentDisposition.Equals(""))
                    {
                        mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv_File;
                        mResultMsg = mgmt.getStringTable(9706);
                        response.Close();
                        return false;
                    }   // if
                }   // else
            }
            catch (System.Exception e)
            {
                if (!mgmt.isReleaseMode()) { MivaLiaLog.log(e.ToString()); }

                mResultCode = EM_ResultCode.RC_ContentsDn_NetworErr_HeaderMsg_Recv;
                response.Close();
                return false;
            }

            Stream respStream = null;
            FileStream pdfFileStream = null;
            try
            {
                   respStream = response.GetResponseStream();
                pdfFileStream = File.Create(mLocalFilePath);

                long totalRecv = 0;
                int nProgress = 0;

                int iSize;
                // Data is read in 20480-byte chunks. Progress is bytes received times 100 divided
                // by the declared size; for example, 10240 of 204800 bytes gives 5, which is
                // reported as 4. The size is over 2000 here, so the divisor is never zero.
                int readSize = 20480;
                byte[] data = new byte[readSize];
                while ((iSize = respStream.Read(data, 0, data.Length)) > 0)
                {
                    pdfFileStream.Write(data, 0, iSize);

                    totalRecv += iSize;
                    nProgress = (int)((totalRecv * 100) / nPDFSize);

                    if (progressCtrl != null)
                    {
                        // Cancellation is checked only when progressCtrl is non-null. Cancelling
                        // stops the loop with bResult false; the bytes written so far stay on
                        // disk, and the code below still runs.
                        if (worker.CancellationPending)
                        {
                            bResult = false;
                            break;
                        }
                        else
                        {
                            // 99%에서 프로그레스 바 멈춤. 따라서, 1을 감소한다.
                            --nProgress;
                            // The first small chunk can compute to 0 and become -1 after the
                            // decrement, so the value is clamped to keep reports non-negative.
                            if (nProgress < 0) { nProgress = 0; }

                            worker.ReportProgress(nProgress, "Progress: " + nProgress);
                            progressCtrl.OnJobEvent(new JobEventEventArgs("ThreadName", "Progress: " + nProgress));
                        }   // else
                    }   // if
                }   // while

                pdfFileStream.Close();
                response.Close();

                // Once the body is fully read, progress is reported as 99 and an empty job event
                // is raised.
                nProgress = 99;
                worker.ReportProgress(nProgress, "Progress: " + nProgress);
                progressCtrl.OnJobEvent(new JobEventEventArgs("", ""));
            }
            catch (System.Exception e)
            {
                if (!mgmt.isReleaseMode()) { MivaLiaLog.log(e.ToString()); }

                mResultCode = EM_ResultCode.RC_ContentsDn_DownloadWrite;

                if (pdfFileStream != null) { pdfFileStream.Close(); }
                response.Close();

                // Any read or write error removes the partial file, so no truncated copy remains
                // at the path.
                Utility.deleteFile(mLocalFilePath);
                return false;
            }   // catch

            if (bResult == true)
            {
                if (progressCtrl != null)
                {
                    worker.ReportProgress(99, "99");
                    progressCtrl.OnJobEvent(new JobEventEventArgs("ThreadName", "Progress:99"));
                }   // if
            }   // if

            // Reached after either a full read or a cancel. mIsDownloadDone and the success code
            // are set in both cases, and only bResult tells them apart.
            mIsDownloadDone = true;
            mResultCode = EM_ResultCode.RC_InitCode_Succ;

            return bResult;
        }
    }
}
