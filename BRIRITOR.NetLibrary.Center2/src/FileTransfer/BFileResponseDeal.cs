/*
 * Parses the server's XML reply text into batch, file, block and storage models. Every public
 * method hands the reply to ReadResponseXml, which finds the Response element, checks the result
 * code and only then calls back with that element. Each method's own delegate then fills models
 * through the small ReadNodeTo helpers. These helpers treat a missing element as null or 0.
 * FormatUploadRequestResult differs from the others: it updates the caller's batch in place
 * instead of building new objects.
 */
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.CompilerServices;
namespace BRIRITOR.NetLibrary.Center2.FileTransfer
{
	/// <summary>
	/// Turns the server's XML replies into batch, file, block and storage records. It throws
	/// CenterException with type BizDeal for reported failures and type FormatException for replies missing
	/// required elements.
	/// </summary>
	internal class BFileResponseDeal
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MBatchInfo FormatUploadRequestResult(MBatchInfo uploadBatch, string myResponse)
		{
			this.ReadResponseXml(myResponse, delegate(XmlNode myParentNode)
			{
				uploadBatch.BatchId = this.ReadNodeToString(myParentNode, "BatchInfo/BatchId");
				uploadBatch.Url = this.ReadNodeToString(myParentNode, "Url");
				string stateText = this.ReadNodeToString(myParentNode, "State");
				// Enum.Parse throws on a missing (null) or unknown name. It also accepts numeric
				// text.
				uploadBatch.State = (TransferStates)Enum.Parse(typeof(TransferStates), stateText);
				string transferModeText = this.ReadNodeToString(myParentNode, "TransferMode");
				uploadBatch.TransferMode = (TransferModes)Enum.Parse(typeof(TransferModes), transferModeText);
				uploadBatch.DownloadCode = this.ReadNodeToString(myParentNode, "DownloadCode");
				// A completed batch returns before the file list is read, so Items keeps the files
				// the caller supplied.
				if (uploadBatch.State == TransferStates.Complate)
				{
					return;
				}
				XmlNodeList xmlNodeList = myParentNode.SelectNodes("FileInfo");
				if (xmlNodeList == null)
				{
					throw new CenterException(string.Format(Properties.Resources.H002, "BatchInfo"), ExceptionTypes.FormatException);
				}
				// Items is replaced by the matched files only. For example, if the request held A,
				// B and C and the reply lists B and D, Items becomes [B] with B's id, state and
				// blocks updated.
				uploadBatch.Items = this.ReadFileList(uploadBatch, xmlNodeList);
			});
			return uploadBatch;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AnalyseResult(string myResponse)
		{
			this.ReadResponseXml(myResponse, null);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<MBatchInfo> FormatDownloadRequestResult(string myResponse)
		{
			List<MBatchInfo> myBatchCollection = new List<MBatchInfo>();
			this.ReadResponseXml(myResponse, delegate(XmlNode myParentNode)
			{
				XmlNodeList xmlNodeList = myParentNode.SelectNodes("BatchInfo");
				if (xmlNodeList == null)
				{
					return;
				}
				foreach (XmlNode myParent in xmlNodeList)
				{
					MBatchInfo item = this.ReadBatchInfo(myParent);
					myBatchCollection.Add(item);
				}
			});
			return myBatchCollection;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string AnalyseConfirmResult(string myResponse)
		{
			// Overwritten by the delegate on success. It becomes null, not empty, when the reply
			// has no DownloadCode element.
			string myDownloadCode = string.Empty;
			this.ReadResponseXml(myResponse, delegate(XmlNode myParentNode)
			{
				myDownloadCode = this.ReadNodeToString(myParentNode, "DownloadCode");
			});
			return myDownloadCode;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MStorageCollection FormatStorageQueryResult(string myResponse)
		{
			MStorageCollection myModel = new MStorageCollection();
			this.ReadResponseXml(myResponse, delegate(XmlNode myParentNode)
			{
				// A missing PageNo or PageCount reads as 0 through ReadNodeToInt.
				myModel.PageNo = this.ReadNodeToInt(myParentNode, "PageNo");
				myModel.PageCount = this.ReadNodeToInt(myParentNode, "PageCount");
				XmlNodeList xmlNodeList = myParentNode.SelectNodes("StorageInfo");
				if (xmlNodeList == null)
				{
					throw new CenterException(string.Format(Properties.Resources.H002, "StorageInfo"), ExceptionTypes.FormatException);
				}
				myModel.Items = new List<MStorageInfo>();
				foreach (XmlNode myParent in xmlNodeList)
				{
					MStorageInfo mStorageInfo = new MStorageInfo();
					mStorageInfo.MessageId = this.ReadNodeToString(myParent, "MessageId");
					mStorageInfo.PhysicsId = this.ReadNodeToString(myParent, "PhysicsId");
					mStorageInfo.BizCode = this.ReadNodeToString(myParent, "BizCode");
					mStorageInfo.SourceId = this.ReadNodeToString(myParent, "SourceId");
					mStorageInfo.SourceApp = this.ReadNodeToString(myParent, "SourceApp");
					mStorageInfo.SourceName = this.ReadNodeToString(myParent, "SourceName");
					mStorageInfo.BizField1 = this.ReadNodeToString(myParent, "BizField1");
					mStorageInfo.BizField2 = this.ReadNodeToString(myParent, "BizField2");
					mStorageInfo.BizField3 = this.ReadNodeToString(myParent, "BizField3");
					// Convert.ToDateTime turns a missing CreateDate (null) into DateTime.MinValue.
					// Text that is not a date throws FormatException.
					mStorageInfo.CreateDate = Convert.ToDateTime(this.ReadNodeToString(myParent, "CreateDate"));
					myModel.Items.Add(mStorageInfo);
				}
			});
			return myModel;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MCenterResult ReadResponseXml(string myResponse, ReadXmlEventHandle readReadMethod)
		{
			MCenterResult mCenterResult = new MCenterResult();
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external DTDs and entities in the reply are not fetched.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(myResponse);
			// A TransferMessage root is the normal reply shape. A NetMessage root is always
			// treated as an error whose ResultDesc becomes the exception message.
			XmlNode xmlNode = xmlDocument.SelectSingleNode("TransferMessage/Response");
			if (xmlNode == null)
			{
				xmlNode = xmlDocument.SelectSingleNode("NetMessage/Response");
				if (xmlNode == null)
				{
					throw new CenterException(string.Format(Properties.Resources.H002, "Response"), ExceptionTypes.FormatException);
				}
				string myMessage = this.ReadNodeToString(xmlNode, "ResultDesc");
				throw new CenterException(myMessage, ExceptionTypes.BizDeal);
			}
			mCenterResult.ResultCode = this.ReadNodeToString(xmlNode, "ResultCode");
			mCenterResult.ResultDesc = this.ReadNodeToString(xmlNode, "ResultDesc");
			// DateTime.Parse throws if ResponseDate is absent or not a date, so that element is
			// required even on success.
			mCenterResult.ResponseDate = DateTime.Parse(this.ReadNodeToString(xmlNode, "ResponseDate"));
			mCenterResult.Detail = this.ReadNodeToString(xmlNode, "Detail");
			if (!mCenterResult.IsSuccess)
			{
				throw new CenterException(mCenterResult.ResultDesc, ExceptionTypes.BizDeal);
			}
			if (readReadMethod != null)
			{
				readReadMethod(xmlNode);
			}
			return mCenterResult;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ReadNodeToString(XmlNode myParent, string nodeName)
		{
			XmlNode xmlNode = myParent.SelectSingleNode(nodeName);
			if (xmlNode == null)
			{
				return null;
			}
			return xmlNode.InnerText;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int ReadNodeToInt(XmlNode myParent, string nodeName)
		{
			XmlNode xmlNode = myParent.SelectSingleNode(nodeName);
			if (xmlNode == null)
			{
				return 0;
			}
			return int.Parse(xmlNode.InnerText);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private MBatchInfo ReadBatchInfo(XmlNode myParentNode)
		{
			// ActionType is parsed first, so a missing or unknown value throws before any model is
			// built.
			string actionTypeText = this.ReadNodeToString(myParentNode, "ActionType");
			BatchActionTypes actionType = (BatchActionTypes)Enum.Parse(typeof(BatchActionTypes), actionTypeText);
			MBatchInfo mBatchInfo = new MBatchInfo();
			mBatchInfo.MessageId = this.ReadNodeToString(myParentNode, "MessageId");
			mBatchInfo.SourceApp = this.ReadNodeToString(myParentNode, "SourceApp");
			mBatchInfo.SourceId = this.ReadNodeToString(myParentNode, "SourceId");
			mBatchInfo.DestinationApp = this.ReadNodeToString(myParentNode, "DestinationApp");
			mBatchInfo.DestinationId = this.ReadNodeToString(myParentNode, "DestinationId");
			// The path is resolved below the BatchInfo node passed in, so it reads a
			// BatchInfo/BatchId nested inside it.
			mBatchInfo.BatchId = this.ReadNodeToString(myParentNode, "BatchInfo/BatchId");
			mBatchInfo.PhysicsId = this.ReadNodeToString(myParentNode, "PhysicsId");
			mBatchInfo.BizCode = this.ReadNodeToString(myParentNode, "BizCode");
			mBatchInfo.ModuleId = this.ReadNodeToString(myParentNode, "ModuleId");
			mBatchInfo.BizField1 = this.ReadNodeToString(myParentNode, "BizField1");
			mBatchInfo.BizField2 = this.ReadNodeToString(myParentNode, "BizField2");
			mBatchInfo.BizField3 = this.ReadNodeToString(myParentNode, "BizField3");
			mBatchInfo.ActionType = actionType;
			mBatchInfo.Url = this.ReadNodeToString(myParentNode, "Url");
			string transferModeText = this.ReadNodeToString(myParentNode, "TransferMode");
			mBatchInfo.TransferMode = (TransferModes)Enum.Parse(typeof(TransferModes), transferModeText);
			mBatchInfo.Items = new List<MFileInfo>();
			XmlNodeList xmlNodeList = myParentNode.SelectNodes("FileInfo");
			if (xmlNodeList == null)
			{
				throw new CenterException(string.Format(Properties.Resources.H002, "BatchInfo"), ExceptionTypes.FormatException);
			}
			foreach (XmlNode fileNode in xmlNodeList)
			{
				MFileInfo item = this.ReadFileInfo(fileNode);
				mBatchInfo.Items.Add(item);
			}
			return mBatchInfo;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private MFileInfo ReadFileInfo(XmlNode myParentNode)
		{
			MFileInfo mFileInfo = new MFileInfo();
			mFileInfo.FileId = this.ReadNodeToString(myParentNode, "FileId");
			mFileInfo.FileBizId = this.ReadNodeToString(myParentNode, "FileBizId");
			mFileInfo.FileName = this.ReadNodeToString(myParentNode, "FileName");
			mFileInfo.FileMd5 = this.ReadNodeToString(myParentNode, "FileMd5");
			// FileSize is kept as the raw text, with no numeric parsing.
			mFileInfo.FileSize = this.ReadNodeToString(myParentNode, "FileSize");
			string fileTypeText = this.ReadNodeToString(myParentNode, "FileType");
			mFileInfo.FileType = (FileTypes)Enum.Parse(typeof(FileTypes), fileTypeText);
			string isCompressText = this.ReadNodeToString(myParentNode, "IsCompressTranfer");
			// Only the exact text "1" means compressed. "true", "0", an empty element or a missing
			// element all give false.
			mFileInfo.IsCompressTranfer = (isCompressText == "1");
			mFileInfo.ReportType = this.ReadNodeToString(myParentNode, "ReportType");
			// The FileParam element is stored in the Attributes property.
			mFileInfo.Attributes = this.ReadNodeToString(myParentNode, "FileParam");
			return mFileInfo;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<MFileInfo> ReadFileList(MBatchInfo uploadBatch, XmlNodeList myCollection)
		{
			List<MFileInfo> list = new List<MFileInfo>();
			foreach (XmlNode myParentNode in myCollection)
			{
				string myFileBizId = this.ReadNodeToString(myParentNode, "FileBizId");
				MFileInfo mFileInfo = uploadBatch.Items.Find((MFileInfo myItem) => myItem.FileBizId == myFileBizId);
				if (mFileInfo != null)
				{
					mFileInfo.FileId = this.ReadNodeToString(myParentNode, "FileId");
					string stateText = this.ReadNodeToString(myParentNode, "State");
					mFileInfo.State = (TransferStates)Enum.Parse(typeof(TransferStates), stateText);
					XmlNodeList blockNodes = myParentNode.SelectNodes("Block");
					mFileInfo.Items = this.ReadBlockInfoList(blockNodes);
					list.Add(mFileInfo);
				}
			}
			return list;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<MBlockInfo> ReadBlockInfoList(XmlNodeList myCollection)
		{
			// Returns null rather than an empty list when no Block elements exist, so a file's
			// Items may be null after an upload reply.
			if (myCollection == null || myCollection.Count == 0)
			{
				return null;
			}
			List<MBlockInfo> list = new List<MBlockInfo>();
			foreach (XmlNode myParentNode in myCollection)
			{
				MBlockInfo mBlockInfo = new MBlockInfo();
				mBlockInfo.BlockId = this.ReadNodeToString(myParentNode, "BlockId");
				// A missing StartIndex or EndIndex becomes 0, which is indistinguishable from a
				// real zero index.
				mBlockInfo.StartIndex = this.ReadNodeToInt(myParentNode, "StartIndex");
				mBlockInfo.EndIndex = this.ReadNodeToInt(myParentNode, "EndIndex");
				list.Add(mBlockInfo);
			}
			return list;
		}
	}
}
