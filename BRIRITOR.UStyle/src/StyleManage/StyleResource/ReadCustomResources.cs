/*
 * Supplies skin colors, pens, brushes and sliced images to the UStyle controls. It reads them by
 * key from a file-based .resources set and falls back to built-in values in DefaultResource when a
 * key is missing or empty. Each property passes a fixed UStyleSkinConfig key to a private reader:
 * ReadStylePen, ReadStyleBrush and ReadStyleColor fetch a color name and resolve it through
 * ReadColorByName, while ReadImageObject loads a bitmap and wraps it in an ImageObject. Every
 * reader stores its result in a dictionary on first use, so later reads of the same key return the
 * stored object without asking the resource manager. No method removes entries, so cached values
 * last as long as the instance.
 */
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Drawing;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.StyleManage.StyleResource
{
    /// <summary>
    /// 自定义样式资源
    /// </summary>
    internal class ReadCustomResources : IUStyleSkin
    {
        #region 变量
        /// <summary>
        /// Created once by the constructor and used by every reader: GetString supplies color names
        /// and GetObject supplies images, keyed by the UStyleSkinConfig name or the name given to
        /// ReadImage. The dictionaries below are lazy caches. Each read checks its dictionary first
        /// and adds the result on a miss, so after one successful read a key is served from memory
        /// and never looked up in the resource file again.
        /// </summary>
        private ResourceManager m_ResourceInstance;
        //颜色字典
        Dictionary<string, Color> m_ColorCollection;
        //配置属性和颜色的字典
        Dictionary<string, Color> m_SytleColorCollection;
        //配置属性和钢笔的字典
        Dictionary<string, Pen> m_StylePenCollection;
        //配置属性和画笔的字典
        Dictionary<string, Brush> m_StyleBrushCollection;
        //配置属性和图图像数据字典
        Dictionary<string, ImageObject> m_StyleImageCollection;
        //图像字典
        Dictionary<string, Image> m_ImageCollection;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="resourceName">资源文件名</param>
        /// <param name="resourcePath">资源路径</param>
        public ReadCustomResources(string resourceName, string resourcePath)
        {
            // The caches start empty and are filled only by the readers. They must exist before
            // any property is read, because every reader begins with TryGetValue or ContainsKey.
            // They use the default ordinal string comparer, so names that differ only in case get
            // separate entries. CreateFileBasedResourceManager looks for resourceName.resources
            // and its culture variants in the resourcePath directory. The null third argument
            // selects the default ResourceSet type.
            m_ColorCollection = new Dictionary<string, Color>();
            // Holds the Color for each config key. It is separate from m_ColorCollection, which is
            // keyed by color name, so two keys sharing one color name get two entries here but
            // only one conversion.
            m_SytleColorCollection = new Dictionary<string, Color>();
            // Pens are handed out as shared instances: every read of the same Pen property returns
            // the same object. A caller that disposes it or changes its color or width therefore
            // affects every later caller.
            m_StylePenCollection = new Dictionary<string, Pen>();
            // Brushes follow the same sharing rule as the pens: each is a SolidBrush created once
            // per config key and returned to every caller.
            m_StyleBrushCollection = new Dictionary<string, Brush>();
            // Keyed only by config name, so the split count and rectangle given on the first read
            // of a name fix the ImageObject for all later reads of that name.
            m_StyleImageCollection = new Dictionary<string, ImageObject>();
            // Used only by ReadImage and independent of m_StyleImageCollection. The same resource
            // name read through both ReadImage and ReadImageObject is fetched and cached twice.
            m_ImageCollection = new Dictionary<string, Image>();
      
            //初始化资源实例
            m_ResourceInstance = ResourceManager.CreateFileBasedResourceManager(resourceName, resourcePath, null);
        }
        #endregion

        #region 属性
        #region Pen
        /// <summary>
        /// 控件默认的边框笔刷
        /// </summary>
        public Pen BoderDefaultColor
        {
            // Resolved through ReadStylePen. The resource string for this key, or
            // DefaultResource.BoderDefaultColor when that string is missing or empty, becomes a
            // Pen that is built on the first read and reused afterwards.
            get { return ReadStylePen(UStyleSkinConfig.BoderDefaultColor); }
        }

        /// <summary>
        /// 控件被选中的边框的笔刷
        /// </summary>
        public Pen BoderOnFousedColor
        {
            // Takes the same path as BoderDefaultColor, with its fallback coming from the
            // BoderOnFousedColor case in ReadDefaultColorName.
            get { return ReadStylePen(UStyleSkinConfig.BoderOnFousedColor); }
        }

        /// <summary>
        /// 分组框控件的边框笔刷
        /// </summary>
        public Pen GroupBoxBorderColor
        {
            // This key has a case in ReadDefaultColorName, so an absent resource entry falls back
            // to DefaultResource.GroupBoxBorderColor instead of leaving the color name null.
            get { return ReadStylePen(UStyleSkinConfig.GroupBoxBorderColor); }
        }

        /// <summary>
        /// 表格控件的边框笔刷
        /// </summary>
        public Pen GridBorderColor
        {
            // The Pen(Color) constructor used by ReadStylePen gives the pen the default width of
            // 1.
            get { return ReadStylePen(UStyleSkinConfig.GridBorderColor); }
        }
        #endregion

        #region Brush
        /// <summary>
        /// 无内容提示标签的文字样色
        /// </summary>
        public Brush EmptyTextTipFontColor
        {
            // ReadStyleBrush turns the resolved color into a SolidBrush. As with the pens, the
            // same Brush object comes back on every read.
            get { return ReadStyleBrush(UStyleSkinConfig.EmptyTextTipFontColor); }
        }

        /// <summary>
        /// 选项卡控件 TabControl 的背景色
        /// </summary>
        public Brush TabControlBackColor
        {
            // Shares the brush cache with the other Brush properties but has its own key, so its
            // fallback color is chosen independently.
            get { return ReadStyleBrush(UStyleSkinConfig.TabControlBackColor); }
        }

        /// <summary>
        /// 表格控件标题的文字颜色
        /// </summary>
        public Brush GridTitleForeColor
        {
            get { return ReadStyleBrush(UStyleSkinConfig.GridTitleForeColor); }
        }
        #endregion

        #region Color
        /// <summary>
        /// 控件的正常情况下的背景色
        /// </summary>
        public Color NormalBackColor
        {
            // Color is a struct, so unlike the pens and brushes each caller gets its own copy of
            // the cached value and cannot change what others see.
            get { return ReadStyleColor(UStyleSkinConfig.NormalBackColor); }
        }

        /// <summary>
        /// 控件不可编辑情况下的背景色
        /// </summary>
        public Color ReadOnlyBackColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.ReadOnlyBackColor); }
        }

        /// <summary>
        /// 必须录入项的背景色
        /// </summary>
        public Color MustInputBackColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.MustInputBackColor); }
        }

        /// <summary>
        /// 通用背景颜色
        /// </summary>
        public Color CommonBackColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.CommonBackColor); }
        }

        /// <summary>
        /// 表格控件的背景色
        /// </summary>
        public Color GridBackgroundColor
        {
            // The first read of any of these Color properties reaches the resource file. Later
            // reads only hit m_SytleColorCollection.
            get { return ReadStyleColor(UStyleSkinConfig.GridBackgroundColor); }
        }

        /// <summary>
        /// 表格控件的偶数行背景色
        /// </summary>
        public Color GridEvenRowBackColor
        {
            // Even and odd rows read separate keys with separate defaults. Whether they look alike
            // depends only on the strings stored under the two keys.
            get { return ReadStyleColor(UStyleSkinConfig.GridEvenRowBackColor); }
        }

        /// <summary>
        /// 表格控件的奇数行背景色
        /// </summary>
        public Color GridOddRowBackColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.GridOddRowBackColor); }
        }

        /// <summary>
        /// 表格控件的选中行背景色
        /// </summary>
        public Color GridSelectionBackColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.GridSelectionBackColor); }
        }

        /// <summary>
        /// 表格控件的选中行文字背景色
        /// </summary>
        public Color GridSelectionForeColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.GridSelectionForeColor); }
        }

        /// <summary>
        /// 窗口标题栏的背景色
        /// </summary>
        public Color CustomCaptionBackColor
        {
            // Caption background and caption text color are independent keys. A resource file can
            // override one and leave the other on its default.
            get { return ReadStyleColor(UStyleSkinConfig.CustomCaptionBackColor); }
        }

        /// <summary>
        /// 窗口标题栏的文字样色
        /// </summary>
        public Color FormCaptionTextColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.FormCaptionTextColor); }
        }

        /// <summary>
        /// Has a matching TreeNodeFocusBackColor case in ReadDefaultColorName, so it falls back
        /// like the other colors when the resource file lacks the key.
        /// </summary>
        public Color TreeNodeFocusBackColor
        {
            get { return ReadStyleColor(UStyleSkinConfig.TreeNodeFocusBackColor); }
        }
        #endregion

        #region Image
        /// <summary>
        /// 拆分按钮图片
        /// </summary>
        public ImageObject CurrentButton
        {
            // The only image property that passes a rectangle. Rectangle.FromLTRB(8, 9, 8, 9)
            // takes left 8, top 9, right 8 and bottom 9, giving X = 8, Y = 9, Width = 8 - 8 = 0
            // and Height = 9 - 9 = 0. The 5 is the split count handed to ImageObject with the
            // Button bitmap.
            get { return ReadImageObject(UStyleSkinConfig.Button, 5, Rectangle.FromLTRB(8, 9, 8, 9)); }
        }

        /// <summary>
        /// CheckBox的图片
        /// </summary>
        public ImageObject CurrentCheckBox
        {
            // Uses the public two-argument overload, which forwards Rectangle.Empty. The 12 is
            // passed to ImageObject as the split count for the CheckBox bitmap.
            get { return ReadImageObject(UStyleSkinConfig.CheckBox, 12); }
        }

        /// <summary>
        /// Form活Dialog的图片
        /// </summary>
        public ImageObject CurrentDialog
        {
            // Dialog uses a split count of 5, the same as Button, but a different key, so the two
            // get separate bitmaps and separate cache entries.
            get { return ReadImageObject(UStyleSkinConfig.Dialog, 5); }
        }

        /// <summary>
        /// 下拉按钮的图片
        /// </summary>
        public ImageObject CurrentDropDownItem
        {
            get { return ReadImageObject(UStyleSkinConfig.DropDownItem, 4); }
        }

        /// <summary>
        /// 单个drop
        /// </summary>
        public ImageObject CurrentDrop
        {
            get { return ReadImageObject(UStyleSkinConfig.Drop,4); }
        }

        /// <summary>
        /// 下拉列表控件的背景
        /// </summary>
        public ImageObject CurrentDropDownBackGround
        {
            get { return ReadImageObject(UStyleSkinConfig.DropDownBackGround, 1); }
        }

        /// <summary>
        /// 自定义窗口的图片
        /// </summary>
        public ImageObject CurrentFormCaption
        {
            // A count of 1 is passed for FormCaption. The whole bitmap goes to ImageObject as a
            // single piece.
            get { return ReadImageObject(UStyleSkinConfig.FormCaption, 1); }
        }

        /// <summary>
        /// 自定义窗口关闭按钮的图片
        /// </summary>
        public ImageObject CurrentFormClose
        {
            get { return ReadImageObject(UStyleSkinConfig.FormClose, 4); }
        }

        /// <summary>
        /// 自定义窗口最大化按钮的图片
        /// </summary>
        public ImageObject CurrentFormMaximize
        {
            get { return ReadImageObject(UStyleSkinConfig.FormMaximize, 4); }
        }

        /// <summary>
        /// 自定义窗口最小化按钮的图片
        /// </summary>
        public ImageObject CurrentFormMinimize
        {
            get { return ReadImageObject(UStyleSkinConfig.FormMinimize, 4); }
        }

        /// <summary>
        /// 自定义窗口正常大小按钮的图片
        /// </summary>
        public ImageObject CurrentFormNormal
        {
            get { return ReadImageObject(UStyleSkinConfig.FormNormal, 4); }
        }

        /// <summary>
        /// 表头箭头图片
        /// </summary>
        public ImageObject CurrentGridArrow
        {
            get { return ReadImageObject(UStyleSkinConfig.GridArrow, 5); }
        }

        /// <summary>
        /// 表头分格符
        /// </summary>
        public ImageObject CurrentGridViewHeader
        {
            get { return ReadImageObject(UStyleSkinConfig.GridViewHeader, 1); }
        }

        /// <summary>
        /// 只横向分割的分割栏
        /// </summary>
        public ImageObject CurrentHorizonSeparator
        {
            get { return ReadImageObject(UStyleSkinConfig.HorizonSeparator, 1); }
        }

        /// <summary>
        /// 水平滚动轴箭头
        /// </summary>
        public ImageObject CurrentHScrollBarArrow
        {
            // The horizontal and vertical scroll arrows both pass 8 but read different keys, so
            // each has its own bitmap and its own cached ImageObject.
            get { return ReadImageObject(UStyleSkinConfig.HScrollBarArrow, 8); }
        }

        /// <summary>
        /// 水平滚动轴块
        /// </summary>
        public ImageObject CurrentHScrollBarThumb
        {
            get { return ReadImageObject(UStyleSkinConfig.HScrollBarThumb, 3); }
        }

        /// <summary>
        /// 水平滚动轴轨迹
        /// </summary>
        public ImageObject CurrentHScrollBarTrack
        {
            get { return ReadImageObject(UStyleSkinConfig.HScrollBarTrack, 2); }
        }

        /// <summary>
        /// 水平拆分按钮
        /// </summary>
        public ImageObject CurrentHSplitButton
        {
            get { return ReadImageObject(UStyleSkinConfig.HSplitButton, 6); }
        }

        /// <summary>
        /// 水平轨迹滑块
        /// </summary>
        public ImageObject CurrentHTrackBarThumb
        {
            // The horizontal and vertical trackbar thumbs both pass 12, the same count as
            // CheckBox.
            get { return ReadImageObject(UStyleSkinConfig.HTrackBarThumb, 12); }
        }

        /// <summary>
        /// 水平轨迹条背景
        /// </summary>
        public ImageObject CurrentHTrackBarTrack
        {
            get { return ReadImageObject(UStyleSkinConfig.HTrackBarTrack, 2); }
        }

        /// <summary>
        /// 菜单项
        /// </summary>
        public ImageObject CurrentMenuItem
        {
            get { return ReadImageObject(UStyleSkinConfig.MenuItem, 2); }
        }

        /// <summary>
        /// 菜单项选中项
        /// </summary>
        public ImageObject CurrentMenuItemCheck
        {
            get { return ReadImageObject(UStyleSkinConfig.MenuItemCheck, 2); }
        }

        /// <summary>
        /// 数字增减控件
        /// </summary>
        public ImageObject CurrentNumUpDown
        {
            get { return ReadImageObject(UStyleSkinConfig.NumUpDown, 8); }
        }

        /// <summary>
        /// 工具条溢出按钮
        /// </summary>
        public ImageObject CurrentOverflowButton
        {
            get { return ReadImageObject(UStyleSkinConfig.OverflowButton, 3); }
        }

        /// <summary>
        /// 单选按钮
        /// </summary>
        public ImageObject CurrentRadioButton
        {
            get { return ReadImageObject(UStyleSkinConfig.RadioButton, 8); }
        }

        /// <summary>
        /// 拖拉手柄
        /// </summary>
        public ImageObject CurrentSizingGrip
        {
            get { return ReadImageObject(UStyleSkinConfig.SizingGrip, 1); }
        }

        /// <summary>
        /// 拆分按钮
        /// </summary>
        public ImageObject CurrentSplitButton
        {
            get { return ReadImageObject(UStyleSkinConfig.SplitButton, 2); }
        }

        /// <summary>
        /// 拆分按钮下拉按钮
        /// </summary>
        public ImageObject CurrentSplitDrop
        {
            get { return ReadImageObject(UStyleSkinConfig.SplitDrop, 2); }
        }

        /// <summary>
        /// 状态栏拆分按钮
        /// </summary>
        public ImageObject CurrentStatusSplitButton
        {
            get { return ReadImageObject(UStyleSkinConfig.StatusSplitButton, 2); }
        }

        /// <summary>
        /// 状态栏拆分按钮下拉按钮
        /// </summary>
        public ImageObject CurrentStatusSplitDrop
        {
            get { return ReadImageObject(UStyleSkinConfig.StatusSplitDrop, 2); }
        }

        /// <summary>
        /// 状态栏绘图图片
        /// </summary>
        public ImageObject CurrentStatusStrip
        {
            get { return ReadImageObject(UStyleSkinConfig.StatusStrip, 1); }
        }

        /// <summary>
        /// 动态标签页关闭图片
        /// </summary>
        public ImageObject CurrentTabClose
        {
            // TabClose and TabPage both pass 3. Because the cache is keyed by name, they still
            // never share an ImageObject.
            get { return ReadImageObject(UStyleSkinConfig.TabClose,3); }
        }

        /// <summary>
        /// 动态标签页选择箭头
        /// </summary>
        public ImageObject CurrentTabLeftRight
        {
            get { return ReadImageObject(UStyleSkinConfig.TabLeftRight, 8); }
        }

        /// <summary>
        /// 标签页图片
        /// </summary>
        public ImageObject CurrentTabPage
        {
            get { return ReadImageObject(UStyleSkinConfig.TabPage,3); }
        }

        /// <summary>
        /// 工具栏绘图图片
        /// </summary>
        public ImageObject CurrentToolStripBackGround
        {
            get { return ReadImageObject(UStyleSkinConfig.ToolStripBackGround, 1); }
        }

        /// <summary>
        /// 只纵向分割分割栏
        /// </summary>
        public ImageObject CurrentVerticalSeparator
        {
            get { return ReadImageObject(UStyleSkinConfig.VerticalSeparator, 1); }
        }

        /// <summary>
        /// 垂直滚动轴箭头
        /// </summary>
        public ImageObject CurrentVScrollBarArrow
        {
            get { return ReadImageObject(UStyleSkinConfig.VScrollBarArrow, 8); }
        }

        /// <summary>
        /// 垂直滚动轴块
        /// </summary>
        public ImageObject CurrentVScrollBarThumb
        {
            get { return ReadImageObject(UStyleSkinConfig.VScrollBarThumb, 3); }
        }

        /// <summary>
        /// 垂直滚动轴轨迹
        /// </summary>
        public ImageObject CurrentVScrollBarTrack
        {
            get { return ReadImageObject(UStyleSkinConfig.VScrollBarTrack, 2); }
        }

        /// <summary>
        /// 垂直拆分按钮
        /// </summary>
        public ImageObject CurrentVSplitButton
        {
            get { return ReadImageObject(UStyleSkinConfig.VSplitButton, 6); }
        }

        /// <summary>
        /// 垂直轨迹滑块
        /// </summary>
        public ImageObject CurrentVTrackBarThumb
        {
            get { return ReadImageObject(UStyleSkinConfig.VTrackBarThumb, 12); }
        }

        /// <summary>
        /// 垂直轨迹条背景
        /// </summary>
        public ImageObject CurrentVTrackBarTrack
        {
            get { return ReadImageObject(UStyleSkinConfig.VTrackBarTrack, 2); }
        }
        #endregion
        #endregion

        #region override - 获取指定属性名称的资源
        /// <summary>
        /// 获取指定属性名称的画笔
        /// </summary>
        /// <param name="configName">属性名称</param>
        /// <returns></returns>
        private Pen ReadStylePen(string configName)
        {
            // On a cache miss, the color name is looked up in the resource file under configName.
            // The built-in default replaces it when it is null or empty, it is converted to a
            // Color, wrapped in a new Pen and stored. For example, if the file has no
            // GridBorderColor entry, GetString returns null, ReadDefaultColorName supplies
            // DefaultResource.GridBorderColor, and the resulting Pen is returned on this read and
            // every later one.
            Pen resultPen;
            //判断是否已缓存指定属性的画笔，如果没有则从资源文件读取，读取不到则使用默认值
            bool isSuccess = m_StylePenCollection.TryGetValue(configName, out resultPen);
            if (!isSuccess)
            {
                //值为空,就用默认值
                string colorName = m_ResourceInstance.GetString(configName);
                // A value made only of spaces is not empty, so it skips the default and reaches
                // ReadColorByName unchanged. If configName has no case in ReadDefaultColorName,
                // colorName stays null and ReadColorByName throws.
                if (string.IsNullOrEmpty(colorName)) { colorName = ReadDefaultColorName(configName); }

                //为 Pen 赋值颜色
                Color resultColor = ReadColorByName(colorName);
                // The Pen is added to the cache only after ReadColorByName succeeds. A failed
                // conversion leaves no entry, so the next read of the property tries again.
                resultPen = new Pen(resultColor);

                //缓存此画布
                m_StylePenCollection.Add(configName, resultPen);
            }

            //返回笔刷
            return resultPen;
        }

        /// <summary>
        /// 获取指定属性名称的画刷
        /// </summary>
        /// <param name="configName">属性名称</param>
        /// <returns>返回画刷</returns>
        private Brush ReadStyleBrush(string configName)
        {
            // Uses the same resolution steps as ReadStylePen but ends in a SolidBrush, which the
            // properties return as the abstract Brush type.
            Brush resultBrush;
            bool isSuccess = m_StyleBrushCollection.TryGetValue(configName, out resultBrush);
            if (!isSuccess)
            {
                //值为空,就用默认值
                string colorName = m_ResourceInstance.GetString(configName);
                // The fallback and its null case match ReadStylePen: an unlisted key makes
                // colorName null, and ReadColorByName throws before anything is cached.
                if (string.IsNullOrEmpty(colorName)) { colorName = ReadDefaultColorName(configName); }

                //为 Brush 赋值颜色
                Color resultColor = ReadColorByName(colorName);
                resultBrush = new SolidBrush(resultColor);

                //缓存此画布
                m_StyleBrushCollection.Add(configName, resultBrush);
            }

            // A cache hit returns without reading the resource file. Changes made to the file
            // after the first read of this key are not picked up by this instance.
            return resultBrush;
        }

        /// <summary>
        /// 获取指定属性名称的颜色
        /// </summary>
        /// <param name="configName">属性名称</param>
        /// <returns>返回颜色</returns>
        private Color ReadStyleColor(string configName)
        {
            // Differs from the pen and brush readers only in caching the Color value itself. The
            // color-name cache in ReadColorByName is still consulted on the first read of each
            // key.
            Color result;
            //是否存在指定名称的颜色
            bool sucessRead = m_SytleColorCollection.TryGetValue(configName, out result);
            //如果没有去资源文件找
            if (!sucessRead)
            {
                //值为空,就用默认值
                string colorName = m_ResourceInstance.GetString(configName);
                if (string.IsNullOrEmpty(colorName)) { colorName = ReadDefaultColorName(configName); }

                // Two config keys whose strings name the same color share one conversion. The
                // second key misses in m_SytleColorCollection but hits m_ColorCollection inside
                // ReadColorByName.
                result = ReadColorByName(colorName);
                m_SytleColorCollection.Add(configName, result);
            }
            return result;
        } 

        /// <summary>
        /// 根据颜色名称得到颜色
        /// </summary>
        /// <param name="colorName">颜色名称</param>
        /// <returns>返回颜色</returns>
        private Color ReadColorByName(string colorName)
        {
            //检测参数
            if (string.IsNullOrEmpty(colorName))
                throw new UStyleException(ExceptionType.ParameterNotBeNull, "颜色的名称不可为空");

            //变量
            Color resultColor;

            //确定指定名称的的颜色是否被缓存
            bool isSuccess = m_ColorCollection.TryGetValue(colorName, out resultColor);
            //如果没有被缓存,则查找，并添加
            if (!isSuccess)
            {
                // 添加指定名称的颜色
                resultColor = SkinDrawManage.ConvertToColor(colorName);
                // The cache is keyed by the exact name string, so names that differ only in case
                // or spacing are converted and stored separately even if they denote the same
                // color. A name that fails in ConvertToColor is never added.
                m_ColorCollection.Add(colorName, resultColor);
            }

            return resultColor;
        } 

        /// <summary>
        /// 获取默认的颜色名称
        /// </summary>
        /// <param name="configName">属性名称</param>
        /// <returns>返回颜色名称</returns>
        private string ReadDefaultColorName(string configName)
        {
            // Maps each of the 19 color keys read by the Pen, Brush and Color properties to its
            // built-in default name. Case labels must be compile-time constants, so the
            // UStyleSkinConfig members used here are const strings.
            switch (configName)
            {
                case UStyleSkinConfig.BoderDefaultColor:
                    return DefaultResource.BoderDefaultColor;
                case UStyleSkinConfig.BoderOnFousedColor:
                    return DefaultResource.BoderOnFousedColor;
                case UStyleSkinConfig.CommonBackColor:
                    return DefaultResource.CommonBackColor;
                case UStyleSkinConfig.CustomCaptionBackColor:
                    return DefaultResource.CustomCaptionBackColor;
                case UStyleSkinConfig.EmptyTextTipFontColor:
                    return DefaultResource.EmptyTextTipFontColor;
                case UStyleSkinConfig.FormCaptionTextColor:
                    return DefaultResource.FormCaptionTextColor;
                case UStyleSkinConfig.GridBackgroundColor:
                    return DefaultResource.GridBackgroundColor;
                case UStyleSkinConfig.GridBorderColor:
                    return DefaultResource.GridBorderColor;
                case UStyleSkinConfig.GridEvenRowBackColor:
                    return DefaultResource.GridEvenRowBackColor;
                case UStyleSkinConfig.GridOddRowBackColor:
                    return DefaultResource.GridOddRowBackColor;
                case UStyleSkinConfig.GridSelectionBackColor:
                    return DefaultResource.GridSelectionBackColor;
                case UStyleSkinConfig.GridSelectionForeColor:
                    return DefaultResource.GridSelectionForeColor;
                case UStyleSkinConfig.GridTitleForeColor:
                    return DefaultResource.GridTitleForeColor;
                case UStyleSkinConfig.GroupBoxBorderColor:
                    return DefaultResource.GroupBoxBorderColor;
                case UStyleSkinConfig.MustInputBackColor:
                    return DefaultResource.MustInputBackColor;
                case UStyleSkinConfig.NormalBackColor:
                    return DefaultResource.NormalBackColor;
                case UStyleSkinConfig.ReadOnlyBackColor:
                    return DefaultResource.ReadOnlyBackColor;
                case UStyleSkinConfig.TabControlBackColor:
                    return DefaultResource.TabControlBackColor;
                case UStyleSkinConfig.TreeNodeFocusBackColor:
                    return DefaultResource.TreeNodeFocusBackColor;
                default:
                    // Any key without a case, including a null key, yields null. The callers pass
                    // that on to ReadColorByName, which throws UStyleException for a null or empty
                    // name.
                    return null;
            }
        }

        /// <summary>
        /// 获取指定属性名称的图片数据
        /// </summary>
        /// <param name="configName">配置名称</param>
        /// <param name="splitCount">图片个数</param>
        /// <returns></returns>
        public ImageObject ReadImageObject(string configName, int splitCount)
        {
            // Forwards Rectangle.Empty, whose four values are all 0, as the draw rectangle.
            // Because the cache is keyed only by configName, calling this with a name a property
            // has already read returns that property's ImageObject, with its original split count
            // and rectangle, whatever splitCount is passed here.
            return ReadImageObject(configName, splitCount, Rectangle.Empty);
        }

        /// <summary>
        /// 得到图像资源
        /// </summary>
        /// <param name="imageName">图像资源名称</param>
        /// <returns>返回当前的图像</returns>
        public Image ReadImage(string imageName)
        {
            //检测字典是否存在这个图像名称的资源
            Image image = null;
            // ContainsKey throws ArgumentNullException for a null imageName, before any resource
            // lookup happens.
            if (m_ImageCollection.ContainsKey(imageName))
            {
                image = m_ImageCollection[imageName];
            }
            else
            {
                //查找资源
                image = m_ResourceInstance.GetObject(imageName) as Image;
                //失败使用默认资源
                if (image == null) image = ReadDefaultImage(imageName);
                // A name found neither in the resource file nor in ReadDefaultImage is cached as
                // null, so later calls return null straight from the dictionary without asking the
                // resource manager again. A resource object that is not an Image also counts as
                // missing, because the as cast yields null.
                m_ImageCollection.Add(imageName, image);
            }
            return image;
        }

        /// <summary>
        /// 获取指定属性名称的图片
        /// </summary>
        /// <param name="configName">属性名称</param>
        /// <param name="splitCount">使用当前图片的个数</param>
        /// <param name="drawRectangle">划出来的客户端范围</param>
        /// <returns></returns>
        private ImageObject ReadImageObject(string configName, int splitCount, Rectangle drawRectangle)
        {
            // Unlike ReadImage, this casts to Bitmap. An Image resource of another type, such as a
            // Metafile, is treated as missing and replaced by the default bitmap.
            ImageObject imageData = null;
            //判断指定的图片是否已经缓存
            bool isSuccess = m_StyleImageCollection.TryGetValue(configName, out imageData);
            if (!isSuccess)
            {
                //获取图片
                Bitmap imageBackGround = m_ResourceInstance.GetObject(configName) as Bitmap;
                // ReadDefaultImage returns null for names it does not list. That null is then
                // passed to the ImageObject constructor, and the result is cached like any other.
                if (imageBackGround == null) imageBackGround = ReadDefaultImage(configName);
                //创建图片数据实例，并添加到字典中
                imageData = new ImageObject(imageBackGround, splitCount, drawRectangle);
                // The entry is added only after the ImageObject constructor returns. An exception
                // there leaves nothing cached for configName, so the next read retries.
                m_StyleImageCollection.Add(configName, imageData);
            }
            return imageData;
        }

        /// <summary>
        /// 读取默认资源
        /// </summary>
        /// <param name="imageName">图像名称</param>
        /// <returns>返回图像</returns>
        private Bitmap ReadDefaultImage(string imageName)
        {
            // Serves both ReadImage and ReadImageObject. Besides the image keys used by the
            // properties above, the switch lists names such as the navigator, page and waiting
            // images, which only the public ReadImage or ReadImageObject can request by name.
            Bitmap resultImage=null;
            switch (imageName)
            {
                #region 返回默认资源
                case UStyleSkinConfig.AddButton_Click:
                    resultImage = DefaultResource.AddButton_Click;
                    break;
                case UStyleSkinConfig.AddButton_Hover:
                    resultImage = DefaultResource.AddButton_Hover;
                    break;
                case UStyleSkinConfig.AddButton_Normal:
                    resultImage = DefaultResource.AddButton_Normal;
                    break;
                case UStyleSkinConfig.Browse_Hover:
                    resultImage = DefaultResource.Browse_Hover;
                    break;
                case UStyleSkinConfig.Browse_Normal:
                    resultImage = DefaultResource.Browse_Normal;
                    break;
                case UStyleSkinConfig.Button:
                    resultImage = DefaultResource.Button;
                    break;
                case UStyleSkinConfig.ButtonEdit_Delete:
                    resultImage = DefaultResource.ButtonEdit_Delete;
                    break;
                case UStyleSkinConfig.ButtonEdit_Ellipsis:
                    resultImage = DefaultResource.ButtonEdit_Ellipsis;
                    break;
                case UStyleSkinConfig.ButtonEdit_Right:
                    resultImage = DefaultResource.ButtonEdit_Right;
                    break;
                case UStyleSkinConfig.ButtonEdit_Search:
                    resultImage = DefaultResource.ButtonEdit_Search;
                    break;
                case UStyleSkinConfig.CheckBox:
                    resultImage = DefaultResource.CheckBox;
                    break;
                case UStyleSkinConfig.Column_Editable:
                    resultImage = DefaultResource.Column_Editable;
                    break;
                case UStyleSkinConfig.ColumnStyle_Excel:
                    resultImage = DefaultResource.ColumnStyle_Excel;
                    break;
                case UStyleSkinConfig.ColumnStyle_Manage:
                    resultImage = DefaultResource.ColumnStyle_Manage;
                    break;
                case UStyleSkinConfig.ColumnStyle_Recover:
                    resultImage = DefaultResource.ColumnStyle_Recover;
                    break;
                case UStyleSkinConfig.ColumnStyle_Setting:
                    resultImage = DefaultResource.ColumnStyle_Setting;
                    break;
                case UStyleSkinConfig.DetailButton_Normal:
                    resultImage = DefaultResource.DetailButton_Normal;
                    break;
                case UStyleSkinConfig.Dialog:
                    resultImage = DefaultResource.Dialog;
                    break;
                case UStyleSkinConfig.Drop:
                    resultImage = DefaultResource.Drop;
                    break;
                case UStyleSkinConfig.Drop_Hover:
                    resultImage = DefaultResource.Drop_Hover;
                    break;
                case UStyleSkinConfig.Drop_Normal:
                    resultImage = DefaultResource.Drop_Normal;
                    break;
                case UStyleSkinConfig.DropDownBackGround:
                    resultImage = DefaultResource.DropDownBackGround;
                    break;
                case UStyleSkinConfig.DropDownItem:
                    resultImage = DefaultResource.DropDownItem;
                    break;
                case UStyleSkinConfig.ExportButton_Hover:
                    resultImage = DefaultResource.ExportButton_Hover;
                    break;
                case UStyleSkinConfig.ExportButton_Normal:
                    resultImage = DefaultResource.ExportButton_Normal;
                    break;
                case UStyleSkinConfig.Filter_Normal:
                    resultImage = DefaultResource.Filter_Normal;
                    break;
                case UStyleSkinConfig.Filter_Process:
                    resultImage = DefaultResource.Filter_Process;
                    break;
                case UStyleSkinConfig.FormCaption:
                    resultImage = DefaultResource.FormCaption;
                    break;
                case UStyleSkinConfig.FormClose:
                    resultImage = DefaultResource.FormClose;
                    break;
                case UStyleSkinConfig.FormMaximize:
                    resultImage = DefaultResource.FormMaximize;
                    break;
                case UStyleSkinConfig.FormMinimize:
                    resultImage = DefaultResource.FormMinimize;
                    break;
                case UStyleSkinConfig.FormNormal:
                    resultImage = DefaultResource.FormNormal;
                    break;
                case UStyleSkinConfig.FullMode_Hover:
                    resultImage = DefaultResource.FullMode_Hover;
                    break;
                case UStyleSkinConfig.FullMode_Normal:
                    resultImage = DefaultResource.FullMode_Normal;
                    break;
                case UStyleSkinConfig.GridArrow:
                    resultImage = DefaultResource.GridArrow;
                    break;
                case UStyleSkinConfig.GridButton_Normal:
                    resultImage = DefaultResource.GridButton_Normal;
                    break;
                case UStyleSkinConfig.GridViewHeader:
                    resultImage = DefaultResource.GridViewHeader;
                    break;
                case UStyleSkinConfig.HorizonSeparator:
                    resultImage = DefaultResource.HorizonSeparator;
                    break;
                case UStyleSkinConfig.HScrollBarArrow:
                    resultImage = DefaultResource.HScrollBarArrow;
                    break;
                case UStyleSkinConfig.HScrollBarThumb:
                    resultImage = DefaultResource.HScrollBarThumb;
                    break;
                case UStyleSkinConfig.HScrollBarTrack:
                    resultImage = DefaultResource.HScrollBarTrack;
                    break;
                case UStyleSkinConfig.HSplitButton:
                    resultImage = DefaultResource.HSplitButton;
                    break;
                case UStyleSkinConfig.HTrackBarThumb:
                    resultImage = DefaultResource.HTrackBarThumb;
                    break;
                case UStyleSkinConfig.HTrackBarTrack:
                    resultImage = DefaultResource.HTrackBarTrack;
                    break;
                case UStyleSkinConfig.MenuItem:
                    resultImage = DefaultResource.MenuItem;
                    break;
                case UStyleSkinConfig.MenuItemCheck:
                    resultImage = DefaultResource.MenuItemCheck;
                    break;
                case UStyleSkinConfig.Navigator_Add:
                    resultImage = DefaultResource.Navigator_Add;
                    break;
                case UStyleSkinConfig.Navigator_Copy:
                    resultImage = DefaultResource.Navigator_Copy;
                    break;
                case UStyleSkinConfig.Navigator_Delete:
                    resultImage = DefaultResource.Navigator_Delete;
                    break;
                case UStyleSkinConfig.Navigator_First:
                    resultImage = DefaultResource.Navigator_First;
                    break;
                case UStyleSkinConfig.Navigator_Insert:
                    resultImage = DefaultResource.Navigator_Insert;
                    break;
                case UStyleSkinConfig.Navigator_Last:
                    resultImage = DefaultResource.Navigator_Last;
                    break;
                case UStyleSkinConfig.Navigator_Next:
                    resultImage = DefaultResource.Navigator_Next;
                    break;
                case UStyleSkinConfig.Navigator_Previous:
                    resultImage = DefaultResource.Navigator_Previous;
                    break;
                case UStyleSkinConfig.NotePanel_BackGround:
                    resultImage = DefaultResource.NotePanel_BackGround;
                    break;
                case UStyleSkinConfig.NotePanel_Icon:
                    resultImage = DefaultResource.NotePanel_Icon;
                    break;
                case UStyleSkinConfig.NumUpDown:
                    resultImage = DefaultResource.NumUpDown;
                    break;
                case UStyleSkinConfig.OverflowButton:
                    resultImage = DefaultResource.OverflowButton;
                    break;
                case UStyleSkinConfig.PageButton_Normal:
                    resultImage = DefaultResource.PageButton_Normal;
                    break;
                case UStyleSkinConfig.PageButton_Selected:
                    resultImage = DefaultResource.PageButton_Selected;
                    break;
                case UStyleSkinConfig.PageItem_Add:
                    resultImage = DefaultResource.PageItem_Add;
                    break;
                case UStyleSkinConfig.PageItem_Default:
                    resultImage = DefaultResource.PageItem_Default;
                    break;
                case UStyleSkinConfig.PageItem_Folder:
                    resultImage = DefaultResource.PageItem_Folder;
                    break;
                case UStyleSkinConfig.PageItem_New:
                    resultImage = DefaultResource.PageItem_New;
                    break;
                case UStyleSkinConfig.PageItem_Wait:
                    resultImage = DefaultResource.PageItem_Wait;
                    break;
                case UStyleSkinConfig.PageLeft_Hover:
                    resultImage = DefaultResource.PageLeft_Hover;
                    break;
                case UStyleSkinConfig.PageLeft_Normal:
                    resultImage = DefaultResource.PageLeft_Normal;
                    break;
                case UStyleSkinConfig.PageRight_Hover:
                    resultImage = DefaultResource.PageRight_Hover;
                    break;
                case UStyleSkinConfig.PageRight_Normal:
                    resultImage = DefaultResource.PageRight_Normal;
                    break;
                case UStyleSkinConfig.RadioButton:
                    resultImage = DefaultResource.RadioButton;
                    break;
                case UStyleSkinConfig.RemoveButton_Click:
                    resultImage = DefaultResource.RemoveButton_Click;
                    break;
                case UStyleSkinConfig.RemoveButton_Hover:
                    resultImage = DefaultResource.RemoveButton_Hover;
                    break;
                case UStyleSkinConfig.RemoveButton_Normal:
                    resultImage = DefaultResource.RemoveButton_Normal;
                    break;
                case UStyleSkinConfig.SimpleMode_Hover:
                    resultImage = DefaultResource.SimpleMode_Hover;
                    break;
                case UStyleSkinConfig.SimpleMode_Normal:
                    resultImage = DefaultResource.SimpleMode_Normal;
                    break;
                case UStyleSkinConfig.SizingGrip:
                    resultImage = DefaultResource.SizingGrip;
                    break;
                case UStyleSkinConfig.SplitButton:
                    resultImage = DefaultResource.SplitButton;
                    break;
                case UStyleSkinConfig.SplitDrop:
                    resultImage = DefaultResource.SplitDrop;
                    break;
                case UStyleSkinConfig.StatusSplitButton:
                    resultImage = DefaultResource.StatusSplitButton;
                    break;
                case UStyleSkinConfig.StatusSplitDrop:
                    resultImage = DefaultResource.StatusSplitDrop;
                    break;
                case UStyleSkinConfig.StatusStrip:
                    resultImage = DefaultResource.StatusStrip;
                    break;
                case UStyleSkinConfig.TabClose:
                    resultImage = DefaultResource.TabClose;
                    break;
                case UStyleSkinConfig.TabLeftRight:
                    resultImage = DefaultResource.TabLeftRight;
                    break;
                case UStyleSkinConfig.TabPage:
                    resultImage = DefaultResource.TabPage;
                    break;
                case UStyleSkinConfig.ToolStripBackGround:
                    resultImage = DefaultResource.ToolStripBackGround;
                    break;
                case UStyleSkinConfig.VerticalSeparator:
                    resultImage = DefaultResource.VerticalSeparator;
                    break;
                case UStyleSkinConfig.VScrollBarArrow:
                    resultImage = DefaultResource.VScrollBarArrow;
                    break;
                case UStyleSkinConfig.VScrollBarThumb:
                    resultImage = DefaultResource.VScrollBarThumb;
                    break;
                case UStyleSkinConfig.VScrollBarTrack:
                    resultImage = DefaultResource.VScrollBarTrack;
                    break;
                case UStyleSkinConfig.VSplitButton:
                    resultImage = DefaultResource.VSplitButton;
                    break;
                case UStyleSkinConfig.VTrackBarThumb:
                    resultImage = DefaultResource.VTrackBarThumb;
                    break;
                case UStyleSkinConfig.VTrackBarTrack:
                    resultImage = DefaultResource.VTrackBarTrack;
                    break;
                case UStyleSkinConfig.Waiting:
                    resultImage = DefaultResource.Waiting;
                    break;
                case UStyleSkinConfig.WaitingBackgroud:
                    resultImage = DefaultResource.WaitingBackgroud;
                    break;
                #endregion
                // Unlisted names, including null, leave resultImage at its initial null.
                default:
                    break;
            }
            // The caller stores whatever this returns, so the switch runs at most once per name in
            // each of the two image caches, unless an exception prevented the store.
            return resultImage;

        }
        #endregion


    }
}
