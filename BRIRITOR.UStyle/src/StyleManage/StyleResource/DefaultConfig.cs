/*
 * Supplies one fixed default skin: colors, pens and brushes for control borders and backgrounds,
 * plus image sets for buttons, window captions, scroll bars, track bars, tabs, menus and status
 * strips. The constructor opens a ResourceManager on the embedded DefaultResource resources and
 * reads several shared colors from string entries there, converting each with
 * SkinDrawManage.ConvertToColor, while other colors are fixed RGB values or constants. Each image
 * property builds its ImageObject from a DefaultResource bitmap on first read and returns that
 * same object on every later read. ReadImageObject and ReadImage fetch any resource by name
 * through the same ResourceManager and keep what they load in two dictionaries, so repeated
 * requests for one name give back one object. No call order is needed after construction, because
 * every member is either filled by the constructor or builds itself on demand.
 */
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Resources;
using BRIRITOR.UStyle.Properties;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.StyleManage.StyleResource
{
    /// <summary>
    /// 默认的样式管理类
    /// </summary>
    class DefaultConfig:IUStyleSkin
    {
        #region 字段
        /// <summary>
        /// 按名称进行哈希的样式集合
        /// </summary>
        private Dictionary<string, ImageObject> m_StyleImageCollection;

        /// <summary>
        /// 按名称进行哈希的图片集合
        /// </summary>
        private Dictionary<string, Image> m_ImageCollection;

        /// <summary>
        /// 资源文件实例
        /// </summary>
        private ResourceManager m_ResourceInstance;

        /// <summary>
        /// 当前TabControl的背景画刷
        /// </summary>
        private Brush m_TabControlBackColor;

        #region 惰性加载的属性
        /// <summary>
        /// Assigned in the constructor from the Common_NormalBoderColor resource string, so the pen
        /// already exists before any caller reads BoderDefaultColor.
        /// </summary>
        private Pen m_BoderDefaultColor;

        /// <summary>
        /// 普通边框颜色
        /// </summary>
        public Pen BoderDefaultColor
        {
            // Returns the same Pen instance on every read, so all callers share one pen; changing
            // its color or width through one caller changes it for every other caller that draws
            // with it.
            get { return m_BoderDefaultColor; }
            private set { m_BoderDefaultColor = value; }
        }

        /// <summary>
        /// Built in the constructor from the Common_FocusedBoderColor resource string, held and
        /// shared the same way as the default border pen.
        /// </summary>
        private Pen m_BoderOnFousedColor;

        /// <summary>
        /// 获得焦点的边框颜色
        /// </summary>
        public Pen BoderOnFousedColor
        {
            get { return m_BoderOnFousedColor; }
            private set { m_BoderOnFousedColor = value; }
        }

        /// <summary>
        /// Read in the constructor from the Common_BackColor resource entry and converted by
        /// SkinDrawManage.ConvertToColor.
        /// </summary>
        private Color m_CommonBackColor;

        /// <summary>
        /// 控件的背景色
        /// </summary>
        public Color CommonBackColor
        {
            get { return m_CommonBackColor; }
            private set { m_CommonBackColor = value; }
        }

        /// <summary>
        /// Unlike the resource-based colors above, this is a fixed value set in the constructor,
        /// RGB 160, 218, 255, with no resource lookup.
        /// </summary>
        private Color m_CustomCaptionBackColor;
        /// <summary>
        /// 自定义标题的背景色
        /// </summary>
        public Color CustomCaptionBackColor
        {
            get { return m_CustomCaptionBackColor; }
            private set { m_CustomCaptionBackColor = value; }
        }
        /// <summary>
        /// 键入提示文本颜色
        /// </summary>
        public Brush EmptyTextTipFontColor
        {
            // Returns the shared system brush Brushes.Gray instead of a field, so this skin
            // creates and holds no brush of its own for the tip text.
            get
            {
                return Brushes.Gray;
            }
        }
        /// <summary>
        /// 窗体标题文字颜色
        /// </summary>
        public Color FormCaptionTextColor
        {
            // Constant white on every read, not taken from the resource file.
            get
            {
                return Color.White;
            }
        }
        /// <summary>
        /// Built in the constructor from the same Common_NormalBoderColor entry as
        /// m_BoderDefaultColor, but as a separate Pen, so the two start with the same color yet are
        /// distinct objects and changing one leaves the other alone.
        /// </summary>
        private Pen m_GroupBoxBorderColor;
        /// <summary>
        /// Group的边框色
        /// </summary>
        public Pen GroupBoxBorderColor
        {
            get { return m_GroupBoxBorderColor; }
            private set { m_GroupBoxBorderColor = value; }
        }
        /// <summary>
        /// Filled in the constructor from the Common_NotNullColor resource entry.
        /// </summary>
        private Color m_MustInputBackColor;
        /// <summary>
        /// 必然输入项的背景色
        /// </summary>
        public Color MustInputBackColor
        {
            get { return m_MustInputBackColor; }
            private set { m_MustInputBackColor = value; }
        }
        /// <summary>
        /// Filled in the constructor from the Common_ReadOnlyColor resource entry.
        /// </summary>
        private Color m_ReadOnlyBackColor;
        /// <summary>
        /// 只读控件的背景色
        /// </summary>
        public Color ReadOnlyBackColor
        {
            get { return m_ReadOnlyBackColor; }
            private set { m_ReadOnlyBackColor = value; }
        }
        /// <summary>
        /// TabControl的背景色
        /// </summary>
        public Brush TabControlBackColor
        {
            get
            {
                // Built lazily, unlike the pens: the constructor never touches
                // m_TabControlBackColor, so it stays null until the first read, which creates the
                // brush; every later read returns that same SolidBrush.
                if (m_TabControlBackColor == null)
                {
                    // Three-argument Color.FromArgb sets alpha to 255, so this is opaque RGB 222,
                    // 234, 243.
                    m_TabControlBackColor = new SolidBrush(Color.FromArgb(222, 234, 243));
                }
                return m_TabControlBackColor;
            }
        }

        /// <summary>
        /// Fixed in the constructor at RGB 187, 228, 254, independent of the resource file.
        /// </summary>
        private Color m_TreeNodeFocusBackColor;
        /// <summary>
        /// 树选中时背景色
        /// </summary>
        public Color TreeNodeFocusBackColor
        {
            get { return m_TreeNodeFocusBackColor; }
            private set { m_TreeNodeFocusBackColor = value; }
        }
        /// <summary>
        /// 普通背景色
        /// </summary>
        public Color NormalBackColor
        {
            get
            {
                // Constant white, the same value returned by GridBackgroundColor and
                // GridOddRowBackColor.
                return Color.White;
            }
        }
        /// <summary>
        /// Set in the constructor to a pen of fixed gray RGB 167, 167, 167 rather than to a
        /// resource color.
        /// </summary>
        private Pen m_GridBorderColor;
        /// <summary>
        /// Grid的边框色
        /// </summary>
        public Pen GridBorderColor
        {
            get { return m_GridBorderColor; }
            private set { m_GridBorderColor = value; }
        }
        /// <summary>
        /// Grid的背景色
        /// </summary>
        public Color GridBackgroundColor
        {
            get
            {
                return Color.White;
            }
        }
        /// <summary>
        /// 表头文字
        /// </summary>
        public Brush GridTitleForeColor
        {
            get
            {
                // Returns the shared system black brush, not an instance owned by this class.
                return Brushes.Black;
            }
        }
        /// <summary>
        /// Fixed in the constructor at RGB 240, 245, 249; the odd-row counterpart
        /// GridOddRowBackColor is a constant white instead.
        /// </summary>
        private Color m_GridEvenRowBackColor;
        /// <summary>
        /// 数据偶数行背景色
        /// </summary>
        public Color GridEvenRowBackColor
        {
            get { return m_GridEvenRowBackColor; }
            private set { m_GridEvenRowBackColor = value; }
        }
        /// <summary>
        /// 数据奇数行的背景色
        /// </summary>
        public Color GridOddRowBackColor
        {
            get
            {
                return Color.White;
            }
        }
        /// <summary>
        /// Fixed in the constructor at RGB 216, 230, 241; the matching GridSelectionForeColor is
        /// constant black.
        /// </summary>
        private Color m_GridSelectionBackColor;
        /// <summary>
        /// 选中项的背景色
        /// </summary>
        public Color GridSelectionBackColor
        {
            get { return m_GridSelectionBackColor; }
            private set { m_GridSelectionBackColor = value; }
        }
        /// <summary>
        /// 选中项的文字颜色
        /// </summary>
        public Color GridSelectionForeColor
        {
            get
            {
                return Color.Black;
            }
        }
        #endregion

        #region 按钮类
        /// <summary>
        /// 当前的按钮样式
        /// </summary>
        private ImageObject m_CurrentButton;
        /// <summary>
        /// 按钮的当前样式表
        /// </summary>
        public ImageObject CurrentButton
        {
            get
            {
                // The image properties from here to the end all follow this pattern: the field
                // starts null, the first read constructs the ImageObject from the matching
                // DefaultResource member, and later reads return the stored object, so the
                // resource is touched only once per property.
                if (m_CurrentButton == null)
                {
                    // The only lazy property that passes a third argument: Rectangle.FromLTRB(8,
                    // 9, 8, 9) gives Left 8, Top 9, Right 8, Bottom 9. The 5 fills the same
                    // argument slot that ReadImageObject fills with its splitCount parameter.
                    m_CurrentButton = new ImageObject(DefaultResource.Button, 5, Rectangle.FromLTRB(8, 9, 8, 9));
                }
                return m_CurrentButton;
            }
        }

        /// <summary>
        /// 当前的选择样式
        /// </summary>
        private ImageObject m_CurrentCheckBox;
        public ImageObject CurrentCheckBox
        {
            get
            {
                if (m_CurrentCheckBox == null)
                {
                    // Passes 12 as the count, the largest value in this class, shared only with
                    // the two track bar thumbs.
                    m_CurrentCheckBox = new ImageObject(DefaultResource.CheckBox, 12);
                }
                return m_CurrentCheckBox;
            }
        }


        /// <summary>
        /// 对话框样式
        /// </summary>
        private ImageObject m_CurrentDialog;
        /// <summary>
        /// 返回当前实现的对话框样式
        /// </summary>
        public ImageObject CurrentDialog
        {
            get
            {
                if (m_CurrentDialog == null)
                {
                    // The dialog set uses a count of 5, the same as the button and the grid sort
                    // arrow.
                    m_CurrentDialog = new ImageObject(DefaultResource.Dialog, 5);
                }
                return m_CurrentDialog;
            }
        }

        /// <summary>
        /// 当前的乡下按钮样式
        /// </summary>
        private ImageObject m_CurrentDropButton;
        /// <summary>
        /// Exposed as CurrentDrop although its backing field is m_CurrentDropButton; callers reach
        /// it only by the property name.
        /// </summary>
        public ImageObject CurrentDrop
        {
            get
            {
                if (m_CurrentDropButton == null)
                {
                    m_CurrentDropButton = new ImageObject(DefaultResource.Drop, 4);
                }
                return m_CurrentDropButton;
            }
        }


        /// <summary>
        /// 菜单的背景色
        /// </summary>
        private ImageObject m_CurrentDropDownBackGround;
        /// <summary>
        /// 当前实现的乡下按钮背景色
        /// </summary>
        public ImageObject CurrentDropDownBackGround
        {
            get
            {
                if (m_CurrentDropDownBackGround == null)
                {
                    // Count of 1, the value also used by the caption, grid header, both
                    // separators, sizing grip, status strip and tool strip background.
                    m_CurrentDropDownBackGround = new ImageObject(DefaultResource.DropDownBackGround, 1);
                }
                return m_CurrentDropDownBackGround;
            }
        }


        /// <summary>
        /// 当前的菜单项结构
        /// </summary>
        private ImageObject m_CurrentDropDownItem;
        /// <summary>
        /// 当前实现的下拉按钮的项
        /// </summary>
        public ImageObject CurrentDropDownItem
        {
            get
            {
                if (m_CurrentDropDownItem == null)
                {
                    // The drop-down item set uses a count of 4, like the drop button and the four
                    // caption buttons.
                    m_CurrentDropDownItem = new ImageObject(DefaultResource.DropDownItem, 4);
                }
                return m_CurrentDropDownItem;
            }
        }
        #endregion

        #region 窗体类
        /// <summary>
        /// 当前的窗体标题
        /// </summary>
        private ImageObject m_CurrentFormCaption;
        /// <summary>
        /// 当前的窗体标题
        /// </summary>
        public ImageObject CurrentFormCaption
        {
            get
            {
                if (m_CurrentFormCaption == null)
                {
                    // Created with a count of 1, so this property passes the smallest value
                    // accepted anywhere in the class.
                    m_CurrentFormCaption = new ImageObject(DefaultResource.FormCaption, 1);
                }
                return m_CurrentFormCaption;
            }
        }

        /// <summary>
        /// 当前的关闭按钮
        /// </summary>
        private ImageObject m_CurrentFormClose;
        /// <summary>
        /// 当前窗体关闭按钮的皮肤
        /// </summary>
        public ImageObject CurrentFormClose
        {
            get
            {
                if (m_CurrentFormClose == null)
                {
                    // The four caption buttons, close, maximize, minimize and restore, all pass a
                    // count of 4, so they are built the same way from their own bitmaps.
                    m_CurrentFormClose = new ImageObject(DefaultResource.FormClose, 4);
                }
                return m_CurrentFormClose;
            }
        }

        /// <summary>
        /// 最大化按钮
        /// </summary>
        private ImageObject m_CurrentFormMaximize;
        public ImageObject CurrentFormMaximize
        {
            get
            {
                if (m_CurrentFormMaximize == null)
                {
                    m_CurrentFormMaximize = new ImageObject(DefaultResource.FormMaximize, 4);
                }
                return m_CurrentFormMaximize;
            }
        }

        /// <summary>
        /// 最小化按钮
        /// </summary>
        private ImageObject m_CurrentFormMinimize;
        public ImageObject CurrentFormMinimize
        {
            get
            {
                if (m_CurrentFormMinimize == null)
                {
                    m_CurrentFormMinimize = new ImageObject(DefaultResource.FormMinimize, 4);
                }
                return m_CurrentFormMinimize;
            }
        }

        /// <summary>
        /// 还原按钮
        /// </summary>
        private ImageObject m_CurrentFormNormal;
        /// <summary>
        /// 还原按扭
        /// </summary>
        public ImageObject CurrentFormNormal
        {
            get
            {
                if (m_CurrentFormNormal == null)
                {
                    // Restore button for the caption, built like the close, maximize and minimize
                    // buttons above it.
                    m_CurrentFormNormal = new ImageObject(DefaultResource.FormNormal, 4);
                }
                return m_CurrentFormNormal;
            }
        }
        #endregion

        /// <summary>
        /// 当前的排序标志
        /// </summary>
        private ImageObject m_CurrentGridArrow;
        /// <summary>
        /// 当前的数据表格排序判断
        /// </summary>
        public ImageObject CurrentGridArrow
        {
            get
            {
                if (m_CurrentGridArrow == null)
                {
                    // The grid sort arrow passes 5, the same as the button and dialog sets.
                    m_CurrentGridArrow = new ImageObject(DefaultResource.GridArrow, 5);
                }
                return m_CurrentGridArrow;
            }
        }

        /// <summary>
        /// 当前的数据表格头
        /// </summary>
        private ImageObject m_CurrentGridHeader;
        /// <summary>
        /// 当前的数据表格头
        /// </summary>
        public ImageObject CurrentGridViewHeader
        {
            get
            {
                if (m_CurrentGridHeader == null)
                {
                    // Stored in m_CurrentGridHeader while the property is named
                    // CurrentGridViewHeader; both refer to the GridViewHeader resource.
                    m_CurrentGridHeader = new ImageObject(DefaultResource.GridViewHeader, 1);
                }
                return m_CurrentGridHeader;
            }
        }


        /// <summary>
        /// 横向的分割线
        /// </summary>
        private ImageObject m_CurrentHorizonSeparator;
        /// <summary>
        /// 当前的横向的分割线
        /// </summary>
        public ImageObject CurrentHorizonSeparator
        {
            get
            {
                if (m_CurrentHorizonSeparator == null)
                {
                    m_CurrentHorizonSeparator = new ImageObject(DefaultResource.HorizonSeparator, 1);
                }
                return m_CurrentHorizonSeparator;
            }
        }

        /// <summary>
        /// 水平滚动条的箭头按钮
        /// </summary>
        private ImageObject m_CurrentHScrollBarArrow;
        public ImageObject CurrentHScrollBarArrow
        {
            get
            {
                if (m_CurrentHScrollBarArrow == null)
                {
                    // Horizontal and vertical scroll bar pieces use matching counts: 8 for the
                    // arrows, 3 for the thumbs and 2 for the tracks.
                    m_CurrentHScrollBarArrow = new ImageObject(DefaultResource.HScrollBarArrow, 8);
                }
                return m_CurrentHScrollBarArrow;
            }
        }


        /// <summary>
        /// 水平滚动条箭头移动的滑块
        /// </summary>
        private ImageObject m_CurrentHScrollBarThumb;
        public ImageObject CurrentHScrollBarThumb
        {
            get
            {
                if (m_CurrentHScrollBarThumb == null)
                {
                    m_CurrentHScrollBarThumb = new ImageObject(DefaultResource.HScrollBarThumb, 3);
                }
                return m_CurrentHScrollBarThumb;
            }
        }

        /// <summary>
        /// 水平滚动条的背景槽
        /// </summary>
        private ImageObject m_CurrentHScrollBarTrack;
        public ImageObject CurrentHScrollBarTrack
        {
            get
            {
                if (m_CurrentHScrollBarTrack == null)
                {
                    m_CurrentHScrollBarTrack = new ImageObject(DefaultResource.HScrollBarTrack, 2);
                }
                return m_CurrentHScrollBarTrack;
            }
        }

        /// <summary>
        /// 分割条
        /// </summary>
        private ImageObject m_CurrentHSplitButton;
        public ImageObject CurrentHSplitButton
        {
            get
            {
                if (m_CurrentHSplitButton == null)
                {
                    // The horizontal split button passes 6, mirrored by CurrentVSplitButton
                    // further down.
                    m_CurrentHSplitButton = new ImageObject(DefaultResource.HSplitButton, 6);
                }
                return m_CurrentHSplitButton;
            }
        }

        /// <summary>
        /// 水平滑动条的滑块
        /// </summary>
        private ImageObject m_CurrentHTrackBarThumb;
        public ImageObject CurrentHTrackBarThumb
        {
            get
            {
                if (m_CurrentHTrackBarThumb == null)
                {
                    // The horizontal track bar thumb passes 12 and its track 2, the same pair the
                    // vertical track bar uses.
                    m_CurrentHTrackBarThumb = new ImageObject(DefaultResource.HTrackBarThumb, 12);
                }
                return m_CurrentHTrackBarThumb;
            }
        }

        /// <summary>
        /// 水平滑动条的轨迹
        /// </summary>
        private ImageObject m_CurrentHTrackBarTrack;
        public ImageObject CurrentHTrackBarTrack
        {
            get
            {
                if (m_CurrentHTrackBarTrack == null)
                {
                    m_CurrentHTrackBarTrack = new ImageObject(DefaultResource.HTrackBarTrack, 2);
                }
                return m_CurrentHTrackBarTrack;
            }
        }


        /// <summary>
        /// MenuItem 菜单项
        /// </summary>
        private ImageObject m_CurrentMenuItem;
        public ImageObject CurrentMenuItem
        {
            get
            {
                if (m_CurrentMenuItem == null)
                {
                    // Menu item and its check mark both pass a count of 2.
                    m_CurrentMenuItem = new ImageObject(DefaultResource.MenuItem, 2);
                }
                return m_CurrentMenuItem;
            }
        }

        /// <summary>
        /// CheckMark 菜单项
        /// </summary>
        private ImageObject m_CurrentMenuItemCheck;

        public ImageObject CurrentMenuItemCheck
        {
            get
            {
                if (m_CurrentMenuItemCheck == null)
                {
                    m_CurrentMenuItemCheck = new ImageObject(DefaultResource.MenuItemCheck, 2);
                }
                return m_CurrentMenuItemCheck;
            }
        }

        /// <summary>
        /// NumUpDown样式 
        /// </summary>
        private ImageObject m_CurrentNumUpDown;
        public ImageObject CurrentNumUpDown
        {
            get
            {
                if (m_CurrentNumUpDown == null)
                {
                    // The numeric up-down set passes 8, like the scroll bar arrows, radio button
                    // and tab scroll buttons.
                    m_CurrentNumUpDown = new ImageObject(DefaultResource.NumUpDown, 8);
                }
                return m_CurrentNumUpDown;
            }
        }

        /// <summary>
        /// 溢出按钮的样式
        /// </summary>
        private ImageObject m_CurrentOverflowButton;
        public ImageObject CurrentOverflowButton
        {
            get
            {
                if (m_CurrentOverflowButton == null)
                {
                    // The overflow button passes 3, like the scroll bar thumbs, tab close button
                    // and tab page.
                    m_CurrentOverflowButton = new ImageObject(DefaultResource.OverflowButton, 3);
                }
                return m_CurrentOverflowButton;
            }
        }

        /// <summary>
        /// 当前单选按扭的样式
        /// </summary>
        private ImageObject m_CurrentRadioButton;
        public ImageObject CurrentRadioButton
        {
            get
            {
                if (m_CurrentRadioButton == null)
                {
                    // The radio button passes 8, whereas the check box above passes 12.
                    m_CurrentRadioButton = new ImageObject(DefaultResource.RadioButton, 8);
                }
                return m_CurrentRadioButton;
            }
        }


        /// <summary>
        /// 最右下角拖动窗体的三角形样式
        /// </summary>
        private ImageObject m_CurrentSizingGrip;
        public ImageObject CurrentSizingGrip
        {
            get
            {
                if (m_CurrentSizingGrip == null)
                {
                    m_CurrentSizingGrip = new ImageObject(DefaultResource.SizingGrip, 1);
                }
                return m_CurrentSizingGrip;
            }
        }

        /// <summary>
        /// SplitButton ToolStrip的下拉按钮(分离式按钮)
        /// </summary>
        private ImageObject m_CurrentToolSplitButton;
        public ImageObject CurrentSplitButton
        {
            get
            {
                if (m_CurrentToolSplitButton == null)
                {
                    // Exposed as CurrentSplitButton but stored in m_CurrentToolSplitButton, built
                    // from DefaultResource.SplitButton.
                    m_CurrentToolSplitButton = new ImageObject(DefaultResource.SplitButton, 2);
                }
                return m_CurrentToolSplitButton;
            }
        }

        /// <summary>
        /// SplitButton的乡下按钮
        /// </summary>
        private ImageObject m_CurrentSplitDrop;
        public ImageObject CurrentSplitDrop
        {
            get
            {
                if (m_CurrentSplitDrop == null)
                {
                    m_CurrentSplitDrop = new ImageObject(DefaultResource.SplitDrop, 2);
                }
                return m_CurrentSplitDrop;
            }
        }
        /// <summary>
        /// StateStrip的下拉按钮
        /// </summary>
        private ImageObject m_CurrentStatusSplitButton;
        public ImageObject CurrentStatusSplitButton
        {
            get
            {
                if (m_CurrentStatusSplitButton == null)
                {
                    // The status strip split button and split drop pass 2, the same counts as the
                    // tool strip split button and split drop.
                    m_CurrentStatusSplitButton = new ImageObject(DefaultResource.StatusSplitButton, 2);
                }
                return m_CurrentStatusSplitButton;
            }
        }

        /// <summary>
        /// Status的下拉按钮
        /// </summary>
        private ImageObject m_CurrentStatusSplitDrop;

        public ImageObject CurrentStatusSplitDrop
        {
            get
            {
                if (m_CurrentStatusSplitDrop == null)
                {
                    m_CurrentStatusSplitDrop = new ImageObject(DefaultResource.StatusSplitDrop, 2);
                }
                return m_CurrentStatusSplitDrop;
            }
        }


        /// <summary>
        /// StateStrip的样式
        /// </summary>
        private ImageObject m_CurrentStatusStrip;
        public ImageObject CurrentStatusStrip
        {
            get
            {
                if (m_CurrentStatusStrip == null)
                {
                    m_CurrentStatusStrip = new ImageObject(DefaultResource.StatusStrip, 1);
                }
                return m_CurrentStatusStrip;
            }
        }

        /// <summary>
        /// 页签的关闭按钮
        /// </summary>
        private ImageObject m_CurrentTabClose;
        public ImageObject CurrentTabClose
        {
            get
            {
                if (m_CurrentTabClose == null)
                {
                    // The tab close button passes 3.
                    m_CurrentTabClose = new ImageObject(DefaultResource.TabClose, 3);
                }
                return m_CurrentTabClose;
            }
        }

        /// <summary>
        /// 左右按钮(切换Tab页签)
        /// </summary>
        private ImageObject m_CurrentTabLeftRight;
        public ImageObject CurrentTabLeftRight
        {
            get
            {
                if (m_CurrentTabLeftRight == null)
                {
                    // The tab scroll button set passes 8.
                    m_CurrentTabLeftRight = new ImageObject(DefaultResource.TabLeftRight, 8);
                }
                return m_CurrentTabLeftRight;
            }
        }

        /// <summary>
        /// TabPage的状态
        /// </summary>
        private ImageObject m_CurrentTabPage;
        /// <summary>
        /// 当前使用的页签样式
        /// </summary>
        public ImageObject CurrentTabPage
        {
            get
            {
                if (m_CurrentTabPage == null)
                {
                    m_CurrentTabPage = new ImageObject(DefaultResource.TabPage, 3);
                }
                return m_CurrentTabPage;
            }
        }

        /// <summary>
        /// ToolStrip菜单栏背景色
        /// </summary>
        private ImageObject m_CurrentMenuStrip;
        public ImageObject CurrentToolStripBackGround
        {
            get
            {
                if (m_CurrentMenuStrip == null)
                {
                    // Exposed as CurrentToolStripBackGround but cached in m_CurrentMenuStrip,
                    // built from DefaultResource.ToolStripBackGround with a count of 1.
                    m_CurrentMenuStrip = new ImageObject(DefaultResource.ToolStripBackGround, 1);
                }
                return m_CurrentMenuStrip;
            }
        }

        /// <summary>
        /// 上下分割线
        /// </summary>
        private ImageObject m_CurrentVerticalSeparator;
        public ImageObject CurrentVerticalSeparator
        {
            get
            {
                if (m_CurrentVerticalSeparator == null)
                {
                    m_CurrentVerticalSeparator = new ImageObject(DefaultResource.VerticalSeparator, 1);
                }
                return m_CurrentVerticalSeparator;
            }
        }

        /// <summary>
        /// 垂直按钮的移动
        /// </summary>
        private ImageObject m_CurrentVScrollBarArrow;

        public ImageObject CurrentVScrollBarArrow
        {
            get
            {
                if (m_CurrentVScrollBarArrow == null)
                {
                    // Vertical arrow set passes 8, matching the horizontal arrow set.
                    m_CurrentVScrollBarArrow = new ImageObject(DefaultResource.VScrollBarArrow, 8);
                }
                return m_CurrentVScrollBarArrow;
            }
        }

        /// <summary>
        /// 垂直按纽移动块
        /// </summary>
        private ImageObject m_CurrentVScrollBarThumb;

        public ImageObject CurrentVScrollBarThumb
        {
            get
            {
                if (m_CurrentVScrollBarThumb == null)
                {
                    m_CurrentVScrollBarThumb = new ImageObject(DefaultResource.VScrollBarThumb, 3);
                }
                return m_CurrentVScrollBarThumb;
            }
        }

        /// <summary>
        /// 垂直移动条下陷槽
        /// </summary>
        private ImageObject m_CurrentVScrollBarTrack;

        public ImageObject CurrentVScrollBarTrack
        {
            get
            {
                if (m_CurrentVScrollBarTrack == null)
                {
                    m_CurrentVScrollBarTrack = new ImageObject(DefaultResource.VScrollBarTrack, 2);
                }
                return m_CurrentVScrollBarTrack;
            }
        }

        /// <summary>
        /// 垂直分割条
        /// </summary>
        private ImageObject m_CurrentVSplitButton;
        public ImageObject CurrentVSplitButton
        {
            get
            {
                if (m_CurrentVSplitButton == null)
                {
                    // Vertical split button passes 6, matching CurrentHSplitButton.
                    m_CurrentVSplitButton = new ImageObject(DefaultResource.VSplitButton, 6);
                }
                return m_CurrentVSplitButton;
            }
        }

        /// <summary>
        /// 垂直滑动条的滑块
        /// </summary>
        private ImageObject m_CurrentVTrackBarThumb;

        public ImageObject CurrentVTrackBarThumb
        {
            get
            {
                if (m_CurrentVTrackBarThumb == null)
                {
                    // Vertical track bar thumb passes 12, matching the horizontal thumb.
                    m_CurrentVTrackBarThumb = new ImageObject(DefaultResource.VTrackBarThumb, 12);
                }
                return m_CurrentVTrackBarThumb;
            }
        }

        /// <summary>
        /// 垂直滑动条的滑块槽
        /// </summary>
        private ImageObject m_CurrentVTrackBarTrack;
        public ImageObject CurrentVTrackBarTrack
        {
            get
            {
                if (m_CurrentVTrackBarTrack == null)
                {
                    // Last lazy image property; its track count of 2 matches the horizontal track
                    // bar track.
                    m_CurrentVTrackBarTrack = new ImageObject(DefaultResource.VTrackBarTrack, 2);
                }
                return m_CurrentVTrackBarTrack;
            }
        }
        #endregion


        /// <summary>
        /// Prepares the two empty caches, opens the resource manager, then fills every color and
        /// pen field that is not built lazily. The ResourceManager must be assigned before the
        /// color section, because each GetString call below goes through m_ResourceInstance; moving
        /// those reads above it would dereference a null field.
        /// </summary>
        public DefaultConfig()
        {
            //初始化字典
            m_StyleImageCollection = new Dictionary<string, ImageObject>();
            // Both caches start empty and are filled only by ReadImageObject and ReadImage; the
            // lazy image properties never use them.
            m_ImageCollection = new Dictionary<string, Image>();
            //初始化资源文件
            m_ResourceInstance = new ResourceManager("BRIRITOR.UStyle.StyleManage.StyleResource.DefaultResource", typeof(DefaultResource).Assembly);

            #region 颜色初始化
            //初始化公共颜色
            m_CommonBackColor = SkinDrawManage.ConvertToColor(m_ResourceInstance.GetString("Common_BackColor"));
            // Each Pen made here belongs to this instance and is handed out unchanged through its
            // property for the life of the object.
            m_BoderDefaultColor = new Pen(SkinDrawManage.ConvertToColor(m_ResourceInstance.GetString("Common_NormalBoderColor")));
            m_BoderOnFousedColor = new Pen(SkinDrawManage.ConvertToColor(m_ResourceInstance.GetString("Common_FocusedBoderColor")));
            m_ReadOnlyBackColor = SkinDrawManage.ConvertToColor(m_ResourceInstance.GetString("Common_ReadOnlyColor"));
            m_MustInputBackColor = SkinDrawManage.ConvertToColor(m_ResourceInstance.GetString("Common_NotNullColor"));
            // From here the colors are fixed RGB values instead of resource entries, except the
            // GroupBox pen, which reads Common_NormalBoderColor again.
            m_CustomCaptionBackColor = Color.FromArgb(160, 218, 255);
            m_GridSelectionBackColor = Color.FromArgb(216, 230, 241);
            m_GridEvenRowBackColor = Color.FromArgb(240, 245, 249);
            //Grid边框颜色
            m_GridBorderColor = new Pen(Color.FromArgb(167, 167, 167));
            //Group的边框颜色
            m_GroupBoxBorderColor = new Pen(SkinDrawManage.ConvertToColor(m_ResourceInstance.GetString("Common_NormalBoderColor")));
            //树被选中时的背景色
            m_TreeNodeFocusBackColor = Color.FromArgb(187, 228, 254);
            #endregion
        }


        /// <summary>
        /// 根据字符串读取样式
        /// </summary>
        public ImageObject ReadImageObject(string configName, int splitCount)
        {
            // Looks the name up in m_StyleImageCollection first; on a miss it loads the bitmap
            // through the ResourceManager, wraps it in an ImageObject with Rectangle.Empty, stores
            // it under the name and returns it. On a hit splitCount is ignored: a call with name
            // "Foo" and count 3, followed by one with "Foo" and count 5, returns the object built
            // with 3 both times.
            ImageObject result = null;
            //判断是否已经加载
            if (m_StyleImageCollection.ContainsKey(configName))
            {
                result = m_StyleImageCollection[configName];
            }
            else
            {
                // The "as Bitmap" cast means an entry that exists but is not a Bitmap, such as a
                // string resource, is handled the same as a missing one.
                Bitmap bImage = m_ResourceInstance.GetObject(configName) as Bitmap;
                if (bImage == null)
                {
                    // The message is Resources.H_004 formatted with the requested name; nothing is
                    // stored on failure, so a later call with the same name repeats the lookup.
                    throw new UStyleException(string.Format(Resources.H_004, configName), BRIRITOR.Common.ExceptionType.SystemRuntimeException);
                }
                result = new ImageObject(bImage, splitCount, Rectangle.Empty);
                // Add is used instead of the indexer; the ContainsKey check above guarantees the
                // name is not yet present, so Add cannot meet a duplicate key.
                m_StyleImageCollection.Add(configName, result);
            }
            // The returned ImageObject is the cached instance, so every caller that asks for this
            // name shares one object.
            return result;
        }

        /// <summary>
        /// 根据资源名读取图片
        /// </summary>
        public Image ReadImage(string imageName)
        {
            // Same cache-then-load pattern as ReadImageObject, but the loaded value is not checked
            // and no exception is raised for a missing resource.
            Image result = null;
            if (m_ImageCollection.ContainsKey(imageName))
            {
                result = m_ImageCollection[imageName];
            }
            else
            {
                // A missing name, or an entry that is not an Image, yields null here through the
                // "as" cast.
                result = m_ResourceInstance.GetObject(imageName) as Image;
                // The value is stored even when it is null, so later calls for that name return
                // null from the cache without asking the resource manager again; a caller that
                // disposes a returned Image affects every later reader of that name.
                m_ImageCollection.Add(imageName, result);
            }
            return result;
        }
    }
}
