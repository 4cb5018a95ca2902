using System.Collections.Generic;

namespace BRIRITOR.CysaRel.Forms.BillsManage.BindTree
{
    /// <summary>
    /// 节点的抽象类
    /// </summary>
    public abstract class NodeAbstract
    {
        /// <summary>
        /// 节点的字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 字段值的显示名集合，也是显示数量的集合
        /// </summary>
        /// <remarks>
        /// Keys=字段值，Value=显示名
        /// </remarks>
        public Dictionary<string, string> MappingNames { get; protected set; }
    }

    /// <summary>
    /// Holds the table and primary key a module's documents are read from, stored in
    /// MModuleNode.ModuleList under the same ModuleId used in MappingNames.
    /// </summary>
    internal class MModuleNodeMapping
    {
        /// <summary>
        /// 模块编号
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 单据表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 主键名
        /// </summary>
        public string PrimaryFieldName { get; set; }
    }
}
