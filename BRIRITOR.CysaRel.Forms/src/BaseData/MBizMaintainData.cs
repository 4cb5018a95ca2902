using BRIRITOR.UStyle.GridEx;
using System.Windows.Forms;
using static BRIRITOR.CysaRel.DataAccess;
using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Forms.BaseData
{
    /// <summary>
    /// 基础编码维护模型数据
    /// </summary>
    public class MBizMaintainData
    {
        /// <summary>
        /// 模型表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 模型关键字
        /// </summary>
        public string PrimaryName { get; set; }

        /// <summary>
        /// 事件函数
        /// </summary>
        public CodeMaintainEventHandler OnDataMaintain { internal get; set; }
    }
}
