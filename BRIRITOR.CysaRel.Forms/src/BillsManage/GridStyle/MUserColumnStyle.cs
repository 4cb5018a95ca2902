using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.CysaRel;

namespace BRIRITOR.CysaRel.Forms.BillsManage.GridStyle
{
    /// <summary>用户列样式描述</summary>
    [DBTableAttribute("Sys_L_Column_Style")]
    public class MUserColumnStyle : MObjectAbstract
    {
        /// <summary>构造函数</summary>
        public MUserColumnStyle()
            : base()
        {

        }
        /// <summary>构造函数</summary>
        public MUserColumnStyle(bool isSetAdd)
            : base(isSetAdd)
        {

        }

        /// <summary>网格的操作标识</summary>
        [DBField("Record_Id",DBFieldUsages.PrimaryKey)]
        public string RecordId { get; set; }

        /// <summary>模块Id</summary>
        [DBField("Column_Id")]
        public string ColumnId { get; set; }

        /// <summary>列样式方案,如果为空表示改为表的默认样式</summary>
        [DBField("Style_Name")]
        public string StyleName { get; set; }

        /// <summary>列名称</summary>
        [DBField("Column_Name")]
        public string ColumnName { get; set; }

        /// <summary>列标题</summary>
        [DBField("Column_Caption")]
        public string ColumnCaption { get; set; }

        /// <summary>列类型,1:文本列,2:ComboBox列</summary>
        [DBField("Column_Type")]
        public int ColumnType { get; set; }

        /// <summary>列顺序</summary>
        [DBField("Column_Index")]
        public int ColumnIndex { get; set; }

        /// <summary>列宽</summary>
        [DBField("Column_Width")]
        public int ColumnWidth { get; set; }

        /// <summary>列是否可见</summary>
        [DBField("Column_Visible")]
        public bool ColumnVisible { get; set; }

        /// <summary>用户标识</summary>
        [DBField("User_Sign")]
        public string UserSign { get; set; }

        /// <summary>
        /// 业务标识,如果一个业务表有多个单据或网格控件时使用之来区分同一个业务表的不同控件
        /// </summary>
        [DBField("Biz_Mark")]
        public string BizMark { get; set; }

        /// <summary>更新标识,Insert,Update,Delete</summary>
        [DBField("Update_Sign")]
        public string UpdateSign { get; set; }
    }
}
