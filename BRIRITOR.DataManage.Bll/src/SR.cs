namespace BRIRITOR.DataManage.Bll
{
    /// <summary>
    /// 备份逻辑层使用的固定文本：参数默认值、文件类型、查询语句
    /// </summary>
    internal static class SR
    {
        /// <summary>
        /// 参数“是”的值（恢复锁定、仅管理员）
        /// </summary>
        internal const string YesString = "1";

        /// <summary>
        /// 参数“否”的值（恢复解锁）
        /// </summary>
        internal const string NoString = "0";

        /// <summary>
        /// 完全备份周期与自动备份保留数量的默认值
        /// </summary>
        internal const string BizAlias = "7";

        /// <summary>
        /// 执行日志保留天数的默认值
        /// </summary>
        internal const string BackupLogAlias = "30";

        /// <summary>
        /// 读取备份表定义的条件（全部）
        /// </summary>
        internal const string WhereDefSql = "";

        /// <summary>
        /// 读取业务库中被修改过的表及其修改时间
        /// </summary>
        internal const string BizLogCountSql = "SELECT table_name, modify_date FROM modify_temp";

        /// <summary>
        /// 备份文件的后缀
        /// </summary>
        internal const string BackupFileType = ".zip";

        /// <summary>
        /// 自动备份文件的后缀
        /// </summary>
        internal const string BackupFileAutoType = ".zip";

        /// <summary>
        /// 备份包中套级目录的名称
        /// </summary>
        internal const string BakPackageSubType = "Package";
    }
}
