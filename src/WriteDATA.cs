/*
 * Appends sensor readings and error text to log files under the application path, storing readings
 * in a data folder with one subfolder per day and one file per hour. SaveSingleData adds a
 * timestamp to a comma-separated reading, appends it, then records the device number.
 * SaveBatchData appends its string unchanged. Every write goes through writelog, which opens the
 * file in append mode on each call and discards any failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace GarlaBex
{
    public static class WriteDATA
    {
        /// <summary>
        /// 保存单体数据
        /// </summary>
        /// <param name="RunTime">数据运行时间</param>
        /// <param name="EquipmentNo">陀螺仪编号</param>
        /// <param name="strData">XY加速度X(单位g),XY加速度Y(单位g),Z轴加速度(单位g),横滚角(deg/s),俯仰角(deg/s),航向角(deg/s),横滚角(deg),俯仰角(deg)航向角(deg),磁场X轴,磁场Y轴,磁场Z轴,电压(V),测量时间(ms),温度(℃)  以“，”分割的字符串</param>
        public static void SaveSingleData(DateTime RunTime, string EquipmentNo, string strData)
        {
            string dir = CommonInfo.curAppPath + "data";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            dir = dir + "\\" + RunTime.ToString("yyyyMMdd");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // A reading taken at 14:05 goes to data\<yyyyMMdd>\14.log, so readings from the same
            // hour share one file.
            dir = dir + "\\" + RunTime.ToString("HH") + ".log";
            // Each line is the timestamp, a comma, the caller's fields and CRLF.
            writelog(dir, RunTime.ToString("yyyy-MM-dd HH:mm:ss") + "," + strData + "\r\n");

            Save_EquipmentNo(EquipmentNo);
        }
        /// <summary>
        /// 保存陀螺仪编号
        /// </summary>
        /// <param name="EquipmentNo"></param>
        public static void Save_EquipmentNo(string EquipmentNo)
        {
            // The in-memory list keeps the file free of repeats, so a number is appended to
            // EquipmentNoList.txt only the first time this list sees it.
            if (!CommonInfo.EquipmentNoList.Contains(EquipmentNo))
            {
                CommonInfo.EquipmentNoList.Add(EquipmentNo);
                writelog(CommonInfo.curAppPath + "data\\EquipmentNoList.txt", EquipmentNo + "\r\n");
            }
        }
        /// <summary>
        /// 保存组合数据
        /// </summary>
        /// <param name="RunTime">数据运行时间</param>
        /// <param name="strData">json字符串格式，例如：{"IP地址":{加速度X:x.xx,加速度Y:x.xx,t 加速度X:z.zz,角速度X:x.xx,角速度Y:x.xx,t 角速度X:z.zz,角度Z:x.xx ,角度Y:x.xx ,t 角度X:z.zz  }</param>
        public static void SaveBatchData(DateTime RunTime, string strData)
        {
            string dir = CommonInfo.curAppPath + "data";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            dir = dir + "\\" + RunTime.ToString("yyyyMMdd");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            dir = dir + "\\" + RunTime.ToString("HH") + ".log";
            // No timestamp or line break is added here, so the caller must supply any separators.
            writelog(dir,strData);
        }

        private static void writelog(string strFileLog, string logTxt)
        {
            StreamWriter sw = null;
            bool opened = false; //文件是否被成功打开  
            try
            {
                //如果系统中存在该文件,将打开并准备在其后添加内容,否则将创建一个新的文本文件  
                sw = new StreamWriter(strFileLog, true, Encoding.Default);
                opened = true;
                //将文本内容保存到文件流中去  
                sw.Write(logTxt);
                sw.Flush();
                //流文件  
                sw.Close();
                sw = null;

            }
            catch (Exception)
            {
                // The flag ensures Close runs only when the constructor succeeded, because sw is
                // still null if opening the file threw.
                if (opened)
                {
                    sw.Close();
                    sw = null;
                }
            }
        }
        public static void ErrLog(string logTxt)
        {
            // err.log sits directly under the application path, not in the data folder, and gets
            // one line per call.
            writelog(CommonInfo.curAppPath + "err.log", logTxt + "\r\n");
        }
    }
}
