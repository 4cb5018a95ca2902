/*
 * Carries the parameters of a Center2 message delete request as plain settable strings: the sender
 * and receiver identifiers with their channels, plus the serial numbers of the messages to remove.
 * No property checks or splits its value, so parsing the comma list is left to whatever code
 * consumes this object.
 */
using BRIRITOR.Common;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// Center2消息删除参数
    /// </summary>
    public class MCenterDelete
    {
        private string _SourceId;
        private string _SourceApp;
        private string _DestinationId;
        private string _DestinationApp;
        /// <summary>
        /// Held as one raw comma-separated string, not a list; it stays null until set.
        /// </summary>
        private string _MessageIds;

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
        /// 报文流水号（是一个或多个用","分隔，如果为空时表示，删除上面指定的所有消息）
        /// </summary>
        public string MessageIds { get => this._MessageIds; set => this._MessageIds = value; }
    }
}
