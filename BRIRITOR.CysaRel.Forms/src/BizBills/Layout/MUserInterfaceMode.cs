/*
 * Maps one per-user row of Sys_L_Interface_Mode. Rows are keyed by a generated Record_Id rather
 * than Interface_Id, so one interface can have a record for each user. Besides the fields copied
 * from the standard record, it holds the owning UserId. It also holds ModuelName, which has no
 * DBField attribute and is filled in memory from the module list.
 */
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Forms.BizBills.Layout
{
    /// <summary>
    /// 本地配置实体
    /// </summary>
    [DBTable("Sys_L_Interface_Mode")]
    public class MUserInterfaceMode : MObjectAbstract
    {
        public MUserInterfaceMode()
        {
        }

        /// <summary>
        /// Forwards isAdd to the MObjectAbstract base. BInterfaceModeManage passes true when it
        /// creates copies.
        /// </summary>
        public MUserInterfaceMode(bool isAdd)
            : base(isAdd)
        { }

        /// <summary>
        /// Set from LocalCodeManage.CreateUUID when a record is created from a standard row.
        /// </summary>
        private string _recordId;
        /// <summary>
        /// 记录ID
        /// </summary>
        [DBField("Record_Id", DBFieldUsages.PrimaryKey)]
        public string RecordId
        {
            get { return _recordId; }
            set { _recordId = value; }
        }

        /// <summary>
        /// Not a key in this table. It links the record back to the standard row it was copied
        /// from.
        /// </summary>
        private string _interfaceId;
        /// <summary>
        /// 界面ID
        /// </summary>
        [DBField("Interface_Id")]
        public string InterfaceId
        {
            get { return _interfaceId; }
            set { _interfaceId = value; }
        }

        private string _moduleId;
        /// <summary>
        /// 模块Id
        /// </summary>
        [DBField("Module_Id")]
        public string ModuleId
        {
            get { return _moduleId; }
            set { _moduleId = value; }
        }

        private int _showModel;
        /// <summary>
        /// 显示模式
        /// </summary>
        [DBField("Show_Model")]
        public int ShowModel
        {
            get { return _showModel; }
            set { _showModel = value; }
        }

        private bool _isChangeMode;
        /// <summary>
        /// 是否切换模式
        /// </summary>
        [DBField("Is_Change_Mode")]
        public bool IsChangeMode
        {
            get { return _isChangeMode; }
            set { _isChangeMode = value; }
        }

        private bool _isShowHint;
        /// <summary>
        /// 是否显示提示框
        /// </summary>
        [DBField("Is_Show_Hint")]
        public bool IsShowHint
        {
            get { return _isShowHint; }
            set { _isShowHint = value; }
        }

        /// <summary>
        /// The manager's queries, deletes and counts of local records filter on this column.
        /// </summary>
        private string _userId;
        /// <summary>
        /// 用户Id
        /// </summary>
        [DBField("User_Id")]
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _updateSign;
        /// <summary>
        /// 更新标识
        /// </summary>
        [DBField("Update_Sign")]
        public string UpdateSign
        {
            get { return _updateSign; }
            set { _updateSign = value; }
        }


        /// <summary>
        /// Carries no DBField attribute, unlike the other properties.
        /// BInterfaceModeManage.SetModuleName fills it after loading.
        /// </summary>
        private string moduelName;
        public string ModuelName
        {
            get { return moduelName; }
            set { moduelName = value; }
        }
    }
}
