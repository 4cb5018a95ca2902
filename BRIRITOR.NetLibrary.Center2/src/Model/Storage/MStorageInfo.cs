/*
 * Carries the fields of one stored message, including its identifiers, source, report type,
 * business code, module, three extra business fields, creation date and remark. It has only
 * settable properties and no logic.
 */
using System;

namespace BRIRITOR.NetLibrary.Center2.Model.Storage
{
    public class MStorageInfo
    {
        public string MessageId { get; set; }

        public string PhysicsId { get; set; }

        public string BizCode { get; set; }

        public string ModuleId { get; set; }

        public string SourceId { get; set; }

        public string SourceApp { get; set; }

        public string SourceName { get; set; }

        public string ReportType { get; set; }

        public string BizField1 { get; set; }

        public string BizField2 { get; set; }

        public string BizField3 { get; set; }

        public DateTime CreateDate { get; set; }

        public string Remark { get; set; }
    }
}
