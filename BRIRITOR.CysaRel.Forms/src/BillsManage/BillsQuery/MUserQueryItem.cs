using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.CysaRel;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BillsQuery
{
    /// <summary>用户单据经常使用查询条件项</summary>
    [DBTableAttribute("Sys_L_Query_Item")]
    class MUserQueryItem : MObjectAbstract
    {
        /// <summary>构造函数</summary>
        public MUserQueryItem()
            : base()
        {

        }
        /// <summary>构造函数</summary>
        public MUserQueryItem(bool isSetAdd)
            : base(isSetAdd)
        {

        }

        /// <summary>创建项Id</summary>
        [DBField("Item_Id", DBFieldUsages.PrimaryKey)]
        public string ItemId { get; set; }

        /// <summary>项值</summary>
        [DBField("Item_Name")]
        public string ItemName { get; set; }

        /// <summary>模块Id</summary>
        [DBField("Module_Id")]
        public string ModuleId { get; set; }

        /// <summary>用户标识</summary>
        [DBField("User_Sign")]
        public string UserSign { get; set; }

        /// <summary>顺序位置</summary>
        [DBField("Seq_No")]
        public int SeqNo { get; set; }
    }
}
