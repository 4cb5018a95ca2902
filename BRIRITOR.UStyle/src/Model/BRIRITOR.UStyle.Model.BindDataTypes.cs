using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 绑定数据的数据类型
    /// </summary>
    public enum BindDataTypes
    {
        /// <summary>
        /// 类型未知
        /// </summary>
        None = 0,

        /// <summary>
        /// 绑定的 数据类型为 Table
        /// </summary>
        DataTable = 1,

        /// <summary>
        /// 绑定的 数据类型为 SortedList
        /// </summary>
        SortedList = 2,

        /// <summary>
        /// 绑定的 数据类型为 List&lt;T&gt;
        /// </summary>
        ListT = 3,

        /// <summary>
        /// 绑定的 数据类型为 BindingList&lt;T&gt;
        /// </summary>
        BindingListT = 4,
    }
}
