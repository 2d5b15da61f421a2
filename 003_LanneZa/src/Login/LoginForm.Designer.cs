namespace LanneZa.Login
{
	partial class LoginForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드

		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkBoxPersistLogin = new System.Windows.Forms.CheckBox();
			this.mLbl_Description = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.UserLoginType_Mivalia = new System.Windows.Forms.TabPage();
			this.edtPwd = new System.Windows.Forms.TextBox();
			this.edtId = new System.Windows.Forms.TextBox();
			this.mLbl_Id = new System.Windows.Forms.Label();
			this.btnMivaLia = new System.Windows.Forms.Button();
			this.btnRegUser = new System.Windows.Forms.Button();
			this.mLbl_Pwd = new System.Windows.Forms.Label();
			this.btnLogin = new System.Windows.Forms.Button();
			this.UserLoginType = new System.Windows.Forms.TabControl();
			this.UserLoginType_Mivalia.SuspendLayout();
			this.UserLoginType.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkBoxPersistLogin
			// 
			this.chkBoxPersistLogin.AutoSize = true;
			this.chkBoxPersistLogin.BackColor = System.Drawing.Color.Transparent;
			this.chkBoxPersistLogin.Location = new System.Drawing.Point(298, 300);
			this.chkBoxPersistLogin.Name = "chkBoxPersistLogin";
			this.chkBoxPersistLogin.Size = new System.Drawing.Size(116, 16);
			this.chkBoxPersistLogin.TabIndex = 9;
			this.chkBoxPersistLogin.Text = "로그인 상태 유지";
			this.chkBoxPersistLogin.UseVisualStyleBackColor = false;
			// 
			// mLbl_Description
			// 
			this.mLbl_Description.AllowDrop = true;
			this.mLbl_Description.BackColor = System.Drawing.Color.Transparent;
			this.mLbl_Description.Location = new System.Drawing.Point(200, 22);
			this.mLbl_Description.Name = "mLbl_Description";
			this.mLbl_Description.Size = new System.Drawing.Size(372, 33);
			this.mLbl_Description.TabIndex = 15;
			this.mLbl_Description.Text = "아이디";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(206, 296);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = "닫기";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
			// 
			// UserLoginType_Mivalia
			// 
			this.UserLoginType_Mivalia.Controls.Add(this.edtPwd);
			this.UserLoginType_Mivalia.Controls.Add(this.edtId);
			this.UserLoginType_Mivalia.Controls.Add(this.mLbl_Id);
			this.UserLoginType_Mivalia.Controls.Add(this.btnMivaLia);
			this.UserLoginType_Mivalia.Controls.Add(this.btnRegUser);
			this.UserLoginType_Mivalia.Controls.Add(this.mLbl_Pwd);
			this.UserLoginType_Mivalia.Controls.Add(this.btnLogin);
			this.UserLoginType_Mivalia.Location = new System.Drawing.Point(4, 22);
			this.UserLoginType_Mivalia.Name = "UserLoginType_Mivalia";
			this.UserLoginType_Mivalia.Padding = new System.Windows.Forms.Padding(3);
			this.UserLoginType_Mivalia.Size = new System.Drawing.Size(377, 195);
			this.UserLoginType_Mivalia.TabIndex = 0;
			this.UserLoginType_Mivalia.Text = "북마루";
			this.UserLoginType_Mivalia.UseVisualStyleBackColor = true;
			// 
			// edtPwd
			// 
			this.edtPwd.Location = new System.Drawing.Point(110, 81);
			this.edtPwd.Name = "edtPwd";
			this.edtPwd.PasswordChar = '*';
			this.edtPwd.Size = new System.Drawing.Size(113, 21);
			this.edtPwd.TabIndex = 5;
			this.edtPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtPwd_KeyDown);
			// 
			// edtId
			// 
			this.edtId.Location = new System.Drawing.Point(110, 43);
			this.edtId.Name = "edtId";
			this.edtId.Size = new System.Drawing.Size(113, 21);
			this.edtId.TabIndex = 4;
			// 
			// mLbl_Id
			// 
			this.mLbl_Id.AllowDrop = true;
			this.mLbl_Id.BackColor = System.Drawing.Color.Transparent;
			this.mLbl_Id.Location = new System.Drawing.Point(40, 43);
			this.mLbl_Id.Name = "mLbl_Id";
			this.mLbl_Id.Size = new System.Drawing.Size(52, 27);
			this.mLbl_Id.TabIndex = 5;
			this.mLbl_Id.Text = "아이디";
			// 
			// btnMivaLia
			// 
			this.btnMivaLia.Location = new System.Drawing.Point(218, 136);
			this.btnMivaLia.Name = "btnMivaLia";
			this.btnMivaLia.Size = new System.Drawing.Size(75, 23);
			this.btnMivaLia.TabIndex = 10;
			this.btnMivaLia.Text = "북마루";
			this.btnMivaLia.UseVisualStyleBackColor = true;
			this.btnMivaLia.Click += new System.EventHandler(this.btnMivaLia_Click);
			// 
			// btnRegUser
			// 
			this.btnRegUser.Location = new System.Drawing.Point(128, 136);
			this.btnRegUser.Name = "btnRegUser";
			this.btnRegUser.Size = new System.Drawing.Size(75, 23);
			this.btnRegUser.TabIndex = 11;
			this.btnRegUser.Text = "회원가입";
			this.btnRegUser.UseVisualStyleBackColor = true;
			this.btnRegUser.Click += new System.EventHandler(this.btnRegUser_Click);
			// 
			// mLbl_Pwd
			// 
			this.mLbl_Pwd.AllowDrop = true;
			this.mLbl_Pwd.BackColor = System.Drawing.Color.Transparent;
			this.mLbl_Pwd.Location = new System.Drawing.Point(40, 81);
			this.mLbl_Pwd.Name = "mLbl_Pwd";
			this.mLbl_Pwd.Size = new System.Drawing.Size(64, 27);
			this.mLbl_Pwd.TabIndex = 13;
			this.mLbl_Pwd.Text = "비밀번호";
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(38, 136);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(75, 23);
			this.btnLogin.TabIndex = 1;
			this.btnLogin.Text = "로그인";
			this.btnLogin.UseVisualStyleBackColor = true;
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// UserLoginType
			// 
			this.UserLoginType.Controls.Add(this.UserLoginType_Mivalia);
			this.UserLoginType.Location = new System.Drawing.Point(196, 67);
			this.UserLoginType.Name = "UserLoginType";
			this.UserLoginType.SelectedIndex = 0;
			this.UserLoginType.Size = new System.Drawing.Size(385, 221);
			this.UserLoginType.TabIndex = 16;
			// 
			// LoginForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(584, 328);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.UserLoginType);
			this.Controls.Add(this.mLbl_Description);
			this.Controls.Add(this.chkBoxPersistLogin);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.Text = "  로그인";
			this.Load += new System.EventHandler(this.LoginForm_Load);
			this.UserLoginType_Mivalia.ResumeLayout(false);
			this.UserLoginType_Mivalia.PerformLayout();
			this.UserLoginType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox chkBoxPersistLogin;
		private System.Windows.Forms.Label mLbl_Description;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabPage UserLoginType_Mivalia;
		private System.Windows.Forms.TextBox edtPwd;
		private System.Windows.Forms.TextBox edtId;
		private System.Windows.Forms.Label mLbl_Id;
		private System.Windows.Forms.Button btnMivaLia;
		private System.Windows.Forms.Button btnRegUser;
		private System.Windows.Forms.Label mLbl_Pwd;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.TabControl UserLoginType;
	}
}
