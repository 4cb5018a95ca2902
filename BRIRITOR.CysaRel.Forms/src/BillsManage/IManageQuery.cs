using System;

namespace BRIRITOR.CysaRel.Forms.BillsManage
{
    /// <summary> 
    /// 代表一个查询接口
    /// </summary>
    internal interface IManageQuery
    {
        /// <summary>
        /// 执行查询的SQL语句
        /// </summary>
        String QuerySql { get; set; }
        /// <summary>
        /// 查询的排序
        /// </summary>
        String OrderBy { get; set; }
    }
}
