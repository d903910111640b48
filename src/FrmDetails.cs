using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaBex
{
    /// <summary>
    /// One module's latest values: each column's name and value, grouped by the column groups
    /// of configColumn.ini. SocketUdp calls setData from its receiving thread.
    /// </summary>
    public class FrmDetails : Form
    {
        private readonly ListView lstValues;
        private readonly ListViewItem[] valueItems;

        public FrmDetails(string deviceNo)
        {
            Text = CommonInfo.get_English("数据详情") + " - " + deviceNo;
            ClientSize = new Size(360, 420);
            lstValues = new ListView();
            lstValues.Name = "lstValues";
            lstValues.View = View.Details;
            lstValues.FullRowSelect = true;
            lstValues.Dock = DockStyle.Fill;
            lstValues.Columns.Add(CommonInfo.get_English("名称"), 180);
            lstValues.Columns.Add(CommonInfo.get_English("数值"), 150);
            // There is one row per column, in ColumnList order, so setData's vals[i] lands on row
            // i.
            valueItems = new ListViewItem[CommonInfo.ColumnList.Count];
            for (int i = 0; i < valueItems.Length; i++)
            {
                valueItems[i] = new ListViewItem(new string[] { CommonInfo.ColumnList[i].name, "" });
                lstValues.Items.Add(valueItems[i]);
            }
            // A group is made at the first column of each key of colGroupKeyConn, named by the key
            // index and headed with that column's GroupName. Columns in no group stay ungrouped.
            for (int iKey = 0; iKey < CommonInfo.colGroupKeyConn.Count; iKey++)
            {
                ListViewGroup group = null;
                foreach (colGroupInfo col in CommonInfo.colGroupKeyConn[iKey])
                {
                    if (group == null)
                        group = lstValues.Groups.Add(iKey.ToString(), CommonInfo.ColumnList[col.colid].GroupName);
                    valueItems[col.colid].Group = group;
                }
            }
            Controls.Add(lstValues);
        }

        /// <summary>
        /// vals holds a value for each column of CommonInfo.ColumnList.
        /// </summary>
        public void setData(string[] vals)
        {
            // BeginInvoke needs the window handle, so readings that arrive before it exists are
            // dropped.
            if (!IsHandleCreated)
                return;
            // This runs on the UI thread, since setData is called from the receiving thread.
            BeginInvoke(new Action(() =>
            {
                // Extra values are ignored, and rows past the end of vals keep their last value.
                for (int i = 0; i < vals.Length && i < valueItems.Length; i++)
                    valueItems[i].SubItems[1].Text = vals[i];
            }));
        }
    }
}
