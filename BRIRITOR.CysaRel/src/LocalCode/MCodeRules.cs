/*
 * Maps two rule tables to entity classes through DBTable and DBField attributes: MStdCodeRule for
 * the shared standard rules and MUserCodeRule for per-user copies, which BLocalCodeDeal builds
 * from the standard ones. The user class adds RecordId as its own key plus UserId, and two display
 * fields that its setters derive: assigning ModuleId looks up ModuleName in
 * UserPersonalize.ModuleCollection, and assigning CodeRuleType picks CodeRuleName from resources.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.CysaRel.AuthInfo;
using BRIRITOR.CysaRel.Properties;

namespace BRIRITOR.CysaRel.LocalCode
{
    #region Std_C_Code_Rule(标准编号规则表)

    [DBTable("Sys_C_Code_Rule")]
    class MStdCodeRule : MObjectAbstract
    {
        #region 构造函数
        public MStdCodeRule() : base() { }
        public MStdCodeRule(bool isSetAdd) : base(isSetAdd) { }
        #endregion

        /// <summary>
        /// RuleId is the key of the standard table; user copies store it in a non-key column, so it
        /// can repeat across users.
        /// </summary>
        private string m_RuleId;
        /// <summary>
        /// Rule_UUID(规则ID),UUID为全局唯一标识符
        /// </summary>
        [DBField("Rule_UUID", DBFieldUsages.PrimaryKey)]
        public string RuleId { get { return m_RuleId; } set { m_RuleId= value; } }

        /// <summary>
        /// BLocalCodeDeal matches standard and user rules by this value when deciding which rules a
        /// user is missing.
        /// </summary>
        private string m_ModuleId;
        [DBField("Module_Id")]
        public string ModuleId { get { return m_ModuleId; } set { m_ModuleId= value; } }

        private CodeRuleTypes m_CodeRuleType;
        /// <summary>
        /// Rule_Type(规则取值类型)
        /// </summary>
        [DBField("Rule_Type", IsEnum = true)]
        public CodeRuleTypes CodeRuleType { get { return m_CodeRuleType; } set { m_CodeRuleType= value; } }

        private string m_CodePrefix;
        [DBField("Code_Prefix")]
        public string CodePrefix { get { return m_CodePrefix; } set { m_CodePrefix= value; } }

        private int m_StartNumber;
        [DBField("Start_Number")]
        public int StartNumber { get { return m_StartNumber; } set { m_StartNumber= value; } }

        private int m_NumberLength;
        [DBField("Number_Length")]
        public int NumberLength { get { return m_NumberLength; } set { m_NumberLength= value; } }

        private bool m_IsSystem;
        [DBField("Is_System")]
        public bool IsSystem { get { return m_IsSystem; } set { m_IsSystem = value; } }

        private bool m_IsVisible;
        /// <summary>
        /// Is_Visible(是否可见,这里的不可见指的是在编号规则界面中不可见)
        /// </summary>
        [DBField("Is_Visible")]
        public bool IsVisible { get { return m_IsVisible; } set { m_IsVisible = value; } }

        /// <summary>
        /// Not copied into user rules by BLocalCodeDeal.SubCreateLocalRuleInfo, which leaves the
        /// user's UpdateSign unset.
        /// </summary>
        private string m_UpdateSign;
        /// <summary>
        /// 更新标记标签
        /// </summary>
        [DBField("Update_Sign")]
        public string UpdateSign { get { return m_UpdateSign; } set { m_UpdateSign = value; } }

    }
    #endregion

    #region Sys_L_Code_Rule(本地编号表)
    /// <summary>
    /// Table of per-user copies; BLocalCodeDeal creates new instances with the isSetAdd
    /// constructor.
    /// </summary>
    [DBTable("Sys_L_Code_Rule")]
    public class MUserCodeRule : MObjectAbstract
    {
        #region 构造函数
        public MUserCodeRule() : base() { }
        public MUserCodeRule(bool isSetAdd) : base(isSetAdd) { }
        #endregion

        /// <summary>
        /// A new UUID is assigned to each user copy, so this key differs from RuleId.
        /// </summary>
        private string m_RecordId;
        [DBField("Record_Id", DBFieldUsages.PrimaryKey)]
        public string RecordId { get { return m_RecordId; } set { m_RecordId = value; } }

        private string m_RuleId;
        /// <summary>
        /// Rule_UUID(规则ID),UUID为全局唯一标识符
        /// </summary>
        [DBField("Rule_UUID")]
        public string RuleId { get { return m_RuleId; } set { m_RuleId = value; } }

        private string m_ModuleId;
        [DBField("Module_Id")]
        public string ModuleId
        {
            get { return m_ModuleId; }
            // ModuleName is only derived at assignment time, so a later change to ModuleCollection
            // does not update rules already built.
            set
            {
                m_ModuleId = value;

                // List.Find returns null when no module has this id; ModuleName then keeps its
                // earlier value, null on a new object, and BLocalCodeDeal drops such rules from
                // the list it returns.
                var item = UserPersonalize.ModuleCollection.Find(mySub => mySub.ModuleId == value);
                if (item != null)
                {
                    m_ModuleName = item.ModuleName;
                }
            }
        }

        private CodeRuleTypes m_CodeRuleType;
        /// <summary>
        /// Rule_Type(规则取值类型)
        /// </summary>
        [DBField("Rule_Type", IsEnum = true)]
        public CodeRuleTypes CodeRuleType
        {
            get { return m_CodeRuleType; }
            set
            {
                m_CodeRuleType = value;

                // The four cases match GetCodeRuleType's list; any other value leaves CodeRuleName
                // as it was.
                switch (value)
                {
                    case CodeRuleTypes.Manual:
                        m_CodeRuleName = Resources.H_011;
                        break;
                    case CodeRuleTypes.Standard:
                        m_CodeRuleName = Resources.H_012;
                        break;
                    case CodeRuleTypes.WithModule:
                        m_CodeRuleName = Resources.H_013;
                        break;
                    case CodeRuleTypes.WithTypeAndBizNo:
                        m_CodeRuleName = Resources.H_014;
                        break;
                    default:
                        break;
                }
            }
        }

        private string m_CodePrefix;
        [DBField("Code_Prefix")]
        public string CodePrefix { get { return m_CodePrefix; } set { m_CodePrefix = value; } }

        private int m_StartNumber;
        [DBField("Start_Number")]
        public int StartNumber { get { return m_StartNumber; } set { m_StartNumber = value; } }

        private int m_NumberLength;
        [DBField("Number_Length")]
        public int NumberLength { get { return m_NumberLength; } set { m_NumberLength = value; } }

        private bool m_IsSystem;
        [DBField("Is_System")]
        public bool IsSystem { get { return m_IsSystem; } set { m_IsSystem = value; } }

        private bool m_IsVisible;
        /// <summary>
        /// Is_Visible(是否可见,这里的不可见指的是在编号规则界面中不可见)
        /// </summary>
        [DBField("Is_Visible")]
        public bool IsVisible { get { return m_IsVisible; } set { m_IsVisible = value; } }

        /// <summary>
        /// Set from the current local-code user id and used as the filter when loading a user's
        /// rules.
        /// </summary>
        private string m_UserId;
        [DBField("User_Id")]
        public string UserId { get { return m_UserId; } set { m_UserId = value; } }

        private string m_UpdateSign;
        /// <summary>
        /// 更新标记标签
        /// </summary>
        [DBField("Update_Sign")]
        public string UpdateSign { get { return m_UpdateSign; } set { m_UpdateSign = value; } }

        /// <summary>
        /// Has no DBField attribute; its value comes from the ModuleId setter or from a direct
        /// assignment.
        /// </summary>
        private string m_ModuleName;
        public string ModuleName { get { return m_ModuleName; } set { m_ModuleName = value; } }

        /// <summary>
        /// Also has no DBField attribute and is set through the CodeRuleType setter.
        /// </summary>
        private string m_CodeRuleName;
        /// <summary>
        /// 规则取值类型名称
        /// </summary>
        public string CodeRuleName { get { return m_CodeRuleName; } set { m_CodeRuleName = value; } }
    }

    #endregion
}
