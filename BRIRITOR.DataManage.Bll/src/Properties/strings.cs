namespace BRIRITOR.DataManage.Bll.Properties
{
    /// <summary>
    /// 恢复时使用的文件名格式与语句
    /// </summary>
    internal static class strings
    {
        /// <summary>
        /// 备份数据文件：目录、表别名、序号（与 FileManage.FILE_PATH 相同）
        /// </summary>
        internal const string F_006 = FileManage.FILE_PATH;

        /// <summary>
        /// 表结构文件：目录、表别名（与 FileManage.SCHEMA_FILE_PATH 相同）
        /// </summary>
        internal const string F_007 = FileManage.SCHEMA_FILE_PATH;

        /// <summary>
        /// 删除备份时间范围内的本地记录：表、日期字段、开始、结束
        /// </summary>
        internal const string S_026 = "DELETE FROM {0} WHERE {1} > '{2:yyyy-MM-dd HH:mm:ss}' AND {1} <= '{3:yyyy-MM-dd HH:mm:ss}'";

        /// <summary>
        /// 读取备份开始之前的本地主键：主键、表、日期字段、开始
        /// </summary>
        internal const string S_027 = "SELECT {0} FROM {1} WHERE {2} <= '{3:yyyy-MM-dd HH:mm:ss}'";

        /// <summary>
        /// 清空表
        /// </summary>
        internal const string S_028 = "DELETE FROM {0}";

        /// <summary>
        /// 清空表（Oracle）
        /// </summary>
        internal const string S_028_Oracle = "TRUNCATE TABLE {0}";

        internal const string H_019 = "H_019";
    }

    /// <summary>
    /// 约束值
    /// </summary>
    internal static class Constraint
    {
        internal const string PAGE_INDEX_INVALID = "PAGE_INDEX_INVALID";

        /// <summary>
        /// 恢复锁的解锁值（与 SR.NoString 相同）
        /// </summary>
        internal const string PARAMS_UNLOCK = SR.NoString;

        /// <summary>
        /// 应用类型与业务系统编号之间的分隔符
        /// </summary>
        internal const string SYSTEM_ID_PREFIX = DataManageConst.P_BIZSYSTEM_SEPERATOR;
    }
}
