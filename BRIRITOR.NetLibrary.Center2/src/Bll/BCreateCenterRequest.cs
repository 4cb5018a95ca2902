/*
 * Builds the XML request bodies sent to the center. Every public method passes a writer callback
 * to CreateRequestReport, which wraps whatever the callback writes in protocol and params elements
 * and returns the document as UTF-8 bytes with no byte-order mark. The send, receive, delete and
 * custom builders first write the shared version and head verification block through
 * CreateVerifyInfo, then a Messages list, and return the bytes as the body of an MHttpMessage.
 * Per-message headers come from CreateBase64Header, which builds them as separate XML documents
 * and embeds them as Base64 text. The temp-storage and authorization builders instead return a new
 * MCenterReport whose BizActionExtend holds their whole XML as Base64; all but the download
 * builder also set a fixed BizActionType string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BRIRITOR.Common.Compress;
using BRIRITOR.NetLibrary.Center2.Model.Report;
using BRIRITOR.NetLibrary.Http;

namespace BRIRITOR.NetLibrary.Center2.Bll
{
    /// <summary>
    /// 创建请求
    /// </summary>
    internal class BCreateCenterRequest
    {
        #region 构造函数

        /// <summary>
        /// GZip compressor obtained once per instance in the constructor and used only by
        /// CreateSendReportRequest, for messages whose format equals Constant.MessageFormat.Binary.
        /// </summary>
        private ICompressor m_Compressor;//压缩

        public BCreateCenterRequest()
        {
            m_Compressor = CompressorFactory.GetCompressor(CompressorType.GZip);
        }
        #endregion

        #region CreateSendReportRequest(创建发送消息的请求)
        /// <summary>
        /// 创建发送消息的请求
        /// </summary>
        /// <returns></returns>
        public MHttpMessage CreateSendReportRequest(ReportMessager myMessager, MCenterReport[] messageList)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // The verification block is written first, as siblings of Messages directly under
                // params. CreateRequestReport has already opened protocol and params around this
                // callback, so nothing here opens them again.
                this.CreateVerifyInfo(myWriter, myMessager);
                myWriter.WriteStartElement("Messages");

                // Writes one message element per report, in array order. An empty array still
                // produces an empty Messages element, while a null array throws as soon as the
                // foreach starts.
                foreach (MCenterReport myMessage in messageList)
                {
                    myWriter.WriteStartElement("message");
                    myWriter.WriteElementString("actionType", myMessage.BizActionType);
                    myWriter.WriteElementString("actionExtend", myMessage.BizActionExtend);

                    //创建包头公共部分
                    string myOutHeader = this.CreateBase64Header(myMessager, myMessage);
                    // The header is a complete XML document of its own, Base64-encoded so it sits
                    // in outHeader as plain text rather than as nested markup. The receiving side
                    // must decode it separately from the outer document.
                    myWriter.WriteElementString("outHeader", myOutHeader);

                    // Binary bodies go through GZip and then Base64 so that arbitrary bytes
                    // survive inside XML. Any other format is treated as UTF-8 text. Base64 output
                    // is four characters per three input bytes, rounded up, so 30 compressed bytes
                    // become 40 characters.
                    if (myMessage.MessageFormat == Constant.MessageFormat.Binary)
                    {
                        //压缩
                        byte[] compressed = m_Compressor.Compress(myMessage.Body);
                        myWriter.WriteElementString("outBody", Convert.ToBase64String(compressed));
                    }
                    else
                    {
                        // Non-binary bodies are decoded as UTF-8 and written inside CDATA, so
                        // characters such as < and & need no escaping. XmlTextWriter throws if the
                        // text itself contains the sequence ]]>.
                        myWriter.WriteStartElement("outBody");
                        myWriter.WriteCData(Encoding.UTF8.GetString(myMessage.Body));
                        myWriter.WriteEndElement();
                    }

                    // Closes this message. The WriteEndElement after the loop closes Messages, so
                    // every start written above must be matched here for the nesting to stay
                    // correct.
                    myWriter.WriteEndElement();

                }
                myWriter.WriteEndElement();
            });
            //http包装
            MHttpMessage httpMessage = new MHttpMessage();
            // Only Body is assigned; every other member of the MHttpMessage keeps the value a new
            // instance has.
            httpMessage.Body = xmlContext;
            return httpMessage;
        }

        #endregion

        #region CreateReceiveReportRequest(创建接收消息的请求)
        /// <summary>
        /// 创建接收消息的请求
        /// </summary>
        /// <returns></returns>
        public MHttpMessage CreateReceiveReportRequest(ReportMessager myMessager, MCenterQuery[] paramList)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // Receive requests carry routing and business filter fields instead of a body.
                // String properties are passed straight to WriteElementString without null checks.
                this.CreateVerifyInfo(myWriter, myMessager);
                myWriter.WriteStartElement("Messages");
                foreach (MCenterQuery mParam in paramList)
                {
                    myWriter.WriteStartElement("message");
                    myWriter.WriteElementString("sourceId", mParam.SourceId);
                    myWriter.WriteElementString("sourceApp", mParam.SourceApp);
                    myWriter.WriteElementString("destinationId", mParam.DestinationId);
                    myWriter.WriteElementString("destinationApp", mParam.DestinationApp);
                    myWriter.WriteElementString("reportType", mParam.ReportType);
                    myWriter.WriteElementString("bizField1", mParam.BizField1);
                    myWriter.WriteElementString("bizField2", mParam.BizField2);
                    myWriter.WriteElementString("bizField3", mParam.BizField3);

                    // DateTime.MinValue marks an unset bound. It is sent as an empty startDate
                    // element rather than omitted, so startDate and endDate are present in every
                    // message. Set dates use a four-digit year, two-digit month and day, and
                    // 24-hour time to the second.
                    if (mParam.StartDate == DateTime.MinValue)
                        myWriter.WriteElementString("startDate", "");
                    else
                        myWriter.WriteElementString("startDate",
                                                    mParam.StartDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    if (mParam.EndDate == DateTime.MinValue)
                        myWriter.WriteElementString("endDate", "");
                    else
                        myWriter.WriteElementString("endDate",
                                                    mParam.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    // transMessages is written only when TransItems is non-null and has at least
                    // one item; otherwise the element is left out entirely.
                    if (mParam.TransItems != null && mParam.TransItems.Count > 0)
                    {
                        myWriter.WriteStartElement("transMessages");
                        foreach (MTransMessage mTransMessage in mParam.TransItems)
                        {
                            myWriter.WriteStartElement("transMessage");

                            // VerifyType is cast to int and written as its decimal number, not as
                            // its enum name.
                            myWriter.WriteElementString("verifyType", ((int)mTransMessage.VerifyType).ToString());
                            myWriter.WriteElementString("verifyAccount", mTransMessage.VerifyAccount);
                            myWriter.WriteElementString("verifyPassword", mTransMessage.VerifyPassword);
                            myWriter.WriteElementString("otherInfo", mTransMessage.OtherInfo);

                            myWriter.WriteEndElement();
                        }

                        myWriter.WriteEndElement();
                    }

                    myWriter.WriteEndElement();
                }
                myWriter.WriteEndElement();
            });
            //http包装
            MHttpMessage httpMessage = new MHttpMessage();
            httpMessage.Body = xmlContext;
            return httpMessage;
        }

        #endregion

        #region CreateDeleteReportRequest(创建删除的请求)
        /// <summary>
        /// 创建删除消息的请求
        /// </summary>
        /// <returns></returns>
        public MHttpMessage CreateDeleteReportRequest(ReportMessager myMessager, List<MCenterDelete> paramList)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                this.CreateVerifyInfo(myWriter, myMessager);
                myWriter.WriteStartElement("Messages");
                // Each delete entry names the source and destination plus messageIds as a single
                // string. That string is written exactly as given, with no splitting or checking
                // here.
                foreach (MCenterDelete mParam in paramList)
                {
                    myWriter.WriteStartElement("message");
                    myWriter.WriteElementString("sourceId", mParam.SourceId);
                    myWriter.WriteElementString("sourceApp", mParam.SourceApp);
                    myWriter.WriteElementString("destinationId", mParam.DestinationId);
                    myWriter.WriteElementString("destinationApp", mParam.DestinationApp);
                    myWriter.WriteElementString("messageIds", mParam.MessageIds);
                    myWriter.WriteEndElement();
                }
                myWriter.WriteEndElement();
            });
            //http包装
            MHttpMessage httpMessage = new MHttpMessage();
            httpMessage.Body = xmlContext;
            return httpMessage;
        }

        #endregion

        #region CreateCustomParams(创建自定义消息)
        /// <summary>
        /// 自定义业务请求
        /// </summary>
        /// <returns></returns>
        public MHttpMessage CreateCustomParams(ReportMessager myMessager, MCenterReport myMessage)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
                                                             {
                                                                 // Uses the same layout as one send message but
                                                                 // always writes exactly one message with an empty
                                                                 // outBody, so myMessage.Body is never read.
                                                                 this.CreateVerifyInfo(myWriter, myMessager);
                                                                 myWriter.WriteStartElement("Messages");
                                                                 myWriter.WriteStartElement("message");//固定上报格式 为配置文件中的消息标签，看自定义接口需求
                                                                 myWriter.WriteElementString("actionType", myMessage.BizActionType);
                                                                 myWriter.WriteElementString("actionExtend", myMessage.BizActionExtend);

                                                                 //创建包头公共部分
                                                                 string myOutHeader = this.CreateBase64Header(myMessager, myMessage);
                                                                 myWriter.WriteElementString("outHeader", myOutHeader);

                                                                 //空节点
                                                                 myWriter.WriteElementString("outBody", "");
                                                                 myWriter.WriteEndElement();
                                                                 // Closes message, then Messages; CreateRequestReport
                                                                 // closes params and protocol after this callback
                                                                 // returns.
                                                                 myWriter.WriteEndElement();
                                                             });
            //http包装
            MHttpMessage httpMessage = new MHttpMessage();
            httpMessage.Body = xmlContext;
            return httpMessage;
        }

        #endregion
        #region CreateQueryTempRequest(创建查询临时存储)
        /// <summary>
        /// 创建查询临时存储
        /// </summary>
        /// <returns></returns>
        public MCenterReport CreateQueryTempRequest(Model.Storage.MStorageQueryParam model)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // queryType and recordState are written from GetHashCode of their values, as
                // decimal text. These elements sit directly under params, with no verification
                // block or Messages wrapper.
                myWriter.WriteElementString("queryType", model.QueryType.GetHashCode().ToString());
                myWriter.WriteElementString("sourceApp", model.SourceApp);
                myWriter.WriteElementString("sourceId", model.SourceId);
                // For AuthInTemp queries the authCode element carries SourceId; for every other
                // query type it carries AuthCode.
                if (model.QueryType == Model.Storage.StorageQueryTypes.AuthInTemp)
                    myWriter.WriteElementString("authCode", model.SourceId);
                else
                myWriter.WriteElementString("authCode", model.AuthCode);
                // PageNo is written with its default ToString, with no range check here.
                myWriter.WriteElementString("pageNo", model.PageNo.ToString());
                myWriter.WriteElementString("recordState", model.RecordState.GetHashCode().ToString());

                myWriter.WriteElementString("reportType", model.ReportType);
                myWriter.WriteElementString("physicsId", model.PhysicsId);
                myWriter.WriteElementString("moduleId", model.ModuleId);
                myWriter.WriteElementString("bizCode", model.BizCode);
                myWriter.WriteElementString("bizField1", model.BizField1);
                myWriter.WriteElementString("bizField2", model.BizField2);
                myWriter.WriteElementString("bizField3", model.BizField3);
                // Unlike the receive request, an unset date (DateTime.MinValue) is left out of
                // this document rather than written empty.
                if (model.StartDate != DateTime.MinValue)
                    myWriter.WriteElementString("startDate", model.StartDate.ToString("yyyy-MM-dd HH:mm:ss"));
                if (model.EndDate != DateTime.MinValue)
                    myWriter.WriteElementString("endDate", model.EndDate.ToString("yyyy-MM-dd HH:mm:ss"));
            });
            //http包装
            MCenterReport httpMessage = new MCenterReport();
            // Returns a report, not an HTTP message. BizActionExtend holds the Base64 of the whole
            // XML document built above, including the declaration and the protocol and params
            // wrapper.
            httpMessage.BizActionType = "556";
            httpMessage.BizActionExtend = Convert.ToBase64String(xmlContext);
            return httpMessage;
        }

        #endregion

        #region CreateDownloadTempRequest(创建下载临时存储)
        /// <summary>
        /// 创建下载临时存储
        /// </summary>
        /// <returns></returns>
        public MCenterReport CreateDownloadTempRequest(Model.Storage.MStorageDownloadParam model)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // Carries five fields: the query type as GetHashCode text, the source app and id,
                // authCode and physicsId. Unlike the query builder, authCode always comes from
                // AuthCode.
                myWriter.WriteElementString("queryType", model.QueryType.GetHashCode().ToString());
                myWriter.WriteElementString("sourceApp", model.SourceApp);
                myWriter.WriteElementString("sourceId", model.SourceId);
                myWriter.WriteElementString("authCode", model.AuthCode);
                myWriter.WriteElementString("physicsId", model.PhysicsId);
            });
            //http包装
            MCenterReport httpMessage = new MCenterReport();
            httpMessage.BizActionExtend = Convert.ToBase64String(xmlContext);
            return httpMessage;
        }

        #endregion

        #region CreateAuthRequest(创建授权请求)
        /// <summary>
        /// 创建授权请求
        /// </summary>
        /// <returns></returns>
        public MCenterReport CreateAuthRequest(Model.Auth.MBizAuthInfo model)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // The authorization fields are written flat under params. AuthApp goes through
                // ToString, so its text form, not a numeric code, is what gets sent.
                myWriter.WriteElementString("authApp", model.AuthApp.ToString());
                myWriter.WriteElementString("sourceId", model.SourceId);
                myWriter.WriteElementString("sourceApp", model.SourceApp);
                myWriter.WriteElementString("destinationId", model.DestinationId);
                myWriter.WriteElementString("destinationName", model.DestinationName);
                // AuthTime is always written and formatted, with no DateTime.MinValue check,
                // unlike the date fields in the query builders.
                myWriter.WriteElementString("authTime", model.AuthTime.ToString("yyyy-MM-dd HH:mm:ss"));
                myWriter.WriteElementString("remark", model.Remark);
            });
            //http包装
            MCenterReport httpMessage = new MCenterReport();
            // The XML goes Base64-encoded into BizActionExtend under a fixed action type string.
            httpMessage.BizActionType = "592";
            httpMessage.BizActionExtend = Convert.ToBase64String(xmlContext);
            return httpMessage;
        }

        #endregion

        #region CreateAuthQueryRequest(创建授权查询请求)
        /// <summary>
        /// 授权查询请求
        /// </summary>
        /// <returns></returns>
        public MCenterReport CreateAuthQueryRequest(Model.Auth.MBizAuthParam model)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // Queries by authApp, sourceId and sourceApp only; no destination or time filters
                // are sent.
                myWriter.WriteElementString("authApp", model.AuthApp.ToString());
                myWriter.WriteElementString("sourceId", model.SourceId);
                myWriter.WriteElementString("sourceApp", model.SourceApp);
            });
            //http包装
            MCenterReport httpMessage = new MCenterReport();
            // Same packaging as the other authorization builders, with its own fixed action type
            // string.
            httpMessage.BizActionType = "618";
            httpMessage.BizActionExtend = Convert.ToBase64String(xmlContext);
            return httpMessage;
        }

        #endregion
        #region CreateAuthDeleteRequest(删除指定的授权信息)
        /// <summary>
        /// 删除指定的授权信息
        /// </summary>
        /// <returns></returns>
        public MCenterReport CreateAuthDeleteRequest(string authId, Model.Auth.AuthApps authApp)
        {
            //xml部分
            byte[] xmlContext = this.CreateRequestReport(delegate(XmlTextWriter myWriter)
            {
                // This callback opens its own params and param pair. Inside the wrapper, the
                // document therefore reads protocol, params, params, param.
                myWriter.WriteStartElement("params");
                myWriter.WriteStartElement("param");
                myWriter.WriteElementString("authApp", authApp.ToString());
                myWriter.WriteElementString("authId", authId);
                myWriter.WriteEndElement();
                myWriter.WriteEndElement();
            });
            //http包装
            MCenterReport httpMessage = new MCenterReport();
            // The authId and authApp pair goes Base64-encoded into BizActionExtend under its own
            // fixed action type string.
            httpMessage.BizActionType = "654";
            httpMessage.BizActionExtend = Convert.ToBase64String(xmlContext);
            return httpMessage;
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 创建请求报文
        /// </summary>
        /// <param name="callbackMethod"></param>
        /// <returns></returns>
        private byte[] CreateRequestReport(WriteReportEventHandle callbackMethod)
        {
            // Despite its name, this holds the raw XML bytes, neither compressed nor
            // Base64-encoded; callers encode them as needed.
            byte[] base64stream = null;

            //编码转换
            using (MemoryStream encodingmstream = new MemoryStream())
            {
                // UTF8Encoding(false) omits the byte-order mark, so the bytes begin directly with
                // the XML declaration. Indented formatting adds line breaks and indentation, which
                // become part of the payload.
                using (XmlTextWriter encodingxmlWriter = new XmlTextWriter(encodingmstream, new UTF8Encoding(false)))
                {
                    encodingxmlWriter.Namespaces = true;
                    encodingxmlWriter.Formatting = Formatting.Indented;

                    // WriteStartDocument emits the XML declaration before any element; it must
                    // come before the root is opened.
                    encodingxmlWriter.WriteStartDocument();

                    encodingxmlWriter.WriteStartElement("protocol");//协议主体
                    encodingxmlWriter.WriteStartElement("params");//协议主体

                    // The callback writes the request-specific content inside params. It must
                    // close every element it opens, or the two WriteEndElement calls below close
                    // the wrong elements.
                    callbackMethod(encodingxmlWriter);

                    encodingxmlWriter.WriteEndElement();
                    encodingxmlWriter.WriteEndElement();

                    // WriteEndDocument closes any elements still open, and Flush pushes buffered
                    // text into the memory stream before it is read.
                    encodingxmlWriter.WriteEndDocument();
                    encodingxmlWriter.Flush();
                    // Closing the writer also closes the MemoryStream. MemoryStream.ToArray still
                    // returns its contents after closing, which is why the read below works.
                    encodingxmlWriter.Close();
                }
                //未压缩数据
                base64stream = encodingmstream.ToArray();
                encodingmstream.Close();
            }

            // Returns null only if an exception escaped earlier; otherwise it is the full
            // document.
            return base64stream;
        }
        /// <summary>
        /// 商验主体信息头(公共)
        /// </summary>
        /// <param name="myWriter"></param>
        /// <param name="myMessager"></param>
        private void CreateVerifyInfo(XmlTextWriter myWriter, ReportMessager myMessager)
        {
            //可信主体消息头
            myWriter.WriteElementString("version", myMessager.CommAuth.ReportVersion);
            // version is written before head. head holds the sender identity, request type and
            // ticket, all taken from CommAuth.
            myWriter.WriteStartElement("head");
            myWriter.WriteElementString("appKey", myMessager.CommAuth.Sender);
            myWriter.WriteElementString("sourceType", myMessager.CommAuth.SourceType);
            myWriter.WriteElementString("requestType", myMessager.CommAuth.RequestType);
            myWriter.WriteElementString("entBizId", myMessager.CommAuth.EntBizId);
            // GetTicket is called once for each request built, so each request carries whatever
            // ticket that call returns.
            myWriter.WriteElementString("sendTicket", myMessager.CommAuth.GetTicket());
            // SendTime is formatted the same way as the other dates, with four-digit year and
            // 24-hour time to the second.
            myWriter.WriteElementString("sendTime", myMessager.CommAuth.SendTime.ToString("yyyy-MM-dd HH:mm:ss"));
            myWriter.WriteEndElement();
        }

        /// <summary>
        /// 公共报文Base64
        /// </summary>
        /// <param name="myMessager"></param>
        /// <param name="myModel"></param>
        /// <returns></returns>
        private string CreateBase64Header(ReportMessager myMessager, MCenterReport myModel)
        {
            byte[] base64stream = null;
            //报文公共部分主体
            using (MemoryStream mstream = new MemoryStream())
            {
                // Built like the document in CreateRequestReport, with the same encoding and
                // formatting, but with head directly under protocol. Because it is a separate
                // document, it carries its own XML declaration before it is Base64-encoded.
                using (XmlTextWriter xmlWriter = new XmlTextWriter(mstream, new UTF8Encoding(false)))
                {
                    xmlWriter.Namespaces = true;
                    xmlWriter.Formatting = Formatting.Indented;

                    xmlWriter.WriteStartDocument();

                    xmlWriter.WriteStartElement("protocol");//协议主体
                    xmlWriter.WriteStartElement("head");

                    xmlWriter.WriteElementString("messageId", myModel.MessageId);
                    xmlWriter.WriteElementString("messageType", myModel.MessageType);
                    xmlWriter.WriteElementString("messageFormat", myModel.MessageFormat);
                    xmlWriter.WriteElementString("premessageId", myModel.PreMessageId);
                    xmlWriter.WriteElementString("sourceId", myModel.SourceId);
                    xmlWriter.WriteElementString("sourceApp", myModel.SourceApp);
                    xmlWriter.WriteElementString("destinationId", myModel.DestinationId);
                    xmlWriter.WriteElementString("destinationApp", myModel.DestinationApp);
                    xmlWriter.WriteElementString("physicsId", myModel.PhysicsId);
                    xmlWriter.WriteElementString("bizCode", myModel.BizCode);
                    xmlWriter.WriteElementString("reportType", myModel.ReportType);
                    xmlWriter.WriteElementString("moduleId", myModel.ModuleId);
                    // ActionType is written with ToString, unlike actionType in the outer message,
                    // which comes from BizActionType.
                    xmlWriter.WriteElementString("actionType", myModel.ActionType.ToString());
                    xmlWriter.WriteElementString("bizField1", myModel.BizField1);
                    xmlWriter.WriteElementString("bizField2", myModel.BizField2);
                    xmlWriter.WriteElementString("bizField3", myModel.BizField3);

                    // transMessages appears only when TransItems has at least one item; a null or
                    // empty list leaves the element out.
                    if (myModel.TransItems != null && myModel.TransItems.Count > 0)
                    {
                        xmlWriter.WriteStartElement("transMessages");

                        foreach (MTransMessage message in myModel.TransItems)
                        {
                            xmlWriter.WriteStartElement("transMessage");

                            // Unlike the receive request, each transMessage here also carries
                            // commSign, and verifyType comes from GetHashCode rather than from an
                            // int cast.
                            xmlWriter.WriteElementString("commSign", message.CommSign);
                            xmlWriter.WriteElementString("verifyType", message.VerifyType.GetHashCode().ToString());
                            xmlWriter.WriteElementString("verifyAccount", message.VerifyAccount);
                            xmlWriter.WriteElementString("verifyPassword", message.VerifyPassword);
                            xmlWriter.WriteElementString("otherInfo", message.OtherInfo);

                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement();

                    }

                    xmlWriter.WriteEndElement();
                    // These two calls close head and then protocol; WriteEndDocument would close
                    // them too, but the explicit calls keep the nesting visible.
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }

                //未压缩数据
                base64stream = mstream.ToArray();
                mstream.Close();
            }

            // Base64 expands the header bytes to four characters per three bytes, rounded up; 300
            // bytes become 400 characters.
            string base64str = Convert.ToBase64String(base64stream);

            return base64str;
        }
        #endregion
    }
}
