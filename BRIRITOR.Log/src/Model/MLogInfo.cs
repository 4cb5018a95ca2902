using System;
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.Log.Model
{
    /// <summary>
    /// 日志信息（每条普通、字节或流程日志一条）
    /// </summary>
    [DBTable("Sys_Log_Info")]
    public class MLogInfo : ModelAbstract
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MLogInfo()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isSetAdd">新增记录时为true</param>
        public MLogInfo(bool isSetAdd)
            : base(isSetAdd)
        {
        }

        /// <summary>
        /// 日志编号
        /// </summary>
        [DBField("Log_Id", DBFieldUsages.PrimaryKey)]
        public string LogId { get; set; }

        /// <summary>
        /// 业务标记
        /// </summary>
        [DBField("Biz_Mark")]
        public string BizMark { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [DBField("Title")]
        public string Title { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        [DBField("Keyword")]
        public string Keyword { get; set; }

        /// <summary>
        /// 状态，正常为0
        /// </summary>
        [DBField("State_Id")]
        public int StateId { get; set; }

        /// <summary>
        /// 是否流程日志
        /// </summary>
        [DBField("Is_Flow_Log")]
        public bool IsFlowLog { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DBField("Create_Date")]
        public DateTime CreateDate { get; set; }
    }
}
