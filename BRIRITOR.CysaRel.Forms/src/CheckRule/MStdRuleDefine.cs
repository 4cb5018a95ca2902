using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Forms.CheckRule
{
    /// <summary>
    /// 业务校验规则的定义
    /// </summary>
    [DBTable("Sys_Rule_Define")]
    public class MStdRuleDefine : MObjectAbstract
    {
        #region Init
        public MStdRuleDefine()
            : base()
        {
        }

        public MStdRuleDefine(bool isSetAdd)
            : base(isSetAdd)
        {
        }
        #endregion

        /// <summary>
        /// 标识Id
        /// </summary>
        [DBField("Rule_Id", DBFieldUsages.TableUsage)]
        public string RuleId { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [DBField("Rule_Code")]
        public string RuleCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [DBField("Rule_Name")]
        public string RuleName { get; set; }

        /// <summary>
        /// 规则表达式
        /// </summary>
        [DBField("Rule_Expression")]
        public string RuleExpression { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        [DBField("Version_No")]
        public string VersionNo { get; set; }

        /// <summary>
        /// 规则包
        /// </summary>
        [DBField("Package_Id")]
        public string PackageId { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [DBField("Sort_Id")]
        public string SortId { get; set; }

        /// <summary>
        /// Backing field shared with IsEnable. Both setters write both fields, so the two
        /// properties stay in step.
        /// </summary>
        private int m_RuleState;
        /// <summary>
        /// 状态 0-启用 1-作废
        /// </summary>
        [DBField("Rule_State")]
        public int RuleState
        {
            get
            {
                return m_RuleState;
            }
            set
            {
                m_RuleState = value;
                // Only state 0 counts as enabled. Any other value, not just 1, reads as disabled.
                m_IsEnable = value == 0 ? true : false;
            }
        }

        /// <summary>
        /// IsEnable has no DBField mapping, so it reaches the table only through RuleState.
        /// </summary>
        private bool m_IsEnable = true;

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return m_IsEnable;
            }
            set
            {
                m_IsEnable = value;
                // Disabling always writes 1, so a loaded nonzero state other than 1 is replaced.
                // For example, state 5 read from the table followed by IsEnable = false leaves
                // RuleState at 1. Enabling always writes 0.
                m_RuleState = value ? 0 : 1;
            }
        }

        /// <summary>
        /// 生效日期
        /// </summary>
        [DBField("Start_Date")]
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// 失效日期
        /// </summary>
        [DBField("End_Date")]
        public System.DateTime EndDate { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        [DBField("Create_Date")]
        public System.DateTime CreateDate { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        [DBField("Modify_Date")]
        public System.DateTime ModifyDate { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [DBField("Priority_Level")]
        public int PriorityLevel { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [DBField("Describle")]
        public string Describle { get; set; }

        /// <summary>
        /// 当前规则操作的表
        /// </summary>
        [DBField("Rule_Table_Name")]
        public string RuleTableName { get; set; }

        /// <summary>
        /// 执行规则类型：
        /// 0 保存时执行
        /// 1 修改时执行
        /// 2 保存与修改都执行
        /// 3 删除时执行
        /// </summary>
        [DBField("Execute_Type")]
        public int ExecuteType { get; set; }

        /// <summary>
        /// 循环条件标识:
        /// true  当前规则执行完成，会进行循环操作。
        /// false 当前规则执行完成则结束。
        /// </summary>
        [DBField("Is_Loop")]
        public bool IsLoopCondition { get; set; }

        /// <summary>
        /// 是否允许修改
        /// </summary>
        [DBField("User_Edit")]
        public bool UserEdit { get; set; }

        /// <summary>
        /// 更新规则
        /// </summary>
        [DBField("Update_Sign")]
        public string UpdateSign { get; set; }
    }
}
