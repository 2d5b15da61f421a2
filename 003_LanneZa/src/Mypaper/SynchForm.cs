using System;
using System.Drawing;
using System.Windows.Forms;

using LanneZa.Mgmt;
using LanneZa.UI;

namespace LanneZa.Mypaper
{
    /// <summary>
    /// Modal window of the purchased-shelf sync. It hosts UcProgressCtrl2, starts it once the form
    /// has loaded, and closes itself when the control reports JobCompleted2. The shelf rebuilds
    /// its lists after ShowDialog returns.
    /// </summary>
    public class SynchForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private UcProgressCtrl2 mSynchCtrl = null;

        private bool mIsReload = false;
        /// <summary>
        /// Set when JobCompleted2 has arrived. Until then a user close only asks the sync to
        /// cancel, and the window closes when the control reports the end.
        /// </summary>
        private bool mIsDone = false;

        /* Parent Form 의 좌표 및 크기 */
        private int mParentX = 0;
        private int mParentY = 0;
        private int mParentW = 0;
        private int mParentH = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SynchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(340, 116);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "SynchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "  페이퍼 정보 가져오기";
            this.Load += new System.EventHandler(this.SynchForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SynchForm_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// isReload is handed to UcProgressCtrl2, which then reloads the library before matching
        /// it with the server's list. The other arguments are the parent's bounds; the window is
        /// centred on them.
        /// </summary>
        public SynchForm(bool isReload, int nParentX, int nParentY, int nParentW, int nParentH)
        {
            InitializeComponent();

            mIsReload = isReload;
            mParentX = nParentX;
            mParentY = nParentY;
            mParentW = nParentW;
            mParentH = nParentH;
        }

        private void SynchForm_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            this.Text = "  " + manager.getStringTable(8022);    //"페이퍼 정보 가져오기";

            int x = mParentX + (mParentW - this.Width) / 2;
            int y = mParentY + (mParentH - this.Height) / 2;
            this.Location = new Point(x, y);

            synchPaper();
        }

        /// <summary>
        /// Both handlers are attached before Start, so the end of a quick sync is not missed.
        /// </summary>
        private void synchPaper()
        {
            mSynchCtrl = new UcProgressCtrl2(mIsReload);
            mSynchCtrl.Location = new System.Drawing.Point(0, 0);
            mSynchCtrl.Name = "threadContainer1";
            mSynchCtrl.JobCompleted2 += new UcProgressCtrl2.JobCompletedHandler2(UcProgressCtrl2_JobCompleted2);
            this.Controls.Add(mSynchCtrl);
            this.ClientSize = mSynchCtrl.Size;

            mSynchCtrl.Start();
        }

        /// <summary>
        /// The control raises this from RunWorkerCompleted; it is marshalled to the UI thread in
        /// case it comes from elsewhere.
        /// </summary>
        private void UcProgressCtrl2_JobCompleted2(object sender, JobEventEventArgs2 e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UcProgressCtrl2.JobCompletedHandler2(UcProgressCtrl2_JobCompleted2), new object[] { sender, e });
                return;
            }

            mIsDone = true;
            this.Close();
        }

        /// <summary>
        /// The sync writes the shelf files; closing the window under it would let the shelf reload
        /// half-written lists. A close by the user before the end only requests a cancel.
        /// </summary>
        private void SynchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (mIsDone || mSynchCtrl == null) { return; }

            if (e.CloseReason == CloseReason.UserClosing)
            {
                mSynchCtrl.Cancel();
                e.Cancel = true;
            }
        }
    }
}
