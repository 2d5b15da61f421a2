/*
 * A small progress dialog that downloads one book into the temporary folder and then registers it
 * in the library. initControl chooses a PDF or a generic download object from the book's file type
 * and wraps it in a progress control. Load centres the dialog over the parent rectangle and starts
 * the job. The completion handler runs on the UI thread, checks the result flags, stores the DRM
 * version, registers the file as PDF or EPUB, sets mResultOk and always closes the dialog. Callers
 * read mResultOk after the dialog has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using LanneZa.BookItems;
using LanneZa.Viewer;
using LanneZa.Mgmt;
using LanneZa.Pref;

using LanneZa.UI;
using System.Security.Cryptography;

namespace LanneZa.UI
{
    public class DownloadBookForm : System.Windows.Forms.Form
    {
        //session
        private String mTempDownloadFilePath = "";
        private String mAppType = "PC";
        private String mAxUPaperKey = "";
        private String mAxIsBuy = "";

        private String mAxSvcSq = "";
        private String mAxMbrlibSq = "";

        //data
        private Book mBook;

        /// <summary>
        /// The download job. The completion handler sets it to null once a finished result has been
        /// handled.
        /// </summary>
        private UcData mDownloadBoolProc;
        private UcProgressCtrl mProgressCtrl;

        /// <summary>
        /// True only when a downloaded file was registered successfully. Every failure path sets it
        /// to false.
        /// </summary>
        public bool mResultOk;

        //parent window info
        int mParentX, mParentY, mParentW, mParentH;

        #region 윈도우 폼 디자이너에서 생성한 코드

        public DownloadBookForm()
        {
            InitializeComponent();
            
            initControl();
        }

        public DownloadBookForm(Book book, int nParentX, int nParentY, int nParentW, int nParentH)
        {
            InitializeComponent();
            
            this.mBook = book;
            this.mParentX = nParentX;
            this.mParentY = nParentY;
            this.mParentW = nParentW;
            this.mParentH = nParentH;

            // initControl reads mBook, so the book and the parent rectangle must be assigned
            // before this call.
            initControl();
        }

        /// <summary>
        /// initialize control
        /// </summary>
        private void initControl()
        {
            // Load replaces this text with a string-table entry.
            label1.Text = this.mBook.getTitle();
            // The folder is created first because the download target is this temporary root with
            // the book key appended.
            Utility.createDirectory(ConfigPath.m_tmpPathRoot);

            if (this.mDownloadBoolProc == null)
            {
                // The comparison is exact and case-sensitive. Any type other than "PDF" uses the
                // base UcData job.
                if (this.mBook.getFileType().Equals("PDF"))
                {
                    this.mDownloadBoolProc = new UcDataPDF(ConfigServerPath.m_defDownloadBook, ConfigPath.m_tmpPathRoot + this.mBook.getKey(), this.mBook.m_strMivaLiaKey, this.mBook.m_strMbrLibSq, this.mBook.getFileType());
                }
                else
                {
                    this.mDownloadBoolProc = new UcData(ConfigServerPath.m_defDownloadBook, ConfigPath.m_tmpPathRoot + this.mBook.getKey(), this.mBook.m_strMivaLiaKey, this.mBook.m_strMbrLibSq, this.mBook.getFileType());
                }
            }


            this.mProgressCtrl = new UcProgressCtrl(this.mDownloadBoolProc, "Thread 01", 220, 15);

            this.mProgressCtrl.Location = new System.Drawing.Point(10, 35);
            this.mProgressCtrl.Name = "threadContainer1";
            this.mProgressCtrl.Size = new System.Drawing.Size(220, 15);
            this.mProgressCtrl.MaxSleepTime = 100; //밀리세컨

            // These events can arrive off the UI thread, so both handlers re-invoke themselves on
            // the form's thread.
            this.mProgressCtrl.JobCompleted += new UcProgressCtrl.JobCompletedHandler(this.UcProgressCtrl_JobCompleted);
            this.mProgressCtrl.JobEvent += new UcProgressCtrl.JobEventHandler(this.UcProgressCtrl_JobEvent);
            this.Controls.Add(this.mProgressCtrl);
        }

        private void DownloadBookForm_Load(object sender, EventArgs e)
        {
            Manager g_Manager = Manager.getInstance();
            this.Text = g_Manager.getStringTable(8075);
            label1.Text = g_Manager.getStringTable(8076);

            int x, y;
            // The dialog is centred on the parent. For example, with the parent at x 100 and 800
            // wide and a dialog 250 wide, x = 100 + (800 - 250) / 2 = 375.
            x = this.mParentX + (this.mParentW - this.Width)/2;
            y = this.mParentY + (this.mParentH - this.Height)/2;
            this.Location = new Point(x, y);

            // The download starts as soon as the form loads, so showing the dialog is what begins
            // the job.
            downloadBook();     
        }

        /// <summary>
        /// 도서 다운로드
        /// </summary>
        public void downloadBook()
        {
            if(this.mProgressCtrl!=null)
            {
                this.mProgressCtrl.Start();
            }
        }

		protected void UcProgressCtrl_JobCompleted(object sender, System.EventArgs e)
        {
            if(this.InvokeRequired)
            {
                // The call is repeated on the UI thread, and the return stops the worker-thread
                // call from running the body a second time.
                this.Invoke(new UcProgressCtrl.JobCompletedHandler(this.UcProgressCtrl_JobCompleted), new object[] {sender, e});
                return;
            }

            //result code
            Manager g_Manager = Manager.getInstance();

            if (this.mDownloadBoolProc != null)
            {
                // A false result skips registration and shows the job's own result code.
                if (mProgressCtrl.mIsResult)
                {
                    if (this.mDownloadBoolProc.mIsDownloadDone)
                    {
                        bool bDrmflag = this.mDownloadBoolProc.mIsDrm;
                        String strlocalfilepath = this.mDownloadBoolProc.mLocalFilePath;
                        // A DRM-protected file records the configured DRM version. Otherwise the
                        // version is "0".
                        this.mBook.setDRM(bDrmflag ? ConfigValue.m_defDrmVer : "0");

                        if (this.mBook.getFileType().Equals("PDF"))
                        {
                            // Only the PDF registration also receives the book info collected by
                            // the progress control.
                            if (BoolRegister.regItemByMivaLia_PDF(this.mBook, g_Manager, strlocalfilepath, this.mProgressCtrl.mBookInfo) != null)
                            {
                                mResultOk = true;
                            }
                            else
                            {
                                //error query - insertbook
                                mResultOk = false;
                                // Registration failures always report code 1004, while download
                                // failures report the job's result code.
                                System.Windows.Forms.MessageBox.Show("[ " + g_Manager.getStringTable(8226) + " : " + 1004.ToString() + " ]" + "\n\n" + g_Manager.getStringTable(9163) + "\n[ " + this.mBook.getTitle() + " ]", g_Manager.getStringTable(8075));
                            }
                        }
                        else
                        {
                            if (BoolRegister.regItemByMivaLia_EPUB(this.mBook, g_Manager, strlocalfilepath) != null)
                            {
                                mResultOk = true;
                            }
                            else
                            {
                                //error query - insertbook
                                mResultOk = false;
                                System.Windows.Forms.MessageBox.Show("[ " + g_Manager.getStringTable(8226) + " : " + 1004.ToString() + " ]" + "\n\n" + g_Manager.getStringTable(9163) + "\n[ " + this.mBook.getTitle() + " ]", g_Manager.getStringTable(8075));
                            }
                        }
                        // The book info is cleared after use so it does not carry over into a
                        // later registration.
                        this.mProgressCtrl.mBookInfo = "";
                    }
                    else
                    {
                        mResultOk = false;
                        System.Windows.Forms.MessageBox.Show("[" + g_Manager.getStringTable(8226) + " : " + ((int)(mDownloadBoolProc.mResultCode)).ToString() + "]" + "\n\n "
                            + g_Manager.getStringTable(9164) + "\n\n[ " + this.mBook.getTitle() + " ]", g_Manager.getStringTable(8075));
                    }
                    // After the reference is dropped, any later completion call takes the outer
                    // else branch and only records failure.
                    this.mDownloadBoolProc = null;
                }
                else
                {
                    mResultOk = false;
                    System.Windows.Forms.MessageBox.Show("[" + g_Manager.getStringTable(8226) + " : " + ((int)(mDownloadBoolProc.mResultCode)).ToString() + "]" + "\n\n "
                        + g_Manager.getStringTable(9164) + "\n\n[ " + this.mBook.getTitle() + " ]", g_Manager.getStringTable(8075));
                }
            }
            else
            {
                mResultOk = false;
            }
            
			// Every branch ends by closing the dialog, whether it succeeded or failed.
			Close();
        }

        /// <summary>
        /// Progress events are only moved onto the UI thread; nothing else is done with them.
        /// </summary>
        protected void UcProgressCtrl_JobEvent(object sender, JobEventEventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.Invoke(new UcProgressCtrl.JobEventHandler(this.UcProgressCtrl_JobEvent), new object[] {sender, e});
                return;
            }
        }
        
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "도서 다운로드 중입니다.";
            // 
            // DownloadBookForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(238, 69);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DownloadBookForm";
            this.Text = "도서다운로드";
            this.Load += new System.EventHandler(this.DownloadBookForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label1;
    }
}
