/*
 * Builds a text record of one update run in memory and writes it to a file in the Log folder under
 * the run directory. InitLog must run first: every other method returns without doing anything
 * while the main builder is null. Code-table updates sit between BeginCodeUpdate and
 * EndCodeUpdate, and AddCodeUpdate merges the counts of consecutive calls for the same table into
 * one line. File entries collect in a separate buffer until EndAssemblyUpdate or EndToolUpdate
 * moves them into the main log under a header and drops the buffer. EndLog or EndToolLog then
 * writes the accumulated text to disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIRITOR.ClientUpdate.Model;
using BRIRITOR.ClientUpdate.Bll.Model;
using System.IO;
using System.Diagnostics;
using BRIRITOR.ClientUpdate.Bll.Properties;

namespace BRIRITOR.ClientUpdate.Bll
{
    internal static class BUpdateResultLog
    {
        /// <summary>
        /// 升级日志
        /// </summary>
        private static StringBuilder m_UpdateLog;
        /// <summary>
        /// 文件日志
        /// </summary>
        private static StringBuilder m_FileLog;
        /// <summary>
        /// 当前表名
        /// </summary>
        private static string m_CurrentTableName;
        /// <summary>
        /// 当前记录数
        /// </summary>
        private static int m_CurrentCount;

        /// <summary>
        /// 初始化日志
        /// </summary>
        public static void InitLog()
        {
            // A new builder replaces any earlier one, so text from a previous run is discarded.
            // Resetting the table name and count gives AddCodeUpdate a clean start.
            m_UpdateLog = new StringBuilder();
            // The header template receives the current local time as its only argument.
            m_UpdateLog.AppendFormat(Resources.H_601 + Environment.NewLine + Environment.NewLine, DateTime.Now.ToString());
            m_CurrentTableName = string.Empty;
            m_CurrentCount = 0;
        }

        /// <summary>
        /// 开始代码升级
        /// </summary>
        /// <param name="myCodeInfo"></param>
        /// <param name="appConfig"></param>
        /// <param name="isCodeFile"></param>
        public static void BeginCodeUpdate(MCodeTableCollection myCodeInfo, MAppConfig appConfig, bool isCodeFile)
        {
            // Without InitLog the builder is null and nothing is recorded.
            if (m_UpdateLog == null) return;
            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
            string myOutput = string.Empty;
            // isCodeFile chooses between two header templates; both receive the local code
            // version, the server code version and the number of tables.
            if (isCodeFile) myOutput = Resources.H_609;
            else myOutput = Resources.H_602;
            m_UpdateLog.AppendFormat(string.Format(myOutput + Environment.NewLine, appConfig.CodeVersion, myCodeInfo.CodeVersion, myCodeInfo.Items.Count));
            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
        }

        /// <summary>
        /// 增加代码升级
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="myCount"></param>
        public static void AddCodeUpdate(MCodeTable myTable, int myCount)
        {
            if (m_UpdateLog == null) return;
            // Consecutive calls for one table are merged, and a table's line is written only when
            // a different table arrives or at EndCodeUpdate. Example: (A,3), (A,2), (B,5) writes
            // "A, 5"; then EndCodeUpdate writes "B, 5".
            if (m_CurrentTableName == myTable.TableName) m_CurrentCount += myCount;
            else
            {
                if (string.IsNullOrEmpty(m_CurrentTableName))
                {
                    m_CurrentTableName = myTable.TableName;
                    // The count is added rather than assigned, which relies on InitLog having set
                    // it to zero.
                    m_CurrentCount += myCount;
                }
                else
                {
                    // Writes the finished table's total before tracking starts on the new table.
                    m_UpdateLog.AppendFormat(Resources.H_603 + Environment.NewLine, m_CurrentTableName, m_CurrentCount);
                    m_CurrentTableName = myTable.TableName;
                    m_CurrentCount = myCount;
                }
            }
        }

        /// <summary>
        /// 结束代码升级
        /// </summary>
        public static void EndCodeUpdate()
        {
            if (m_UpdateLog == null) return;
            // Writes the last pending table. If AddCodeUpdate was never called, this line shows an
            // empty name and a count of zero.
            m_UpdateLog.AppendFormat(Resources.H_603 + Environment.NewLine + Environment.NewLine, m_CurrentTableName, m_CurrentCount);
        }


        /// <summary>
        /// 开始脚本升级
        /// </summary>
        /// <param name="startVersion"></param>
        /// <param name="endVersion"></param>
        public static void BeginScriptUpdate(int startVersion, int endVersion)
        {
            if (m_UpdateLog == null) return;

            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
            // The arguments are the version before the first script, the last version and the
            // number of scripts. Example: start 5 and end 7 give 4, 7 and 3.
            m_UpdateLog.AppendFormat(Resources.H_606 + Environment.NewLine, startVersion - 1, endVersion, endVersion - startVersion + 1);
            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);

            for (int i = startVersion; i <= endVersion; i++)
            {
                // Pads to six digits, so 5 becomes "000005". No lines are written when start is
                // greater than end.
                string myVertion = string.Format("{0:D6}", i);
                m_UpdateLog.AppendFormat(Resources.H_607 + Environment.NewLine, myVertion);
            }
            m_UpdateLog.Append(Environment.NewLine);
        }


        /// <summary>
        /// 增加程序升级
        /// </summary>
        /// <param name="myFile"></param>
        /// <param name="myLocalFile"></param>
        /// <param name="myRelation"></param>
        public static void AddAssemblyUpdate(MAssembleFile myFile, FileInfo myLocalFile, string myRelation)
        {
            if (m_UpdateLog == null) return;
            // The file buffer is created on first use and collects entries until an End method
            // moves it into the main log.
            if (m_FileLog == null) m_FileLog = new StringBuilder();

            string myRelationPath = null;
            // The entry path is the caller's relation folder when one is given, otherwise the
            // file's own RelationPath, joined to the file name with a backslash.
            if (string.IsNullOrEmpty(myRelation)) myRelationPath = myFile.RelationPath + @"\" + myFile.FileName;
            else myRelationPath = myRelation + @"\" + myFile.FileName;
            if (myFile.IsAssemblyFile)
            {
                if (myLocalFile.Exists)
                {
                    // The local version comes from the file's version resource. The Version
                    // constructor throws if FileVersion is null or not dotted numbers.
                    FileVersionInfo myInfo = FileVersionInfo.GetVersionInfo(myLocalFile.FullName);
                    Version myLocalVersion = new Version(myInfo.FileVersion);
                    m_FileLog.AppendFormat(Resources.H_608 + Environment.NewLine, myRelationPath, myLocalVersion.ToString(), myFile.Version);
                }
                else
                {
                    // A file not yet present locally is logged with version 0.0.0.0.
                    m_FileLog.AppendFormat(Resources.H_608 + Environment.NewLine, myRelationPath, "0.0.0.0", myFile.Version);
                }
            }
            else
            {
                // Files that are not assemblies are logged by path alone, with no versions.
                m_FileLog.Append(myRelationPath + Environment.NewLine);
            }
        }

        /// <summary>
        /// 结束程序升级
        /// </summary>
        public static void EndAssemblyUpdate(List<MAssembleFile> myFileList)
        {
            if (m_UpdateLog == null || m_FileLog == null) return;
            // With an empty or null list nothing is appended, and the buffer is kept, so its
            // entries carry over into the next section that is ended.
            if (myFileList == null || myFileList.Count == 0) return;

            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
            m_UpdateLog.AppendFormat(Resources.H_604 + Environment.NewLine, myFileList.Count);
            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
            m_UpdateLog.Append(m_FileLog.ToString());

            m_UpdateLog.Append(Environment.NewLine);
            // Dropping the buffer makes the next AddAssemblyUpdate start a fresh section.
            m_FileLog = null;
        }

        /// <summary>
        /// 结束工具升级
        /// </summary>
        public static void EndToolUpdate(MAssembleInfo myInfo, List<MAssembleFile> myFileList)
        {
            if (m_UpdateLog == null || m_FileLog == null) return;
            if (myFileList == null || myFileList.Count == 0) return;

            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
            // The tool header receives the tool's AssemblyId and the number of files.
            m_UpdateLog.AppendFormat(Resources.H_605 + Environment.NewLine, myInfo.AssemblyId, myFileList.Count);
            m_UpdateLog.Append(Resources.H_011 + Environment.NewLine);
            m_UpdateLog.Append(m_FileLog.ToString());

            m_UpdateLog.Append(Environment.NewLine);
            m_FileLog = null;
        }

        /// <summary>
        /// 结束日志
        /// </summary>
        public static void EndLog()
        {
            if (m_UpdateLog == null) return;
            string myPath = BConfigInfo.RunDirectory + @"\Log\UpdateLog.log";
            // WriteAllText replaces any existing file and throws if the Log directory does not
            // exist.
            File.WriteAllText(myPath, m_UpdateLog.ToString());
        }

        /// <summary>
        /// 结束工具日志
        /// </summary>
        public static void EndToolLog(string toolId)
        {
            if (m_UpdateLog == null) return;
            // The tool id becomes part of the file name, so each tool gets its own log. The text
            // is not cleared after writing.
            string myPath = string.Format(BConfigInfo.RunDirectory + @"\Log\ToolUpdateLog_{0}.log", toolId);
            File.WriteAllText(myPath, m_UpdateLog.ToString());
        }
    }
}
