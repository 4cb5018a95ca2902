/*
 * Runs file downloads against a central service: a request report is built and sent through
 * CommManager, the reply is parsed into batch entries, the files are fetched into DownloadBaseDir,
 * and for batch receives a confirmation report carrying the results is sent back. StartReceive
 * runs request, download and confirmation in that order, while StartDownload runs only request and
 * download. Each step turns any failure into a CenterException of type Comm with its own message,
 * so a failing step stops the ones after it. When OnCommDebugging is set, each request body and
 * reply string is passed to it.
 */
using System;
using System.Collections.Generic;

using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.NetLibrary.Center2.FileTransfer.Download;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer
{
    /// <summary>
    /// 文件下载流程管理
    /// </summary>
    internal class BDownloadFlow
    {
        #region 属性

        /// <summary>
        /// 文件下载基本目录
        /// </summary>
        public string DownloadBaseDir { get; set; }

        /// <summary>
        /// 通讯管理器
        /// </summary>
        public ReportMessager CommManager { get; set; }

        /// <summary>
        /// 通讯调试日志处理
        /// </summary>
        public CommDebugEventHandler OnCommDebugging { get; set; }

        /// <summary>
        /// 请求报文管理
        /// </summary>
        private BCreateFileRequest m_RequestManager = null;

        /// <summary>
        /// 响应报文处理
        /// </summary>
        private BFileResponseDeal m_ResponseManager = null;

        #endregion 属性

        #region 构造函数

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public BDownloadFlow()
        {
            // The request builder and the response parser are created once and reused by every
            // call on this instance.
            m_RequestManager = new BCreateFileRequest();
            m_ResponseManager = new BFileResponseDeal();
        }

        #endregion 构造函数

        #region 方法

        /// <summary>
        /// 批量文件接收
        /// </summary>
        public List<MBatchResult> StartReceive(MBatchDownload model)
        {
            // A null or empty batch list ends the flow with null before any download, so no
            // confirmation is sent in that case.
            List<MBatchInfo> flowCollection = this.DownloadRequest(model);
            if (flowCollection == null || flowCollection.Count == 0)
            {
                return null;
            }

            List<MBatchResult> resultCollection = this.FileDownload(flowCollection);
            // Confirmation runs only after every download has returned; if it throws, the results
            // already downloaded are not returned to the caller.
            this.DownloadAffirm(model, resultCollection);
            return resultCollection;
        }

        /// <summary>
        /// 文件下载
        /// </summary>
        public MBatchResult StartDownload(MStorageDownloadParam model)
        {
            // Storage downloads use a different request but the same reply parser, and they have
            // no confirmation step.
            List<MBatchInfo> flowCollection = this.DownloadRequest(model);
            if (flowCollection == null || flowCollection.Count == 0)
            {
                return null;
            }

            List<MBatchResult> resultCollection = this.FileDownload(flowCollection);
            if (resultCollection == null || resultCollection.Count == 0)
            {
                return null;
            }

            // Only the first result is returned, so any further entries in the reply are
            // downloaded but their results are dropped.
            return resultCollection[0];
        }

        #endregion 方法

        #region 功能方法

        /// <summary>
        /// 写入通讯调试日志
        /// </summary>
        private void WriteCommFlowDebugLog(StepTypes stepType, string subStep, object reportBody)
        {
            // A null reply or body is not logged, so the handler never receives a null report
            // body.
            if (this.OnCommDebugging == null || reportBody == null)
            {
                return;
            }
            // The handler receives a null messager argument.
            this.OnCommDebugging.Invoke((MessagerAbstract)null, stepType, subStep, reportBody);
        }

        /// <summary>
        /// 下载信息请求
        /// </summary>
        private List<MBatchInfo> DownloadRequest(MBatchDownload model)
        {
            try
            {
                MCenterReport reportInfo = m_RequestManager.CreateFileDownloadRequest(model);
                WriteCommFlowDebugLog(StepTypes.SendRequest, "ReportComm", reportInfo.Body);
                // If CommManager is not set, the resulting exception is caught below and reported
                // as a Comm failure.
                string result = this.CommManager.ReportComm(reportInfo);
                WriteCommFlowDebugLog(StepTypes.SendResponse, "ReportComm", result);
                // The parsed entries are returned as they are, and the caller treats null and
                // empty alike.
                List<MBatchInfo> collection = m_ResponseManager.FormatDownloadRequestResult(result);
                return collection;
            }
            catch (Exception ex)
            {
                // Every failure is caught, including failures from building the request or parsing
                // the reply. Each is rewrapped as Comm with the inner message embedded, so a
                // CenterException thrown inside is wrapped again.
                string message = string.Format(Resources.H103, ex.Message);
                throw new CenterException(message, ex, ExceptionTypes.Comm);
            }
        }

        /// <summary>
        /// 存储下载请求
        /// </summary>
        private List<MBatchInfo> DownloadRequest(MStorageDownloadParam model)
        {
            try
            {
                // Apart from how the request is built, this follows the batch version step for
                // step and uses the same H103 message on failure.
                MCenterReport reportInfo = m_RequestManager.CreateStorageDownloadRequest(model);
                WriteCommFlowDebugLog(StepTypes.SendRequest, "ReportComm", reportInfo.Body);
                string result = this.CommManager.ReportComm(reportInfo);
                WriteCommFlowDebugLog(StepTypes.SendResponse, "ReportComm", result);
                List<MBatchInfo> collection = m_ResponseManager.FormatDownloadRequestResult(result);
                return collection;
            }
            catch (Exception ex)
            {
                string message = string.Format(Resources.H103, ex.Message);
                throw new CenterException(message, ex, ExceptionTypes.Comm);
            }
        }

        /// <summary>
        /// 文件下载和转换
        /// </summary>
        private List<MBatchResult> FileDownload(List<MBatchInfo> myBatchCollection)
        {
            try
            {
                // A new download manager is made for each call and given the current
                // DownloadBaseDir, so a changed directory takes effect on the next download.
                BDownloadManage downloadService = new BDownloadManage();
                downloadService.DownloadBaseDir = this.DownloadBaseDir;
                List<MBatchResult> resultCollection = downloadService.FileDownload(myBatchCollection);
                return resultCollection;
            }
            catch (Exception ex)
            {
                // Download failures get the H112 message but are still typed as Comm.
                string message = string.Format(Resources.H112, ex.Message);
                throw new CenterException(message, ex, ExceptionTypes.Comm);
            }
        }

        /// <summary>
        /// 文件接收确认
        /// </summary>
        private void DownloadAffirm(MBatchDownload model, List<MBatchResult> myBatchCollection)
        {
            try
            {
                // The confirmation is built from the original request model together with the
                // download results.
                MCenterReport reportInfo = m_RequestManager.CreateFileDownloadAffirm(model, myBatchCollection);
                WriteCommFlowDebugLog(StepTypes.SendRequest, "ReportComm", reportInfo.Body);
                string result = this.CommManager.ReportComm(reportInfo);
                WriteCommFlowDebugLog(StepTypes.SendResponse, "ReportComm", result);
                // Any value returned by AnalyseResult is not used. Only an exception from it
                // changes the flow, and it is reported with the H104 message.
                m_ResponseManager.AnalyseResult(result);
            }
            catch (Exception ex)
            {
                string message = string.Format(Resources.H104, ex.Message);
                throw new CenterException(message, ex, ExceptionTypes.Comm);
            }
        }
        #endregion 功能方法
    }
}
