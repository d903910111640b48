using System.Windows.Forms;

namespace GarlaBex
{
    /// <summary>
    /// Enter a new module number of at most iMaxLength characters.
    /// </summary>
    public class FrmEqNo : FrmEnter
    {
        private readonly TextBox txtEqNo;

        public FrmEqNo(string strTitle, int iMaxLength, string strEqNo) : base(strTitle)
        {
            txtEqNo = AddTextBox("txtEqNo", "设备编号", iMaxLength);
            txtEqNo.Text = strEqNo;
        }

        protected override bool bEnterValue()
        {
            // A number of only spaces counts as empty. The trimmed number goes to
            // CommonInfo.sEnterVal for the caller.
            if (txtEqNo.Text.Trim().Length == 0)
            {
                MessageBox.Show(CommonInfo.get_English("设备编号不可为空！"));
                return false;
            }
            CommonInfo.sEnterVal = txtEqNo.Text.Trim();
            return true;
        }
    }
}
