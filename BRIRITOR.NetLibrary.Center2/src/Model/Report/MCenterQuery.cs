/*
 * Holds the filter values for a query: message and source/destination identifiers, report type,
 * three business fields, a delete flag and a date range. GetCommConfig turns them into a single
 * text by filling one template from StringTable per field. Tag and TransItems are not part of that
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    public class MCenterQuery : IBizCondition
    {
        /// <summary>
        /// DeleteFlag starts false, so a new query has it off unless a caller sets it.
        /// </summary>
        public MCenterQuery() : base()
        {
            this.DeleteFlag = false;
        }

        public string MessageId { get; set; }

        public string SourceId { get; set; }

        public string SourceApp { get; set; }

        public string DestinationId { get; set; }

        public string DestinationApp { get; set; }

        public string ReportType { get; set; }

        public string BizField1 { get; set; }

        public string BizField2 { get; set; }

        public string BizField3 { get; set; }

        public bool DeleteFlag { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public object Tag { get; set; }

        public List<MTransMessage> TransItems { get; set; }

        /// <summary>
        /// Appends twelve fields in a fixed order, each through its own template. A null string
        /// field formats as empty rather than throwing.
        /// </summary>
        public string GetCommConfig()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(StringTable.Get(2580), this.ReportType);
            sb.AppendFormat(StringTable.Get(2480), this.SourceApp);
            sb.AppendFormat(StringTable.Get(2448), this.SourceId);
            sb.AppendFormat(StringTable.Get(2616), this.DestinationApp);
            sb.AppendFormat(StringTable.Get(2660), this.DestinationId);
            sb.AppendFormat(StringTable.Get(2702), this.DeleteFlag);
            sb.AppendFormat(StringTable.Get(2738), this.MessageId);
            // Both dates are rendered with the parameterless ToString, so their text follows the
            // current culture.
            sb.AppendFormat(StringTable.Get(2772), this.StartDate.ToString());
            sb.AppendFormat(StringTable.Get(2806), this.EndDate.ToString());
            sb.AppendFormat(StringTable.Get(2836), this.BizField1);
            sb.AppendFormat(StringTable.Get(2870), this.BizField2);
            sb.AppendFormat(StringTable.Get(2904), this.BizField3);
            return sb.ToString();
        }
    }
}
