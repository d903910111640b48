using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ConfigHelper;

namespace GarlaBex
{
    /// <summary>
    /// The command editor: adds, modifies and deletes the commands of [CommandInfo] in the
    /// config file that CommonInfo.ReadCommanInfo reads. A command with a parent is a sub-item:
    /// it stands after its parent, among the parent's other sub-items, as LoadCommandMenu
    /// needs.
    /// </summary>
    public class FrmCommandInfo : Form
    {
        /// <summary>
        /// The list is copied, so adding, moving and deleting here leave CommonInfo.CommandList as
        /// it was. The CommandInfo objects are shared with it, though, and SaveCommands sets their
        /// strKey.
        /// </summary>
        private readonly List<CommandInfo> lstCommand = new List<CommandInfo>(CommonInfo.CommandList);
        private readonly ListBox lstCmd = new ListBox();
        private readonly TextBox txtName = new TextBox();
        private readonly ComboBox cmbParent = new ComboBox();
        /// <summary>
        /// There are five command lines: each hex row in txtHex has its wait in txtWait at the same
        /// index.
        /// </summary>
        private readonly TextBox[] txtHex = new TextBox[5];
        private readonly TextBox[] txtWait = new TextBox[5];
        private readonly CheckBox chkReturn = new CheckBox();
        private readonly ComboBox cmbPopuType = new ComboBox();
        /// <summary>
        /// The lstCommand index of each cmbParent item after the first (根目录).
        /// </summary>
        private readonly List<int> lstParentIdx = new List<int>();

