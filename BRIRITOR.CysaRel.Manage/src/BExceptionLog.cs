/*
 * Sets up a day-by-day file logger when an instance is built and, once InitExceptionLog is called,
 * makes UStyleConfig call WriteExceptionLog after the exception form opens, so the shown exception
 * also goes to the log. The logger and lock are static, so building another instance replaces both
 * for every caller.
 */
using System;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Manage
{
    /// <summary>
    /// 异常日志管理类
    /// </summary>
    internal class BExceptionLog
    {
        static BRIRITOR.Log.BLogOperatorOfFile m_LogManage;
        /// <summary>
        /// Created in the constructor together with the logger; WriteExceptionLog locks on it so
        /// only one write at a time goes through the shared logger.
        /// </summary>
        static object m_LockObj;

        /// <summary>
        /// 初始化日志管理者
        /// </summary>
        public BExceptionLog()
        {
            BRIRITOR.Log.BLogDebug.InitBizMark(FrameRunConfig.SoftwareDefine.AppType, true);
            m_LogManage = new BRIRITOR.Log.BLogOperatorOfFile();
            m_LogManage.BizMark = FrameRunConfig.SoftwareDefine.AppType;
            //在程序目录的Config文件夹中进行日志配置，包括是否启用日志，以及启用哪些日志等。
            m_LogManage.SupportDebugConfig = true;
            //按天创建日志文件
            m_LogManage.FileCreateType = BRIRITOR.Log.Model.FileCreateTypes.OfDay;
            m_LockObj = new object();
        }

        #region 发生异常时记录一下日志
        /// <summary>
        /// 发生异常时记录一下日志。
        /// </summary>
        private void WriteExceptionLog(Exception ex)
        {
            lock (m_LockObj)
            {
                // Message becomes the short text and ToString() the full detail with stack trace.
                m_LogManage.WriteNormalLog(ex.Message, ex.ToString(), "IndentAssist.BizLayer.SoftwareManage.BExceptionLog/WriteExceptionLog", 0);
            }
      
        }
        #endregion

        /// <summary>
        /// 初始化显示异常窗体时的日志记录事件
        /// </summary>
        public void InitExceptionLog()
        {
            // Until this runs, opening the exception form writes nothing to this log.
            UStyleConfig.AfterOpenExceptionForm = WriteExceptionLog;
        }
    }
}
