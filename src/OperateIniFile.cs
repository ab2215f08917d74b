using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace D03
{
    /// <summary>
    /// INI文件读写（托管实现，Mono下没有Windows的Profile函数）
    /// </summary>
    class OperateIniFile
    {
        /// <summary>
        /// 路径中的'\'换成本平台的分隔符
        /// </summary>
        public static string LocalPath(string strFilePath)
        {
            return strFilePath.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 读INI：有该键返回其值，否则返回缺省值
        /// </summary>
        public static string ReadIniData(string Section, string Key, string NoText, string iniFilePath)
        {
            string strPath = LocalPath(iniFilePath);
            if (!File.Exists(strPath))
            {
                return NoText;
            }
            bool bInSection = false;
            foreach (string strLine in File.ReadAllLines(strPath, Encoding.Default))
            {
                string strText = strLine.Trim();
                if (strText.StartsWith("[") && strText.EndsWith("]"))
                {
                    bInSection = string.Equals(strText.Substring(1, strText.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int nPos = strText.IndexOf('=');
                if (bInSection && nPos > 0 && string.Equals(strText.Substring(0, nPos).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return strText.Substring(nPos + 1).Trim();
                }
            }
            return NoText;
        }

        /// <summary>
        /// 写INI：文件、节不存在时创建，键存在时改写其值
        /// </summary>
        public static bool WriteIniData(string Section, string Key, string Value, string iniFilePath)
        {
            string strPath = LocalPath(iniFilePath);
            try
            {
                List<string> lines = new List<string>();
                if (File.Exists(strPath))
                {
                    lines.AddRange(File.ReadAllLines(strPath, Encoding.Default));
                }
                int nSection = -1;
                int nEnd = lines.Count;
                for (int i = 0; i < lines.Count; i++)
                {
                    string strText = lines[i].Trim();
                    if (strText.StartsWith("[") && strText.EndsWith("]"))
                    {
                        if (nSection >= 0)
                        {
                            nEnd = i;
                            break;
                        }
                        if (string.Equals(strText.Substring(1, strText.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase))
                        {
                            nSection = i;
                        }
                        continue;
                    }
                    int nPos = strText.IndexOf('=');
                    if (nSection >= 0 && nPos > 0 && string.Equals(strText.Substring(0, nPos).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = Key + "=" + Value;
                        File.WriteAllLines(strPath, lines.ToArray(), Encoding.Default);
                        return true;
                    }
                }
                if (nSection < 0)
                {
                    lines.Add("[" + Section + "]");
                    nSection = lines.Count - 1;
                    nEnd = lines.Count;
                }
                while (nEnd > nSection + 1 && lines[nEnd - 1].Trim() == "")
                {
                    nEnd--;
                }
                lines.Insert(nEnd, Key + "=" + Value);
                File.WriteAllLines(strPath, lines.ToArray(), Encoding.Default);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
