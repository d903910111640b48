using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ConfigHelper
{
    /// <summary>
    /// INI files read and written as Windows' profile strings are: sections and keys match
    /// whatever their case, the value is all that follows the first '=', and a missing file,
    /// section or key gives the default. Writing keeps every other line.
    /// </summary>
    public static class ReadWriteInI
    {
        private static string strIniFile = "";
        private static readonly object lockIni = new object();

        public static void Init(string strFile)
        {
            lock (lockIni)
            {
                strIniFile = strFile;
            }
        }

        public static string ReadString(string strSection, string strKey, string strDefault)
        {
            lock (lockIni)
            {
                List<string> lines = ReadLines(strIniFile);
                int iLine = FindKey(lines, strSection, strKey, out int iSectionEnd);
                if (iLine < 0)
                    return strDefault;
                return lines[iLine].Substring(lines[iLine].IndexOf('=') + 1).Trim();
            }
        }

        /// <summary>
        /// strFile names the file to write, as the fourth argument of WritePrivateProfileString
        /// does; an empty one writes the file chosen by Init.
        /// </summary>
        public static void WriteString(string strSection, string strKey, string strValue, string strFile)
        {
            lock (lockIni)
            {
                string file = strFile.Length > 0 ? strFile : strIniFile;
                List<string> lines = ReadLines(file);
                int iLine = FindKey(lines, strSection, strKey, out int iSectionEnd);
                if (iLine >= 0)
                    lines[iLine] = lines[iLine].Substring(0, lines[iLine].IndexOf('=')).Trim() + "=" + strValue;
                else if (iSectionEnd >= 0)
                    lines.Insert(iSectionEnd, strKey + "=" + strValue);
                else
                {
                    lines.Add("[" + strSection + "]");
                    lines.Add(strKey + "=" + strValue);
                }
                File.WriteAllLines(file, lines.ToArray(), new UTF8Encoding(false));
            }
        }

        private static List<string> ReadLines(string file)
        {
            return File.Exists(file) ? new List<string>(File.ReadAllLines(file, Encoding.UTF8)) : new List<string>();
        }

        /// <summary>
        /// Returns the line of the key, or -1. iSectionEnd is where a new key of the section goes
        /// (after its last non-blank line), or -1 when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string strSection, string strKey, out int iSectionEnd)
        {
            iSectionEnd = -1;
            bool bInSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string li = lines[i].Trim();
                if (li.StartsWith("[") && li.EndsWith("]"))
                {
                    if (bInSection)
                        return -1;
                    bInSection = string.Equals(li.Substring(1, li.Length - 2).Trim(), strSection, StringComparison.OrdinalIgnoreCase);
                    if (bInSection)
                        iSectionEnd = i + 1;
                }
                else if (bInSection && li.Length > 0 && !li.StartsWith(";"))
                {
                    iSectionEnd = i + 1;
                    int idx = li.IndexOf('=');
                    if (idx > 0 && string.Equals(li.Substring(0, idx).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }
            return -1;
        }
    }
}
