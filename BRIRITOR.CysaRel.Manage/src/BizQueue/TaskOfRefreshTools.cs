/*
 * Refreshes the tool list as a queued message. ExecuteMsg starts an asynchronous download and
 * blocks in WaitOne until the callback either calls Join on success or reports an error through
 * AfterException.
 */
using System;

using System.Windows.Forms;


using BRIRITOR.UStyle;

using BRIRITOR.CysaRel.Manage;
using BRIRITOR.CysaRel.Manage.Properties;
using BRIRITOR.Monitoring;
using BRIRITOR.Monitoring.Model;
using BRIRITOR.Monitoring.Model.FlowControl;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.CysaRel.SysQueue;

namespace BRIRITOR.CysaRel.Manage.BizQueue
{
    /// <summary>
    /// 执行刷新工具列表任务
    /// </summary>
    class TaskOfRefreshTools : QueueMsgAbstract
    {
        #region 对外事件
        /// <summary>
        /// The message is built from a resource text plus the response detail. If no handler is
        /// set, invoking it throws and the catch below passes that error to SetException.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public Action<string> AfterException { get; set; }
        #endregion

        public override void ExecuteMsg()
        {
            
            //常规查询
            ControlFactory settingManage = new ControlFactory();
            settingManage.DownloadToolList(AfterRefreshToolList);
            //等待所有任务返回
            WaitOne();
        }

        private void AfterRefreshToolList(MCommResponse model)
        {
            try
            {
                // Only a non-exception response with result code 000 calls Join. Every other
                // outcome reports text through AfterException without calling Join.
                if (model.IsException)
                    AfterException(Resources.H_406 + "：" + model.ExceptionInfo.Message);
                else if (model.ResultCode != "000")
                    AfterException(Resources.H_406 + "：" + model.ResultDesc);
                else
                    Join();
            }
            catch (Exception ex)
            {
                // Errors raised while handling the response, including ones from the
                // AfterException handler, are stored through SetException.
                SetException(ex);
            }
        }

    }
}
