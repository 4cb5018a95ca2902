/*
 * Kinds of database, each pinned to an explicit number from zero to six.
 */
namespace BRIRITOR.Common.DBUtility
{
    /// <summary>
    /// 数据库类型。
    /// </summary>
    public enum DatabaseTypes
    {
        SqlServer = 0,
        SQLite = 1,
        Oracle = 2,
        MySQL = 3,
        Access = 4,
        OleDb = 5,
        Json = 6
    }
}
