using System.Net;
using System.Windows.Forms;

namespace GarlaBex
{
    /// <summary>
    /// The forwarding server of a module: iType 0 UDP, else TCP. sEnterVal comes back as
    /// "address:port", what the "04" packet carries after its ':'.
    /// </summary>
    public class FrmSetIpPort : FrmEnter
    {
        private readonly TextBox txtIp;
        private readonly TextBox txtPort;

        public FrmSetIpPort(int iType) : base(CommonInfo.get_English(iType == 0 ? "修改UDP服务器" : "修改TCP服务器"))
        {
            // 15 characters fit the longest dotted address, 255.255.255.255.
            txtIp = AddTextBox("txtIp", "地址", 15);
            txtPort = AddTextBox("txtPort", "端口", 5);
            txtPort.KeyPress += (sender, e) => e.Handled = e.KeyChar != 8 && (e.KeyChar < '0' || e.KeyChar > '9');
        }

        protected override bool bEnterValue()
        {
            string strIp = txtIp.Text.Trim();
            string strMsg = "";
            if (strIp.Length == 0)
                strMsg = "地址不可为空！";
            else if (strIp.Split('.').Length != 4 || !IPAddress.TryParse(strIp, out IPAddress address))
                strMsg = "非法IP地址！";
            else if (txtPort.Text.Trim().Length == 0)
                strMsg = "端口不可为空！";
            if (strMsg.Length > 0)
            {
                MessageBox.Show(CommonInfo.get_English(strMsg));
                return false;
            }
            CommonInfo.sEnterVal = strIp + ":" + txtPort.Text.Trim();
            return true;
        }
    }
}
