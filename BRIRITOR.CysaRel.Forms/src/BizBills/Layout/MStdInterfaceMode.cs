/*
 * Maps one row of the system-wide interface mode table Sys_C_Interface_Mode, keyed by
 * Interface_Id, through DBTable and DBField attributes on plain properties. BInterfaceModeManage
 * reads these rows as the template it copies into per-user records.
 */
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Forms.BizBills.Layout
{
    /// <summary>
    /// 标准实体
    /// </summary>
    [DBTable("Sys_C_Interface_Mode")]
    public class MStdInterfaceMode : MObjectAbstract
    {
        public MStdInterfaceMode()
        {
        }

        /// <summary>
        /// Forwards isAdd to the MObjectAbstract base.
        /// </summary>
        public MStdInterfaceMode(bool isAdd)
            : base(isAdd)
        { }

        /// <summary>
        /// Primary key here. BInterfaceModeManage matches local records against standard rows by
        /// this value to find missing ones.
        /// </summary>
        private string _interfaceId;
        /// <summary>
        /// 界面ID
        /// </summary>
        [DBField("Interface_Id", DBFieldUsages.PrimaryKey)]
        public string InterfaceId
        {
            get { return _interfaceId; }
            set { _interfaceId = value; }
        }

        private string  _moduleId;
        /// <summary>
        /// 模块ID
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
        /// Copied unchanged into each per-user record created from this row.
        /// </summary>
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
    }
}
