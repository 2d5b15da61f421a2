using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanneZa.UI
{
    /// <summary>
    /// Runs one UcData job (a book download) on a BackgroundWorker and shows its progress; the
    /// sibling of UcProgressCtrl2, which runs the shelf sync. JobCompleted is raised on the
    /// thread that called Start, JobEvent from the worker thread.
    /// </summary>
    [DefaultEvent("JobCompleted")]
    [DefaultProperty("MaxSleepTime")]
    public class UcProgressCtrl : UserControl
    {
        public delegate void JobCompletedHandler(object sender, EventArgs e);
        public event JobCompletedHandler JobCompleted;

        public delegate void JobEventHandler(object sender, JobEventEventArgs e);
        public event JobEventHandler JobEvent;

        /// <summary>
        /// doWorking's answer: true when the job ran to its end.
        /// </summary>
        public bool mIsResult;
        /// <summary>
        /// The book info a PDF job collects before the file.
        /// </summary>
        public string mBookInfo = "";

        private UcData mJob;
        private string mThreadName;
        private int _maxSleep = 100;
        private ProgressBar progressBar;
        private BackgroundWorker worker;

        public UcProgressCtrl(UcData job, string strThreadName, int nWidth, int nHeight)
        {
            mJob = job;
            mThreadName = strThreadName;

            progressBar = new ProgressBar();
            progressBar.Dock = DockStyle.Fill;
            progressBar.Style = ProgressBarStyle.Continuous;
            Controls.Add(progressBar);
            Size = new System.Drawing.Size(nWidth, nHeight);

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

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

        public void Start()
        {
            worker.RunWorkerAsync();
        }

        public virtual void OnJobEvent(JobEventEventArgs e)
        {
            if (JobEvent != null)
                JobEvent(this, e);
        }

        protected virtual void OnJobCompleted(EventArgs e)
        {
            if (JobCompleted != null)
                JobCompleted(this, e);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            mIsResult = mJob != null && mJob.doWorking(this, worker);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                mIsResult = false;

            OnJobCompleted(EventArgs.Empty);
        }
    }
}