        public FrmCommandInfo()
        {
            Text = CommonInfo.get_English("指令编辑");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 330);
            lstCmd.Name = "lstCmd";
            lstCmd.SetBounds(12, 12, 200, 306);
            lstCmd.SelectedIndexChanged += lstCmd_SelectedIndexChanged;
            Controls.Add(lstCmd);
            AddField("指令名称", txtName, "txtName", 12);
            AddField("上级指令", cmbParent, "cmbParent", 40);
            cmbParent.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < 5; i++)
            {
                txtHex[i] = new TextBox();
                AddField(CommonInfo.get_English("指令") + (i + 1), txtHex[i], "txtHex" + (i + 1), 68 + 28 * i);
                txtHex[i].Width = 190;
                txtWait[i] = new TextBox();
                txtWait[i].Name = "txtWait" + (i + 1);
                txtWait[i].SetBounds(520, 68 + 28 * i, 68, 20);
                // Only digits and backspace (char 8) can be typed, so a wait is typed as a whole
                // number.
                txtWait[i].KeyPress += (sender, e) => e.Handled = e.KeyChar != 8 && (e.KeyChar < '0' || e.KeyChar > '9');
                Controls.Add(txtWait[i]);
            }
            AddField("弹出类型", cmbPopuType, "cmbPopuType", 208);
            cmbPopuType.DropDownStyle = ComboBoxStyle.DropDownList;
            // Each item starts with its own index, so SelectedIndex is the bPopuBoxType value
            // saved for it.
            foreach (string strType in new string[] { "无", "确认", "隐藏", "输入编号", "隐藏输入" })
                cmbPopuType.Items.Add(cmbPopuType.Items.Count + " " + CommonInfo.get_English(strType));
            chkReturn.Name = "chkReturn";
            chkReturn.Text = CommonInfo.get_English("检查返回");
            chkReturn.SetBounds(320, 238, 200, 22);
            Controls.Add(chkReturn);
            string[] strButtons = { "新增", "修改", "删除", "取消" };
            // The handlers line up with strButtons by index, and the buttons are named btn0 to
            // btn3 in the same order.
            EventHandler[] handlers = { btnAdd_Click, btnModify_Click, btnDelete_Click, (sender, e) => Close() };
            for (int i = 0; i < strButtons.Length; i++)
            {
                Button btn = new Button();
                btn.Name = "btn" + i;
                btn.Text = CommonInfo.get_English(strButtons[i]);
                btn.SetBounds(228 + 92 * i, 290, 84, 28);
                btn.Click += handlers[i];
                Controls.Add(btn);
            }
            // The fields are cleared first so cmbParent holds its choices before anything is
            // selected. ShowCommands(-1) then leaves no command selected.
            ClearFields();
            ShowCommands(-1);
        }

        private void AddField(string strLabel, Control ctl, string strName, int iTop)
        {
            Label lbl = new Label();
            lbl.Text = CommonInfo.get_English(strLabel);
            lbl.SetBounds(228, iTop + 3, 90, 20);
            ctl.Name = strName;
            ctl.SetBounds(320, iTop, 268, 20);
            Controls.Add(lbl);
            Controls.Add(ctl);
        }

        private void ClearFields()
        {
            txtName.Text = "";
            for (int i = 0; i < 5; i++)
            {
                txtHex[i].Text = "";
                txtWait[i].Text = "";
            }
            chkReturn.Checked = false;
            cmbPopuType.SelectedIndex = 0;
            FillParents(-1, -1);
        }

        /// <summary>
        /// The parent choices: 根目录 and every top-level command but iSelf; iParent is chosen.
        /// </summary>
        private void FillParents(int iSelf, int iParent)
        {
            cmbParent.Items.Clear();
            lstParentIdx.Clear();
            cmbParent.Items.Add(CommonInfo.get_English("根目录"));
            for (int i = 0; i < lstCommand.Count; i++)
            {
                // Only top-level commands (empty strKey) are offered, so sub-items never nest
                // deeper than one level. iSelf is left out so a command cannot become its own
                // parent.
                if (i != iSelf && lstCommand[i].strKey.Length == 0)
                {
                    lstParentIdx.Add(i);
                    cmbParent.Items.Add(lstCommand[i].name);
                }
            }
            // IndexOf gives -1 for iParent -1 or for a command not offered, which selects item 0,
            // 根目录. A parent at lstParentIdx[2] selects item 3.
            cmbParent.SelectedIndex = lstParentIdx.IndexOf(iParent) + 1;
        }

        private void ShowCommands(int iSelect)
        {
            lstCmd.Items.Clear();
            foreach (CommandInfo cmd in lstCommand)
                lstCmd.Items.Add((cmd.strKey.Length > 0 ? "    " : "") + cmd.name);
            lstCmd.SelectedIndex = iSelect;
        }

        /// <summary>
        /// The top-level command that a sub-item at idx stands under, or -1.
        /// </summary>
        private int ParentOf(int idx)
        {
            if (lstCommand[idx].strKey.Length == 0)
                return -1;
            // Position decides the parent: the walk goes back over sub-items to the nearest
            // top-level command. It gives -1 when none stands before.
            int i = idx;
            while (i >= 0 && lstCommand[i].strKey.Length > 0)
                i--;
            return i;
        }

        private void lstCmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = lstCmd.SelectedIndex;
            if (idx < 0)
                return;
            CommandInfo cmd = lstCommand[idx];
            txtName.Text = cmd.name;
            for (int i = 0; i < 5; i++)
            {
                txtHex[i].Text = i < cmd.hexcmd.Count ? cmd.hexcmd[i].strHex : "";
                txtWait[i].Text = i < cmd.hexcmd.Count ? cmd.hexcmd[i].jkTimes.ToString() : "";
            }
            chkReturn.Checked = cmd.bWaitReturn == 1;
            // A stored type past the last item shows as 0.
            cmbPopuType.SelectedIndex = cmd.bPopuBoxType < cmbPopuType.Items.Count ? cmd.bPopuBoxType : 0;
            // idx is passed as iSelf so the command is not offered as its own parent.
            FillParents(idx, ParentOf(idx));
        }

        /// <summary>
        /// Checks the fields against every command but iSelf; shows the first fault and returns
        /// null, or returns the command they describe.
        /// </summary>
        private CommandInfo CheckCommand(int iSelf)
        {
            string strName = txtName.Text.Trim();
            string strMsg = "";
            if (strName.Length == 0)
                strMsg = "指令名称不可为空";
            // Only the first fault is kept, because later checks run only while strMsg is empty.
            // Names are compared after Trim and case-sensitively.
            for (int i = 0; i < lstCommand.Count && strMsg.Length == 0; i++)
            {
                if (i != iSelf && lstCommand[i].name == strName)
                    strMsg = "指令名称已存在";
            }
            string strData = "";
            for (int i = 0; i < 5 && strMsg.Length == 0; i++)
            {
                string strHex = txtHex[i].Text.Trim();
                string strWait = txtWait[i].Text.Trim();
                // A wait without hex is a fault, and hex without a wait gets 0. Hex must be pairs
                // of hex digits split by single spaces, so "ff aa 00" with no wait adds "FF AA
                // 00,0|". Empty rows are skipped, so filled rows 1 and 3 become two entries with
                // no gap.
                if (strHex.Length == 0 && strWait.Length > 0)
                    strMsg = "第" + (i + 1) + "行16进制指令不可为空";
                else if (strHex.Length > 0 && !Regex.IsMatch(strHex, "^[0-9A-Fa-f]{2}( [0-9A-Fa-f]{2})*$"))
                    strMsg = "第" + (i + 1) + "行16进制指令格式错误";
                else if (strHex.Length > 0)
                    strData += strHex.ToUpper() + "," + (strWait.Length > 0 ? strWait : "0") + "|";
            }
            if (strMsg.Length > 0)
            {
                MessageBox.Show(CommonInfo.get_English(strMsg));
                return null;
            }
            // A sub-item's key is its parent's name, taken from the chosen item's text.
            string strKey = cmbParent.SelectedIndex > 0 ? cmbParent.Text : "";
            // The trailing '|' is dropped, so two rows give "FF AA 01 04 00,100|FF AA 00 00 00,0".
            // No rows give an empty strData.
            return new CommandInfo(strName, strData.TrimEnd('|'), strKey, (byte)(chkReturn.Checked ? 1 : 0), (byte)cmbPopuType.SelectedIndex);
        }

        /// <summary>
        /// Puts cmd in the list: a top-level one at the end, a sub-item after the last sub-item of
        /// its parent. Returns where it went.
        /// </summary>
        private int InsertCommand(CommandInfo cmd, int iParent)
        {
            // With no parent the command goes last. Otherwise it goes after the parent and every
            // sub-item already following it.
            int idx = lstCommand.Count;
            if (iParent >= 0)
            {
                idx = iParent + 1;
                while (idx < lstCommand.Count && lstCommand[idx].strKey.Length > 0)
                    idx++;
            }
            lstCommand.Insert(idx, cmd);
            return idx;
        }

        /// <summary>
        /// The lstCommand index of the chosen parent, or -1 for 根目录.
        /// </summary>
        private int SelectedParent()
        {
            // Item 0 is 根目录, so items are offset by one into lstParentIdx.
            return cmbParent.SelectedIndex > 0 ? lstParentIdx[cmbParent.SelectedIndex - 1] : -1;
        }

        /// <summary>
        /// The selected command's index, or -1 after saying 请选择指令.
        /// </summary>
        private int SelectedCommand()
        {
            // This only shows the message; the caller stops on -1.
            if (lstCmd.SelectedIndex < 0)
                MessageBox.Show(CommonInfo.get_English("请选择指令"));
            return lstCmd.SelectedIndex;
        }

        /// <summary>
        /// How many commands stand from idx on as one: a top-level one with its sub-items.
        /// </summary>
        private int BlockSize(int idx)
        {
            // A sub-item counts as 1. A top-level command counts itself plus the sub-items right
            // after it, up to the next top-level command or the end.
            int iCount = 1;
            while (lstCommand[idx].strKey.Length == 0 && idx + iCount < lstCommand.Count && lstCommand[idx + iCount].strKey.Length > 0)
                iCount++;
            return iCount;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            CommandInfo cmd = CheckCommand(-1);
            if (cmd == null)
                return;
            int idx = InsertCommand(cmd, SelectedParent());
            SaveCommands(idx);
            MessageBox.Show(CommonInfo.get_English("新增指令成功"));
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            int idx = SelectedCommand();
            if (idx < 0)
                return;
            CommandInfo cmd = CheckCommand(idx);
            if (cmd == null)
                return;
            int iParent = SelectedParent();
            // With the same parent, the command is replaced where it stands and keeps its
            // position.
            if (iParent == ParentOf(idx))
            {
                lstCommand[idx] = cmd;
            }
            else
            {
                // A new parent moves the command; a top-level one takes its sub-items along.
                int iCount = BlockSize(idx);
                // The parent is kept as an object because RemoveRange shifts every index after
                // idx; IndexOf then finds its new index.
                CommandInfo parent = iParent >= 0 ? lstCommand[iParent] : null;
                // For a sub-item iCount is 1 and the range is empty.
                List<CommandInfo> lstMoved = lstCommand.GetRange(idx + 1, iCount - 1);
                lstCommand.RemoveRange(idx, iCount);
                idx = InsertCommand(cmd, parent == null ? -1 : lstCommand.IndexOf(parent));
                // The moved sub-items follow the command again. SaveCommands gives them the PKey
                // of whatever top-level command they now stand under.
                lstCommand.InsertRange(idx + 1, lstMoved);
            }
            SaveCommands(idx);
            MessageBox.Show(CommonInfo.get_English("修改指令成功"));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int idx = SelectedCommand();
            if (idx < 0)
                return;
            if (MessageBox.Show(CommonInfo.get_English("确定要删除") + "【" + lstCommand[idx].name + "】？", CommonInfo.get_English("系统提示"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // A top-level command goes with its sub-items.
            lstCommand.RemoveRange(idx, BlockSize(idx));
            // -1 clears both the selection and the fields.
            SaveCommands(-1);
        }

        /// <summary>
        /// Writes the list to [CommandInfo] of the current config file, a sub-item's PKey being its
        /// parent's name, and shows it again.
        /// </summary>
        private void SaveCommands(int iSelect)
        {
            // Count is written before the entries.
            ReadWriteInI.WriteString("CommandInfo", "Count", lstCommand.Count.ToString(), "");
            for (int i = 0; i < lstCommand.Count; i++)
            {
                CommandInfo cmd = lstCommand[i];
                // PKey is recomputed from position, so renaming a top-level command also renames
                // the PKey of its sub-items.
                int iParent = ParentOf(i);
                cmd.strKey = iParent >= 0 ? lstCommand[iParent].name : "";
                ReadWriteInI.WriteString("CommandInfo", "Name_" + i, cmd.name, "");
                ReadWriteInI.WriteString("CommandInfo", "Data_" + i, cmd.strData, "");
                ReadWriteInI.WriteString("CommandInfo", "PKey_" + i, cmd.strKey, "");
                ReadWriteInI.WriteString("CommandInfo", "chckRlst_" + i, cmd.bWaitReturn.ToString(), "");
                ReadWriteInI.WriteString("CommandInfo", "PopuBoxType_" + i, cmd.bPopuBoxType.ToString(), "");
            }
            ShowCommands(iSelect);
            if (iSelect < 0)
                ClearFields();
        }
    }
}
