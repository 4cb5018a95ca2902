using System;

namespace BRIRITOR.UStyle.GridEx
{
    /// <summary>
    /// 列类型
    /// </summary>
    public enum ColumnTypes
    {
        /// <summary>
        /// 文本框
        /// </summary>
        TextBox,

        /// <summary>
        /// 选择框
        /// </summary>
        CheckBox,

        /// <summary>
        /// 下拉框
        /// </summary>
        ComboBox,

        /// <summary>
        /// 数值文本框
        /// </summary>
        NumericTextBox,

        /// <summary>
        /// 图像
        /// </summary>
        Image,

        /// <summary>
        /// 日期
        /// </summary>
        DateTime,

        /// <summary>
        /// 按钮
        /// </summary>
        Button
    }

    /// <summary>
    /// 筛选条件类型
    /// </summary>
    public enum FilterTypes
    {
        /// <summary>
        /// 筛选
        /// </summary>
        Filter,

        /// <summary>
        /// 定位
        /// </summary>
        Locate
    }
}
