/*
 * Drives one batch upload against the center in three steps: a request the center answers with the
 * batch state, the block upload itself, and an affirm whose parsed reply is the code returned to
 * the caller. Request and affirm packages are built by the BCreateFileRequest field, sent through
 * CommManager.ReportComm and parsed by the BFileResponseDeal field, and each send and reply is
 * passed to OnCommDebugging when that handler is set. CommManager must be assigned before Start,
 * since the request step and the HTTP upload both read it. Failures surface as CenterException,
 * mostly of type Comm.
 */
using System;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.FileTransfer.Upload;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer
{
	/// <summary>
	/// 文件上传流程处理过程。
	/// </summary>
	internal class BUploadFlow
	{
		/// <summary>
		/// Builds the request and affirm packages; this field and the response parser below are
		/// created once in the constructor and reused by every call of Start.
		/// </summary>
		private BCreateFileRequest m_RequestManager;
		private BFileResponseDeal m_ResponseManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="BUploadFlow"/> class.
		/// </summary>
		public BUploadFlow()
		{
			m_RequestManager = new BCreateFileRequest();
			m_ResponseManager = new BFileResponseDeal();
		}
		/// <summary>
		/// 消息管理器。
		/// </summary>
		public ReportMessager CommManager { get; set; }

        /// <summary>
        /// Gets or sets the on comm debugging.
        /// </summary>
        /// <value>The on comm debugging.</value>
        public CommDebugEventHandler OnCommDebugging { get; set; }

        #region 文件传输公共方法。

        /// <summary>
        /// 启动文件上传流程。
        /// </summary>
        /// <param name="uploadBatch"></param>
        /// <returns></returns>
		public string Start(MBatchInfo uploadBatch)
        {
			// A null batch is rejected with an ArgumentNull CenterException before any message is
			// sent.
			if (uploadBatch == null) { throw new CenterException(ExceptionTypes.ArgumentNull, Resource.I010); }
            // EndInit runs on the batch before any request is built from it.
            uploadBatch.EndInit();
			string retCode = string.Empty;
            var requestResult = UploadRequest(uploadBatch);
			// When the center reports the batch as already Complate, its DownloadCode is returned
			// at once and neither the block upload nor the affirm is sent.
			if (requestResult.State == TransferStates.Complate) {
                retCode = requestResult.DownloadCode;
                return retCode;
            }

            // The upload and the affirm both work on the batch returned by
            // FormatUploadRequestResult, which was built from the center's reply.
            UploadBatch(requestResult);
			retCode = UploadAffirm(requestResult);
			return retCode;
		}

		private void WriteCommFlowDebugLog(StepTypes stepType, string subStep, object reportBody)
		{
            // Logging is skipped when no handler is attached or the body is null, so a null reply
            // from ReportComm is not reported.
            if (OnCommDebugging == null || reportBody == null) return;
            OnCommDebugging(null, stepType, subStep, reportBody);
		}

		#endregion

		#region 文件上传方法。

		/// <summary>
		/// 向中心发送上传请求，并返回协议中生成的编号。
		/// </summary>
		/// <param name="uploadBatch">上传批次。</param>
		/// <returns>中心返回的处理结果。</returns>
		private MBatchInfo UploadRequest(MBatchInfo uploadBatch)
		{
			try
			{
                //向中心端发送请求
				var urlPackage = m_RequestManager.CreateFileUploadRequest(uploadBatch);
				// The request body and the raw reply are logged under the same sub-step text.
				WriteCommFlowDebugLog(StepTypes.SendRequest, Resource.I109, urlPackage.Body);
				string respXml = CommManager.ReportComm(urlPackage);
				WriteCommFlowDebugLog(StepTypes.SendResponse, Resource.I109, respXml);
                //格式化响应数据
				var requestResult = m_ResponseManager.FormatUploadRequestResult(uploadBatch, respXml);
				return requestResult;
			}
            catch (CenterException ex)
            {
                // CenterException passes through unchanged. Any other error becomes
                // Comm, with its message placed in H101.
                throw ex;
            }
            catch (Exception ex)
			{
				var message = string.Format(Resources.H101, ex.Message);
				throw new CenterException(message, ex, ExceptionTypes.Comm);
			}
		}

		/// <summary>
		/// 对批次中所有文件块进行上传操作。
		/// </summary>
		/// <param name="uploadBatch">批次上传模型。</param>
		private void UploadBatch(MBatchInfo uploadBatch)
		{
			try
			{
				switch (uploadBatch.TransferMode)
				{
					// A new BHttpUpload is made for each batch and given the same proxy
					// CommManager uses for the request and affirm messages.
					case TransferModes.Http:
			            {
                            //采用Http方式进行文件块的上传
				              var httpManager = new BHttpUpload();
				              httpManager.Proxy = CommManager.Proxy;
				              httpManager.Start(uploadBatch);
				              break;
                        }
					case TransferModes.Ftp:
						break;
				}
			}
            catch (CenterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
			{
				// Errors other than CenterException are wrapped as Comm, with the batch PhysicsId
				// and the original message placed in H108.
				var message = string.Format(Resources.H108, uploadBatch.PhysicsId, ex.Message);
				throw new CenterException(message, ex, ExceptionTypes.Comm);
			}
		}

		/// <summary>
		/// 向中心端发送服务端确认。
		/// </summary>
		/// <param name="uploadResult"></param>
		private string UploadAffirm(MBatchInfo uploadResult)
        {
			try
			{
				var urlPackage = m_RequestManager.CreateFileUploadAffirm(uploadResult);
				WriteCommFlowDebugLog(StepTypes.SendRequest, Resource.I006, urlPackage.Body);
				var respXml = CommManager.ReportComm(urlPackage);
				// Here the request and the reply are logged under different sub-step texts, unlike
				// the request step.
				WriteCommFlowDebugLog(StepTypes.SendResponse, Resource.I007, respXml);
				// On this path Start returns whatever AnalyseConfirmResult reads from the affirm
				// reply.
				var retCode = m_ResponseManager.AnalyseConfirmResult(respXml);
				return retCode;
			}
			catch (Exception ex)
			{
				// Every failure here, CenterException included, is rewrapped with H102 as
				// Comm.
				var message = string.Format(Resources.H102, ex.Message);
				throw new CenterException(message, ex, ExceptionTypes.Comm);
			}
		}
		#endregion
	}
}
