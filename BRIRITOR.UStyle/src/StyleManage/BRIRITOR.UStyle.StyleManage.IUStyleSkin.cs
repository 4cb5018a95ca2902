using System.Drawing;

namespace BRIRITOR.UStyle.StyleManage
{
    /// <summary>
    /// 皮肤
    /// </summary>
    public interface IUStyleSkin
    {
        /// <summary>
        /// 获取控件默认绘制的边框线对象
        /// </summary>
        Pen BoderDefaultColor {get;}

        /// <summary>
        /// 获取控件得到焦点时绘制的边框线对象
        /// </summary>
        Pen BoderOnFousedColor { get;}

        /// <summary>
        /// 定义可编辑控件的背景色
        /// </summary>
        Color CommonBackColor { get;}

        /// <summary>
        /// 自定义标题背景色
        /// </summary>
        Color CustomCaptionBackColor { get;}

        /// <summary>
        /// 自定义标题栏或空值提示采用的字体颜色
        /// </summary>
        Brush EmptyTextTipFontColor { get;}

        /// <summary>
        /// 窗体文字颜色
        /// </summary>
        Color FormCaptionTextColor { get;}

        /// <summary>
        /// GroupBox边框线对象
        /// </summary>
        Pen GroupBoxBorderColor { get;}

        /// <summary>
        /// 定义必填项的背景色
        /// </summary>
        Color MustInputBackColor { get;}

        /// <summary>
        /// 定义只读属性控件的背景色
        /// </summary>
        Color ReadOnlyBackColor { get;}

        /// <summary>
        /// 游标切换控件的背景色
        /// </summary>
        Brush TabControlBackColor { get;}

        /// <summary>
        /// 树结点获得焦点时的背景色
        /// </summary>
        Color TreeNodeFocusBackColor { get;}

        /// <summary>
        /// 获取标准背景色
        /// </summary>
        Color NormalBackColor { get; }

        /// <summary>
        /// 定义Grid背景色
        /// </summary>
        Color GridBackgroundColor { get; }

        /// <summary>
        /// 定义Grid网格线颜色
        /// </summary>
        Pen GridBorderColor { get; }

        /// <summary>
        /// 定义Grid偶数行背景色
        /// </summary>
        Color GridEvenRowBackColor { get; }

        /// <summary>
        /// 定义Grid奇数行背景色
        /// </summary>
        Color GridOddRowBackColor { get; }

        /// <summary>
        /// 定义Grid选中行的背景色
        /// </summary>
        Color GridSelectionBackColor { get; }

        /// <summary>
        /// 定义Grid选中行文字颜色
        /// </summary>
        Color GridSelectionForeColor { get; }

        /// <summary>
        /// 定义Grid抬头文字颜色
        /// </summary>
        Brush GridTitleForeColor { get; }

        /// <summary>
        /// 表格下拉箭头
        /// </summary>
        ImageObject CurrentButton { get; }

        /// <summary>
        /// 复选框
        /// </summary>
        ImageObject CurrentCheckBox { get; }

        /// <summary>
        /// 对话框,如Calculator和Calender对话框
        /// </summary>
        ImageObject CurrentDialog { get; }

        /// <summary>
        /// 下拉框左右小箭头
        /// </summary>
        ImageObject CurrentDrop { get; }

        /// <summary>
        /// 弹出菜单背景
        /// </summary>
        ImageObject CurrentDropDownBackGround { get; }

        /// <summary>
        /// 弹出菜单选项
        /// </summary>
        ImageObject CurrentDropDownItem { get; }

        /// <summary>
        /// 窗体标题栏
        /// </summary>
        ImageObject CurrentFormCaption { get; }

        /// <summary>
        /// 窗体关闭按钮
        /// </summary>
        ImageObject CurrentFormClose { get; }

        /// <summary>
        /// 窗体最大化按钮
        /// </summary>
        ImageObject CurrentFormMaximize { get; }

        /// <summary>
        /// 窗体最小化按钮
        /// </summary>
        ImageObject CurrentFormMinimize { get; }

        /// <summary>
        /// 窗体还原按钮
        /// </summary>
        ImageObject CurrentFormNormal { get; }

        /// <summary>
        /// 按钮GridView中..按钮小箭头
        /// </summary>
        ImageObject CurrentGridArrow { get; }

        /// <summary>
        /// 表格抬头
        /// </summary>
        ImageObject CurrentGridViewHeader { get; }

        /// <summary>
        /// 横面线
        /// </summary>
        ImageObject CurrentHorizonSeparator { get; }

