// Stand-in for the report renderer BRIRITOR.ReportPrint (PrintEngine), an outside assembly that is not here:
// only the members that BRIRITOR.CysaRel.Forms calls. It renders no report: printing, preview and design
// report that the renderer is missing.
using System;
using System.Collections.Generic;
using BRIRITOR.Common.DBUtility;
using BRIRITOR.ReportPrint.Model;

namespace BRIRITOR.ReportPrint
{
    public delegate void AfterPrintEventHandle(string moduleId, List<MBizParam> myParams);

    public static class DataConfig
    {
        /// <summary>The renderer's connections: it renders nothing, so it keeps none.</summary>
        public static void InitDataConfig(IDataHelper dbHelper, IDataHelper configHelper)
        {
        }
    }

    public static class PrintConfig
    {
        public static string UserSign { get; set; }
    }

    public class PrintEngine
    {
        public AfterPrintEventHandle AfterPrintDocument { get; set; }

        public void Print(MSourceCollection mySource)
        {
            throw new NotSupportedException("The report renderer (BRIRITOR.ReportPrint) is not part of this build.");
        }

        public void Preview(MSourceCollection mySource)
        {
            throw new NotSupportedException("The report renderer (BRIRITOR.ReportPrint) is not part of this build.");
        }

        public void Design(MSourceCollection mySource)
        {
            throw new NotSupportedException("The report renderer (BRIRITOR.ReportPrint) is not part of this build.");
        }
    }
}

namespace BRIRITOR.ReportPrint.Model
{
    /// <summary>The data sources of one print.</summary>
    public class MSourceCollection
    {
    }

    /// <summary>One printed business record.</summary>
    public class MBizParam
    {
    }
}
