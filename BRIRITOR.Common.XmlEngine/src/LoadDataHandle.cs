/*
 * Declares a callback that turns SQL text and a table name into a DataTable.
 */
namespace BRIRITOR.Common.XmlEngine
{
    using System.Data;

    public delegate DataTable LoadDataHandle(string sqlText, string tableName);
}
