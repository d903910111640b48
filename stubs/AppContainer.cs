// Stand-in for SmileWei.EmbeddedApp.AppContainer, outside code that cannot be had here: a panel
// that starts a program (a managed .exe runs with mono under Mono) and keeps its process. Under
// X11 it cannot take the program's window into itself, so the program shows its own window.
// Disposing the container ends the process.
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SmileWei.EmbeddedApp
{
    public class AppContainer : Panel
    {
        public string AppFilename { get; set; }
        public Process AppProcess { get; set; }

        public AppContainer(IContainer container)
        {
            container.Add(this);
        }

        public void Start()
        {
            string strFile = AppFilename.Replace('\\', Path.DirectorySeparatorChar);
            ProcessStartInfo info = new ProcessStartInfo(strFile);
            if (System.Type.GetType("Mono.Runtime") != null && strFile.EndsWith(".exe"))
                info = new ProcessStartInfo("mono", "\"" + strFile + "\"");
            info.UseShellExecute = false;
            info.WorkingDirectory = Path.GetDirectoryName(strFile);
            AppProcess = Process.Start(info);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && AppProcess != null && !AppProcess.HasExited)
                AppProcess.Kill();
            base.Dispose(disposing);
        }
    }
}
