/*
 * Stores logs in a SQLite database across two tables that share the same Log_Id key. Sys_Log_Info
 * holds one row per log with the title, keyword, state, flow flag and creation time;
 * Sys_Log_Detail holds the matching text, bytes and remark. InitSqliteConection must run before
 * any call that reaches the database, because m_EntityHelper is only set there. Normal and byte
 * logs write both rows at once under a new id. A flow log writes both rows at start, then reloads
 * and rewrites the detail text for each line, and at the end also updates the info row's state and
 * keyword. Queries match this operator's BizMark and load each hit as a model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Log.Model;
using Mono.Data.Sqlite;

namespace BRIRITOR.Log
{
    /// <summary>
    /// 数据库日志：日志信息写入 Sys_Log_Info，详细内容写入 Sys_Log_Detail（SQLite）。
    /// </summary>
    public class BLogOperatorOfDB : LogOperatorAbstract
    {
        /// <summary>
        /// 日志表（库中没有时创建）
        /// </summary>
        const string CREATE_TABLE_SQL = "CREATE TABLE IF NOT EXISTS Sys_Log_Info (Log_Id VARCHAR(50) PRIMARY KEY, Biz_Mark VARCHAR(100), Title VARCHAR(500), Keyword VARCHAR(200), State_Id INT, Is_Flow_Log INT, Create_Date DATETIME);"
            + "CREATE TABLE IF NOT EXISTS Sys_Log_Detail (Log_Id VARCHAR(50) PRIMARY KEY, Detail TEXT, Word_Detail BLOB, Remark VARCHAR(500));";

        /// <summary>
        /// 实体访问器
        /// </summary>
        EntityExecute m_EntityHelper;

        /// <summary>
        /// 连接SQLite日志库，库文件或日志表不存在时创建
        /// </summary>
        /// <param name="fileName">库文件</param>
        /// <param name="password">密码，为空时不加密</param>
        public void InitSqliteConection(string fileName, string password)
        {
            // For example, fileName "log.db" with no password gives "Data
            // Source=log.db;Version=3;", and a non-empty password adds "Password=...;" after it.
            string myConnection = string.Format("Data Source={0};Version=3;", fileName);
            if (!string.IsNullOrEmpty(password))
                myConnection += string.Format("Password={0};", password);
            m_EntityHelper = DataHelperFactory.GetEntityExecute(DatabaseTypes.SQLite, myConnection);
            // Both CREATE TABLE IF NOT EXISTS statements run as one command, so calling this again
            // on an existing database leaves the tables and their rows as they are.
            m_EntityHelper.DbHelper.ExecuteCommand(CREATE_TABLE_SQL);
        }

        #region 通用日志方法
        /// <summary>
        /// 通用文字日志
        /// </summary>
        public override void WriteNormalLog(string title, string detail, string keyword = "", int stateId = 0)
        {
            if (!IsLogEnabled()) return;
            MLogDetail myDetail = new MLogDetail(true);
            myDetail.Detail = detail;
            // The Guid in format "N" (32 hex digits, no hyphens) becomes the shared key of the
            // info row and the detail row.
            AddLog(Guid.NewGuid().ToString("N"), title, keyword, stateId, false, myDetail);
        }
        #endregion

        #region 字节操作
        /// <summary>
        /// 字节写入
        /// </summary>
        public override void WriteWordLog(string title, string keyword, byte[] detail, string remark)
        {
            if (!IsLogEnabled()) return;
            MLogDetail myDetail = new MLogDetail(true);
            myDetail.WordDetail = detail;
            myDetail.Remark = remark;
            AddLog(Guid.NewGuid().ToString("N"), title, keyword, 0, false, myDetail);
        }
        #endregion

        #region 自定义流程日志方法
        /// <summary>
        /// 开始自定义流程日志
        /// </summary>
        public override void StartCustomFlowLog(string flowId, string title, string keyword = "")
        {
            if (!IsLogEnabled()) return;
            MLogDetail myDetail = new MLogDetail(true);
            // Detail starts as empty text so that AppendDetail stores the first flow line without
            // a leading newline.
            myDetail.Detail = string.Empty;
            // The caller's flowId is used unchanged as the key, so it must not already exist as a
            // Log_Id, since both tables use that column as primary key.
            AddLog(flowId, title, keyword, 0, true, myDetail);
        }

        /// <summary>
        /// 自定义流程日志写入
        /// </summary>
        public override void WriteCustomFlowLog(string flowId, string detail, int stated = 0)
        {
            if (!IsLogEnabled()) return;
            // Lines go only into the detail row; if the flow was never started, or logging was off
            // at start, AppendDetail finds no row and the line is dropped.
            AppendDetail(flowId, BLogDebug.FormatLine(DateTime.Now, stated, detail));
        }

        /// <summary>
        /// 结束自定义流程日志
        /// </summary>
        public override void EndCustomFlowLog(string flowId, string resultText, string detail = "", string keyword = "", int stateId = 0)
        {
            if (!IsLogEnabled()) return;
            // An unknown flowId ends the call here, before any state change or result text is
            // written.
            MLogInfo myInfo = m_EntityHelper.GetModel<MLogInfo>(flowId);
            if (myInfo == null) return;

            // 流程结束时的状态为流程的状态，关键字为空时沿用开始时的关键字
            myInfo.StateId = stateId;
            if (!string.IsNullOrEmpty(keyword))
                myInfo.Keyword = keyword;
            m_EntityHelper.UpdateModel(myInfo);

            // The result line is formatted like the other flow lines but with the final state; any
            // extra detail text follows on its own line.
            string myText = BLogDebug.FormatLine(DateTime.Now, stateId, resultText);
            if (!string.IsNullOrEmpty(detail))
                myText = myText + Environment.NewLine + detail;
            AppendDetail(flowId, myText);
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 查询本业务标记的日志
        /// </summary>
        public override List<MLogInfo> GetNormalLog(MLogQuery myCondition)
        {
            string mySql = "SELECT Log_Id FROM Sys_Log_Info WHERE Biz_Mark = @BizMark AND Is_Flow_Log = @IsFlowLog";
            List<object> myParams = new List<object>();
            // The filter uses this operator's BizMark, not a value from the query, so each
            // operator lists only its own logs.
            myParams.Add(new SqliteParameter("@BizMark", BizMark));
            myParams.Add(new SqliteParameter("@IsFlowLog", DbType.Boolean) { Value = myCondition.IsFlowLog });
            // With DateRange All, no date bounds are added; otherwise both bounds are inclusive,
            // e.g. LastThree runs from midnight two days ago to DateTime.MaxValue.
            if (myCondition.DateRange != DateRanges.All)
            {
                DateTime myStart, myEnd;
                BLogQueryRange.GetDateRange(myCondition, out myStart, out myEnd);
                mySql += " AND Create_Date >= @StartDate AND Create_Date <= @EndDate";
                myParams.Add(new SqliteParameter("@StartDate", DbType.DateTime) { Value = myStart });
                myParams.Add(new SqliteParameter("@EndDate", DbType.DateTime) { Value = myEnd });
            }

            List<MLogInfo> myResult = new List<MLogInfo>();
            // Only ids are selected here; each id is then loaded through GetModel, one lookup per
            // row, and ids that no longer load are skipped.
            DataTable myIds = m_EntityHelper.DbHelper.GetDataTable(mySql, myParams.ToArray());
            foreach (DataRow myRow in myIds.Rows)
            {
                MLogInfo myInfo = m_EntityHelper.GetModel<MLogInfo>(myRow[0].ToString());
                if (myInfo != null)
                    myResult.Add(myInfo);
            }
            return myResult;
        }

        /// <summary>
        /// 按日志编号和业务标记取日志详细内容，找不到时返回空
        /// </summary>
        public override MLogDetail GetLogDetail(string logId, string bizMark)
        {
            MLogInfo myInfo = m_EntityHelper.GetModel<MLogInfo>(logId);
            // The info row is checked first, so a detail is returned only when its log belongs to
            // the given bizMark; otherwise the result is null.
            if (myInfo == null || myInfo.BizMark != bizMark)
                return null;
            return m_EntityHelper.GetModel<MLogDetail>(logId);
        }
        #endregion

        #region 管理方法
        /// <summary>
        /// 删除业务标记下早于过期日期的日志
        /// </summary>
        public override void DeleteLog(DateTime overdueDate, string bizMark)
        {
            // Both deletes use this subquery on Sys_Log_Info, so detail rows must go first: once
            // the info rows are gone, the subquery no longer finds their ids. Create_Date must be
            // strictly earlier than overdueDate.
            const string WHERE_SQL = " WHERE Log_Id IN (SELECT Log_Id FROM Sys_Log_Info WHERE Biz_Mark = @BizMark AND Create_Date < @OverdueDate)";
            m_EntityHelper.ExecuteInTransaction(delegate(EntityExecute sender)
            {
                // Each command gets its own freshly built parameter array instead of sharing
                // parameter objects between the two deletes.
                sender.DbHelper.ExecuteCommand("DELETE FROM Sys_Log_Detail" + WHERE_SQL, CreateDeleteParams(overdueDate, bizMark));
                sender.DbHelper.ExecuteCommand("DELETE FROM Sys_Log_Info" + WHERE_SQL, CreateDeleteParams(overdueDate, bizMark));
            });
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 新增日志信息及其详细内容
        /// </summary>
        void AddLog(string logId, string title, string keyword, int stateId, bool isFlowLog, MLogDetail myDetail)
        {
            // The true argument marks the model as a new record for the entity layer, as the
            // MLogInfo constructor notes say; callers build myDetail the same way.
            MLogInfo myInfo = new MLogInfo(true);
            myInfo.LogId = logId;
            myInfo.BizMark = BizMark;
            myInfo.Title = title;
            myInfo.Keyword = keyword;
            myInfo.StateId = stateId;
            myInfo.IsFlowLog = isFlowLog;
            // CreateDate is local time, matching the local DateTime bounds that GetNormalLog and
            // DeleteLog compare against.
            myInfo.CreateDate = DateTime.Now;
            myDetail.LogId = logId;
            // Info and detail are saved through the sender handed to the ExecuteInTransaction
            // callback, so the pair is written within that one transaction call.
            m_EntityHelper.ExecuteInTransaction(delegate(EntityExecute sender)
            {
                sender.UpdateModel(myInfo);
                sender.UpdateModel(myDetail);
            });
        }

        /// <summary>
        /// 在流程日志的详细内容后追加一行
        /// </summary>
        void AppendDetail(string flowId, string line)
        {
            // This is a read-modify-write of the whole Detail text: each call reloads the row,
            // adds one line and saves the row back.
            MLogDetail myDetail = m_EntityHelper.GetModel<MLogDetail>(flowId);
            if (myDetail == null) return;
            // The first line is stored as it is, and later lines are joined with
            // Environment.NewLine; "a" then "b" gives "a", a newline, then "b".
            if (string.IsNullOrEmpty(myDetail.Detail))
                myDetail.Detail = line;
            else
                myDetail.Detail = myDetail.Detail + Environment.NewLine + line;
            m_EntityHelper.UpdateModel(myDetail);
        }

        /// <summary>
        /// 删除日志的参数
        /// </summary>
        static object[] CreateDeleteParams(DateTime overdueDate, string bizMark)
        {
            return new object[]
            {
                new SqliteParameter("@BizMark", bizMark),
                new SqliteParameter("@OverdueDate", DbType.DateTime) { Value = overdueDate }
            };
        }
        #endregion
    }
}
