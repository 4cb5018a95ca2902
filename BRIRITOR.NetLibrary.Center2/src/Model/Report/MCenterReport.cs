/*
 * Models one Center2 report message: routing fields for sender and receiver with their channels,
 * identifiers linking it to earlier messages, business tags, the raw body bytes and an optional
 * list of transaction items. It implements IBizMessage. The constructor fills in defaults so that
 * a new instance describes a string-bodied XML report that is to be sent with the insert action.
 * GetCommConfig flattens the routing and business fields into one readable line of text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIRITOR.Common;

namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// Every property is a backing-field wrapper with no validation. All fields start at their type
    /// defaults, except the four that the constructor sets.
    /// </summary>
    public class MCenterReport : IBizMessage
    {
        private string _MessageId;
        private string _PreMessageId;
        /// <summary>
        /// OriMessageId has an internal setter, so only code in this assembly can record the
        /// original message id; outside callers can only read it.
        /// </summary>
        private string _OriMessageId;
        /// <summary>
        /// MessageType and MessageFormat hold enum values as numeric text rather than as enum
        /// types, so any comparison against them has to use the same Int32-to-string form.
        /// </summary>
        private string _MessageType;
        private string _MessageFormat;
        private string _SourceId;
        private string _SourceApp;
        private string _DestinationId;
        private string _DestinationApp;
        private string _PhysicsId;
        private string _BizCode;
        private string _ReportType;
        private string _ModuleId;

        /// <summary>
        /// This is the only business field typed as an enum rather than a string; the constructor
        /// sets it to DataActionTypes.I.
        /// </summary>
        private DataActionTypes _ActionType;
        private string _BizField1;
        private string _BizField2;
        private string _BizField3;
        private string _BizActionType;
        private string _BizActionExtend;

        /// <summary>
        /// Raw payload bytes, null until assigned; MessageFormat records the body format these
        /// bytes use.
        /// </summary>
        private byte[] _Body;
        private object _Tag;
        /// <summary>
        /// Null until assigned, because nothing here creates the list; a caller has to allocate it
        /// before adding items.
        /// </summary>
        private List<MTransMessage> _TransItems;

        /// <summary>
        /// 构造新的Report Model
        /// </summary>
        public MCenterReport()
        {
            // Casting to Int32 before ToString stores the enum's numeric value, not its member
            // name; for example, a member with value 2 becomes "2".
            MessageFormat = ((Int32)MessageBodyTypes.String).ToString();
            MessageType = ((Int32)ReportTypes.XML).ToString();
            ActionType = DataActionTypes.I;
            // BizActionType is numeric text too, and new reports default to the Report_Send
            // action.
            this.BizActionType = ((Int32)CenterActionTypes.Report_Send).ToString();
        }

        /// <summary>
        /// 消息流水号
        /// </summary>
        public string MessageId { get => this._MessageId; set => this._MessageId = value; }

        /// <summary>
        /// 前消息流水号，指本消息的前续消息
        /// </summary>
        public string PreMessageId { get => this._PreMessageId; set => this._PreMessageId = value; }

        /// <summary>
        /// 原消息Id
        /// </summary>
        public string OriMessageId { get => this._OriMessageId; internal set => this._OriMessageId = value; }

        /// <summary>
        /// 报文Type
        /// </summary>
        public string MessageType { get => this._MessageType; set => this._MessageType = value; }

        /// <summary>
        /// 报文Body格式
        /// </summary>
        public string MessageFormat { get => this._MessageFormat; set => this._MessageFormat = value; }

        /// <summary>
        /// 消息发送方
        /// </summary>
        public string SourceId { get => this._SourceId; set => this._SourceId = value; }

        /// <summary>
        /// 发送方通道
        /// </summary>
        public string SourceApp { get => this._SourceApp; set => this._SourceApp = value; }

        /// <summary>
        /// 消息接收方
        /// </summary>
        public string DestinationId { get => this._DestinationId; set => this._DestinationId = value; }

        /// <summary>
        /// 接收方通道
        /// </summary>
        public string DestinationApp { get => this._DestinationApp; set => this._DestinationApp = value; }

        /// <summary>
        /// 物理Id，用于批次
        /// </summary>
        public string PhysicsId { get => this._PhysicsId; set => this._PhysicsId = value; }

        /// <summary>
        /// 业务Code
        /// </summary>
        public string BizCode { get => this._BizCode; set => this._BizCode = value; }

        /// <summary>
        /// 报文类型
        /// </summary>
        public string ReportType { get => this._ReportType; set => this._ReportType = value; }

        /// <summary>
        /// 记录产生的模块id
        /// </summary>
        public string ModuleId { get => this._ModuleId; set => this._ModuleId = value; }

        /// <summary>
        /// 数据处理类型
        /// </summary>
        public DataActionTypes ActionType { get => this._ActionType; set => this._ActionType = value; }

        /// <summary>
        /// 为信息1字段
        /// </summary>
        public string BizField1 { get => this._BizField1; set => this._BizField1 = value; }

        /// <summary>
        /// 为信息2字段
        /// </summary>
        public string BizField2 { get => this._BizField2; set => this._BizField2 = value; }

        /// <summary>
        /// 为信息3字段
        /// </summary>
        public string BizField3 { get => this._BizField3; set => this._BizField3 = value; }

        /// <summary>
        /// 业务类型ID
        /// </summary>
        public string BizActionType { get => this._BizActionType; set => this._BizActionType = value; }

        /// <summary>
        /// 业务数据载体
        /// </summary>
        public string BizActionExtend { get => this._BizActionExtend; set => this._BizActionExtend = value; }

        /// <summary>
        /// 报文
        /// </summary>
        public byte[] Body { get => this._Body; set => this._Body = value; }

        /// <summary>
        /// 附加返回信息
        /// </summary>
        public object Tag { get => this._Tag; set => this._Tag = value; }

        /// <summary>
        /// 事务消息项
        /// </summary>
        public List<MTransMessage> TransItems { get => this._TransItems; set => this._TransItems = value; }

        #region Others
        /// <summary>
        /// Builds a semicolon-separated summary of the message id, the routing fields, ReportType
        /// and the three business info fields. A null property shows as an empty value, because
        /// AppendFormat formats null as an empty string. Body, TransItems, PreMessageId and
        /// PhysicsId are left out.
        /// </summary>
        public string GetCommConfig()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("消息Id:{0}; ", this.MessageId);
            sb.AppendFormat("目错方:{0}; ", this.SourceId);
            sb.AppendFormat("发方通道:{0}; ", this.SourceApp);
            sb.AppendFormat("收方通道:{0}; ", this.DestinationId);
            sb.AppendFormat("收方通道:{0}; ", this.DestinationApp);
            sb.AppendFormat("报文格式:{0}; ", this.ReportType);

            sb.AppendFormat("信息1:{0}; ", this.BizField1);
            sb.AppendFormat("信息2:{0}; ", this.BizField2);
            sb.AppendFormat("信息3:{0}; ", this.BizField3);
            return sb.ToString();
        }
        #endregion
    }
}
