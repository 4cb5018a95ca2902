/*
 * Names identifying configuration entries for the database connection setup.
 */
namespace BRIRITOR.DataBaseTool.Model
{
    enum ConfigNames
    {
        IsServer,
        DbType,
        DbConnect,
        /// <summary>
        /// 是否是自定义连接
        /// </summary>
        IsCustom
    }
}
