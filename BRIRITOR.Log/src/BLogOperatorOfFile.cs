/*
 * Keeps logs as XML elements appended one record at a time to .log files under the program
 * directory's Log\BizMark folder, either in one file or one file per day. A Log element carries
 * the log info and, for normal and byte logs, the content itself. A flow log is a Log element with
 * Flow set to true, followed by Line and End elements that share its Id. Queries read all files of
 * a business mark in file-name order and rebuild info and detail by replaying these elements,
 * while DeleteLog rewrites or removes files. A static lock shared by all instances serializes
 * appends, reads and rewrites within the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BRIRITOR.Log.Model;

namespace BRIRITOR.Log
{
    /// <summary>
    /// 文件日志：日志写入程序目录Log文件夹下按业务标记分开的日志文件，
    /// 每条记录为一个XML元素（Log：日志信息；Line：流程日志行；End：流程日志结束）。
    /// </summary>
    public class BLogOperatorOfFile : LogOperatorAbstract
    {
        /// <summary>
        /// 文件写入锁（所有实例共用）
        /// </summary>
        static readonly object m_LockObj = new object();

        /// <summary>
        /// 文件编码（追加写入，不带BOM）
        /// </summary>
        static readonly Encoding m_Encoding = new UTF8Encoding(false);

        #region 属性
        /// <summary>
        /// 日志文件的创建方式
        /// </summary>
        public FileCreateTypes FileCreateType { get; set; }
        #endregion

        #region 通用日志方法
        /// <summary>
        /// 通用文字日志
        /// </summary>
        public override void WriteNormalLog(string title, string detail, string keyword = "", int stateId = 0)
        {
            if (!IsLogEnabled()) return;
            // Each normal log gets a new 32-digit hex id and Flow false, and its text goes into a
            // Detail child that is empty when detail is null.
            XElement myLog = CreateLogElement(Guid.NewGuid().ToString("N"), title, keyword, stateId, false);
            myLog.Add(new XElement("Detail", detail ?? string.Empty));
            AppendElement(myLog);
        }
        #endregion

        #region 字节操作
        /// <summary>
        /// 字节写入
        /// </summary>
        public override void WriteWordLog(string title, string keyword, byte[] detail, string remark)
        {
            if (!IsLogEnabled()) return;
            XElement myLog = CreateLogElement(Guid.NewGuid().ToString("N"), title, keyword, 0, false);
            // Bytes are stored as Base64 text; a null array writes an empty Word element, which
            // GetLogDetail decodes back to an empty array rather than null.
            myLog.Add(new XElement("Word", detail == null ? string.Empty : Convert.ToBase64String(detail)));
            myLog.Add(new XElement("Remark", remark ?? string.Empty));
            AppendElement(myLog);
        }
        #endregion

        #region 自定义流程日志方法
        /// <summary>
        /// 开始自定义流程日志
        /// </summary>
        public override void StartCustomFlowLog(string flowId, string title, string keyword = "")
        {
            if (!IsLogEnabled()) return;
            // The start record is only a Log element with Flow true and no Detail child, and the
            // caller's flowId links later Line and End records to it.
            AppendElement(CreateLogElement(flowId, title, keyword, 0, true));
        }

        /// <summary>
        /// 自定义流程日志写入
        /// </summary>
        public override void WriteCustomFlowLog(string flowId, string detail, int stated = 0)
        {
            if (!IsLogEnabled()) return;
            // A Line record carries only the flow id, its own state and time, and the text;
            // nothing checks that the flow was started, and GetLogDetail ignores lines that come
            // before their Log element.
            AppendElement(new XElement("Line",
                new XAttribute("Id", flowId),
                new XAttribute("State", stated),
                new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                detail ?? string.Empty));
        }

        /// <summary>
        /// 结束自定义流程日志
        /// </summary>
        public override void EndCustomFlowLog(string flowId, string resultText, string detail = "", string keyword = "", int stateId = 0)
        {
            if (!IsLogEnabled()) return;
            // The End text is resultText, plus detail on a new line when detail is not empty; an
            // empty Keyword attribute makes queries keep the start keyword.
            string myText = resultText ?? string.Empty;
            if (!string.IsNullOrEmpty(detail))
                myText = myText + Environment.NewLine + detail;
            AppendElement(new XElement("End",
                new XAttribute("Id", flowId),
                new XAttribute("State", stateId),
                new XAttribute("Keyword", keyword ?? string.Empty),
                new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                myText));
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 查询本业务标记的日志
        /// </summary>
        public override List<MLogInfo> GetNormalLog(MLogQuery myCondition)
        {
            Dictionary<string, MLogInfo> myInfos = new Dictionary<string, MLogInfo>();
            // Elements arrive in file-name order and, within a file, in write order, so an End can
            // only update a Log element that was read before it.
            foreach (XElement myItem in ReadElements(BizMark))
            {
                string myId = (string)myItem.Attribute("Id");
                if (myItem.Name == "Log")
                {
                    MLogInfo myInfo = new MLogInfo();
                    myInfo.LogId = myId;
                    myInfo.BizMark = (string)myItem.Attribute("BizMark");
                    myInfo.Title = (string)myItem.Attribute("Title");
                    myInfo.Keyword = (string)myItem.Attribute("Keyword");
                    myInfo.StateId = (int)myItem.Attribute("State");
                    myInfo.IsFlowLog = (bool)myItem.Attribute("Flow");
                    myInfo.CreateDate = ReadDate(myItem);
                    myInfos[myId] = myInfo;
                }
                else if (myItem.Name == "End" && myInfos.ContainsKey(myId))
                {
                    // 流程结束时的状态为流程的状态，给定的关键字替换开始时的关键字
                    myInfos[myId].StateId = (int)myItem.Attribute("State");
                    string myKeyword = (string)myItem.Attribute("Keyword");
                    if (!string.IsNullOrEmpty(myKeyword))
                        myInfos[myId].Keyword = myKeyword;
                }
            }

            DateTime myStart, myEnd;
            // GetDateRange runs for every range; with All it returns DateTime.MinValue and
            // MaxValue, so the date test keeps everything. Dates read back have whole-second
            // precision.
            BLogQueryRange.GetDateRange(myCondition, out myStart, out myEnd);
            return myInfos.Values.Where(myInfo => myInfo.IsFlowLog == myCondition.IsFlowLog
                && myInfo.CreateDate >= myStart && myInfo.CreateDate <= myEnd).ToList();
        }

        /// <summary>
        /// 按日志编号和业务标记取日志详细内容，找不到时返回空
        /// </summary>
        public override MLogDetail GetLogDetail(string logId, string bizMark)
        {
            MLogDetail myDetail = null;
            StringBuilder myText = new StringBuilder();
            // The folder searched is chosen by the bizMark argument, not by this operator's
            // BizMark.
            foreach (XElement myItem in ReadElements(bizMark))
            {
                if ((string)myItem.Attribute("Id") != logId)
                    continue;
                if (myItem.Name == "Log")
                {
                    // A Log element with the matching Id starts the detail anew and clears any
                    // text gathered so far.
                    myDetail = new MLogDetail();
                    myDetail.LogId = logId;
                    myText.Clear();
                    XElement myWord = myItem.Element("Word");
                    if (myWord != null)
                    {
                        // Remark is read only when a Word child exists, which is the case for byte
                        // logs.
                        myDetail.WordDetail = Convert.FromBase64String(myWord.Value);
                        myDetail.Remark = (string)myItem.Element("Remark");
                    }
                    XElement myNormal = myItem.Element("Detail");
                    if (myNormal != null)
                        myText.Append(myNormal.Value);
                }
                else if (myDetail != null)
                {
                    // Any other element with this Id (Line or End) adds one formatted line with
                    // its own Date and State, with no newline before the first piece; a flow with
                    // lines "a" then "b" gives FormatLine of a, a newline, then FormatLine of b.
                    if (myText.Length > 0)
                        myText.AppendLine();
                    myText.Append(BLogDebug.FormatLine(ReadDate(myItem), (int)myItem.Attribute("State"), myItem.Value));
                }
            }
            if (myDetail != null)
                myDetail.Detail = myText.ToString();
            return myDetail;
        }
        #endregion

        #region 管理方法
        /// <summary>
        /// 删除业务标记下早于过期日期的日志
        /// </summary>
        public override void DeleteLog(DateTime overdueDate, string bizMark)
        {
            // A missing folder means there is nothing to delete, and the lock is taken only after
            // this check.
            string myDirectory = GetLogDirectory(bizMark);
            if (!Directory.Exists(myDirectory))
                return;

            lock (m_LockObj)
            {
                // Every .log file in the folder is handled, daily and single files alike, and each
                // file is judged on its own.
                foreach (string myFile in Directory.GetFiles(myDirectory, "*.log"))
                {
                    List<XElement> myItems = ReadFile(myFile);
                    // 过期流程日志的行随其日志信息一起删除
                    HashSet<string> myOverdueIds = new HashSet<string>(myItems
                        .Where(myItem => myItem.Name == "Log" && ReadDate(myItem) < overdueDate)
                        .Select(myItem => (string)myItem.Attribute("Id")));
                    // An element survives only if its own Date is not earlier than overdueDate and
                    // its Id is not an overdue Log in the same file. Because the id set is built
                    // per file, Line or End records stored in a different file from their Log are
                    // judged only by their own Date.
                    List<XElement> myKeeps = myItems.Where(myItem => ReadDate(myItem) >= overdueDate
                        && !myOverdueIds.Contains((string)myItem.Attribute("Id"))).ToList();

                    if (myKeeps.Count == myItems.Count)
                        continue;
                    if (myKeeps.Count == 0)
                    {
                        File.Delete(myFile);
                        continue;
                    }
                    // The file is overwritten (append false) with the kept elements, one per line,
                    // in their original order; files with nothing kept were deleted above.
                    using (StreamWriter myWriter = new StreamWriter(myFile, false, m_Encoding))
                    {
                        foreach (XElement myItem in myKeeps)
                            myWriter.WriteLine(myItem.ToString(SaveOptions.DisableFormatting));
                    }
                }
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 日志目录：程序目录\Log\业务标记
        /// </summary>
        static string GetLogDirectory(string bizMark)
        {
            // A null bizMark yields the Log folder itself.
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), bizMark ?? string.Empty);
        }

        /// <summary>
        /// 当前日志文件
        /// </summary>
        string GetLogFile()
        {
            string myName = BizMark;
            // For example, BizMark "Pay" gives Pay.log with Single, or "Pay_" plus today's
            // eight-digit yyyyMMdd date plus ".log" with OfDay.
            if (FileCreateType == FileCreateTypes.OfDay)
                myName = myName + "_" + DateTime.Today.ToString("yyyyMMdd");
            return Path.Combine(GetLogDirectory(BizMark), myName + ".log");
        }

        /// <summary>
        /// 创建日志信息元素
        /// </summary>
        XElement CreateLogElement(string logId, string title, string keyword, int stateId, bool isFlowLog)
        {
            return new XElement("Log",
                new XAttribute("Id", logId),
                new XAttribute("BizMark", BizMark ?? string.Empty),
                new XAttribute("Title", title ?? string.Empty),
                new XAttribute("Keyword", keyword ?? string.Empty),
                new XAttribute("State", stateId),
                new XAttribute("Flow", isFlowLog),
                new XAttribute("Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 追加一条记录到日志文件
        /// </summary>
        void AppendElement(XElement myElement)
        {
            // The file name is chosen before the lock is taken, so with OfDay the day is fixed by
            // when the call starts.
            string myFile = GetLogFile();
            lock (m_LockObj)
            {
                // CreateDirectory leaves an existing folder as it is, so calling it on every
                // append just makes sure the folder exists.
                Directory.CreateDirectory(Path.GetDirectoryName(myFile));
                // DisableFormatting keeps the element's markup on one line; text containing
                // newlines still spans several lines, which ReadFile handles because it parses XML
                // rather than lines.
                File.AppendAllText(myFile, myElement.ToString(SaveOptions.DisableFormatting) + Environment.NewLine, m_Encoding);
            }
        }

        /// <summary>
        /// 读取业务标记下所有日志文件的记录（按文件名顺序）
        /// </summary>
        static List<XElement> ReadElements(string bizMark)
        {
            List<XElement> myResult = new List<XElement>();
            string myDirectory = GetLogDirectory(bizMark);
            if (!Directory.Exists(myDirectory))
                return myResult;
            lock (m_LockObj)
            {
                string[] myFiles = Directory.GetFiles(myDirectory, "*.log");
                // Ordinal sorting puts daily files in date order, and puts "Pay.log" before
                // "Pay_..." because '.' sorts before '_'.
                Array.Sort(myFiles, StringComparer.Ordinal);
                foreach (string myFile in myFiles)
                    myResult.AddRange(ReadFile(myFile));
            }
            return myResult;
        }

        /// <summary>
        /// 读取一个日志文件的记录
        /// </summary>
        static List<XElement> ReadFile(string myFile)
        {
            List<XElement> myResult = new List<XElement>();
            XmlReaderSettings mySettings = new XmlReaderSettings();
            // A log file is a run of top-level elements with no single root, so the reader must
            // accept a fragment; IgnoreWhitespace drops the newlines between records.
            mySettings.ConformanceLevel = ConformanceLevel.Fragment;
            mySettings.IgnoreWhitespace = true;
            using (XmlReader myReader = XmlReader.Create(myFile, mySettings))
            {
                myReader.MoveToContent();
                while (!myReader.EOF)
                {
                    // XNode.ReadFrom consumes the whole element and leaves the reader on the next
                    // node, so Read is called only for other node kinds; calling it after ReadFrom
                    // would skip the next record.
                    if (myReader.NodeType == XmlNodeType.Element)
                        myResult.Add((XElement)XNode.ReadFrom(myReader));
                    else
                        myReader.Read();
                }
            }
            return myResult;
        }

        /// <summary>
        /// 读取记录时间
        /// </summary>
        static DateTime ReadDate(XElement myItem)
        {
            // This parses the same second-precision pattern the writers use, with the current
            // culture because the provider is null.
            return DateTime.ParseExact((string)myItem.Attribute("Date"), "yyyy-MM-dd HH:mm:ss", null);
        }
        #endregion
    }
}
