/*
 * Maps one row of T_User_Module_Item to properties through DBTable and DBField attributes, with
 * Item_Id as the primary key. BLocalItemManage loads these objects by query and saves them through
 * LocalConfigHelper.
 */
using BRIRITOR.Common.DBUtility.RJEntity;
using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;

namespace BRIRITOR.CysaRel.Manage.MainForm.SysPanel
{
    /// <summary>
    /// 用户的功能项
    /// </summary>
    [DBTable("T_User_Module_Item")]
    internal class MModuleItem : MObjectAbstract
    {
        #region ====构造函数====
        public MModuleItem()
        { }
        /// <summary>
        /// The flag is forwarded unchanged to the MObjectAbstract constructor.
        /// </summary>
        public MModuleItem(bool isSetAdd)
            : base(isSetAdd)
        { 
        }
        #endregion

        #region ====属性====

        /// <summary>
        /// 用户功能Id
        /// </summary>
        [DBField("Item_Id", DBFieldUsages.PrimaryKey)]
        public string ItemId { set; get; }

        /// <summary>
        /// 用户功能的分组id
        /// </summary>
        [DBField("Group_Id")]
        public string GroupId { set; get; }
        /// <summary>
        /// 功能模块定义信息的id
        /// </summary>
        [DBField("Module_Id")]
        public string ModuleId { set; get; }
        /// <summary>
        /// 序号
        /// </summary>
        [DBField("Seq_No")]
        public int SeqNo { set; get; }
        /// <summary>
        /// 用户Id
        /// </summary>
        [DBField("User_Id")]
        public string UserId { set; get; }
        #endregion

    }
}
