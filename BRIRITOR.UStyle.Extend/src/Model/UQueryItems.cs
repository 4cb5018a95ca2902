using System;

namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 查询控件类型
    /// </summary>
    public enum UQueryControlTypes
    {
        /// <summary>
        /// 文本框
        /// </summary>
        TextBox,

        /// <summary>
        /// 嵌套文本框
        /// </summary>
        TextBoxOfNest,

        /// <summary>
        /// 选择框
        /// </summary>
        ComboBox,

        /// <summary>
        /// 表格选择框
        /// </summary>
        ComboBoxGrid,

        /// <summary>
        /// 日期框
        /// </summary>
        DateTimePicker
    }

    /// <summary>
    /// 查询控件的值的类型
    /// </summary>
    public enum UQueryValueTypes
    {
        /// <summary>
        /// 整型
        /// </summary>
        Int,

        /// <summary>
        /// 日期型
        /// </summary>
        DateTime,

        /// <summary>
        /// 字符串型
        /// </summary>
        String,

        /// <summary>
        /// 文本左匹配
        /// </summary>
        StringOfLeft,

        /// <summary>
        /// 文本模糊
        /// </summary>
        StringOfVague
    }
}
