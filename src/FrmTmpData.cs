using System.Drawing;
using System.Windows.Forms;

namespace GarlaBex
{
    /// <summary>
    /// The raw data window of the wired network setup: each line the module sends.
    /// </summary>
    public class FrmTmpData : Form
    {
        private readonly TextBox txtData;

        public FrmTmpData()
        {
            Text = CommonInfo.get_English("原始数据");
            ClientSize = new Size(480, 320);
            txtData = new TextBox();
            txtData.Name = "txtData";
            txtData.Multiline = true;
            txtData.ReadOnly = true;
            txtData.ScrollBars = ScrollBars.Vertical;
            txtData.Dock = DockStyle.Fill;
            Controls.Add(txtData);
        }

        public void setData(string strLine)
        {
            txtData.AppendText(strLine + "\r\n");
        }
    }
}
