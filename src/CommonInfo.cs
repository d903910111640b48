/*
 * Loads column, command and equipment-number settings into shared static lists and maps, and
 * builds the list-view columns and script functions from them. Init must run first: it stores the
 * script host that GetFunInfo calls, then reads columns, commands and equipment numbers in that
 * order. Each ColumnInfo constructor writes into CommonInfo's group maps, curcolDataIndex and
 * bolViewGroup, so rebuilding columns depends on ReadColumeInfo clearing the maps first.
 * get_English swaps known Chinese UI strings for English only when LanguageType is 1. The static
 * fields are shared state for the rest of the program.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using ConfigHelper;
using WebJavaMethod;
using System.Windows.Forms;

namespace GarlaBex
{
    #region 实体对像
    /// <summary>
    /// One configured data column, built from one ColInfo section of the column INI. Building it
    /// also registers the column in CommonInfo's group maps and data-index table.
    /// </summary>
    public class ColumnInfo
	{
        public string name { get; set; }
        public FunInfo funinfo { get; set; }
        public string dType { get; set; }
        public bool bShow { get; set; }
        /// <summary>
        /// Position in the list view, set by LoadlistViewColInfo to the column index plus one,
        /// because view column 0 holds the receive time.
        /// </summary>
        public int vwColId { get; set; }
        public string curVal { get; set; }
        public int colWidth { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// colId is the zero-based column index (the INI section number minus one). The constructor
        /// parses funBody through GetFunInfo, which needs CommonInfo.excuteJava to be set, so
        /// columns can only be built after Init has stored it.
        /// </summary>
        public ColumnInfo(string name, string GroupName, string funBody, string dType, bool bShow,int colId)
        {
            this.name = name;
            this.funinfo = CommonInfo.GetFunInfo(funBody);
            this.dType = dType;
            this.bShow = bShow;
            this.curVal = "";
            this.GroupName = GroupName;
            int IndexKey;
            if (GroupName != string.Empty)
            {
                // A new group gets the current map size as its index, so groups are numbered 0, 1,
                // 2… in first-seen order. For example, groups "A", "B", "A" on columns 0, 1, 2
                // give A→0 and B→1, and colGroupKeyConn[0] holds columns 0 and 2. Columns with an
                // empty group name join no group.
                IndexKey = CommonInfo.colGroupKeyConn.Count;
                if (!CommonInfo.colGroupKeyIndexConn.ContainsKey(GroupName))
                {
                    CommonInfo.colGroupKeyIndexConn.TryAdd(GroupName, IndexKey);
                    CommonInfo.colGroupKeyConn.TryAdd(IndexKey, new List<colGroupInfo>());
                }
                else
                {
                    IndexKey= CommonInfo.colGroupKeyIndexConn[GroupName];
                }
                // Every member starts with row 0.
                CommonInfo.colGroupKeyConn[IndexKey].Add(new colGroupInfo(colId, 0));
            }
                
            // Only the listed dType values take part. Any other value, including an empty one,
            // leaves bolViewGroup and curcolDataIndex untouched. Each family sets its own
            // bolViewGroup flag: acc is 0, w is 1, angle is 2 and h is 3.
            switch (dType)
            {
                case "acc_0":
                case "acc_1":
                case "acc_2":
                    CommonInfo.bolViewGroup[0] = true;
                    // The last character of dType picks the axis slot. "acc_2" stores colId in
                    // acc_Inex[2]. If two columns share a dType, the later column overwrites the
                    // earlier one.
                    CommonInfo.curcolDataIndex.acc_Inex[int.Parse(dType.Substring(dType.Length - 1))] = colId;
                    break;
                case "w_0":
                case "w_1":
                case "w_2":
                    CommonInfo.bolViewGroup[1] = true;
                    CommonInfo.curcolDataIndex.w_Inex[int.Parse(dType.Substring(dType.Length - 1))] = colId;
                    break;
                case "angle_0":
                case "angle_1":
                case "angle_2":
                    CommonInfo.bolViewGroup[2] = true;
                    CommonInfo.curcolDataIndex.angle_Inex[int.Parse(dType.Substring(dType.Length - 1))] = colId;
                    break;
                case "h_0":
                case "h_1":
                case "h_2":
                    CommonInfo.bolViewGroup[3] = true;
                    CommonInfo.curcolDataIndex.h_Inex[int.Parse(dType.Substring(dType.Length - 1))] = colId;
                    break;
            }
        }
    }
    /// <summary>
    /// Result of GetFunInfo. An empty name means the text was not accepted as a usable function;
    /// funBody always keeps the trimmed source.
    /// </summary>
    public class FunInfo
    {
        public string name { get; set; }
        public List<string> parms { get; set; }
        public string funBody { get; set; }
        public FunInfo()
        {
            name = "";
            funBody = "";
            parms = new List<string>();
        }
    }
    /// <summary>
    /// Maps each axis of the four sensor families to the column that carries it. A value of -1
    /// means no column was configured for that slot.
    /// </summary>
    public class colDataIndex
    {
        public int[] acc_Inex { get; set; }
        public int[] w_Inex { get; set; }
        public int[] angle_Inex { get; set; }
        public int[] h_Inex { get; set; }
        public colDataIndex()
        {
            this.acc_Inex = new int[] { -1, -1, -1 };
            this.w_Inex = new int[] { -1, -1, -1 };
            this.angle_Inex = new int[] { -1, -1, -1 };
            this.h_Inex = new int[] { -1, -1, -1 };
        }
    }
    /// <summary>
    /// A column's membership in a group. The constructor sets only colid and row.
    /// </summary>
    public class colGroupInfo
    {
        public int colid { get; set; }
        public int row { get; set; }
        public int colidAs { get; set; }
        public colGroupInfo(int colid, int row)
        {
            this.colid = colid;
            this.row = row;
        }
    }
    /// <summary>
    /// One entry of the CommandInfo INI section. The data string is split into timed hex pieces.
    /// </summary>
    public class CommandInfo
    {
        public string name { get; set; }
        public string strKey { get; set; }
        public List<HexDataInfo> hexcmd { get; set; }
        public string strData { get; set; }
        public byte bWaitReturn { get; set; }
        public byte bPopuBoxType { get; set; }
        /// <summary>
        /// hexstr has the form "HEX,n|HEX,n". For example, "AA01,3|BB,5" yields two HexDataInfo
        /// entries, ("AA01",3) and ("BB",5). Empty segments, such as those left by a trailing '|',
        /// are skipped.
        /// </summary>
        public CommandInfo(string name, string hexstr, string strKey, byte bWaitReturn, byte bPopuBoxType = 0)
        {
            this.name = name;
            this.strKey = strKey;
            this.bPopuBoxType = bPopuBoxType;
            this.bWaitReturn = bWaitReturn;
            this.hexcmd = new List<HexDataInfo>();
            strData = hexstr;
            if (strData.Length > 0)
            {
                string[] hexstrs = strData.Split('|');
                foreach (string hexs in hexstrs)
                {
                    if (hexs.Length > 0)
                    {
                        string[] iHexcmd = hexs.Split(',');
                        // Each non-empty segment must contain a comma followed by an integer.
                        // Otherwise the indexing or int.Parse throws, and the command is not
                        // built.
                        this.hexcmd.Add(new HexDataInfo(iHexcmd[0], int.Parse(iHexcmd[1])));
                    }
                }
            } 
        }
    }
    public class HexDataInfo
    {
        public string strHex { get; set; }
        public int jkTimes { get; set; }
        public HexDataInfo(string strHex, int jkTimes)
        {
            this.strHex = strHex;
            this.jkTimes = jkTimes;
        }
    }
    #endregion
    /// <summary>
    /// Static store shared across the application for configuration, the column and command lists,
    /// and the helpers that read and write them.
    /// </summary>
    public static class CommonInfo
    {
        #region 系统属性

        /// <summary>
        /// Filled by ReadColumeInfo in INI section order. The position in the list equals the colId
        /// passed to ColumnInfo.
        /// </summary>
        public static System.Collections.Generic.List<ColumnInfo> ColumnList;
        public static System.Collections.Generic.List<CommandInfo> CommandList;


        /// <summary>
        /// 0 reads the Chinese INI keys and config.ini. Any other value reads the "EN" keys and
        /// configEN.ini, but get_English translates only when the value is 1.
        /// </summary>
        public static byte LanguageType = 0;
        public static List<string> EquipmentNoList;
        public static bool bEnterOK=false;
        public static string sEnterVal="";
        public static string strAppPath= "";
        public static string curAppPath;
        public static colDataIndex curcolDataIndex = new colDataIndex();
        /// <summary>
        /// Group name to group index. The index is the key into colGroupKeyConn. Both maps are
        /// cleared together in ReadColumeInfo.
        /// </summary>
        public static ConcurrentDictionary<string, int> colGroupKeyIndexConn = new ConcurrentDictionary<string, int>();
        public static ConcurrentDictionary<int, List<colGroupInfo>> colGroupKeyConn = new ConcurrentDictionary<int, List<colGroupInfo>>();
        /// <summary>
        /// Per-family flags set by ColumnInfo. Only indices 0 to 3 are written there.
        /// </summary>
        public static bool[] bolViewGroup=new bool[6];
        public static Icon MainIco;
        public static Control3D FrmControl3D=null;
        public static string curDeviceNo="";
        public static ConcurrentDictionary<string, FrmDetails>  frmDetailsKeyConn = new ConcurrentDictionary<string, FrmDetails>();
        /// <summary>
        /// Script host set by Init. GetFunInfo registers function text with it, and
        /// LoadlistViewColInfo clears and refills it.
        /// </summary>
        public static JavaMethoth excuteJava;
        public static int UpdateProgram_ProcceseId=0;
        //初始化
        public static void Init(JavaMethoth eJava)
        {
            // Stored before the reads below because building each ColumnInfo calls GetFunInfo,
            // which uses excuteJava.
            excuteJava = eJava;
            ColumnList = new List<ColumnInfo>();
            CommandList = new List<CommandInfo>();
            EquipmentNoList = new List<string>();
            // Base directory of the running application. It is used for the equipment-number file,
            // while the INI paths use strAppPath.
            curAppPath = System.AppDomain.CurrentDomain.BaseDirectory;
            // Order matters: ReadColumeInfo ends by pointing ReadWriteInI at the language config
            // file, and ReadCommanInfo makes no Init call of its own before reading from it.
            ReadColumeInfo();
            ReadCommanInfo();
            ReadEquipmentNoList();
        }
     
        //读取设备信息列表配置
        public static void ReadColumeInfo()
        {
            // The path is built from strAppPath, not curAppPath. The group maps are cleared before
            // the loop because ColumnInfo constructors append to them.
            ReadWriteInI.Init(strAppPath + "\\configColumn.ini");
            ColumnList.Clear();
            colGroupKeyIndexConn.Clear();
            colGroupKeyConn.Clear();
            // Sections ColInfo1 to ColInfo199 are read, so at most 199 columns load.
            int rmax = 200;
            for (int idx = 1; idx < rmax; idx++)
            {
                // The key is "Name" in Chinese mode and "NameEN" otherwise. The first section with
                // an empty name ends the list, so a gap hides every later section.
                string name = ReadWriteInI.ReadString("ColInfo" + idx, "Name"+(LanguageType==0?"": "EN"), "").Trim();
                if (name != string.Empty)
                {
                    string groupName = ReadWriteInI.ReadString("ColInfo" + idx, "GroupName" + (LanguageType == 0 ? "" : "EN"), "").Trim();
                    // The function text comes from key "Fun_<idx>" in the single section
                    // "ColInfo", with "[|]" turned back into line breaks. DType and Show come from
                    // the numbered section, and only a Show value of "1" makes the column visible.
                    // idx - 1 is the zero-based column id.
                    ColumnList.Add(new ColumnInfo(name, groupName, ReadWriteInI.ReadString("ColInfo", "Fun_" + idx, "").Replace("[|]", "\r\n"), ReadWriteInI.ReadString("ColInfo" + idx, "DType", "").Trim(), ReadWriteInI.ReadString("ColInfo" + idx, "Show", "").Trim() == "1", idx - 1));
                }
                else
                {
                    break;
                }
            }
            // Switches ReadWriteInI back to config.ini or configEN.ini, which later reads expect.
            ReadWriteInI.Init(strAppPath + "\\config"+(LanguageType==0?"":"EN") + ".ini");
        }
       
        public static void setlistVwColShow(int colId,int bVal)
        {
            ReadWriteInI.Init(strAppPath + "\\configColumn.ini");
            // colId is zero-based, so colId 0 writes section "ColInfo1", matching the idx - 1 used
            // when the columns were read.
            ReadWriteInI.WriteString("ColInfo" + (colId+1).ToString(), "Show", bVal.ToString(), "");
            // Restores the language config file as the active INI after the write.
            ReadWriteInI.Init(strAppPath + "\\config" + (LanguageType == 0 ? "" : "EN") + ".ini");
        }

        //读取指令信息
        public static void ReadCommanInfo()
        {
            CommandList.Clear();
            // A missing Count reads as "0" and loads no commands. A non-numeric value makes
            // int.Parse throw.
            int cmdMax = int.Parse(ReadWriteInI.ReadString("CommandInfo", "Count", "0"));
            for (int i = 0; i < cmdMax; i++)
            {
                // Commands are read from keys suffixed 0 to Count-1. chckRlst and PopuBoxType
                // default to 0 and must parse as bytes (0 to 255).
                CommandList.Add(new CommandInfo(ReadWriteInI.ReadString("CommandInfo", "Name_"+i, ""),
                    ReadWriteInI.ReadString("CommandInfo", "Data_" + i, ""),
                    ReadWriteInI.ReadString("CommandInfo", "PKey_" + i, ""),
                     byte.Parse(ReadWriteInI.ReadString("CommandInfo", "chckRlst_" + i, "0")), byte.Parse(ReadWriteInI.ReadString("CommandInfo", "PopuBoxType_" + i, "0"))));
            }
        }
        public static void LoadlistViewColInfo(System.Windows.Forms.ListView lstv,bool loadFunc=false)
        {
         
            // With no columns, the view is only emptied. Its registered script functions are not
            // cleared in that case.
            if (ColumnList.Count > 0)
            {
                lstv.Items.Clear();
                lstv.Columns.Clear();
                // Drops all registered script functions before the columns are rebuilt. With
                // loadFunc false, none are added back here.
                excuteJava.ClearFunc();
                // The Columns collection was just cleared, so the receive-time column is always
                // added first at width 175, and data columns start at view index 1.
                if (lstv.Columns.Count == 0) lstv.Columns.Add(get_English("接收时间"), 175);
                int vwidx = 0;
                for (int idx = 0; idx < ColumnList.Count; idx++)
                {
                    vwidx ++;
                    ColumnList[idx].vwColId = vwidx;
                    // Hidden columns are still added, with width 0, so view indices keep matching
                    // vwColId.
                    lstv.Columns.Add(ColumnList[idx].name, ColumnList[idx].bShow ? 60 : 0);
                    // Only functions that GetFunInfo accepted (non-empty name) are registered
                    // again.
                    if (loadFunc && ColumnList[idx].funinfo.name.Length > 0) excuteJava.bAddFunc(ColumnList[idx].funinfo.funBody);
                    // colWidth is set to 60 for hidden columns too.
                    ColumnList[idx].colWidth =60;
                }
            }
            else
            {
                lstv.Items.Clear();
                lstv.Columns.Clear();
            }
        }
        private static void ReadEquipmentNoList()
        {
            // The relative path is appended straight to curAppPath, so it relies on the trailing
            // separator of the base directory. A missing file leaves the list empty.
            string inidataFile = curAppPath + @"data\EquipmentNoList.txt";
            if (File.Exists(inidataFile))
            {
                // Reads with the system's default ANSI code page.
                StreamReader sr = new StreamReader(inidataFile, System.Text.Encoding.Default);
                string li;
                while ((li = sr.ReadLine()) != null)
                {
                    // Lines of two characters or fewer are ignored. Duplicate lines are kept only
                    // once, in first-seen order.
                    if (li.Length > 2)
                    {
                        if (!EquipmentNoList.Contains(li))
                        {
                            EquipmentNoList.Add(li);
                        }
                    }
                }
                sr.Close();
                sr.Dispose();
            }
        }
        public static FunInfo GetFunInfo(string strFun)
        {
            FunInfo iFun = new FunInfo();
            string iStr = strFun.Trim();
            string iKey = "function ";
            iFun.funBody = iStr;
            // Text no longer than "function " itself gets no name. Only the keyword prefix is
            // lowered, so "Function" or "FUNCTION" also match.
            if (iStr.Length > iKey.Length)
            {
                if (iKey == iStr.Substring(0, iKey.Length).ToLower())
                {
                    iStr = iStr.Substring(iKey.Length).Trim();
                    int idx = iStr.IndexOf("(");
                    // idx must be above 0, so "function (x)" with no name before the bracket is
                    // rejected.
                    if (idx > 0)
                    {
                        string funName = iStr.Substring(0, idx).Trim();
                        iStr = iStr.Substring(idx+1);
                        idx = iStr.IndexOf(")");
                        // Without a closing bracket the name stays empty. With an empty list, as
                        // in "f()", the name is kept with no parms.
                        if (idx > -1)
                        {
                            string strValArry = iStr.Substring(0, idx).Trim();
                            if (strValArry.Length > 0)
                            {
                                string[] valArray = strValArry.Split(',');
                                for (int i = 0; i < valArray.Length; i++)
                                {
                                    valArray[i] = valArray[i].Trim();
                                    if (valArray[i].Length > 0)
                                    {
                                        int iv=-1;
                                        // A parameter made only of digits, such as "5", rejects
                                        // the whole function.
                                        if (isNumberic(valArray[i], out iv))
                                        {
                                            funName = "";
                                            break;
                                        }
                                        else
                                        {
                                            // One-character names are kept as written. For longer
                                            // names, the last two characters are tried as a number
                                            // first, then the last one: "a1" becomes "@1", "x12"
                                            // becomes "@12", and "a3b" stays "a3b" because "3b"
                                            // and "b" both fail.
                                            if (valArray[i].Length > 1)
                                            {
                                                if (valArray[i].Length > 2)
                                                {
                                                    if (!isNumberic(valArray[i].Substring(valArray[i].Length - 2), out iv))
                                                    {
                                                        isNumberic(valArray[i].Substring(valArray[i].Length - 1), out iv);
                                                    }
                                                }
                                                else
                                                {
                                                    isNumberic(valArray[i].Substring(valArray[i].Length - 1), out iv);
                                                }
                                                if (iv > -1)
                                                {
                                                    iFun.parms.Add("@" + iv.ToString());
                                                }
                                                else
                                                {
                                                    iFun.parms.Add(valArray[i]);
                                                }
                                            }
                                            else
                                            {
                                                iFun.parms.Add(valArray[i]);
                                            }
                                        }                         
                                    }
                                    else
                                    {
                                        // An empty parameter, as in "a,,b", also rejects the
                                        // function. Parameters already added remain in parms.
                                        funName = "";
                                        break;
                                    }
                                }
                            }
                            iFun.name = funName;
                        }
                    }
                }
            }
            // The untrimmed original text is passed to bAddFunc. If the host refuses it, the name
            // is cleared, so callers treat the column as having no function.
            if (iFun.name.Length > 0)
            {
                if (!excuteJava.bAddFunc(strFun))
                {
                    iFun.name = "";
                }
            }
            return iFun;
        }
        /// <summary>
        /// True only for a string made entirely of digits, with no sign or spaces. On failure
        /// result is -1, which GetFunInfo uses as its "no number" marker.
        /// </summary>
        static bool isNumberic(string valStr,out int result)
        {
            bool bo = false;
            result = -1;
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^\d+$");	 //匹配正整数 
            bo =r.IsMatch(valStr);
            if (bo)
            {
                result = int.Parse(valStr);
            }
            return bo;
        }
        /// <summary>
        /// Shows message at the current mouse position, converted from screen to the control's
        /// client coordinates.
        /// </summary>
        public static void ShowTooltip(Control control, ToolTip tip, string message)
		{
			Point CursorPosition = System.Windows.Forms.Control.MousePosition;
			int ControlX = control.PointToClient(CursorPosition).X;//光标X位置
			int ControlY = control.PointToClient(CursorPosition).Y;//光标Y位置
			tip.Show(message, control, ControlX, ControlY);//自己制定文本框
			tip.Active = true;
		}

		/// <summary>
		/// Returns the input unchanged unless LanguageType is exactly 1 and the text matches one of
		/// the cases below. Unknown text passes through untranslated.
		/// </summary>
		public static string get_English(string ChineseVal)
		{
			string strVal = ChineseVal;
			if (LanguageType == 1)
			{
				
				switch (ChineseVal)
				{
					#region *** FrmMain ***
					case "修改转发服务器":
						strVal = "Modify Forwarding Server";
						break;

					case "数据详情":
						strVal = "Data details";
						break;

					case "清除":
						strVal = "Clear";
						break;

					case "暂停":
						strVal = "Suspend";
						break;

					case "接收":
						strVal = "Receive";
						break;

					case "筛选":
						strVal = "Filter";
						break;
					#endregion
					#region *** FrmAdd3010_0 ***
					case "修改UDP服务器":
						strVal = "Modify UDP server";
						break;
					case "修改TCP服务器":
						strVal = "Modify TCP server";
						break;

					case "非法IP地址！":
						strVal = "Illegal IP address!";
						break;

					case "端口不可为空！":
						strVal = "Port cannot be empty!";
						break;

					case "地址不可为空！":
						strVal = "Address cannot be empty!";
						break;

					case "服务器设置":
						strVal = " server setting";
						break;
                    case "请选择传感器模块！":
                        strVal = "Please select sensor module!";
                        break;
                    case "开始记录":
                        strVal = "Start record";
                        break;
                    case "结束记录":
                        strVal = "End record";
                        break;
                    case "暂停接收":
                        strVal = "Suspend receiving data";
                        break;
                    case "接收数据":
                        strVal = "Start receiving data";
                        break;
                    case "自动搜索":
                        strVal = "Auto-search";
                        break;
                    case "停止搜索":
                        strVal = "Stop-search";
                        break;
                    case "选择设备右键可设置相关命令.":
                        strVal = "Select the right button of the device to set the relevant commands.";
                        break;
                    case "就绪":
                        strVal = "Be ready";
                        break;
                    case "设置成功":
                        strVal = "Set up success";
                        break;
                    case "设置失败":
                        strVal = "Setting failure";
                        break;
                    case "系统启动时间":
                        strVal = "System startup time";
                        break;
                    
                    case "确定要":
                        strVal = "are you sure";
                        break;
                    case "系统提示":
                        strVal = "Hint information";
                        break;
                    case "正在执行":
                        strVal = "executing";
                        break;
                    case "请稍后":
                        strVal = "Please wait a little later";
                        break;
                    case "开始日期不可大于结束日期":
                        strVal = "The start date must not exceed the end date.";
                        break;

                    #endregion
                    #region *** FrmAdd3010_1 ***

                    case "第1行16进制指令不可为空":
                        strVal = "First line 16 pointer instruction must not be empty";
                        break;

                    case "第2行16进制指令不可为空":
                        strVal = "Second line 16 pointer instruction must not be empty";
                        break;

                    case "第3行16进制指令不可为空":
                        strVal = "Third line 16 pointer instruction must not be empty";
                        break;

                    case "第4行16进制指令不可为空":
                        strVal = "Fourth line 16 pointer instruction must not be empty";
                        break;

                    case "第5行16进制指令不可为空":
                        strVal = "Fifth line 16 pointer instruction must not be empty";
                        break;

                    case "第1行16进制指令格式错误":
                        strVal = "First line 16 binary instruction format error";
                        break;

                    case "第2行16进制指令格式错误":
                        strVal = "Second line 16 binary instruction format error";
                        break;

                    case "第3行16进制指令格式错误":
                        strVal = "Third line 16 binary instruction format error";
                        break;

                    case "第4行16进制指令格式错误":
                        strVal = "Fourth line 16 binary instruction format error";
                        break;

                    case "第5行16进制指令格式错误":
                        strVal = "Fifth line 16 binary instruction format error";
                        break;
                    case "新增":
                    case "添加":
                        strVal = "Add";
                        break;
                    case "修改":
                        strVal = "Modify";
                        break;
                    case "删除":
                        strVal = "Delete";
                        break;
                    case "取消":
                        strVal = "Cancel";
                        break;
                    case "确定要删除":
                        strVal = "Confirm to delete";
                        break;
                    case "请选择指令":
                        strVal = "Please select instructions";
                        break;
                    case "指令名称不可为空":
                        strVal = "The name of the instruction must not be empty.";
                        break;
                    case "指令名称已存在":
                        strVal = "The instruction name already exists.";
                        break;
                    case "新增指令成功":
                        strVal = "New instruction successful";
                        break;
                    case "修改指令成功":
                        strVal = "Modified instruction succeeded";
                        break;
                    case "根目录":
                        strVal = "root directory";
                        break;

                    #endregion
                    #region *** FrmAdd3010_3 ***

                    case "列名称不可为空":
                        strVal = "Column names must not be empty.";
                        break;

                    case "列名称已存在":
                        strVal = "Column names already exist";
                        break;

                    case "计算函数错误":
                        strVal = "Calculation function error";
                        break;

                    case "请选择列":
                        strVal = "Please select the column";
                        break;

                    case "确定删除吗？":
                        strVal = "Do you want to delete it?";
                        break;

                    #endregion
                    #region *** FrmAdd3010 ***

                    case "密码错误！":
                        strVal = "Wrong password!";
                        break;
                    case "接收时间":
                        strVal = "Receiving time";
                        break;
                    #endregion
                    //标准配置窗体
                    case "WIFI名称不可为空":
                        strVal = "The name of WIFI must not be empty.";
                        break;
                    case "请选择串口":
                        strVal = "Please select serial port.";
                        break;
                    case "串口打开失败":
                        strVal = "Serial port failed";
                        break;
                    case "配置信息已发送":
                        strVal = "Configuration information has been sent.";
                        break;
                    case "配置信息发送失败":
                        strVal = "Configuration information failed to send";
                        break;
                    case "非法IP地址":
                        strVal = "Illegal IP address";
                        break;
                    case "请正确输入IP地址":
                        strVal = "Please enter the IP address correctly.";
                        break;

                    case "正在配置WIFI网络...":
                        strVal = "WIFI network is being configured.";
                        break;
                    case "配置WIFI网络成功":
                        strVal = "Configuring WIFI Network Successfully";
                        break;
                    case "WIFI配置失败,请重试！":
                        strVal = "WIFI configuration failed, please try again!";
                        break;
                    case "WIFI配置失败,请检查串口！":
                        strVal = "WIFI configuration failed, please check the serial port!";
                        break;
                    case "请输入自定义服务器IP地址！":
                        strVal = "Please enter the custom server IP address!";
                        break;
                    case "请输入自定义通信端口！":
                        strVal = "Please enter a custom communication port!";
                        break;
                    case "自定义通信端口不合法！":
                        strVal = "Custom communication port is illegal!";
                        break;
                    case "设备通信协议配置失败,请重试！":
                        strVal = "Device communication protocol configuration failed, please try again!";
                        break;
                    case "设备通信协议配置失败,请检查串口！":
                        strVal = "Device communication protocol configuration failed, please check the serial port!";
                        break;
                    case "服务器连接成功！":
                        strVal = "The server connection was successful!";
                        break;

                    case "就绪......":
                        strVal = "Be ready......";
                        break;
                    case "正在配置通信协议......":
                        strVal = "Communication protocol is being configured...";
                        break;
                    case "通信协议配置成功！":
                        strVal = "Communication Protocol Configuration Successful!";
                        break;
                    case "正在测试连接服务器，请稍后......":
                        strVal = "Connection server is being tested, please wait a moment...";
                        break;
                    case "连接服务器失败,请重试！":
                        strVal = "Connection server failed, please try again!";
                        break;

                    case "校准时间失败！":
                        strVal = "Failure of calibration time!";
                        break;

                    case "请输入震动唤醒加速度阈值！":
                        strVal = "Please enter the vibration wake-up acceleration threshold!";
                        break;
                    case "请分别绕XYZ轴均匀转动圆圈,操作完成后点击[确定]退出！":
                        strVal = "Please rotate the circle around the XYZ axis evenly, and then click [OK] to exit after the operation is completed.";
                        break;
                    #region *** 对话框 ***
                    case "确定":
                        strVal = "OK";
                        break;
                    case "设备编号":
                        strVal = "Module No.";
                        break;
                    case "设备编号不可为空！":
                        strVal = "Module number cannot be empty!";
                        break;
                    case "地址":
                        strVal = "Address";
                        break;
                    case "端口":
                        strVal = "Port";
                        break;
                    case "出厂测试":
                        strVal = "Factory test";
                        break;
                    case "密码":
                        strVal = "Password";
                        break;
                    case "名称":
                        strVal = "Name";
                        break;
                    case "数值":
                        strVal = "Value";
                        break;
                    case "原始数据":
                        strVal = "Raw data";
                        break;
                    case "指令编辑":
                        strVal = "Command editor";
                        break;
                    case "指令名称":
                        strVal = "Command name";
                        break;
                    case "上级指令":
                        strVal = "Parent";
                        break;
                    case "指令":
                        strVal = "Command ";
                        break;
                    case "弹出类型":
                        strVal = "Popup type";
                        break;
                    case "无":
                        strVal = "None";
                        break;
                    case "确认":
                        strVal = "Confirm";
                        break;
                    case "隐藏":
                        strVal = "Hidden";
                        break;
                    case "输入编号":
                        strVal = "Enter number";
                        break;
                    case "隐藏输入":
                        strVal = "Hidden input";
                        break;
                    case "检查返回":
                        strVal = "Check reply";
                        break;
                    #endregion

                }
			}
			return strVal;
		}

        #endregion
        public static bool bolRecordData = false;
        public static string RecordFileName = "";
        public static StreamWriter writeDataFile = null;

        /// <summary>
        /// Tries up to iCount times to kill process Pid, waiting 300 ms after each try that found
        /// it. Returns true when Pid is not positive or the process is no longer listed, and false
        /// when it was still found on every try. With the default of 10, this is about 3 seconds at
        /// most.
        /// </summary>
        public static bool KillProgramPid(int Pid, int iCount = 10)//iCount强制尝试关闭次数
        {
            bool bo = false;
            if (Pid > 0)
            {
                int loopCont = iCount;
                while (loopCont > 0)
                {
                    loopCont--;
                    bo = false;
                    Process[] processes = Process.GetProcesses();
                    foreach (Process p in processes)
                    {
                        if (p.Id == Pid)
                        {
                            bo = true;
                            // Kill errors are ignored, so the next pass still checks whether the
                            // process has gone.
                            try
                            {
                                p.Kill();
                            }
                            catch (Exception)
                            {
                            } 
                            break;
                        }
                    }
                    if (!bo)
                    {
                        bo = true;
                        // Setting loopCont to -1 marks a successful exit, so the check after the
                        // loop does not mistake it for using up all tries.
                        loopCont = -1;
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(300);
                    }
                }
                // Every try still found the process, so it was not closed.
                if (loopCont == 0) bo = false;
            }
            else
            {
                bo = true;
            }
            return bo;
        }


        
        /// <summary>
        /// 启动其他程序
        /// </summary>
        public static void StartApplication(string appName, string[] Arguments)
        {
            // Arguments are joined with single spaces and a trailing space, and no quotes are
            // added. An argument containing spaces therefore reaches the started program as
            // several arguments.
            string vars = "";
            foreach (string i in Arguments)
            {
                vars =vars + i + " ";
            }
            Process iProcess = new Process();
            iProcess.StartInfo.FileName = appName;
            iProcess.StartInfo.Arguments = vars;
            //比如把一个参数传给启动的程序
            iProcess.Start();
        }


    }
}
