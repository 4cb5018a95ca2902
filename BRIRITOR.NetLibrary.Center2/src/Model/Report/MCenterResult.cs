/*
 * Holds the outcome of a Center2 call: a result code and description, the response time, extra
 * detail text and the reports returned. IsSuccess works out success by comparing ResultCode with
 * the numeric text of ResultCodes.OK. Code, description and time have internal setters, so only
 * this assembly fills them in.
 */
using System;
using System.Collections.Generic;
using BRIRITOR.Common;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    public class MCenterResult
    {
        public bool IsSuccess
        {
            get
            {
                // This is plain string equality, so a code with padding or a different number
                // format does not match. The default empty ResultCode is never a success, because
                // an integer's text is never empty.
                if (this.ResultCode == ((Int32)ResultCodes.OK).ToString())
                    return true;
                else
                    return false;
            }
        }

        private string _ResultCode = "";
        private string _ResultDesc = "";
        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, until it is set.
        /// </summary>
        private DateTime _ResponseDate;
        private string _Detail = "";
        private List<MCenterReport> _Items;

        /// <summary>
        /// 返回码
        /// </summary>
        public string ResultCode { get => this._ResultCode; internal set => this._ResultCode = value; }

        /// <summary>
        /// 返回说明
        /// </summary>
        public string ResultDesc { get => this._ResultDesc; internal set => this._ResultDesc = value; }

        /// <summary>
        /// 响应时间
        /// </summary>
        public DateTime ResponseDate { get => this._ResponseDate; internal set => this._ResponseDate = value; }

        /// <summary>
        /// 附加信息
        /// </summary>
        public string Detail { get => this._Detail; set => this._Detail = value; }

        /// <summary>
        /// 报文列表
        /// </summary>
        public List<MCenterReport> Items { get => this._Items; set => this._Items = value; }
    }
}
