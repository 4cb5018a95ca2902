/*
 * Turns XML response text from the center into result models, raising CenterException for
 * malformed or unsuccessful replies. Report receipts go through a DataSet path: ReadXml loads the
 * text, the CenterResponse table supplies the status, and each CenterReceive row's BUFFER is
 * decoded into a report whose body may be GZip-decompressed. Query and authorisation replies go
 * through ReadResponseXml, which checks the status and then hands the CenterResponse node to a
 * delegate that fills a model captured by the caller. The only instance state is the GZip
 * compressor, created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using BRIRITOR.Common.Compress;
using BRIRITOR.NetLibrary.Center2.Model.Auth;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Center2.Model.Storage;
using BRIRITOR.NetLibrary.Center2.Properties;

namespace BRIRITOR.NetLibrary.Center2.Bll
{
    internal class BCenterResponseDeal
    {
        /// <summary>
        /// Created once per instance and used only by CreateReceiveReport, for bodies whose
        /// MESSAGE_FORMAT is exactly GZIP.
        /// </summary>
        private ICompressor m_Compressor;

        public BCenterResponseDeal()
        {
            m_Compressor = CompressorFactory.GetCompressor(BRIRITOR.Common.Compress.CompressorType.GZip);
        }

        #region 公用方法。 GetReportReceiveResult(), GetQueryCount() ...

        public MCenterResult GetReportReceiveResult(string responseText)
        {
            // ReadXml infers table names from element names, so the CenterResponse, CenterReceive
            // and Error tables are looked up by name rather than by position.
            DataSet myDataSet = this.ReadResponseDataSet(responseText);

            DataTable resultTable = myDataSet.Tables["CenterResponse"];
            if (resultTable == null || resultTable.Rows.Count == 0)
            {                    // 解析出错
                // FormatErrorInfo always throws, so ReadResponseResult is only reached when there
                // is at least one CenterResponse row.
                this.FormatErrorInfo(myDataSet, responseText);
            }

            MCenterResult myResult = this.ReadResponseResult(resultTable);
            if (!myResult.IsSuccess)
            {
                // A failed status becomes a BizDeal exception carrying RT_INFO before any
                // CenterReceive row is touched.
                throw new CenterException(myResult.ResultDesc, ExceptionTypes.BizDeal);
            }

            // The list is created before the CenterReceive check, so a successful reply without
            // receipts yields an empty list, not null.
            myResult.Items = new List<MCenterReport>();

            DataTable dataTable = myDataSet.Tables["CenterReceive"];
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return myResult;
            }
            foreach (DataRow dr in dataTable.Rows)
            {
                // A missing value (DBNull) also converts to an empty string, so rows with an empty
                // or null BUFFER are skipped rather than decoded.
                if (String.IsNullOrEmpty(dr["BUFFER"].ToString()))
                {
                    continue;
                }
                MCenterReport myReport = this.CreateReceiveReport(dr);
                myResult.Items.Add(myReport);
            }
            return myResult;
        }

        public int GetQueryCount(string responseText)
        {
            // Captured by the delegate. It stays 0 when TOTAL_COUNT is absent, and the delegate
            // runs only after ReadResponseXml has confirmed success.
            int myTotalCount = 0;
            MCenterResult myResult = this.ReadResponseXml(responseText, delegate(XmlNode myParentNode)
            {
                myTotalCount = this.ReadNodeToInt(myParentNode, "TOTAL_COUNT");
            });
            return myTotalCount;
        }

        public MStorageCollection GetTempQueryResult(string responseText)
        {
            MStorageCollection myModel = new MStorageCollection();
            MCenterResult myResult = this.ReadResponseXml(responseText, delegate(XmlNode myParentNode)
            {
                // 分页功能。
                myModel.PageNo = this.ReadNodeToInt(myParentNode, "PAGE_NO");
                // An absent PAGE_NO or PAGE_COUNT reads as 0, while non-numeric text makes
                // int.Parse throw.
                myModel.PageCount = this.ReadNodeToInt(myParentNode, "PAGE_COUNT");

                // 格式数据。
                XmlNodeList messageList = myParentNode.SelectNodes("MESSAGE");
                if (messageList == null)
                {
                    throw new CenterException(String.Format(Resources.H002, "MESSAGE"), ExceptionTypes.FormatException);
                }
                myModel.Items = new List<MStorageInfo>();
                foreach (XmlNode myNode in messageList)
                {
                    MStorageInfo myInfo = new MStorageInfo();
                    myInfo.MessageId = this.ReadNodeToString(myNode, "MESSAGE_ID");
                    myInfo.PhysicsId = this.ReadNodeToString(myNode, "PHYSICS_ID");
                    myInfo.BizCode = this.ReadNodeToString(myNode, "BIZ_CODE");
                    myInfo.ModuleId = this.ReadNodeToString(myNode, "MODULE_ID");
                    myInfo.SourceId = this.ReadNodeToString(myNode, "SOURCE_ID");
                    myInfo.SourceApp = this.ReadNodeToString(myNode, "SOURCE_APP");
                    myInfo.SourceName = this.ReadNodeToString(myNode, "SOURCE_NAME");
                    myInfo.ReportType = this.ReadNodeToString(myNode, "REPORT_TYPE");
                    myInfo.BizField1 = this.ReadNodeToString(myNode, "BIZ_FIELD1");
                    myInfo.BizField2 = this.ReadNodeToString(myNode, "BIZ_FIELD2");
                    myInfo.BizField3 = this.ReadNodeToString(myNode, "BIZ_FIELD3");
                    // A missing CREATE_DATE gives a null string, which Convert.ToDateTime turns
                    // into DateTime.MinValue. Unparseable text throws FormatException.
                    myInfo.CreateDate = Convert.ToDateTime(this.ReadNodeToString(myNode, "CREATE_DATE"));
                    myInfo.Remark = this.ReadNodeToString(myNode, "REMARK");
                    myModel.Items.Add(myInfo);
                }
            });
            return myModel;
        }

        public List<MBizAuthInfo> FormatAuthQueryResult(string myResponse)
        {
            List<MBizAuthInfo> myCollect = new List<MBizAuthInfo>();
            MCenterResult myResult = this.ReadResponseXml(myResponse, delegate(XmlNode myParentNode)
            {
                // Each LIST child of the response node becomes one MBizAuthInfo, kept in document
                // order.
                XmlNodeList myNodeList = myParentNode.SelectNodes("LIST");
                if (myNodeList == null)
                {
                    throw new CenterException(String.Format(Resources.H002, "LIST"), ExceptionTypes.FormatException);
                }

                foreach (XmlNode myNode in myNodeList)
                {
                    MBizAuthInfo myInfo = new MBizAuthInfo();
                    myInfo.AuthId = this.ReadNodeToString(myNode, "AUTH_ID");
                    myInfo.DestinationId = this.ReadNodeToString(myNode, "DESTINATION_ID");
                    myInfo.DestinationName = this.ReadNodeToString(myNode, "DESTINATION_NAME");
                    // As with CREATE_DATE, a missing AUTH_TIME becomes DateTime.MinValue.
                    myInfo.AuthTime = Convert.ToDateTime(this.ReadNodeToString(myNode, "AUTH_TIME"));
                    myInfo.Remark = this.ReadNodeToString(myNode, "REMARK");
                    myCollect.Add(myInfo);
                }
            });
            return myCollect;
        }

        #endregion

        #region 私有方法。 ReadResponseDataSet(), FormatErrorInfo(), ReadResponseResult()...

        private DataSet ReadResponseDataSet(string responseTesxt)
        {
            using (StringReader myReader = new StringReader(responseTesxt))
            {
                DataSet myDataSet = new DataSet();
                XmlTextReader myXmlReader = new XmlTextReader(myReader);
                // With no resolver, ReadXml does not fetch external DTDs or entities referenced by
                // the text.
                myXmlReader.XmlResolver = null;
                myDataSet.ReadXml(myXmlReader);
                myReader.Close();
                return myDataSet;
            }
        }

        /// <summary>
        /// Never returns normally. Without an Error table, the whole response text goes into a
        /// FormatException message. Otherwise, the first Error row's RT_INFO becomes a BizDeal
        /// exception.
        /// </summary>
        private void FormatErrorInfo(DataSet myDataSet, string responseText)
        {
            DataTable myTable = myDataSet.Tables["Error"];
            if (myTable == null || myTable.Rows.Count == 0)
            {
                throw new CenterException(String.Format(Resources.H005, responseText), ExceptionTypes.FormatException);
            }
            String myCode = myTable.Rows[0]["RT_CODE"].ToString();
            String myDesc = myTable.Rows[0]["RT_INFO"].ToString();
            throw new CenterException(myDesc, ExceptionTypes.BizDeal);
        }

        /// <summary>
        /// 解析响应为 Xml 格式的数据。
        /// </summary>
        internal MCenterResult ReadResponseXml(string myResponse, ReadXmlEventHandle readReadMethod)
        {
            MCenterResult myResult = new MCenterResult();

            XmlDocument myDoc = new XmlDocument();
            myDoc.XmlResolver = null;
            // Text that is not well-formed makes LoadXml throw XmlException, which is not wrapped
            // in CenterException.
            myDoc.LoadXml(myResponse);
            // Only a root element named CenterResponse or Error is accepted. Any other root raises
            // the FormatException type.
            XmlNode mySource = myDoc.SelectSingleNode("CenterResponse");
            if (mySource == null)
            {
                mySource = myDoc.SelectSingleNode("Error");
                if (mySource == null)
                {
                    throw new CenterException(String.Format(Resources.H002, "CenterResponse"), ExceptionTypes.FormatException);
                }
                String myDesc = this.ReadNodeToString(mySource, "RT_INFO");
                throw new CenterException(myDesc, ExceptionTypes.BizDeal);
            }

            myResult.ResultCode = this.ReadNodeToString(mySource, "RT_CODE");
            myResult.ResultDesc = this.ReadNodeToString(mySource, "RT_INFO");
            // RT_TIME is required. If it is absent, DateTime.Parse receives null and throws
            // ArgumentNullException.
            myResult.ResponseDate = DateTime.Parse(this.ReadNodeToString(mySource, "RT_TIME"));

            myResult.Detail = this.ReadNodeToString(mySource, "DETAIL");

            // The status check comes before the delegate call, so callbacks only ever see
            // successful responses and need not check the status themselves.
            if (!myResult.IsSuccess)
            {
                throw new CenterException(myResult.ResultDesc, ExceptionTypes.BizDeal);
            }

            // A null delegate is allowed, and the caller then gets only the parsed status.
            if (readReadMethod != null)
                readReadMethod(mySource);

            return myResult;
        }

        #region 读取节点值的方法 ReadNodeToString() ReadNodeToInt()

        /// <summary>
        /// Returns null when the child is missing and an empty string when it exists but is empty.
        /// For example, on &lt;R&gt;&lt;A/&gt;&lt;/R&gt;, "A" gives "" and "B" gives null.
        /// </summary>
        protected string ReadNodeToString(XmlNode myParent, string nodeName)
        {
            XmlNode @select = myParent.SelectSingleNode(nodeName);
            if (@select == null) return null;
            return @select.InnerText;
        }

        /// <summary>
        /// A missing child yields 0. An empty or non-numeric child makes int.Parse throw
        /// FormatException, and a value beyond Int32 throws OverflowException; "42" gives 42.
        /// </summary>
        protected int ReadNodeToInt(XmlNode myParent, string nodeName)
        {
            XmlNode @select = myParent.SelectSingleNode(nodeName);
            if (@select == null) return 0;
            int @int = int.Parse(@select.InnerText);
            return @int;
        }

        #endregion

        /// <summary>
        /// Reads only row 0, and the caller guarantees such a row exists. RT_CODE, RT_INFO and
        /// RT_TIME columns must be present or the DataRow indexer throws. DETAIL is optional, and
        /// Detail is left unset without it.
        /// </summary>
        private MCenterResult ReadResponseResult(DataTable myTable)
        {
            MCenterResult myResult = new MCenterResult();
            myResult.ResultCode = myTable.Rows[0]["RT_CODE"].ToString();
            myResult.ResultDesc = myTable.Rows[0]["RT_INFO"].ToString();
            myResult.ResponseDate = DateTime.Parse(myTable.Rows[0]["RT_TIME"].ToString());

            if (myTable.Columns.Contains("DETAIL"))
                myResult.Detail = myTable.Rows[0]["DETAIL"].ToString();

            return myResult;
        }

        private MCenterReport CreateReceiveReport(DataRow myRow)
        {
            // BUFFER holds Base64 of UTF-8 text. Invalid Base64 makes Convert throw
            // FormatException.
            byte[] contentBuffer = Convert.FromBase64String(myRow["BUFFER"].ToString());
            string receiveBuffer = Encoding.UTF8.GetString(contentBuffer);
            // The decoded BUFFER is itself an XML document whose MESSAGE element carries the
            // report header and, in BODY, the report body.
            DataSet myDataSet = this.ReadResponseDataSet(receiveBuffer);

            // Only the first MESSAGE row is read, and any further rows are ignored.
            DataTable resultTable = myDataSet.Tables["MESSAGE"];
            if (resultTable == null || resultTable.Rows.Count == 0)
            {
                throw new CenterException(String.Format(Resources.H002, "MESSAGE"), ExceptionTypes.FormatException);
            }

            MCenterReport myReport = new MCenterReport();
            myReport.MessageId = resultTable.Rows[0]["MESSAGE_ID"].ToString();
            myReport.MessageFormat = resultTable.Rows[0]["MESSAGE_FORMAT"].ToString();
            myReport.SourceId = resultTable.Rows[0]["SOURCE_ID"].ToString();
            myReport.SourceApp = resultTable.Rows[0]["SOURCE_APP"].ToString();
            myReport.DestinationId = resultTable.Rows[0]["DESTINATION_ID"].ToString();
            myReport.DestinationApp = resultTable.Rows[0]["DESTINATION_APP"].ToString();
            // PHYSICS_ID, BIZ_CODE, MODULE_ID, MESSAGE_TYPE, PRE_MESSAGE_ID and ORI_MESSAGE_ID are
            // optional and guarded by Columns.Contains. Every other column read here must exist or
            // the indexer throws ArgumentException.
            if (resultTable.Columns.Contains("PHYSICS_ID"))
                myReport.PhysicsId = resultTable.Rows[0]["PHYSICS_ID"].ToString();
            if (resultTable.Columns.Contains("BIZ_CODE"))
                myReport.BizCode = resultTable.Rows[0]["BIZ_CODE"].ToString();
            myReport.ReportType = resultTable.Rows[0]["REPORT_TYPE"].ToString();
            if (resultTable.Columns.Contains("MODULE_ID"))
                myReport.ModuleId = resultTable.Rows[0]["MODULE_ID"].ToString();
            // Parsing ignores case, so a member name matches in any casing. A name not in
            // DataActionTypes throws ArgumentException.
            myReport.ActionType = (DataActionTypes)Enum.Parse(typeof(DataActionTypes), resultTable.Rows[0]["ACTION_TYPE"].ToString(), true);
            myReport.BizField1 = resultTable.Rows[0]["BIZ_FIELD1"].ToString();
            myReport.BizField2 = resultTable.Rows[0]["BIZ_FIELD2"].ToString();
            myReport.BizField3 = resultTable.Rows[0]["BIZ_FIELD3"].ToString();

            if (resultTable.Columns.Contains("MESSAGE_TYPE"))
                myReport.MessageType = resultTable.Rows[0]["MESSAGE_TYPE"].ToString();
            if (resultTable.Columns.Contains("PRE_MESSAGE_ID"))
                myReport.PreMessageId = resultTable.Rows[0]["PRE_MESSAGE_ID"].ToString();
            if (resultTable.Columns.Contains("ORI_MESSAGE_ID"))
                myReport.OriMessageId = resultTable.Rows[0]["ORI_MESSAGE_ID"].ToString();

            string body = resultTable.Rows[0]["BODY"].ToString();
            // The comparison is exact and case-sensitive. A GZIP body is Base64 of the compressed
            // bytes; any other format, for example "gzip", is kept as the UTF-8 bytes of its text.
            if (myReport.MessageFormat == "GZIP")
                myReport.Body = m_Compressor.DeCompress(Convert.FromBase64String(body));
            else
                myReport.Body = Encoding.UTF8.GetBytes(body);

            return myReport;
        }

        #endregion
    }
}
