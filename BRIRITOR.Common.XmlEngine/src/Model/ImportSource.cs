using System.Collections.Generic;
using System.Data;

namespace BRIRITOR.Common.XmlEngine.Model
{
    /// <summary>
    /// 导入XML报表时的数据源信息
    /// </summary>
    public class ImportSource
    {
        /// <summary>
        /// 业务主表名称
        /// </summary>
        public string MainTableName { get; set; }

        /// <summary>
        /// 读取的报表数据集
        /// </summary>
        public DataSet ReportDataSet { get; set; }

        /// <summary>
        /// 根表的导入条件
        /// </summary>
        public string ImportCondition { get; set; }

        /// <summary>
        /// 业务编号（根表第一条记录的主键值）
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// 导入前执行的语句集合
        /// </summary>
        public List<string> ImportSqlCollect { get; set; }

        /// <summary>
        /// 需要更新的数据表集合
        /// </summary>
        public List<DataTable> ImportTableCollect { get; set; }
    }
}