        /// <summary>
        /// 横滚动条箭头
        /// </summary>
        ImageObject CurrentHScrollBarArrow { get; }

        /// <summary>
        /// 横滚动条滑块
        /// </summary>
        ImageObject CurrentHScrollBarThumb { get; }

        /// <summary>
        /// 横滚动条滑块轨迹
        /// </summary>
        ImageObject CurrentHScrollBarTrack { get; }

        /// <summary>
        /// 切割组件
        /// </summary>
        ImageObject CurrentHSplitButton { get; }

        /// <summary>
        /// 横TrackBar滑块
        /// </summary>
        ImageObject CurrentHTrackBarThumb { get; }

        /// <summary>
        /// 横TrackBar滑块轨迹
        /// </summary>
        ImageObject CurrentHTrackBarTrack { get; }

        /// <summary>
        /// 菜单选项
        /// </summary>
        ImageObject CurrentMenuItem { get; }

        /// <summary>
        /// 菜单选项选中标记
        /// </summary>
        ImageObject CurrentMenuItemCheck { get; }

        /// <summary>
        /// 数字选择框
        /// </summary>
        ImageObject CurrentNumUpDown { get; }

        /// <summary>
        /// 指示可添加工具栏上更多按钮子菜单
        /// </summary>
        ImageObject CurrentOverflowButton { get; }

        /// <summary>
        /// 单选框
        /// </summary>
        ImageObject CurrentRadioButton { get; }

        /// <summary>
        /// 抓取窗体变尺寸按钮
        /// </summary>
        ImageObject CurrentSizingGrip { get; }

        /// <summary>
        /// 切割组件
        /// </summary>
        ImageObject CurrentSplitButton { get; }

        /// <summary>
        /// 切割组件
        /// </summary>
        ImageObject CurrentSplitDrop { get; }

        /// <summary>
        /// 切割组件
        /// </summary>
        ImageObject CurrentStatusSplitButton { get; }

        /// <summary>
        /// 切割组件
        /// </summary>
        ImageObject CurrentStatusSplitDrop { get; }

        /// <summary>
        /// 状态栏
        /// </summary>
        ImageObject CurrentStatusStrip { get; }

        /// <summary>
        /// 在TabView模式TabPage上关闭按钮的图形
        /// </summary>
        ImageObject CurrentTabClose { get; }

        /// <summary>
        /// 附加到控件边缘TabView模式TabPage顶部或底部的上左方向箭头的图形
        /// </summary>
        ImageObject CurrentTabLeftRight { get; }

        /// <summary>
        /// TabView模式每个选项呈现的纸张外观
        /// </summary>
        ImageObject CurrentTabPage { get; }

        /// <summary>
        /// 工具栏背景
        /// </summary>
        ImageObject CurrentToolStripBackGround { get; }

        /// <summary>
        /// 编辑，在工具栏或菜单中垂直线作为元素
        /// </summary>
        ImageObject CurrentVerticalSeparator { get; }

        /// <summary>
        /// 竖滚动条箭头
        /// </summary>
        ImageObject CurrentVScrollBarArrow { get; }

        /// <summary>
        /// 竖滚动滑块
        /// </summary>
        ImageObject CurrentVScrollBarThumb { get; }

        /// <summary>
        /// 竖滚动滑块轨迹
        /// </summary>
        ImageObject CurrentVScrollBarTrack { get; }

        /// <summary>
        /// 切割组件
        /// </summary>
        ImageObject CurrentVSplitButton { get; }

        /// <summary>
        /// 竖TrackBar滑块
        /// </summary>
        ImageObject CurrentVTrackBarThumb { get; }

        /// <summary>
        /// 竖TrackBar滑块轨迹
        /// </summary>
        ImageObject CurrentVTrackBarTrack { get; }

        /// <summary>
        /// 按样式配置的本文件中的名称读取图像
        /// </summary>
        ImageObject ReadImageObject(string configName, int splitCount);

        /// <summary>
        /// 按图像文件名读取图像，本方法支持从第三方程序集中读取
        /// 第三方程序集在文件系统中顺从程序集目录定义，如：./styles/XX.dll 程序集中的第一个目录名称必须以style为开头
        /// </summary>
        Image ReadImage(string imageName);
    }

    /// <summary>
    /// 样式类型
    /// </summary>
    public enum StyleTypes
    {
        /// <summary>
        /// Numbered zero to two; stored values depend on these numbers.
        /// </summary>
        SystemTheme = 0,    //与标准主题样式一致
        ControlsTheme = 1,  //与控件主题样式一致
        Custom = 2          //自定义 
    }
}
