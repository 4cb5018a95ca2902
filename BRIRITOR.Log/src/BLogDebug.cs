/*
 * Keeps a logging on/off switch for each business mark, saved in Config\LogDebug.xml under the
 * application base directory, and formats log lines with optional state names. The marks are read
 * from the file once, on the first InitBizMark or IsDebug call, and then served from memory, so
 * later edits to the file go unseen. InitBizMark adds a missing mark and rewrites the whole file,
 * while IsDebug only reads. Both calls take the same lock, so loading and saving never interleave
 * across threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BRIRITOR.Log
{
    /// <summary>
    /// 日志调试配置：程序目录的Config文件夹中的LogDebug.xml记录每个业务标记是否启用日志，
    /// 以及日志状态的显示名称。
    /// </summary>
    public static class BLogDebug
    {
        /// <summary>
        /// 配置文件名
        /// </summary>
        const string CONFIG_FILE_NAME = "LogDebug.xml";

        /// <summary>
        /// 锁
        /// </summary>
        static readonly object m_LockObj = new object();

        /// <summary>
        /// 业务标记及其是否启用
        /// </summary>
        static Dictionary<string, bool> m_BizMarks;

        /// <summary>
        /// 日志状态编号对应的名称（键为状态编号）
        /// </summary>
        public static Dictionary<string, string> LogStateNames { get; set; }

        /// <summary>
        /// 配置文件路径
        /// </summary>
        static string ConfigFile
        {
            // For example, a base directory of C:\App\ gives C:\App\Config\LogDebug.xml.
            get { return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"), CONFIG_FILE_NAME); }
        }

        /// <summary>
        /// 初始化业务标记：配置中没有此标记时，按给定值加入配置；已有的配置保持不变
        /// </summary>
        /// <param name="bizMark">业务标记</param>
        /// <param name="isDebug">是否启用此标记的日志</param>
        public static void InitBizMark(string bizMark, bool isDebug)
        {
            lock (m_LockObj)
            {
                // Loads first so the new mark is checked against the marks already saved, and
                // their values are kept.
                LoadConfig();
                // An existing mark returns before SaveConfig, so repeated calls do not rewrite the
                // file.
                if (m_BizMarks.ContainsKey(bizMark))
                    return;
                m_BizMarks.Add(bizMark, isDebug);
                // Writes every cached mark, replacing the previous file contents.
                SaveConfig();
            }
        }

        /// <summary>
        /// 业务标记是否启用日志；配置中没有的标记视为启用
        /// </summary>
        internal static bool IsDebug(string bizMark)
        {
            lock (m_LockObj)
            {
                LoadConfig();
                bool isDebug;
                // A null mark skips the lookup, because Dictionary.TryGetValue throws on a null
                // key.
                if (bizMark != null && m_BizMarks.TryGetValue(bizMark, out isDebug))
                    return isDebug;
                // An unknown or null mark counts as enabled, the same default LoadConfig uses for
                // an unreadable Debug attribute.
                return true;
            }
        }

        /// <summary>
        /// 格式化一行流程日志：时间 [状态名称] 内容
        /// </summary>
        internal static string FormatLine(DateTime date, int stateId, string text)
        {
            // The state id as text is the lookup key, so state 3 looks up "3". If there is no name
            // for it, the digits are printed.
            string stateName = stateId.ToString();
            // The property is read once into a local, so a concurrent reassignment cannot swap
            // dictionaries between the check and the lookup.
            Dictionary<string, string> myNames = LogStateNames;
            if (myNames != null && myNames.ContainsKey(stateName))
                stateName = myNames[stateName];
            // Produces the time to the second, the state in brackets, then the text.
            return string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", date, stateName, text);
        }

        /// <summary>
        /// 读取配置
        /// </summary>
        static void LoadConfig()
        {
            // A non-null dictionary means loading already happened, so the file is read at most
            // once per application domain.
            if (m_BizMarks != null)
                return;
            // The dictionary is created before the file check, so a missing file still counts as
            // loaded and leaves an empty set.
            m_BizMarks = new Dictionary<string, bool>();
            if (!File.Exists(ConfigFile))
                return;
            XmlDocument myDoc = new XmlDocument();
            myDoc.Load(ConfigFile);
            // Only direct BizMark children of the root element are read, and the root's own name
            // is not checked.
            foreach (XmlElement myNode in myDoc.DocumentElement.SelectNodes("BizMark"))
            {
                string myName = myNode.GetAttribute("Name");
                // Nodes without a Name are skipped, and for a duplicate name the first occurrence
                // wins.
                if (string.IsNullOrEmpty(myName) || m_BizMarks.ContainsKey(myName))
                    continue;
                bool isDebug;
                // If the Debug attribute is missing or unparsable, TryParse fails and the negation
                // yields true. A value of "false" parses and yields false.
                m_BizMarks.Add(myName, !bool.TryParse(myNode.GetAttribute("Debug"), out isDebug) || isDebug);
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        static void SaveConfig()
        {
            // Creates the Config folder if it is absent; CreateDirectory does nothing when the
            // folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            XmlDocument myDoc = new XmlDocument();
            myDoc.AppendChild(myDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement myRoot = myDoc.CreateElement("LogDebug");
            myDoc.AppendChild(myRoot);
            foreach (KeyValuePair<string, bool> myItem in m_BizMarks)
            {
                XmlElement myNode = myDoc.CreateElement("BizMark");
                myNode.SetAttribute("Name", myItem.Key);
                // Written as lowercase true or false, which bool.TryParse reads back.
                myNode.SetAttribute("Debug", myItem.Value.ToString().ToLower());
                myRoot.AppendChild(myNode);
            }
            // Overwrites the whole file with the current in-memory set.
            myDoc.Save(ConfigFile);
        }
    }
}
