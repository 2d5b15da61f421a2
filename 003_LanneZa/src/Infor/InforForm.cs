using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using LanneZa.Mgmt;

namespace LanneZa.Infor
{
    /// <summary>
    /// The shelf's information window: the program name and version over the info background,
    /// with a close button.
    /// </summary>
    public class InforForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label mLblName;
        private Label mLblVersion;
        private Button mBtnClose;

        private int mParentLeft = 0;
        private int mParentTop = 0;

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
            this.mLblName = new System.Windows.Forms.Label();
            this.mLblVersion = new System.Windows.Forms.Label();
            this.mBtnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLblName
            // 
            this.mLblName.AutoSize = false;
            this.mLblName.BackColor = System.Drawing.Color.Transparent;
            this.mLblName.Font = new System.Drawing.Font("Malgun Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblName.ForeColor = System.Drawing.Color.FromArgb(80, 52, 29);
            this.mLblName.Location = new System.Drawing.Point(20, 60);
            this.mLblName.Name = "mLblName";
            this.mLblName.Size = new System.Drawing.Size(360, 30);
            this.mLblName.TabIndex = 0;
            this.mLblName.Text = "LanneZa";
            this.mLblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mLblVersion
            // 
            this.mLblVersion.AutoSize = false;
            this.mLblVersion.BackColor = System.Drawing.Color.Transparent;
            this.mLblVersion.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblVersion.ForeColor = System.Drawing.Color.FromArgb(80, 52, 29);
            this.mLblVersion.Location = new System.Drawing.Point(20, 100);
            this.mLblVersion.Name = "mLblVersion";
            this.mLblVersion.Size = new System.Drawing.Size(360, 20);
            this.mLblVersion.TabIndex = 1;
            this.mLblVersion.Text = "Ver";
            this.mLblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // mBtnClose
            // 
            this.mBtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mBtnClose.Location = new System.Drawing.Point(162, 160);
            this.mBtnClose.Name = "mBtnClose";
            this.mBtnClose.Size = new System.Drawing.Size(75, 25);
            this.mBtnClose.TabIndex = 2;
            this.mBtnClose.Text = "닫기";
            this.mBtnClose.UseVisualStyleBackColor = true;
            this.mBtnClose.Click += new System.EventHandler(this.mBtnClose_Click);
            // 
            // InforForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::LanneZa.Properties.Resources.MP_Info;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.mBtnClose;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.mLblName);
            this.Controls.Add(this.mLblVersion);
            this.Controls.Add(this.mBtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InforForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "정보";
            this.Load += new System.EventHandler(this.InforForm_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// nLeft and nTop are the shelf window's position; the window opens 100 px inside it, where
        /// the shelf also first places its settings panel.
        /// </summary>
        public InforForm(int nLeft, int nTop)
        {
            InitializeComponent();

            mParentLeft = nLeft;
            mParentTop = nTop;
        }

        private void InforForm_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            this.Text = manager.getStringTable(8806);
            mLblName.Text = manager.getStringTable(8225);
            mBtnClose.Text = manager.getStringTable(StringTable.SK_Close);

            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            mLblVersion.Text = "Ver " + ver.ToString();

            this.Location = new Point(mParentLeft + 100, mParentTop + 100);
        }

        private void mBtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
