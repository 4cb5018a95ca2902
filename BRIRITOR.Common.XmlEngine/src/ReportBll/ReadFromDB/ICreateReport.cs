/*
 * Defines the contract for turning a report template into XML bytes. Callers set formatting,
 * empty-node and extend-rule options and the data and byte loading callbacks. They then call one
 * WriteXmlReport overload, chosen by the source they hold: a query condition, a dictionary of
 * values, an object or a DataSet. Each overload also takes fixed values as a string dictionary.
 */
namespace BRIRITOR.Common.XmlEngine.ReportBll.ReadFromDB
{
    using BRIRITOR.Common.XmlEngine;
    using BRIRITOR.Common.XmlEngine.Model;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml;

    internal interface ICreateReport
    {
        bool CreatEmptyNode { get; set; }

        MExtendNodeRule ExtendNodeRule { get; set; }

        Formatting Formatting { get; set; }

        LoadDataHandle OnLoadData { get; set; }

        ReadByteDataHandle OnReadByteData { get; set; }

        /// <summary>
        /// Only the condition overload accepts a table filter, and it defaults to null.
        /// </summary>
        byte[] WriteXmlReport(IReportTemplate tableTemplet, string queryCondition, Dictionary<string, string> settledValues, Dictionary<string, string> tableFilter = null);
        byte[] WriteXmlReport(IReportTemplate tableTemplet, Dictionary<string, object> reportSource, Dictionary<string, string> settledValues);
        byte[] WriteXmlReport(IReportTemplate tableTemplet, object objectSource, Dictionary<string, string> settledValues);
        byte[] WriteXmlReport(IReportTemplate tableTemplet, DataSet dataSource, Dictionary<string, string> settledValues);
    }
}
