/*
 * Declares a callback that returns a byte array for a table name and a condition.
 */
namespace BRIRITOR.Common.XmlEngine
{
    public delegate byte[] ReadByteDataHandle(string tableName, string condition);
}
