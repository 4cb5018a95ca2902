using System;
using System.Data;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 查询分页表格包含的x行数据
    /// </summary>
    public delegate DataTable PaginationGridGetDataTableHandler(String sqlText);

    /// <summary>
    /// 查询分页表格包含的行数
    /// </summary>
    public delegate int PaginationGridGetNumberHandler(String sqlText);
}
