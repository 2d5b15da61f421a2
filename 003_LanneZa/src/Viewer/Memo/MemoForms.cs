/*
 * A memo dialog with two modes. The parameterless constructor writes a new memo, and the
 * two-argument one shows an existing memo and its id. The caller reads the outcome from the public
 * fields after the dialog closes. OK in write mode returns Insert along with the typed text. OK in
 * view mode returns Delete. Cancel returns Close, and any other way of closing leaves the default
 * Cancel.
 */
using System;
using System.Windows.Forms;

using LanneZa.Mgmt;

namespace LanneZa.Viewer.Memo
{
    using LanneZa;
    using System;

    public partial class MemoForms : System.Windows.Forms.Form
    {
        private bool IsWrite = true;
        public string mStrMemo = "";
        public string mUserDataId = "";
        public EM_ResultCode mResultCode = EM_ResultCode.Cancel;

        public MemoForms()
        {
            InitializeComponent();
            this.IsWrite = true;
        }

        public MemoForms(string strMemo, string strUserDataId)
        {
            InitializeComponent();
            this.IsWrite = false;
            this.mStrMemo = strMemo;
            this.mUserDataId = strUserDataId;
        }

        private void MemoForms_Load(object sender, EventArgs e)
        {
            Manager managerT = Manager.getInstance();
            Text = managerT.getStringTable(8681);
            if (IsWrite)
            {
                this.EditMemo.Text = "";
                // A new memo gets its id from Utility.getDatatime when the dialog loads, so the id
                // is only set after the form has been shown.
                this.mUserDataId = LanneZa.Mgmt.Utility.getDatatime();
                BtnOk.Text = managerT.getStringTable(8707);
                BtnCancel.Text = managerT.getStringTable(8703);
            }
            else
            {
                EditMemo.Text = this.mStrMemo;
                BtnOk.Text = managerT.getStringTable(8708);
                BtnCancel.Text = managerT.getStringTable(8701);
            }
        }

        private void BtnOk_MouseClick(object sender, MouseEventArgs e)
        {
            if (IsWrite)
            {
                this.mStrMemo = EditMemo.Text;
                mResultCode = EM_ResultCode.Insert;
            }
            else
            {
                // In view mode, any edits in the box are not copied back into mStrMemo.
                mResultCode = EM_ResultCode.Delete;
            }
            Close();
        }

        private void BtnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            mResultCode = EM_ResultCode.Close;
            Close();
        }
    }
}
