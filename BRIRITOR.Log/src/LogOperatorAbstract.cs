/*
 * Holds the parts shared by the log operators: the business mark, the debug switch, and a flow log
 * that tracks one flow at a time, built on the custom flow methods that subclasses implement.
 * StartFlowLog creates the id and keeps it in FlowLogId, WriteFlowLog and EndFlowLog use that id,
 * and EndFlowLog clears it. Calls on one instance must therefore come in that order.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Log.Model;

namespace BRIRITOR.Log
{
    /// <summary>
    /// 日志操作的公共部分：业务标记、调试配置，以及建立在自定义流程日志上的流程日志方法。
    /// </summary>
    public abstract class LogOperatorAbstract : ILogOperator
    {
        #region 属性
        /// <summary>
        /// 业务标记
        /// </summary>
        public string BizMark { get; set; }

        /// <summary>
        /// 是否按调试配置（BLogDebug）决定是否写日志
        /// </summary>
        public bool SupportDebugConfig { get; set; }

        /// <summary>
        /// 当前流程日志编号，未开始流程或不记录日志时为空
        /// </summary>
        public string FlowLogId { get; private set; }
        #endregion

        #region 流程日志方法
        /// <summary>
        /// 开始流程日志
        /// </summary>
        public void StartFlowLog(string title, string keyword = "")
        {
            // FlowLogId is cleared before the enabled check, so when logging is off any earlier
            // flow id is dropped and later WriteFlowLog and EndFlowLog calls do nothing.
            FlowLogId = null;
            if (!IsLogEnabled()) return;
            FlowLogId = Guid.NewGuid().ToString("N");
            StartCustomFlowLog(FlowLogId, title, keyword);
        }

        /// <summary>
        /// 流程日志写入
        /// </summary>
        public void WriteFlowLog(string detail, int stated = 0)
        {
            if (string.IsNullOrEmpty(FlowLogId)) return;
            WriteCustomFlowLog(FlowLogId, detail, stated);
        }

        /// <summary>
        /// 结束流程日志
        /// </summary>
        public void EndFlowLog(string resultText, string detail = "", int stateId = 0)
        {
            if (string.IsNullOrEmpty(FlowLogId)) return;
            // An empty keyword is passed, so the keyword given at start is kept.
            EndCustomFlowLog(FlowLogId, resultText, detail, string.Empty, stateId);
            FlowLogId = null;
        }
        #endregion

        #region 由实现类完成的方法
        public abstract void WriteNormalLog(string title, string detail, string keyword = "", int stateId = 0);
        public abstract void WriteWordLog(string title, string keyword, byte[] detail, string remark);
        public abstract void StartCustomFlowLog(string flowId, string title, string keyword = "");
        public abstract void WriteCustomFlowLog(string flowId, string detail, int stated = 0);
        public abstract void EndCustomFlowLog(string flowId, string resultText, string detail = "", string keyword = "", int stateId = 0);
        public abstract List<MLogInfo> GetNormalLog(MLogQuery myCondition);
        public abstract MLogDetail GetLogDetail(string logId, string bizMark);
        public abstract void DeleteLog(DateTime overdueDate, string bizMark);
        #endregion

        /// <summary>
        /// 是否写日志
        /// </summary>
        protected bool IsLogEnabled()
        {
            // Without SupportDebugConfig every log is written; with it, BLogDebug.IsDebug decides
            // for each BizMark.
            if (!SupportDebugConfig) return true;
            return BLogDebug.IsDebug(BizMark);
        }
    }
}
