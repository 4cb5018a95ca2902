using System;
using System.Data;

namespace BRIRITOR.UStyle.PaginationEx
{
    /// <summary>
    /// 数据收集器接口
    /// </summary>
    internal interface IDataCollector
    {
        /// <summary>
        /// 获得第一次可以用的数据
        /// </summary>
        /// <param name="topCount">第一次要取的数据行数</param>
        /// <returns>返回可用的数据</returns>
        DataTable GetTopRecord(int topCount);

        /// <summary>
        /// 获得全部数据
        /// </summary>
        /// <returns>返回全部数据</returns>
        DataTable GetAllRecord();

        /// <summary>
        /// 获得指定页的数据
        /// </summary>
        /// <param name="pageIndex">从0开始的页索引</param>
        /// <param name="pageMaxCount">每页的记录数</param>
        /// <returns>返回数据或null</returns>
        DataTable GetRecordByPage(int pageIndex, int pageMaxCount);

        /// <summary>
        /// 统计全部的数据项
        /// </summary>
        /// <param name="sqlText">完全的统计语句</param>
        /// <returns>返回生成的表</returns>
        DataTable StatisticsAllPage(String sqlText);

        /// <summary>
        /// 获得记录的条数
        /// </summary>
        /// <returns>记录总数</returns>
        int GetRecordNum();
    }

    /// <summary>
    /// 导航项目样式
    /// </summary>
    internal enum OperateTypes
    {
        /// <summary>
        /// 首页
        /// </summary>
        First=0,

        /// <summary>
        /// 上一页
        /// </summary>
        Previous=1,

        /// <summary>
        /// 下一页
        /// </summary>
        Next=2,

        /// <summary>
        /// 最后一页
        /// </summary>
        Last=3,

        /// <summary>
        /// 本地数据
        /// </summary>
        Local=4
    }
}
