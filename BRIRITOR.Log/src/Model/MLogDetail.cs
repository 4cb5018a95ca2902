using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.Log.Model
{
    /// <summary>
    /// 日志详细内容（每条日志一条，流程日志逐行追加）
    /// </summary>
    [DBTable("Sys_Log_Detail")]
    public class MLogDetail : ModelAbstract
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MLogDetail()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isSetAdd">新增记录时为true</param>
        public MLogDetail(bool isSetAdd)
            : base(isSetAdd)
        {
        }

        /// <summary>
        /// 日志编号
        /// </summary>
        [DBField("Log_Id", DBFieldUsages.PrimaryKey)]
        public string LogId { get; set; }

        /// <summary>
        /// 详细文字
        /// </summary>
        [DBField("Detail")]
        public string Detail { get; set; }

        /// <summary>
        /// 字节日志的内容
        /// </summary>
        [DBField("Word_Detail")]
        public byte[] WordDetail { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DBField("Remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 获取日志的详细文字
        /// </summary>
        public string GetLogDetailText()
        {
            return Detail ?? string.Empty;
        }
    }
}
