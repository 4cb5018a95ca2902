using System;
using System.Collections.Generic;
using BRIRITOR.Log.Model;

namespace BRIRITOR.Log
{
	/// <summary>
	/// Internal contract for business logging, with no access modifier so it is visible only within
	/// this assembly. Each implementation is tied to one BizMark and covers plain, byte and flow
	/// logs, plus queries and purging.
	/// </summary>
	interface ILogOperator
	{
        /// <summary>
        /// 业务标记。给每对业务确定一个全局唯一的字符串标记，通常是业务的简短英文名称或者缩写
        /// </summary>
        string BizMark { get; }
        /// <summary>
        /// 默认支持调试配置
        /// </summary>
        bool SupportDebugConfig { get; set; }
        /// <summary>
        /// 当前是否进行流程日志记录, 有时候你需要先设置 SupportDebugConfig, 才最终确定是否需要使用 流程日志
        /// </summary>
        string FlowLogId { get; }

        #region 通用日志方法
        /// <summary>
        /// 通用文字日志
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="detail">详细描述</param>
        /// <param name="keyword">关键字</param>
        /// <param name="stateId">状态</param>
        void WriteNormalLog(string title, string detail, string keyword = "", int stateId = 0);
        #endregion

        #region 字节操作
        /// <summary>
        /// 字节写入
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="keyword">关键字</param>
        /// <param name="detail">详细信息</param>
        /// <param name="remark">备注</param>
        void WriteWordLog(string title, string keyword, byte[] detail, string remark);
        #endregion

        #region 流程日志方法
        /// <summary>
        /// 开始普通日志监管流程
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="keyword">关键字</param>
        void StartFlowLog(string title, string keyword = "");
        /// <summary>
        /// 流程日志写入
        /// </summary>
        /// <param name="detail">详细信息</param>
        /// <param name="stated">状态编号</param>
        void WriteFlowLog(string detail, int stated = 0);
        /// <summary>
        /// 流程日志追缴并结束
        /// </summary>
        /// <param name="resultText">结果文本</param>
        /// <param name="detail">过程详细</param>
        /// <param name="stateId">结果状态,正常往往为0,不正常则非0</param>
        void EndFlowLog(string resultText, string detail = "", int stateId = 0);
        #endregion

        #region 自定义流程日志方法
        /// <summary>
        /// Unlike the parameterless flow methods, every custom-flow call names its flow by flowId,
        /// so Start, Write and End must receive the same id.
        /// </summary>
        void StartCustomFlowLog(string flowId,string title, string keyword = "");
        /// <summary>
        /// 日志写入
        /// </summary>
        void WriteCustomFlowLog(string flowId,string detail, int stated = 0);
        /// <summary>
        /// 流程日志追缴并结束
        /// </summary>
        /// <param name="resultText">结果文本</param>
        /// <param name="detail">过程详细</param>
        /// <param name="keyword">关键字,如果为空则自动从Start沦阳继承</param>
        /// <param name="stateId">结果状态,正常往往为0,不正常则非0</param>
        void EndCustomFlowLog(string flowId, string resultText, string detail = "", string keyword = "", int stateId = 0);
        #endregion

        #region 查询方法
        List<MLogInfo> GetNormalLog(MLogQuery myCondition);
        /// <summary>
        /// An entry is looked up by log id together with its business mark.
        /// </summary>
        MLogDetail GetLogDetail(string logId, string bizMark);
        #endregion

        #region 管理方法
        /// <summary>
        /// Purging is scoped to one business mark and removes entries older than overdueDate.
        /// </summary>
        void DeleteLog(DateTime overdueDate,string bizMark);
        #endregion
	}
}
