using System.Windows.Forms;
using ConfigHelper;

namespace GarlaBex
{
    /// <summary>
    /// Asks for a password and compares it with the one config.ini keeps under [System]
    /// Password (iType 0) or PasswordN (iType N). Nothing passes while that value is empty.
    /// </summary>
    public class FrmCheckPwd : FrmEnter
    {
        private readonly TextBox txtPwd;
        private readonly int iPwdType;

        public FrmCheckPwd(int iType, string strTitle, string strLabel) : base(strTitle.Length > 0 ? strTitle : CommonInfo.get_English("出厂测试"))
        {
            iPwdType = iType;
            txtPwd = AddTextBox("txtPwd", strLabel.Length > 0 ? strLabel : "密码", 32);
            txtPwd.UseSystemPasswordChar = true;
        }

        protected override bool bEnterValue()
        {
            string strPwd = ReadWriteInI.ReadString("System", "Password" + (iPwdType == 0 ? "" : iPwdType.ToString()), "");
            if (strPwd.Length == 0 || txtPwd.Text != strPwd)
            {
                MessageBox.Show(CommonInfo.get_English("密码错误！"));
                txtPwd.Text = "";
                return false;
            }
            return true;
        }
    }
}
