using BRIRITOR.UStyle.GridEx;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 过滤条件指派之前的方法，其中operateType起着标识的作用
    /// </summary>
    public delegate void DataFilterEventHandler(FilterOperateTypes operateType, string filterValue);
}
