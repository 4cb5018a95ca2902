/*
 * Defines the contract for reading XML report content back through a template. Callers supply
 * callbacks for loading data, counting records, applying updates and a pre-update check, and they
 * choose an update mode and fixed values. They then import either raw bytes or a file given by its
 * path string, and the parsed content is exposed through ReportSource.
 */
namespace BRIRITOR.Common.XmlEngine.ReportBll.WriteToDB
{
    using BRIRITOR.Common.XmlEngine;
    using BRIRITOR.Common.XmlEngine.Model;
    using System.Collections.Generic;

    internal interface IImportReport
    {
        BeforeUpdateDataHandle BeforeUpdateData { get; set; }

        ReportUpdateType DataUpdateMode { set; get; }

        LoadDataHandle OnLoadData { get; set; }

        RecordCountHandle OnGetRecordCount { get; set; }

        UpdateDataSetHandle OnUpdateData { get; set; }

        ImportSource ReportSource { get; }

        Dictionary<string, string> SettledValues { set; get; }

        void ImportXmlReport(IReportTemplate tableTemplet, byte[] xmlContent);
        void ImportXmlReport(IReportTemplate tableTemplet, string xmlFile);
    }
}
