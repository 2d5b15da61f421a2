using System;
using System.Windows.Forms;
using LanneZa.BookItems;
using LanneZa.Mgmt;

namespace LanneZa.Mypaper.GroupBook
{
    public class GrpBookInfoSynchForm : Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GrpBookInfoSynchCtrl mSynchCtrl = null;
        private BookItemGroup mGroupBook;    //가져올 그룹도서


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GrpBookInfoSynchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(137, 22);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GrpBookInfoSynchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "  도서 정보 가져오기";
            this.Load += new System.EventHandler(this.GrpBookInfoSynchForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        public GrpBookInfoSynchForm()
        {
            InitializeComponent();
        }

        public GrpBookInfoSynchForm(BookItemGroup groupBook)
        {
            InitializeComponent();
            this.mGroupBook = groupBook;
        }

        private void GrpBookInfoSynchForm_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            this.Text = manager.getStringTable(StringTable.SK_Msg_IDS_CATCH_BOOKINFO);

            synchPaper();
        }


        public void synchPaper()
        {
            mSynchCtrl = new GrpBookInfoSynchCtrl(this.mGroupBook);
            mSynchCtrl.Location = new System.Drawing.Point(0, 0);
            mSynchCtrl.Name = "threadContainer1";
            mSynchCtrl.JobCompleted += new GrpBookInfoSynchCtrl.JobCompletedHandler(GrpBookInfoSynchCtrl_JobCompleted);
            mSynchCtrl.JobEvent += new GrpBookInfoSynchCtrl.JobEventHandler(GrpBookInfoSynchCtrl_JobEvent);
            this.Controls.Add(mSynchCtrl);
            mSynchCtrl.Start();
        }


        private void GrpBookInfoSynchCtrl_JobCompleted(object sender, JobEventEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new GrpBookInfoSynchCtrl.JobCompletedHandler(GrpBookInfoSynchCtrl_JobCompleted), new object[] { sender, e });
                return;
            }

            if (e.Status != 1)
            {
                Manager manager = Manager.getInstance();

                MessageBox.Show(manager.getStringTable(StringTable.SK_IDS_BRIEF_INFOR_CANT_GET), manager.getStringTable(StringTable.SK_MsgCaption));
            }
            this.Close();
        }


        private void GrpBookInfoSynchCtrl_JobEvent(object sender, JobEventEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new GrpBookInfoSynchCtrl.JobEventHandler(GrpBookInfoSynchCtrl_JobEvent), new object[] { sender, e });
                return;
            }

            int nStatus = e.Status;
        }
    }
}
