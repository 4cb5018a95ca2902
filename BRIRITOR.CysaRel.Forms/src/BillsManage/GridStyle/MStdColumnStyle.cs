using BRIRITOR.Common.DBUtility.RJEntity.CustomAttribute;
using BRIRITOR.CysaRel;

namespace BRIRITOR.CysaRel.Forms.BillsManage.GridStyle
{
    /// <summary>
    /// 系统标准列样式描述
    /// </summary>
    [DBTableAttribute("Sys_C_Column_Style")]
    public class MStdColumnStyle : MObjectAbstract
    {
        /// <summary>构造函数</summary>
        public MStdColumnStyle()
            : base()
        {

        }
        /// <summary>构造函数</summary>
        public MStdColumnStyle(bool isSetAdd)
            : base(isSetAdd)
        {

        }

        /// <summary>标准列Id</summary>
        [DBField("Column_Id",DBFieldUsages.PrimaryKey)]
        public string ColumnId { get; set; }

        /// <summary>列样式方案,如果为空表示改为表的默认样式</summary>
        [DBField("Style_Name")]
        public string StyleName { get; set; }

        /// <summary>列名称</summary>
        [DBField("Column_Name")]
        public string ColumnName { get; set; }

        /// <summary>列标题 /// </summary>
        [DBField("Column_Caption")]
        public string ColumnCaption { get; set; }

        /// <summary>列类型,1:文本列,2:ComboBox列</summary>
        [DBField("Column_Type")]
        public int ColumnType { get; set; }

        /// <summary>列顺序 /// </summary>
        [DBField("Column_Index")]
        public int ColumnIndex { get; set; }

        /// <summary>列宽 /// </summary>
        [DBField("Column_Width")]
        public int ColumnWidth { get; set; }

        /// <summary>列是否可见 /// </summary>
        [DBField("Column_Visible")]
        public bool ColumnVisible { get; set; }

        /// <summary>更新标识,Insert,Update,Delete</summary>
        [DBField("Update_Sign")]
        public string UpdateSign { get; set; }
    }
}
