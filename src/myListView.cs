using System.Windows.Forms;

namespace GarlaBex
{
    /// <summary>
    /// The readings list of FrmMain: details view, full-row select, filling its box.
    /// </summary>
    public class myListView : ListView
    {
        public myListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Dock = DockStyle.Fill;
        }
    }
}
