using System;
using System.Drawing;
using System.Windows.Forms;

using LanneZa.Mgmt;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// Name dialog of the settings panel's category tab: a new category (ctor with a position only)
    /// or a renamed one (ctor with the current name). After ShowDialog, mIsResultOk tells whether
    /// a name was accepted and mCategoryName holds it, trimmed.
    /// </summary>
    public class CategoryForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label mLblName;
        private TextBox mEdtName;
        private Button mBtnOk;
        private Button mBtnCancel;

        public bool mIsResultOk = false;
        public string mCategoryName = "";

        /// <summary>
        /// True for a rename, which changes the title; the checks are the same.
        /// </summary>
        private bool mIsEdit = false;

        /// <summary>
        /// Screen position of the settings panel; the dialog is centred on the panel's
        /// PrefControl.mDefWidth x mDefHeight area.
        /// </summary>
        private int mParentX = 0;
        private int mParentY = 0;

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
            this.mEdtName = new System.Windows.Forms.TextBox();
            this.mBtnOk = new System.Windows.Forms.Button();
            this.mBtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mLblName
            // 
            this.mLblName.AutoSize = false;
            this.mLblName.BackColor = System.Drawing.Color.Transparent;
            this.mLblName.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mLblName.Location = new System.Drawing.Point(20, 18);
            this.mLblName.Name = "mLblName";
            this.mLblName.Size = new System.Drawing.Size(260, 20);
            this.mLblName.TabIndex = 0;
            this.mLblName.Text = "카테고리";
            // 
            // mEdtName
            // 
            this.mEdtName.Font = new System.Drawing.Font("Malgun Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.mEdtName.Location = new System.Drawing.Point(20, 44);
            this.mEdtName.MaxLength = 30;
            this.mEdtName.Name = "mEdtName";
            this.mEdtName.Size = new System.Drawing.Size(260, 25);
            this.mEdtName.TabIndex = 1;
            // 
            // mBtnOk
            // 
            this.mBtnOk.Location = new System.Drawing.Point(124, 84);
            this.mBtnOk.Name = "mBtnOk";
            this.mBtnOk.Size = new System.Drawing.Size(75, 25);
            this.mBtnOk.TabIndex = 2;
            this.mBtnOk.Text = "확  인";
            this.mBtnOk.UseVisualStyleBackColor = true;
            this.mBtnOk.Click += new System.EventHandler(this.mBtnOk_Click);
            // 
            // mBtnCancel
            // 
            this.mBtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mBtnCancel.Location = new System.Drawing.Point(205, 84);
            this.mBtnCancel.Name = "mBtnCancel";
            this.mBtnCancel.Size = new System.Drawing.Size(75, 25);
            this.mBtnCancel.TabIndex = 3;
            this.mBtnCancel.Text = "취  소";
            this.mBtnCancel.UseVisualStyleBackColor = true;
            this.mBtnCancel.Click += new System.EventHandler(this.mBtnCancel_Click);
            // 
            // CategoryForm
            // 
            this.AcceptButton = this.mBtnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(243, 240, 235);
            this.BackgroundImage = global::LanneZa.Properties.Resources.PP_PrefCatePopForm;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.mBtnCancel;
            this.ClientSize = new System.Drawing.Size(300, 125);
            this.Controls.Add(this.mLblName);
            this.Controls.Add(this.mEdtName);
            this.Controls.Add(this.mBtnOk);
            this.Controls.Add(this.mBtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CategoryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "카테고리 추가";
            this.Load += new System.EventHandler(this.CategoryForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// A new category: the name box starts empty.
        /// </summary>
        public CategoryForm(int x, int y)
        {
            InitializeComponent();

            mParentX = x;
            mParentY = y;
            mIsEdit = false;
        }

        /// <summary>
        /// A rename: the name box starts with the current name.
        /// </summary>
        public CategoryForm(int x, int y, string strName)
        {
            InitializeComponent();

            mParentX = x;
            mParentY = y;
            mIsEdit = true;
            mEdtName.Text = (strName == null) ? "" : strName;
        }

        private void CategoryForm_Load(object sender, EventArgs e)
        {
            Manager manager = Manager.getInstance();

            // The title is the panel button that opened the dialog: add or edit.
            this.Text = manager.getStringTable(mIsEdit ? 8709 : 8706);
            mLblName.Text = manager.getStringTable(7503);    //"카테고리";
            mBtnOk.Text = manager.getStringTable(8707);
            mBtnCancel.Text = manager.getStringTable(8703);

            int nX = mParentX + (PrefControl.mDefWidth - this.Width) / 2;
            int nY = mParentY + (PrefControl.mDefHeight - this.Height) / 2;
            this.Location = new Point(nX, nY);

            mEdtName.SelectAll();
            mEdtName.Focus();
        }

        /// <summary>
        /// An empty name (or one of blanks only) is refused with a message and the dialog stays
        /// open.
        /// </summary>
        private void mBtnOk_Click(object sender, EventArgs e)
        {
            string strName = mEdtName.Text.Trim();
            if (strName.Equals(""))
            {
                Manager manager = Manager.getInstance();
                MessageBox.Show(manager.getStringTable(9404), manager.getStringTable(8101), MessageBoxButtons.OK, MessageBoxIcon.Error);   //"카테고리 이름을 입력하세요.", "알림"
                mEdtName.Focus();
                return;
            }

            mCategoryName = strName;
            mIsResultOk = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void mBtnCancel_Click(object sender, EventArgs e)
        {
            mIsResultOk = false;
            this.Close();
        }
    }
}
