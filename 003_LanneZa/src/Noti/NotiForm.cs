/*
 * Shows a notice address as a link in a small window centred on the parent. The constructor stores
 * the parent's bounds and puts the address in the link. Load then sets the captions from the
 * locale string table and places the window. A link click starts the browser on the address, and
 * the close button, which is also the form's CancelButton, closes the window.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using LanneZa.Mgmt;

namespace LanneZa.Noti
{
    /// <summary>
    /// Notice window shown after login when the book service has a notice. The program has no
    /// browser of its own here, so the notice address is shown as a link that opens it in the
    /// web browser, as the shelf's other web pages are opened.
    /// </summary>
    public class NotiForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label mLblDescription;
        private LinkLabel mLinkNoti;
        private Button mBtnClose;

        /// <summary>
        /// The notice page address, with the user id query the shelf appends.
        /// </summary>
        private string m_strUrl = "";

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
            this.mLblDescription = new System.Windows.Forms.Label();
            this.mLinkNoti = new System.Windows.Forms.LinkLabel();
            this.mBtnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLblDescription
            // 
            this.mLblDescription.AutoSize = false;
            this.mLblDescription.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblDescription.Location = new System.Drawing.Point(20, 20);
            this.mLblDescription.Name = "mLblDescription";
            this.mLblDescription.Size = new System.Drawing.Size(400, 20);
            this.mLblDescription.TabIndex = 0;
            this.mLblDescription.Text = "알림";
            // 
            // mLinkNoti
            // 
            this.mLinkNoti.AutoEllipsis = true;
            this.mLinkNoti.AutoSize = false;
            this.mLinkNoti.Font = new System.Drawing.Font("Malgun Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLinkNoti.Location = new System.Drawing.Point(20, 50);
            this.mLinkNoti.Name = "mLinkNoti";
            this.mLinkNoti.Size = new System.Drawing.Size(400, 40);
            this.mLinkNoti.TabIndex = 1;
            this.mLinkNoti.TabStop = true;
            this.mLinkNoti.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mLinkNoti_LinkClicked);
            // 
            // mBtnClose
            // 
            this.mBtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mBtnClose.Location = new System.Drawing.Point(345, 100);
            this.mBtnClose.Name = "mBtnClose";
            this.mBtnClose.Size = new System.Drawing.Size(75, 25);
            this.mBtnClose.TabIndex = 2;
            this.mBtnClose.Text = "닫기";
            this.mBtnClose.UseVisualStyleBackColor = true;
            this.mBtnClose.Click += new System.EventHandler(this.mBtnClose_Click);
            // 
            // NotiForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.mBtnClose;
            this.ClientSize = new System.Drawing.Size(440, 140);
            this.Controls.Add(this.mLblDescription);
            this.Controls.Add(this.mLinkNoti);
            this.Controls.Add(this.mBtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotiForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "알림";
            this.Load += new System.EventHandler(this.NotiForm_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The first four arguments are the parent's bounds; the window is centred on them.
        /// </summary>
        public NotiForm(int nParentX, int nParentY, int nParentW, int nParentH, string strUrl)
        {
            InitializeComponent();

            mParentX = nParentX;
            mParentY = nParentY;
            mParentW = nParentW;
            mParentH = nParentH;
            // Null becomes "", so the link text and the link handler's Equals check never get
            // null.
            m_strUrl = (strUrl == null) ? "" : strUrl;

            mLinkNoti.Text = m_strUrl;
        }

        private void NotiForm_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            this.Text = manager.getStringTable(8101);     //"알림";
            mLblDescription.Text = manager.getStringTable(8101);
            mBtnClose.Text = manager.getStringTable(StringTable.SK_Close);

            // Centring uses the form's outer size. For example, a parent at x = 100 that is 1024
            // wide and a window 450 wide give x = 100 + 287 = 387. A parent smaller than the
            // window puts it left of or above the parent.
            int x = mParentX + (mParentW - this.Width) / 2;
            int y = mParentY + (mParentH - this.Height) / 2;
            this.Location = new Point(x, y);
        }

        /// <summary>
        /// Opens the notice page in the web browser. A failure to start it leaves the window open.
        /// </summary>
        private void mLinkNoti_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // An empty address, including a null one passed to the constructor, starts nothing.
            if (m_strUrl.Equals("")) { return; }

            try
            {
                Process.Start("iexplore", m_strUrl);
                // Reached only when Process.Start did not throw, so a failed start leaves the link
                // unvisited.
                mLinkNoti.LinkVisited = true;
            }
            catch (Exception ex)
            {
            }
        }

        private void mBtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
