/*
 * Runs a multi-step sync of the user's book collection on a BackgroundWorker and shows its
 * progress in a bar with a cancel button. Start launches worker_DoSyncPaper, which downloads and
 * decrypts the book list from the server and parses it into a SynchRoot. It then deletes local
 * books the server no longer lists, registers new ones, saves the structure and fetches cover
 * images. Progress goes two ways: ReportProgress moves the bar, and JobEvent2 carries a step
 * number out of mTotalDepth. JobCompleted2 carries the outcome when the worker finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using System.Drawing.Imaging;
using LanneZa.Viewer;

using UData9Lib;
using LanneZa.Viewer.Synch;
using LanneZa.BookItems;

namespace LanneZa.UI
{
    [DefaultEvent("JobCompleted")]//이 Attrobute는 툴박스에서 마우스의 오른쪽 버튼을 클릭하고 선택 영역 이벤트 선택 작업에 나열된 사용자 컨트롤에 대한 컴포넌트의 기본 이벤트를 설정한다.
    [DefaultProperty("MaxSleepTime")]//이 Attrobute는 Visual Studio 에게 컨트롤의 기본 속성이 무엇인지를 알려 준다. 툴박스에서 컨틀롤의 인스턴스를 더블 클릭하면 컨트롤이 Form상에 생성되며 이 속성에 컨트롤 IDE에서 열린다.
    public partial class UcProgressCtrl2 : UserControl
    {
        


        #region progress ctrl public event 정의
        /// <summary>
        /// Signature shared by JobCompleted2; handlers receive this control as sender and the
        /// outcome code in the event arguments.
        /// </summary>
        public delegate void JobCompletedHandler2(object sender, JobEventEventArgs2 e);
        public event JobCompletedHandler2 JobCompleted2;

        /// <summary>
        /// Raised from worker_RunWorkerCompleted, which runs on the thread that started the worker.
        /// The first argument is -1 after a cancel request or an error in the sync, and 1 otherwise.
        /// </summary>
        protected virtual void OnJobCompleted2(JobEventEventArgs2 e)
        {
            if (JobCompleted2 != null)
                JobCompleted2(this, e);
        }

        public delegate void JobEventHandler2(object sender, JobEventEventArgs2 e);
        public event JobEventHandler2 JobEvent2;

        /// <summary>
        /// Raised directly from the DoWork code paths, so handlers run on the worker thread, not
        /// the UI thread. The first argument is the current step (1 through 7) and the second is
        /// always mTotalDepth.
        /// </summary>
        public virtual void OnJobEvent2(JobEventEventArgs2 e)
        {
            if (JobEvent2 != null)
                JobEvent2(this, e);
        }
        #endregion progress ctrl public event 정의

        private String mPaperName = "";
        private string mResultMsg = "";
        /// <summary>
        /// Total step count passed as the second argument of every JobEvent2, so listeners can show
        /// something like step 3 of 8.
        /// </summary>
        private int mTotalDepth = 8;
        /// <summary>
        /// Set only by the constructor. When true, worker_DoSyncPaper calls Manager.reLoad before
        /// downloading anything.
        /// </summary>
        private bool IsReload;
        private String ThreadName = "";
        private int mRegisteredCount;
        private int mTotalCount;

        /// <summary>
        /// Backing field for MaxSleepTime; its initial 100 matches the DefaultValue attribute on
        /// the property.
        /// </summary>
        private int _maxSleep = 100;

        /// <summary>
        /// isReload decides whether the Manager state is reloaded at the start of the sync.
        /// </summary>
        public UcProgressCtrl2(bool isReload)
        {
            InitializeComponent();
            IsReload = isReload;
        }

        /// <summary>
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker is still
        /// busy, so Start must not be called again until JobCompleted2 has fired.
        /// </summary>
        public void Start()
        {
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// CancelAsync only sets CancellationPending. The flag is polled inside the download loop
        /// of book_InfoDownload and read again in worker_RunWorkerCompleted. A cancel requested
        /// after the download has finished therefore lets the later steps run, but the completion
        /// event still carries -1.
        /// </summary>
        public void Cancel()
        {
            worker.CancelAsync();
            return;
        }

        #region progress ctrl public 속성 정의

        /// <summary>
        /// Exposes the cancel button's visibility directly, so hiding it removes the only UI path
        /// to Cancel.
        /// </summary>
        public bool ShowCancel
        {
            get
            {
                return btnCancel.Visible;
            }
            set
            {
                btnCancel.Visible = value;
            }
        }

        
        /// <summary>
        /// Kept in step with the field's initial value so the designer does not serialize the
        /// default.
        /// </summary>
        [DefaultValue(100)]
        public int MaxSleepTime
        {
            get
            {
                return _maxSleep;
            }
            set
            {
                _maxSleep = value;
            }
        }

        #endregion progress ctrl public 속성 정의

        #region Event Method 정의
        /// <summary>
        /// Runs on the worker thread. The order matters. Existing categories are reset before the
        /// analysis queries them. Deletions are collected only after the new server list is known.
        /// _createBook must run before _downloadCover, because the cover step calls loadCover on
        /// the Book objects that _createBook stores in DownloadBook. If any step returns false, the
        /// remaining steps are skipped.
        /// </summary>
        private void worker_DoSyncPaper(object sender, DoWorkEventArgs e)
        {
            worker.ReportProgress(0, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(1, mTotalDepth));

            LanneZa.Mgmt.Manager mgmt = LanneZa.Mgmt.Manager.getInstance();

            // Reload happens before the download so the category list read afterwards reflects the
            // reloaded state.
            if (this.IsReload)
            {
                mgmt.reLoad();
            }

            SynchRoot syncRoot = new SynchRoot();
            List<SynchBook> listNewBook = new List<SynchBook>();

            //서버로부터 책꽂이 구조
            String strResult = "";

            // strResult receives the decrypted XML text only when the method returns true;
            // otherwise nothing below runs.
            if (book_InfoDownload(out strResult))
            {
                System.Threading.Thread.Sleep(500);

                //기존의 존재하는 문고구조를 초기화
                List<Category> listBPaper = mgmt.getBookContainer().getBPaper();
                // initExistBook runs on every category before book_InfoAnaliyze calls existBook
                // and existGrpBook on those same categories, and before deleteBook collects
                // removals.
                foreach (Category cate in listBPaper)
                {
                    cate.initExistBook();
                }

                {
                    // Fills syncRoot with the server's categories and books, and fills listNewBook
                    // with only the books no local category already holds.
                    if (book_InfoAnaliyze(ref strResult, syncRoot, listNewBook))
                    {
                        System.Threading.Thread.Sleep(200);

                        //삭제할 책꽂이 구조
                        List<Book> listDelBook = new List<Book>();
                        List<Category> listCatBook = mgmt.getBookContainer().getBPaper();
                        foreach (Category cate in listCatBook)
                        {
                            // The category whose code equals ConfigValue.m_defCategoryKey_PC is
                            // excluded, so its books are never collected for deletion or re-saved
                            // here. Every other category appends its removed books to listDelBook
                            // and saves its list.
                            if (!cate.getCode().Equals(ConfigValue.m_defCategoryKey_PC))
                            {
                                cate.deleteBook(listDelBook);
                                cate.saveBookList();
                            }
                        }

                        //삭제 책폴더 삭제
                        foreach (Book book in listDelBook)
                        {
                            // Book folders are removed only after every category has saved its
                            // updated list.
                            book.deleteBookItem();
                        }
                        listDelBook.Clear();

                        //책등록
                        _createBook(listNewBook);

                        //구매서가 저장
                        _savePaper(syncRoot);

                        //커버 이미지 다운로드
                        _downloadCover(listNewBook);

                    }
                }

            }

        }

        /// <summary>
        /// Progress UI
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The percentage comes straight from ReportProgress, and the
            // user-state string is not used. Refresh repaints at once so the bar keeps up with
            // fast successive reports.
            this.progressBar.Value = e.ProgressPercentage;
            this.Refresh();
        }

        /// <summary>
        /// Closse Dlg
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.progressBar.Value = 100;
            // CancellationPending is still readable after the work ends, so a cancel request made
            // at any point during the run yields -1 here.
            if (e.Error != null || worker.CancellationPending)
            {
                OnJobCompleted2(new JobEventEventArgs2(-1, mRegisteredCount, mTotalCount));

            }
            else
            {
                OnJobCompleted2(new JobEventEventArgs2(1, mRegisteredCount, mTotalCount));
            }
        }
  
        /// <summary>
        /// Cancel Button Click
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The cancel button goes through the same path as an external Cancel call.
            this.Cancel();
        }
        #endregion Event Method 정의

        #region WebService Method

        /// <summary>
        /// Step 1: 서버로 부터 MyPaper 정보 파일을 내려 받는다.
        /// </summary>
        /// <returns></returns>
        private bool mypaper_InfoDownload(out string strResult)
        {
            strResult = "";

            StringBuilder strPostData = new StringBuilder();

            Encoding encoder = Encoding.UTF8;
            byte[] arrPostData = encoder.GetBytes(strPostData.ToString());

            try
            {
                // 보내기
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create("http://localhost:8441/WebForm1.aspx");
                httpReq.Method = "POST";
                httpReq.ContentType = "application/x-www-form-urlencoded";
                httpReq.ContentLength = arrPostData.Length;

                Stream wstream = httpReq.GetRequestStream();	//Get Stream
                wstream.Write(arrPostData, 0, arrPostData.Length);
                wstream.Close();

                // 받기
                HttpWebResponse webResponse = (HttpWebResponse)httpReq.GetResponse();

                //data check, 0 check
                string length = webResponse.GetResponseHeader("Content-Length");
                Int32 dataLength = 0;
                try
                {
                    dataLength = Int32.Parse(length);
                }
                catch (Exception)
                {
                    dataLength = 0;
                }

                if (dataLength == 0) return false;

                Stream rstream = webResponse.GetResponseStream();

                StreamReader rstreamReader = new StreamReader(rstream, System.Text.Encoding.Default);
                strResult = rstreamReader.ReadToEnd();
            }
            catch (Exception)
            {
                return false;
            }

            if (strResult.Equals(""))
            {
                return false;
            }

            return true;
        }

        private bool mypaper_InfoAnaliyze(ref string strResult)
        {
            return true;
        }

        private bool mypaper_Download(ref string strServerCoverImgUrl, ref string strLocalCoverImgUrl)
        {
            try
            {
                // 캐슁 미사용모드 리퀘스트 생성.
                WebClient wc = new WebClient();
                byte[] imgByteArr = wc.DownloadData(strServerCoverImgUrl);

                Stream imgStream = new MemoryStream(imgByteArr);
                Bitmap img = new Bitmap(imgStream);

                using (FileStream fs = File.Create(strLocalCoverImgUrl))
                {
                    img.Save(fs, ImageFormat.Png);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        #endregion WebService Method

        #region 책등록

        /// <summary>
        /// Step 1: 서버로 부터 MyPaper 도서 정보 파일을 내려 받는다.
        /// </summary>
        private bool book_InfoDownload(out string strResult)
        {
            // Step 2 begins with the bar reset to zero.
            worker.ReportProgress(0, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(2, mTotalDepth));

            strResult = "";

            bool bflag = false;

            LanneZa.Mgmt.Manager mgmt = LanneZa.Mgmt.Manager.getInstance();
            HttpWebRequest httpReq;
            // sendData4_MyPaper builds the request from the DRM version, protocol version, server
            // path and the stored account id and password, and returns it through httpReq.
            if (!ServerProtocol.sendData4_MyPaper( out httpReq, ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer_MyPaper,
                            LanneZa.Mgmt.ConfigServerPath.m_defMyPaper, mgmt.MivaliaId, mgmt.MivaliaPwd)) bflag = false;

            HttpWebResponse webResponse = null;
            try
            {
                // A failed request ends the step with false. The exception text is written to the
                // log only when the Manager is not in release mode.
                webResponse = (HttpWebResponse)httpReq.GetResponse();
            }
            catch (Exception ex)
            {
                string strErrMsg = ex.ToString();
                if (!mgmt.isReleaseMode())
                {
                    LanneZa.Mgmt.MivaLiaLog.log(strErrMsg);
                }
                return false;
            }

            try
            {
                //모두 받을 때 까지 상관 없다가 전송이 다되면 그때부터 update등록
                string length = webResponse.GetResponseHeader("Content-Length");
                Int32 dataLength = 0;
                try
                {
                    dataLength = Int32.Parse(length);
                }
                catch (Exception)
                {
                    dataLength = 0;
                }

                // A missing or unparsable Content-Length header becomes 0 through the inner catch.
                // The bar is then pushed to 100 and the step fails without reading the body.
                if (dataLength == 0)
                {
                    worker.ReportProgress(100, "Progress: 5");
                    OnJobEvent2(new JobEventEventArgs2(2, mTotalDepth));
                    return false;
                }

                Stream rstream = null;
                try
                {
                    rstream = webResponse.GetResponseStream();
                }
                catch (Exception)
                {
                    return false;
                }
                long lRecvByte = 0;
                int nRecvPer = 0;
                int receivedBytes = 0;

                // The body is read in 2048-byte chunks into a MemoryStream, so a percentage can be
                // reported after each chunk.
                byte[] tmpBuffer = new byte[2048];

                using (MemoryStream bufferSizer = new MemoryStream())
                {

                    while ((receivedBytes = rstream.Read(tmpBuffer, 0, tmpBuffer.Length)) > 0)
                    {
                        bufferSizer.Write(tmpBuffer, 0, receivedBytes);
                        lRecvByte += receivedBytes;
                        // 100l makes the product a long, so large bodies do not overflow int
                        // before the division. For example, 6144 bytes received of a
                        // Content-Length of 20480 gives 6144*100/20480 = 30.
                        nRecvPer = (int)(lRecvByte * 100l / dataLength);

                        // Cancellation is checked once per chunk, so at most one more 2048-byte
                        // read happens after a cancel request.
                        if (worker.CancellationPending)
                        {
                            bflag = false;
                            break;
                        }

                        {
                            worker.ReportProgress(nRecvPer, "Progress: 5");
                            OnJobEvent2(new JobEventEventArgs2(2, mTotalDepth));
                        }
                    }
                    webResponse.Close();

                    string strServerFileContent = "";
                    bufferSizer.Seek(0, SeekOrigin.Begin);
                    using (StreamReader rstreamReader = new StreamReader(bufferSizer))
                    {
                        // The whole buffer is decoded as UTF-8 from the MemoryStream's array. That
                        // array does not depend on the stream position, so the Seek above does not
                        // change the result.
                        strServerFileContent = Encoding.UTF8.GetString(bufferSizer.ToArray());
                    }


                    string strLocalKey = "";
                    {
                        // The decryption key comes from the DRM version, the account id and the
                        // device id. A payload therefore decrypts only with the same account and
                        // device values it was issued for.
                        UData9Lib.Data9.getRightsKey(out strLocalKey, ConfigValue.m_defDrmVer, mgmt.MivaliaId, mgmt.mDeviceID);
                    }

                    // A failed decryption clears strResult and fails the step before any XML
                    // parsing.
                    if (!UData9Lib.Data9.decryptString(out strResult, strServerFileContent, strLocalKey))
                    {
                        strResult = "";
                        return false;
                    }
                }
                // Success requires that no cancel was requested by the time the read loop ended.
                bflag = !worker.CancellationPending;
            }
            catch (Exception)
            {
                return false;
            }

            worker.ReportProgress(100, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(2, mTotalDepth));

            // An empty decrypted string counts as failure even when the transfer completed.
            if (strResult.Equals("") || !bflag)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Step 2: 내려 받은 도서 정보 파일을 분석한다.
        /// <param name="strResult">도서 정보 Xml String 값</param>
        /// <param name="synchRoot"></param>
        /// <param name="listNewBook"></param>
        /// </summary>
        /// <returns></returns>
        private bool book_InfoAnaliyze(ref string strResult, SynchRoot synchRoot, List<SynchBook> listNewBook)
        {
            // Step 3 reports 0 when it starts, then 20 after the XML loads, 40 after the first
            // CategoryList is read and 100 at the end.
            worker.ReportProgress(0, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(3, mTotalDepth));

            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, LoadXml resolves no external DTDs or entities
            // referenced by the server text.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(strResult);
            }
            catch (Exception)
            {
                return false;
            }

            worker.ReportProgress(20, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(3, mTotalDepth));

            XmlElement root = xmlDoc.DocumentElement;
            // A document whose root element is not MyPaper is rejected before any Manager state is
            // touched.
            if (!root.Name.Equals("MyPaper"))
            {
                return false;
            }

            Manager mgmt = Manager.getInstance();
            List<Category> listBPaper = mgmt.getBookContainer().getBPaper();
            // Created when the first CategoryList element is met. A BookList that comes before any
            // CategoryList therefore hits a null synchBuyPaper, and the catch below makes the
            // whole analysis return false.
            LanneZa.Viewer.Synch.SynchPaper synchBuyPaper = null;

            try
            {
                #region XMl 파일 분석
                bool bPaperFlag = false;

                XmlNodeList childeNodes = root.ChildNodes;

                // Child elements are matched by exact name. Unknown names are ignored, and a
                // repeated PaperName or ServerTime overwrites the earlier value.
                for (int nIndex = 0; nIndex < childeNodes.Count; nIndex++)
                {
                    XmlNode node = childeNodes.Item(nIndex);

                    if (node.Name.Equals("PaperName"))
                    {
                        this.mPaperName = node.InnerText;
                        mgmt.mPaperName = node.InnerText;
                    }
                    else if (node.Name.Equals("ServerTime"))
                    {
                        mgmt.mServerTime = node.InnerText;
                    }
                    else if (node.Name.Equals("CategoryList"))
                    {
                        // Only the first CategoryList builds the purchase paper and is added to
                        // synchRoot. Any later CategoryList is skipped entirely.
                        if (!bPaperFlag)
                        {
                            bPaperFlag = true;
                            synchBuyPaper = new SynchPaper(true);
                            synchRoot.addPaper(synchBuyPaper);

                            _InfoAnaliyzeCategory(ref node, synchBuyPaper);

                            worker.ReportProgress(40, "Progress: 5");
                            OnJobEvent2(new JobEventEventArgs2(3, mTotalDepth));
                        }
                    }
                    else if (node.Name.Equals("BookList"))
                    {
                        // A BookList holds two kinds of entries. GrpBook becomes a group SynchBook
                        // keyed by GrpProdSq, and Book becomes a single SynchBook keyed by Cid.
                        // Any field missing from the XML stays an empty string.
                        XmlNodeList childChilds = node.ChildNodes;
                        for (int chidchidIndex = 0; chidchidIndex < childChilds.Count; chidchidIndex++)
                        {
                            XmlNode bookNode = childChilds.Item(chidchidIndex);
                            if (bookNode.Name.Equals("GrpBook"))
                            {
                                String strTitle = "";
                                String strFileType = "";
                                String strAuthor = "";
                                String strCompany = "";
                                String strCover = "";
                                String strGrpProdSq = "";
                                String strBookCount = "";
                                String strCateKey = "";
                                String strAdult = "";
                                String strBuyCode = "";
                                String strBuyDate = "";

                                XmlNodeList childNodeList = bookNode.ChildNodes;
                                for (Int32 nChildChildIndex = 0; nChildChildIndex < childNodeList.Count; nChildChildIndex++)
                                {
                                    XmlNode bookItemNode = childNodeList.Item(nChildChildIndex);

                                    if (bookItemNode.Name.Equals("Title"))
                                    {
                                        strTitle = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("FileType"))
                                    {
                                        strFileType = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Author"))
                                    {
                                        strAuthor = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Company"))
                                    {
                                        strCompany = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Cover"))
                                    {
                                        strCover = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("GrpProdSq"))
                                    {
                                        strGrpProdSq = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("BookCount"))
                                    {
                                        strBookCount = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("CateKey"))
                                    {
                                        strCateKey = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Adult"))
                                    {
                                        strAdult = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("BuyCode"))
                                    {
                                        strBuyCode = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("BuyDate"))
                                    {
                                        strBuyDate = bookItemNode.InnerText;
                                    }
                                }

                                // The SynchCategory is looked up by the book's CateKey among those
                                // read from the CategoryList, and the book is added to it whether
                                // or not it already exists locally.
                                SynchCategory cate = synchBuyPaper.getCategory(strCateKey);
                                SynchBook book = new SynchBook(strGrpProdSq, true, strCateKey);
                                book.MivaLiaKey = strGrpProdSq;

                                book.Title = strTitle;
                                book.Author = strAuthor;
                                book.Company = strCompany;

                                book.Cover = strCover;

                                book.CategoryKey = strCateKey;
                                book.Adult = strAdult;

                                book.BuyCode = strBuyCode;
                                book.BookCount = strBookCount;
                                book.BuyDate = strBuyDate;
                                book.FileType = strFileType;
                                cate.addBook(book);
                                
                                //boolean is exist
                                bool exist = false;
                                // The search stops at the first local category that holds the
                                // group. Only a match found before the loop ends leaves exist
                                // true; the else branch keeps it false for every miss.
                                foreach (Category cateExist in listBPaper)
                                {
                                    Book item = cateExist.existGrpBook(strGrpProdSq, strCateKey);

                                    if (item != null)
                                    {
                                        book.IsExist = true;
                                        exist = true;

                                        // For a group already on the shelf, only the purchase date
                                        // from the server is copied onto the local Book, which
                                        // then saves its info. It is not added to listNewBook, so
                                        // it is not registered again.
                                        item.m_strBuyDate = book.BuyDate;
                                        item.saveBookInfo(mgmt);

                                        break;
                                    }
                                    else
                                    {
                                        exist = false;
                                    }
                                }

                                if (!exist)
                                {
                                    listNewBook.Add(book);
                                }
                            }
                            else if (bookNode.Name.Equals("Book"))
                            {
                                String strContentID = "";
                                String strFileType = "";
                                String strTitle = "";
                                String strAuthor = "";
                                String strPublisher = "";
                                String strCover = "";
                                String strMbrLibSq = "";
                                String strBuyDate = "";
                                String strEndDate = "";
                                String strCateKey = "";
                                String strAdult = "";
                                // Printable defaults to "0" when the element is absent, unlike the
                                // other fields, which default to empty.
                                String strPrintable = "0";

                                
                                XmlNodeList childNodeList = bookNode.ChildNodes;
                                for (Int32 nChildChildIndex = 0; nChildChildIndex < childNodeList.Count; nChildChildIndex++)
                                {
                                    XmlNode bookItemNode = childNodeList.Item(nChildChildIndex);


                                    if (bookItemNode.Name.Equals("MbrLibSq"))
                                    {
                                        strMbrLibSq = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("FileType"))
                                    {
                                        strFileType = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Cid"))
                                    {
                                        strContentID = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Title"))
                                    {
                                        strTitle = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Author"))
                                    {
                                        strAuthor = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Publisher"))
                                    {
                                        strPublisher = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Cover"))
                                    {
                                        strCover = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("BuyDate"))
                                    {
                                        strBuyDate = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("EndDate"))
                                    {
                                        strEndDate = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("CateKey"))
                                    {
                                        strCateKey = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Adult"))
                                    {
                                        strAdult = bookItemNode.InnerText;
                                    }
                                    else if (bookItemNode.Name.Equals("Printable"))
                                    {
                                        strPrintable = bookItemNode.InnerText;
                                    }
                                }

                                SynchCategory cate = synchBuyPaper.getCategory(strCateKey);
                                SynchBook book = new SynchBook(strContentID, strCateKey);
                                book.MivaLiaKey = strContentID;
                                book.Title = strTitle;
                                book.Author = strAuthor;
                                book.Company = strPublisher;
                                book.Cover = strCover;
                                book.MbrLibSq = strMbrLibSq;
                                book.BuyDate = strBuyDate;
                                book.EndDate = strEndDate;
                                book.CategoryKey = strCateKey;
                                book.Adult = strAdult;
                                book.FileType = strFileType;
                                book.Printable = strPrintable;
                                cate.addBook(book);

                                //boolean is exist
                                bool exist = false;
                                // A single book counts as existing as soon as any local category
                                // reports it by content id and category key. Otherwise it goes
                                // into listNewBook.
                                foreach (Category cateExist in listBPaper)
                                {
                                    exist = cateExist.existBook(strContentID, strCateKey);
                                    if (exist)
                                    {
                                        book.IsExist = true;
                                        break;                                    
                                    }
                                }

                                if (!exist)
                                {
                                    listNewBook.Add(book);
                                }

                            }
                        }
                    }
                }
                #endregion XMl 파일 분석
            }
            catch (Exception)
            {
                return false;
            }

            // Any exception during the walk, including one from a category lookup or a save, makes
            // the method return false. The SynchRoot may then already be partly filled.
            worker.ReportProgress(100, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(3, mTotalDepth));

            return true;
        }

        /// <summary>
        /// Step 3: 파일에서 분류 노드를 추출한다.
        /// <param name="nodeCategoryList"></param>
        /// <param name="synchBuyPaper"></param>
        /// </summary>
        private void _InfoAnaliyzeCategory(ref XmlNode nodeCategoryList, SynchPaper synchBuyPaper)
        {
            // Reads each Category element under the given CategoryList into a SynchCategory. Only
            // the Key, Name, Order and SvcSq children are used.
            Manager mgmt = Manager.getInstance();
            List<Category> listBPaper = mgmt.getBookContainer().getBPaper();

            XmlNodeList categoryChildNodes = nodeCategoryList.ChildNodes;
            for (Int32 cateIndex = 0; cateIndex < categoryChildNodes.Count; cateIndex++)
            {
                XmlNode cateNode = categoryChildNodes.Item(cateIndex);
                if (cateNode.Name.Equals("Category"))
                {
                    SynchCategory Category = new SynchCategory();

                    // The category is attached to the paper before its fields are filled, so a
                    // Category element with no Key child is still added, with an unset key.
                    synchBuyPaper.addCategory(Category);

                    XmlNodeList childNodesOfCategory = cateNode.ChildNodes;
                    for (Int32 secondIndex = 0; secondIndex < childNodesOfCategory.Count; secondIndex++)
                    {
                        XmlNode secondNode = childNodesOfCategory.Item(secondIndex);
                        if (secondNode.Name.Equals("Key"))
                        {
                            Category.Key = secondNode.InnerText;
                        }
                        else if (secondNode.Name.Equals("Name"))
                        {
                            Category.Name = secondNode.InnerText;
                        }
                        else if (secondNode.Name.Equals("Order"))
                        {
                            Category.Order = secondNode.InnerText;
                        }
                        else if (secondNode.Name.Equals("SvcSq"))
                        {
                            Category.Svcsq = secondNode.InnerText;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Step 4: 삭제된 도서 폴더를 삭제한다.
        /// <param name="listDelBookPath"></param>
        /// </summary>
        /// <returns></returns>
        private void _delBook(List<String> listDelBookPath)
        {
            worker.ReportProgress(0, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(4, mTotalDepth));

            int nCurPer = 1;
            int nTotalCount = listDelBookPath.Count;

            foreach (String strPath in listDelBookPath)
            {
                LanneZa.Mgmt.Utility.deleteFileAll(strPath);

                worker.ReportProgress(nCurPer * 100 / nTotalCount, "Progress: 5");
                OnJobEvent2(new JobEventEventArgs2(4, mTotalDepth));
                nCurPer++;
            }

            worker.ReportProgress(100, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(4, mTotalDepth));
        }


        /// <summary>
        /// Step 5: 새로 추가된 도서를 등록한다.
        /// <param name="listNewBook"></param>
        /// </summary>
        private void _createBook(List<SynchBook> listNewBook)
        {
            // Step 5. Each new book is registered through BoolRegister, and the returned Book is
            // kept on the SynchBook for the cover step.
            worker.ReportProgress(0, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(5, mTotalDepth));

            Manager mgmt = Manager.getInstance();
            mgmt.getBookContainer();

            int nCurPer = 1;
            // With an empty list the loop body never runs, so the division below is never reached
            // with a zero count. For 4 books the bar goes 25, 50, 75 and then 100.
            int nTotalCount = listNewBook.Count;

            foreach (SynchBook book in listNewBook)
            {
                Book b = null;
                // Group and single books use different regItemByMivaLia_V3 overloads. The group
                // form passes BookCount and BuyCode, and the single form passes the management
                // key, MbrLibSq and EndDate.
                if (book.mIsGroupBook)
                    b = BoolRegister.regItemByMivaLia_V3(mgmt, book.MivaLiaKey, book.Title, book.Author, book.Company, book.BookCount, book.BuyCode, book.CategoryKey, book.Adult, book.BuyDate, book.m_strCoverFilePath, book.m_strThumbFilePath, book.FileType);
                else
                    b = BoolRegister.regItemByMivaLia_V3(mgmt, book.m_strMgmtKey, book.MivaLiaKey, book.Title, book.Author, book.Company, book.MbrLibSq, book.BuyDate, book.EndDate, book.CategoryKey, book.Adult, book.m_strCoverFilePath, book.m_strThumbFilePath, book.FileType);

                // DownloadBook is what _downloadCover later calls loadCover on, so this assignment
                // has to happen for every entry in listNewBook.
                book.DownloadBook = b;

                worker.ReportProgress(nCurPer * 100 / nTotalCount, "Progress: 5");
                OnJobEvent2(new JobEventEventArgs2(5, mTotalDepth));
                nCurPer++;
            }

            worker.ReportProgress(100, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(5, mTotalDepth));
        }

        /// <summary>
        /// Step 6: 수신한 문고의 XML을 파일에 저장한다.
        /// <param name="synchRoot"></param>
        /// </summary>
        private void _savePaper(SynchRoot synchRoot)
        {
            // Step 6 writes the parsed structure through SynchRoot.save. The bar goes to 0, then
            // 50 after saving, then back to 0.
            worker.ReportProgress(0, "Progress: 5");


            OnJobEvent2(new JobEventEventArgs2(6, mTotalDepth));
            synchRoot.save();

            worker.ReportProgress(50, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(6, mTotalDepth));

            worker.ReportProgress(0, "Progress: 5");
            OnJobEvent2(new JobEventEventArgs2(6, mTotalDepth));
        }


        /// <summary>
        /// Step 7: 책 도서의 커버 이미지를 다운로드한다.
        /// <param name="listNewBook"></param>
        /// </summary>
        private void _downloadCover(List<SynchBook> listNewBook)
        {
            {
                worker.ReportProgress(0, "Progress: 5");
                OnJobEvent2(new JobEventEventArgs2(7, mTotalDepth));

                int nCurPer = 1;
                int nTotalCount = listNewBook.Count;

                foreach (SynchBook book in listNewBook)
                {
                    // Step 1. 서버의 커버 이미지를 로컬에 저장한다.
                    // 다운로드 모드

                    // 캐슁 미사용모드

                    string urlKey = "";
                    // When the DRM version is "3", the Cover value from the server is used as the
                    // full URL. For any other version it is appended to
                    // ConfigServerPath.m_defMivaLiaUrl.
                    if (ConfigValue.m_defDrmVer.Equals("3"))
                    {
                        urlKey = book.Cover;
                    }
                    else
                    {
                        urlKey = LanneZa.Mgmt.ConfigServerPath.m_defMivaLiaUrl + book.Cover;
                    }

                    string localFilePath = book.m_strCoverFilePath;
                    // Covers already on disk are neither downloaded again nor re-thumbnailed.
                    if (!Utility.existFile(localFilePath))
                    {
                        // The download is tried at most twice; the second attempt runs only if the
                        // first returned false. A thumbnail is made only after a save that
                        // succeeded.
                        if (_saveCover(ref urlKey, ref localFilePath))
                        {
                            _createThumbImage(ConfigValue.ThumImgWidth, ConfigValue.ThumImgHeight, localFilePath, book.m_strThumbFilePath, book.m_strAlphaThumbFilePath);
                        }
                        else if (_saveCover(ref urlKey, ref localFilePath))
                        {
                            _createThumbImage(ConfigValue.ThumImgWidth, ConfigValue.ThumImgHeight, localFilePath, book.m_strThumbFilePath, book.m_strAlphaThumbFilePath);
                        }
                    }

                    // loadCover runs for every new book, whether or not a cover file could be
                    // obtained.
                    book.DownloadBook.loadCover();

                    // Same per-item percentage as in _createBook, so with 2 books the bar goes 50
                    // and then 100.
                    worker.ReportProgress(nCurPer * 100 / nTotalCount, "Progress: 5");
                    OnJobEvent2(new JobEventEventArgs2(7, mTotalDepth));
                    nCurPer++;
                }

                worker.ReportProgress(100, "Progress: 5");
                OnJobEvent2(new JobEventEventArgs2(7, mTotalDepth));
            }
        }

        /// <summary>
        /// Returns false on any download, decode or write error instead of throwing, so a failed
        /// cover never stops the sync.
        /// </summary>
        private bool _saveCover(ref string strServerCoverImgUrl, ref string strLocalCoverImgUrl)
        {
            try
            {
                // 캐슁 미사용모드 리퀘스트 생성.
                WebClient wc = new WebClient();
                byte[] imgByteArr = wc.DownloadData(strServerCoverImgUrl);

                Stream imgStream = new MemoryStream(imgByteArr);
                // Decoding into a Bitmap makes data that is not an image fail here. Whatever the
                // source format, the file is written as PNG.
                Bitmap img = new Bitmap(imgStream);

                using (FileStream fs = File.Create(strLocalCoverImgUrl))
                {
                    // File.Create overwrites an existing file at the target path.
                    img.Save(fs, ImageFormat.Png);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Writes a PNG thumbnail of exactly nLimitWidth by nLimitHeight pixels, made from the
        /// saved cover. Returns false if the cover cannot be read or the thumbnail cannot be
        /// written.
        /// </summary>
        private bool _createThumbImage(int nLimitWidth, int nLimitHeight, string strCoverFilePath, string strThumbFilePath, string strAlphaThumbFilePath)
        {
            try
            {
                // The cover file is read fully into memory before the Bitmap is built, so GDI+
                // does not keep the cover file locked while the thumbnail is made.
                using (Bitmap bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(strCoverFilePath))))
                {
                    Image.GetThumbnailImageAbort myCallback = new Image.GetThumbnailImageAbort(_createThumbImageCallback);

                    // GetThumbnailImage scales to the given size without keeping the aspect ratio.
                    Image myThumbnail = bmp.GetThumbnailImage(nLimitWidth, nLimitHeight, myCallback, IntPtr.Zero);
                    using (FileStream fs = File.Create(strThumbFilePath))
                    {
                        myThumbnail.Save(fs, ImageFormat.Png);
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
        /// Required by the GetThumbnailImage signature; returns true.
        /// </summary>
        private bool _createThumbImageCallback()
        {
            return true;
        }
        #endregion 책등록

        #region multi language
        private void UcProgressCtrl2_Load(object sender, EventArgs e)
        {
            // Replaces the designer's label and button text with entries from the Manager's string
            // table when the control loads.
            Manager mgmt = Manager.getInstance();

            label1.Text = mgmt.getStringTable(8022);
            btnCancel.Text = mgmt.getStringTable(8703);
        }
        #endregion multi language

    }
}
