using BRIRITOR.Common.DBUtility;

namespace BRIRITOR.CysaRel.Forms.BizPlugin.Model
{
    /// <summary>
    /// DB配置类
    /// </summary>
    public sealed class MLocalDBConfig
    {
        /// <summary>
        /// 数据库编码
        /// </summary>
        public string DatabaseId { get; set; }

        /// <summary>
        /// 数据库名
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public DatabaseTypes DbType { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 配置标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 使用数据路径
        /// </summary>
        public string DBRelationPath { get; set; }
    }

    /// <summary>
    /// 定义命名空间对象
    /// </summary>
    class MNameSpace
    {
        /// <summary>
        /// 业务录入模块
        /// </summary>
        public string BizEnetrName { get; set; }
        /// <summary>
        /// 票据管理
        /// </summary>
        public string BillManageName { get; set; }

        /// <summary>
        /// Name of the system settings module area, kept beside the business entry and bill
        /// management names.
        /// </summary>
        public string SystemSettingName { get; set; }

        /// <summary>
        /// Name of the background run area. None of the four names has a default, so each stays
        /// null until set.
        /// </summary>
        public string BackgroundRunName { get; set; }
    }
}
