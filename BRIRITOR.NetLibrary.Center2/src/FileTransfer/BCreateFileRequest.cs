/*
 * Builds the request messages that the center service node exchanges for file upload, download,
 * confirmation and storage query, download, delete and space operations. Each public method passes
 * a lambda to CreateRequestReport, which opens an XML document with Root and Biz elements, lets
 * the lambda write the business fields inside Biz, then closes the document and returns its bytes.
 * The method then Base64-encodes those bytes into BizActionExtend of a new MCenterReport and names
 * the operation in BizActionType. The two private Sub methods write the larger repeating sections
 * for upload and download confirmation.
 */
using System;
using System.IO;


using System.Collections.Generic;
using System.Text;


using BRIRITOR.Common.Security;
using BRIRITOR.Common.Compress;
using BRIRITOR.NetLibrary.Center2.Model;
using BRIRITOR.NetLibrary.Center2.Model.File;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using System.Security.Cryptography;
using System.Xml;

namespace BRIRITOR.NetLibrary.Center2.FileTransfer
{
    /// <summary>
    /// 文件传输的请求报文生成处理。
    /// </summary>
    class BCreateFileRequest
    {


        #region ++ 基本请求报文生成 ++ -------------

        /// <summary>生成文件上传请求报文</summary>
        public MCenterReport CreateFileUploadRequest(MBatchInfo myBatch)
        {
            if (myBatch == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, "生成文件上传请求前,文件批次对象不能为空!");

            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter => {
                // The batch header and one FileInfo element per file go inside Biz, so the XML
                // nesting matches the other requests.
                this.SubCreateUploadReport(myBatch, myWriter);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "FileUpload";
            // Base64 turns the UTF-8 XML bytes into plain text that the report object can carry as
            // a string.
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary>生成文件上传确认请求报文</summary>
        public MCenterReport CreateFileUploadAffirm(MBatchInfo myBatch)
        {
            if (myBatch == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, "生成文件上传请求前,文件批次对象不能为空!");

            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                myWriter.WriteElementString("BatchId", myBatch.BatchId);
                // Enum values are sent as their integer codes, not their names, so a StorageMode
                // whose underlying value is 2 is written as "2".
                myWriter.WriteElementString("StorageMode", ((int)myBatch.StorageMode).ToString());
                myWriter.WriteElementString("DirectLicense", myBatch.DirectLicense);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "FileUploadAffirm";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary>生成文件下载请求报文</summary>
        public MCenterReport CreateFileDownloadRequest(MBatchDownload model)
        {
            if (model == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, "生成文件下载批次时,文件批次对象不能为空!");

            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                myWriter.WriteElementString("DestinationId", model.DestinationId);
                myWriter.WriteElementString("DownloadType", ((int)model.DownloadType).ToString());
                myWriter.WriteElementString("DownloadId", model.DownloadId);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            // BizActionType is the only field that tells the receiver which operation this is; the
            // Base64 body carries the operation's parameters.
            myReport.BizActionType = "FileDownload";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary>生成文件下载确认请求报文</summary>
        public MCenterReport CreateFileDownloadAffirm(MBatchDownload model,List<MBatchResult> myBatchs)
        {
            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                this.SubCreateDownloadAffirm(model, myBatchs, myWriter);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "FileDownloadAffirm";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary> 生成查询报文 </summary>
        public MCenterReport CreateStorageQueryRequest(MStorageQueryParam model)
        {

            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                myWriter.WriteElementString("QueryType", ((int)model.QueryType).ToString());
                myWriter.WriteElementString("SourceApp", model.SourceApp);
                myWriter.WriteElementString("SourceId", model.SourceId);
                // For an AuthInTemp query the SourceId value is sent in the AuthCode element, and
                // model.AuthCode is not used; every other query type sends model.AuthCode.
                if (model.QueryType == StorageQueryTypes.AuthInTemp)
                    myWriter.WriteElementString("AuthCode", model.SourceId);
                else
                    myWriter.WriteElementString("AuthCode", model.AuthCode);
                // These elements are always written. A null string property still produces an
                // empty element, because WriteElementString writes the start and end tags even
                // when it has no value to write.
                myWriter.WriteElementString("PageNo", model.PageNo.ToString());
                myWriter.WriteElementString("PhysicsId", model.PhysicsId);
                myWriter.WriteElementString("BizCode", model.BizCode);
                myWriter.WriteElementString("BizField1", model.BizField1);
                myWriter.WriteElementString("BizField2", model.BizField2);
                myWriter.WriteElementString("BizField3", model.BizField3);
                // DateTime.MinValue means the date was not set, so the element is left out
                // completely. A set date is written as eight digits: year, then month, then day,
                // with no time part.
                if(model.StartDate!=DateTime.MinValue)
                    myWriter.WriteElementString("StartDate", model.StartDate.ToString("yyyyMMdd"));
                if (model.EndDate != DateTime.MinValue)
                    myWriter.WriteElementString("EndDate",model.EndDate.ToString("yyyyMMdd"));
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "StorageQuery";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary> 生成下载报文 </summary>
        public MCenterReport CreateStorageDownloadRequest(MStorageDownloadParam model)
        {
            if (model == null)
                throw new CenterException(ExceptionTypes.ArgumentNull, "生成文件下载请求前,文件下载对象不能为空!");

            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                // The download request uses the same identifying fields as the query except
                // paging, business and date filters; PhysicsId selects the single stored file.
                myWriter.WriteElementString("QueryType", ((int)model.QueryType).ToString());
                myWriter.WriteElementString("SourceApp", model.SourceApp);
                myWriter.WriteElementString("SourceId", model.SourceId);
                myWriter.WriteElementString("AuthCode", model.AuthCode);
                myWriter.WriteElementString("PhysicsId", model.PhysicsId);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "StorageDownload";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary> 生成存储文件删除报文 </summary>
        public MCenterReport CreateStorageDeleteRequest(MStorageDownloadParam model)
        {
            

            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                // Deletion needs only the source application and the physical file id.
                myWriter.WriteElementString("SourceApp", model.SourceApp);
                myWriter.WriteElementString("PhysicsId", model.PhysicsId);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "StorageDelete";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        /// <summary> 生成查询存储桶容量报文 </summary>
        public MCenterReport CreateStorageSpaceRequest(string appType,string accoutName)
        {


            //生成通用报文
            byte[] myFileBytes = CreateRequestReport(myWriter =>
            {
                // The account name is sent in the SourceId element. This is the only business
                // field in the space request.
                myWriter.WriteElementString("SourceId", accoutName);
            });
            //实例化一个
            MCenterReport myReport = new MCenterReport();
            myReport.BizActionType = "StorageSpace";
            myReport.BizActionExtend = Convert.ToBase64String(myFileBytes);
            return myReport;
        }

        #endregion

        #region ++ 底层生成报文 ++ -------------

        /// <summary>创建请求报文</summary>
        private byte[] CreateRequestReport(WriteReportEventHandle callbackMethod)
        {
            //返回参数
            byte[] myReturn = null;
            // The whole document is built in memory, so its size is bounded only by the fields the
            // callback writes.
            using (MemoryStream tMS = new MemoryStream())
            {
                // UTF8Encoding(false) leaves out the byte-order mark, so the returned bytes begin
                // directly with the XML declaration.
                using (XmlTextWriter tWriter = new XmlTextWriter(tMS, new UTF8Encoding(false)))
                {
                    //设置格式
                    tWriter.Namespaces = true;
                    tWriter.Formatting = Formatting.Indented;
                    tWriter.WriteStartDocument();

                    tWriter.WriteStartElement("Root");
                    tWriter.WriteStartElement("Biz");


                    // The callback must write only complete elements. If it leaves an element
                    // open, the two WriteEndElement calls below would close that element and Biz
                    // instead of Biz and Root.
                    callbackMethod(tWriter);

                    // The elements close in reverse order, Biz and then Root, before the document
                    // ends.
                    tWriter.WriteEndElement();
                    tWriter.WriteEndElement();
                    tWriter.WriteEndDocument();
                    // Flushing before Close moves any buffered output into the stream, so ToArray
                    // sees the finished document.
                    tWriter.Flush();
                    tWriter.Close();
                }
                // MemoryStream.ToArray still returns the contents after the writer has closed the
                // underlying stream, so reading the bytes here after the inner using block ends is
                // valid.
                myReturn = tMS.ToArray();
                tMS.Close();
            }
            return myReturn;
        }

        /// <summary>创建上传文件的XML请求报文</summary>
        private void SubCreateUploadReport(MBatchInfo myBatch, XmlTextWriter writer)
        {
            // The batch-level fields are written first in a fixed order, and the FileItems list
            // follows them.
            writer.WriteElementString("MessageId", myBatch.MessageId);
            writer.WriteElementString("SourceApp", myBatch.SourceApp);
            writer.WriteElementString("SourceId", myBatch.SourceId);
            writer.WriteElementString("DestinationApp", myBatch.DestinationApp);
            writer.WriteElementString("DestinationId", myBatch.DestinationId);
            writer.WriteElementString("PhysicsId", myBatch.PhysicsId);
            writer.WriteElementString("BizCode", myBatch.BizCode);
            writer.WriteElementString("ModuleId", myBatch.ModuleId);
            writer.WriteElementString("BizField1", myBatch.BizField1);
            writer.WriteElementString("BizField2", myBatch.BizField2);
            writer.WriteElementString("BizField3", myBatch.BizField3);
            writer.WriteElementString("BatchMd5", myBatch.BatchMd5);
            // ActionType is cast to its integer code, the same as the other enums in these
            // messages.
            writer.WriteElementString("ActionType", ((int)myBatch.ActionType).ToString());

            // When Items is empty, this produces an empty FileItems element instead of leaving it
            // out.
            writer.WriteStartElement("FileItems");

            foreach (MFileInfo item in myBatch.Items)
            {
                writer.WriteStartElement("FileInfo");
                writer.WriteElementString("FileBizId", item.FileBizId);
                writer.WriteElementString("FileName", item.FileName);
                writer.WriteElementString("FileMd5", item.FileMd5);
                writer.WriteElementString("FileSize", item.FileSize.ToString());
                writer.WriteElementString("FileType", ((int)item.FileType).ToString());
                // Booleans are written as lowercase "true"/"false" explicitly. bool.ToString would
                // give "True"/"False", which is not the xsd:boolean form.
                writer.WriteElementString("IsCompressTranfer", item.IsCompressTranfer ? "true" : "false");
                writer.WriteElementString("ReportType", item.ReportType);
                writer.WriteElementString("Attributes", item.Attributes);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>创建 下载确认请求报文</summary>
        private void SubCreateDownloadAffirm(MBatchDownload model, List<MBatchResult> myBatchs,XmlTextWriter writer)
        {

            writer.WriteElementString("DestinationId", model.DestinationId);
            // DeleteFlag applies to the whole confirmation, not to each batch.
            writer.WriteElementString("DeleteFlag", model.DeleteFlag ? "true" : "false");

            // Each MBatchResult becomes one BatchInfo element in list order. An empty list gives
            // an empty BatchItems element.
            writer.WriteStartElement("BatchItems");

            foreach (MBatchResult item in myBatchs)
            {
                writer.WriteStartElement("BatchInfo");
                writer.WriteElementString("BatchId", item.BatchId);
                writer.WriteElementString("IsExcetion", item.IsExcetion?"true":"false");
                writer.WriteElementString("ExecptionDesc", item.ExecptionDesc);
                // StartTime and EndTime use the parameterless ToString, so their text follows the
                // current culture's default date and time pattern.
                writer.WriteElementString("StartTime", item.StartTime.ToString());
                writer.WriteElementString("EndTime",item.EndTime.ToString());
                writer.WriteEndElement();
            }

            // This closes BatchItems; CreateRequestReport then closes Biz and Root after the
            // callback returns.
            writer.WriteEndElement();
        }

        #endregion





    }
}
