/*
 * Declares a callback that receives update SQL statements, DataTables and a condition string.
 */
namespace BRIRITOR.Common.XmlEngine
{
    using System.Collections.Generic;
    using System.Data;

    public delegate void UpdateDataSetHandle(List<string> updateSql, List<DataTable> tableCollect, string condition);
}
