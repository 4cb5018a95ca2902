/*
 * Holds one user's load settings for one bill module shown in a form module's group, mapped by its
 * attributes to a row of Sys_L_Group_Load. ConfigId is the key, and IsVisible and ShowIndex decide
 * whether the bill's tab opens and where it sorts. BillModuleName and BindPanel carry no DBField
 * attribute; they are filled at runtime from the user's module list and when the tab is built.
 */
namespace BRIRITOR.CysaRel.Forms.BizBills.Group
{
    using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
    using System;

    /// <summary>
    /// 本地化加载配置信息
    /// </summary>
    [DBTable("Sys_L_Group_Load")]
    public class MLoadConfig : MObjectAbstract
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public MLoadConfig()
        {
        }

        /// <summary>
        /// Passes isSetAdd to the base class; CreateLocalConfig builds new configs with true.
        /// </summary>
        public MLoadConfig(bool isSetAdd)
            : base(isSetAdd)
        { 
        }

        String m_ConfigId;
        /// <summary>
        /// 配置码
        /// </summary>
        [DBField("Config_Id", DBFieldUsages.PrimaryKey)]
        public String ConfigId
        {
            get
            {
                return this.m_ConfigId;
            }

            set
            {
                this.m_ConfigId = value;
            }
        }

        String m_FormModuleId;
        /// <summary>
        /// 来源模块标识
        /// </summary>
        [DBField("Form_Module_Id")]
        public String FormModuleId
        {
            get
            {
                return this.m_FormModuleId;
            }

            set
            {
                this.m_FormModuleId = value;
            }
        }

        String m_BillModuleId;
        /// <summary>
        /// 单据模块标识
        /// </summary>
        [DBField("Bill_Module_Id")]
        public String BillModuleId
        {
            get
            {
                return this.m_BillModuleId;
            }

            set
            {
                this.m_BillModuleId = value;
            }
        }
        
        /// <summary>
        /// Follows the bill's menu check mark; the close handler and menu clicks save it each time
        /// it changes.
        /// </summary>
        Boolean m_IsVisible;
        /// <summary>
        /// 是否可见
        /// </summary>
        [DBField("Is_Visible")]
        public Boolean IsVisible
        {
            get
            {
                return this.m_IsVisible;
            }

            set
            {
                this.m_IsVisible = value;
            }
        }

        /// <summary>
        /// The key for sorting configs ascending; new configs use their position among the
        /// sub-modules, or a number past that range.
        /// </summary>
        Int32 m_ShowIndex;
        /// <summary>
        /// 显示顺序
        /// </summary>
        [DBField("Show_Index")]
        public Int32 ShowIndex
        {
            get
            {
                return this.m_ShowIndex;
            }

            set
            {
                this.m_ShowIndex = value;
            }
        }

        String m_UserSign;
        /// <summary>
        /// 用户标识
        /// </summary>
        [DBField("User_Sign")]
        public String UserSign
        {
            get
            {
                return this.m_UserSign;
            }

            set
            {
                this.m_UserSign = value;
            }
        }

        String m_BillModuleName;
        /// <summary>
        /// 单据模块名称 动态关联获取
        /// </summary>
        public String BillModuleName
        {
            get
            {
                return this.m_BillModuleName;
            }

            set
            {
                this.m_BillModuleName = value;
            }
        }

        /// <summary>
        /// The panel built for this bill, kept so later refreshes and submits reach it;
        /// RefreshMenus carries it over to a replacing config.
        /// </summary>
        IGroupBills m_BindPanel;
        /// <summary>
        /// 单据面板
        /// </summary>
        internal IGroupBills BindPanel
        {
            get
            {
                return this.m_BindPanel;
            }

            set
            {
                this.m_BindPanel = value;
            }
        }
    }
}
