using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ConfigHelper;

namespace GarlaBex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// The program's folder and config.ini's [System] language are read before FrmMain is
        /// made, and language 1 selects the English resources.
        /// </summary>
        internal static FrmMain CreateMainForm()
        {
            CommonInfo.strAppPath = Application.StartupPath;
            ReadWriteInI.Init(CommonInfo.strAppPath + "\\config.ini");
            byte.TryParse(ReadWriteInI.ReadString("System", "language", "0"), out CommonInfo.LanguageType);
            Thread.CurrentThread.CurrentUICulture = CommonInfo.LanguageType == 1 ? new CultureInfo("en") : CultureInfo.InvariantCulture;
            return new FrmMain();
        }
    }
}
