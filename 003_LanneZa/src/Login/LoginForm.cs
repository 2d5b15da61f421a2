/*
 * Shows a login dialog centred over a caller-supplied parent rectangle and fills its labels from
 * the Manager string table when it loads. The login button and Enter in the password box both run
 * loginAction. It checks for an empty id or password, then calls login, which passes the
 * credentials to ServerManager.doLogIn. On success it stores the account in Manager, saves it
 * through UPaperUser if the checkbox is ticked, sets mResultCode and closes. The close button sets
 * RC_Login_Cancel instead. The background image is drawn once into a cached bitmap, which is
 * disposed before each Close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanneZa.Mgmt;
using System.Diagnostics;
using LanneZa.Mgmt.Protocol;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace LanneZa.Login {
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class LoginForm : Form {

        public string Id { get; set; }
        public string Pwd { get; set; }
        public string Nick { get; set; }
        public string UserType { get; set; }

        public EM_ResultCode mResultCode = EM_ResultCode.RC_InitCode_Succ;

        /// <summary>
        /// Parent bounds captured by the constructor; LoginForm_Load reads them only to centre this
        /// form.
        /// </summary>
        private int mParentX = 0;
        private int mParentY = 0;
        private int mParentW = 0;
        private int mParentH = 0;


        // 선택된 로그인 타입 : 0. 자체 계정, 1. 페이스북
        private int mSlectedUserTypeIndex = 0;
        /// <summary>
        /// Built on the first paint from the MP_Login_Bg resource at 586x330 and reused for later
        /// paints.
        /// </summary>
        private Bitmap mCacheGg = null;

        public LoginForm(int nParentX, int nParentY, int nParentW, int nParentH) {
            InitializeComponent();

            mParentX = nParentX;
            mParentY = nParentY;
            mParentW = nParentW;
            mParentH = nParentH;
        }


        private void LoginForm_Load(object sender, EventArgs e) {

            Manager mgmt = Manager.getInstance();

            // 다국어
            this.Text = mgmt.getStringTable(8001);
            this.mLbl_Description.Text = mgmt.getStringTable(8009);
            this.mLbl_Id.Text = mgmt.getStringTable(8002);
            this.mLbl_Pwd.Text = mgmt.getStringTable(8003);
            this.chkBoxPersistLogin.Text = mgmt.getStringTable(8005);
            this.btnLogin.Text = mgmt.getStringTable(8001);
            this.btnCancel.Text = mgmt.getStringTable(8004);
            this.btnRegUser.Text = mgmt.getStringTable(8007);
            this.UserLoginType_Mivalia.Text = mgmt.getStringTable(7001);

            // Worked example: parent x=100, width 800, form width 590 gives 100 + 210/2 = 205. An
            // odd difference is truncated by integer division, and Width is the outer window
            // width, not the client width.
            int x = mParentX + (mParentW - this.Width) / 2;
            int y = mParentY + (mParentH - this.Height) / 2;

            this.Location = new System.Drawing.Point(x, y);

            // Sets the properties to empty strings so they are not null before the first login
            // attempt.
            Id = "";
            Pwd = "";
            Nick = "";
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            if ( mCacheGg == null ) {
                Manager mgmt = Manager.getInstance();

                mCacheGg = new Bitmap(586, 330);
                Graphics mcG = Graphics.FromImage(mCacheGg);

                mcG.DrawImage(Properties.Resources.MP_Login_Bg, 0, 0, 586, 330);
            }

            if ( mCacheGg != null ) {
                g.DrawImage(mCacheGg, 0, 0, 586, 330);
            }
        }

        private void setResult(EM_ResultCode emResultCode) {
            mResultCode = emResultCode;
        }


        private void btnLogin_Click(object sender, EventArgs e) {

            loginAction();
        }


        /// <summary>
        /// Reads the text boxes only when the type index is 0; otherwise Id and Pwd keep their
        /// current values.
        /// </summary>
        private void loginAction() {

            if ( mSlectedUserTypeIndex == 0 ) {
                Id = edtId.Text.Trim();
                Pwd = edtPwd.Text.Trim();
            }

            Manager mgmt = Manager.getInstance();

            // The values were trimmed, so a field holding only spaces also fails this check.
            if ( Id.Equals("") ) {
                MessageBox.Show(mgmt.getStringTable(9261), mgmt.getStringTable(8001));
                return;
            }

            if ( Pwd.Equals("") ) {
                MessageBox.Show(mgmt.getStringTable(9262), mgmt.getStringTable(8001));
                return;
            }

            // 로그인 처리..
            string msg = "";
            EM_ResultCode retCode = login(out msg);
            // Only RC_InitCode_Succ closes the form. login also treats RC_Login_Succ_NoDevice as
            // success when storing the account, but with that code the server message is shown
            // here and the form stays open.
            if ( retCode == EM_ResultCode.RC_InitCode_Succ ) {
                setResult(EM_ResultCode.RC_InitCode_Succ);

                if ( mCacheGg != null ) {
                    mCacheGg.Dispose();
                }

                Close();
            }
            else {
                MessageBox.Show(msg, mgmt.getStringTable(8001));
            }



        }

        /**
         * 로그인 처리 실행
         **/
        private EM_ResultCode login(out string strResultMsg) {

            strResultMsg = "";

            string retUserType = "";

            // 사용자 구분 코드
            if ( mSlectedUserTypeIndex == 0 ) { // 자체 계정 로그인
                retUserType = "0";
            }
            else { // 페이스북 로그인
                retUserType = "1";
            }

            string id = "";
            string nick = "";

            // doLogIn fills strResultMsg, which loginAction shows when the code is not success,
            // and also returns the server-side id and nick through out parameters.
            EM_ResultCode retCode = ServerManager.doLogIn(Id, Pwd, out strResultMsg, out id, out nick, retUserType);

            if ( retCode == EM_ResultCode.RC_InitCode_Succ || retCode == EM_ResultCode.RC_Login_Succ_NoDevice ) {

                // 로그인 유지 사용자 저장
                if ( chkBoxPersistLogin.Checked ) {
                    UPaperUser user = new UPaperUser();
                    user.saveUser(Id, Pwd, retUserType);
                }

                Manager mgmt = Manager.getInstance();
                // Nick is assigned the id returned by the server, not the returned nick.
                Nick = id;
                mgmt.setId(Id, Pwd, id, Id, retUserType);
            }


            return retCode;
        }

        private void edtPwd_KeyDown(object sender, KeyEventArgs e) {

            // Return in the password box goes down the same path as the login button.
            if ( e.KeyCode == Keys.Return ) {
                loginAction();
            }
        }

        private void btnMivaLia_Click(object sender, EventArgs e) {
            // Appends the locale ISO code as the Lan query parameter and starts iexplore with that
            // URL.
            string url = ConfigServerPath.m_defMivaLiaUrl_IndexPage + "?Lan=" + Manager.getInstance().mLocaleIsoCode;
            Process.Start("iexplore", url);
        }

        private void btnRegUser_Click(object sender, EventArgs e) {

            string url = ConfigServerPath.m_defUserRegUrl + "?Lan=" + Manager.getInstance().mLocaleIsoCode;
            Process.Start("iexplore", url);
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            if ( mSlectedUserTypeIndex == 0 ) {
                setResult(EM_ResultCode.RC_Login_Cancel);
                if ( mCacheGg != null ) {
                    mCacheGg.Dispose();
                }
                Close();
            }
        }

        private string getUserType() {
            if ( mSlectedUserTypeIndex == 0 ) {
                return "0";
            }
            return "1";
        }

        /// <summary>
        /// The close button's Click is wired to this handler. It records a cancel, frees the cached
        /// background and closes the form.
        /// </summary>
        private void btnCancel_Click_1(object sender, EventArgs e) {
            setResult(EM_ResultCode.RC_Login_Cancel);
            if ( mCacheGg != null ) {
                mCacheGg.Dispose();
            }
            Close();
        }

    }
}
