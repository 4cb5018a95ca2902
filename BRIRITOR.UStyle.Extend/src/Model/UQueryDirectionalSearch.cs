namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 加载方式
    /// </summary>
    public enum ButtonStyles
    {
        /// <summary>
        /// 常规属性
        /// </summary>
        Right,

        /// <summary>
        /// 弹出选择框
        /// </summary>
        Ellipsis,

        /// <summary>
        /// 删除按钮
        /// </summary>
        Delete,

        /// <summary>
        /// 搜索
        /// </summary>
        Search
    }

    /// <summary>
    /// 按钮功能选择
    /// </summary>
    public enum ButtonFunctions
    {
        /// <summary>
        /// 执行自定义事件
        /// </summary>
        ExecEvent,

        /// <summary>
        /// 打开用户控件
        /// </summary>
        UserControl,

        /// <summary>
        /// 打开粗粒度界面
        /// </summary>
        TableLayoutPanel
    }

    /// <summary>
    /// 文本框定向查询的类型
    /// </summary>
    public enum TextSearchModes
    {
        /// <summary>
        /// 不处理
        /// </summary>
        None,

        /// <summary>
        /// 包含
        /// </summary>
        Include,

        /// <summary>
        /// 左包含
        /// </summary>
        LeftInclude,

        /// <summary>
        /// 用户自定义
        /// </summary>
        Custom
    }

    /// <summary>
    /// 单选条件类型
    /// </summary>
    public enum RadioItemTypes
    {
        /// <summary>
        /// 单选按钮
        /// </summary>
        RadioButton,

        /// <summary>
        /// 选择按钮
        /// </summary>
        CheckBox
    }

    /// <summary>
    /// 单选处理方式
    /// </summary>
    public enum RadioFunctions
    {
        /// <summary>
        /// 无操作
        /// </summary>
        None,

        /// <summary>
        /// 设置节点
        /// </summary>
        Standard,

        /// <summary>
        /// 自定义
        /// </summary>
        Custom
    }

    /// <summary>
    /// 数据项的模式
    /// </summary>
    public enum DataMembers
    {
        /// <summary>
        /// 主键
        /// </summary>
        SelectedText,

        /// <summary>
        /// 扩展列
        /// </summary>
        SelectedValue
    }

    /// <summary>
    /// 对象菜单设置类型
    /// </summary>
    public enum DropMenuSetTypes
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 链接
        /// </summary>
        Link,

        /// <summary>
        /// 按钮
        /// </summary>
        Button,

        /// <summary>
        /// 两者
        /// </summary>
        Both
    }

    /// <summary>
    /// 扩展容器的位位置
    /// </summary>
    public enum ExContainerLocations
    {
        /// <summary>
        /// 上
        /// </summary>
        Top,

        /// <summary>
        /// 左
        /// </summary>
        Left,

        /// <summary>
        /// 底部
        /// </summary>
        Bottom,

        /// <summary>
        /// 右
        /// </summary>
        Right
    }
}
