/*
 * Implements a group box that switches between a full mode and a collapsed simple mode through a
 * 16x16 label placed just right of the title text. Clicking the label flips PanelMode, whose
 * setter calls ReSetPanelMode and then raises AfterPanelModeChanged. In simple mode, each UPanel
 * child whose SplitHideMode is true is hidden and the box shrinks to the summed height of the
 * remaining UPanels plus 20. Returning to full mode shows every UPanel again and restores the
 * height recorded on the first collapse. At design time, OnCreateControl asks the designer host to
 * create two UPanels named after the site: one that hides when collapsed and one that stays.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// USplit风格的GroupBox
    /// </summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class USplitGroupBox : UGroupBox
    {
        #region 字段定义

        /// <summary>
        /// Backing field for the toggle label; read it through ModeSelect so it is created, wired
        /// and added to Controls on first use.
        /// </summary>
        private ULabel m_ModeSelect;

        /// <summary>
        /// Current display mode, Full after construction.
        /// </summary>
        private PanelModes m_PanelMode;

        /// <summary>
        /// Height to restore when returning to Full; 0 means not yet captured. It is only captured
        /// while it is 0, so later full-mode heights are not recorded.
        /// </summary>
        private int m_DefaultHeight;

        #endregion

        #region 构造方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public USplitGroupBox()
        {
            m_PanelMode = PanelModes.Full;                                             
            m_DefaultHeight = 0;

            // Creates the designer container before InitControlStyle sets the base drawing
            // options.
            InitializeComponent();
            InitControlStyle();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public USplitGroupBox(IContainer container)
        {
            m_PanelMode = PanelModes.Full;
            m_DefaultHeight = 0;

            // Registers with the supplied container first, so a null container throws before any
            // initialization.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }

        #endregion
        #region 私有属性

        /// <summary>
        /// 切换控件
        /// </summary>
        private ULabel ModeSelect
        {
            get
            { 
                // Every read of ModeSelect, including from the handlers, the Text setter and
                // ReSetPanelMode, goes through this check, so the label is built once and later
                // reads return the same instance.
                if (m_ModeSelect == null)
                {
                    m_ModeSelect = new ULabel();
                    m_ModeSelect.Size = new Size(16, 16);
                    // Starts with the full-mode normal image to match the initial Full mode.
                    m_ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.FullMode_Normal);                
                    m_ModeSelect.MouseEnter += new EventHandler(ModeSelect_MouseEnter);
                    m_ModeSelect.MouseLeave += new EventHandler(ModeSelect_MouseLeave);
                    m_ModeSelect.MouseClick += new MouseEventHandler(ModeSelect_MouseClick);
                    Controls.Add(m_ModeSelect);
                }

                return m_ModeSelect;
            }
        }

        #endregion 

        #region 重写事件绑定

        /// <summary>
        /// 鼠标移入模式切换器时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModeSelect_MouseEnter(object sender, EventArgs e)
        {
            // Hover image depends on the mode the box is in at the moment the pointer enters.
            if (PanelMode == PanelModes.Full)            
                ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.FullMode_Hover);                            
            else            
                ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.SimpleMode_Hover);                      
        }

        /// <summary>
        /// 鼠标移出模式切换器时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModeSelect_MouseLeave(object sender, EventArgs e)
        {
            // Puts back the normal image for the current mode, which ReSetPanelMode may have
            // changed during a click.
            if (PanelMode == PanelModes.Full)
                ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.FullMode_Normal);
            else
                ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.SimpleMode_Normal);   
        }

        /// <summary>
        /// 鼠标点击模式切换器时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModeSelect_MouseClick(object sender, MouseEventArgs e)
        {
            // Only flips the mode; the PanelMode setter does the layout change and raises the
            // event.
            if (PanelMode == PanelModes.Full)
            {
                PanelMode = PanelModes.Simple;
            }
            else
            {
                PanelMode = PanelModes.Full;
            }
        }

        #endregion 

        #region 公共属性支持

        /// <summary>
        /// 定义当前组件类型
        /// </summary>
        [Category("UStyle控件集")]
        [Browsable(false), Description("定义当前组件的类型")]
        public override ControlTypes ControlType
        {
            // Always reports USplitGroupBox, whatever state the control is in.
            get
            {
                //返回当前组件的类型
                return ControlTypes.USplitGroupBox;
            }
        }

        /// <summary>
        /// 定义当前面板的显示状态
        /// </summary>
        [Category("UStyle控件集")]
        [DefaultValue(PanelModes.Full), Description("定义当前折叠面板的显示模式")]
        [Localizable(true)]
        public PanelModes PanelMode
        {
            get { return m_PanelMode; }
            // Assigning the current mode returns early, with no relayout and no event. The new
            // value is stored before ReSetPanelMode because that method reads PanelMode. The event
            // is raised afterwards, with null EventArgs.
            set
            {
                //如果赋值和当前模式一致则不进行处理
                if (m_PanelMode == value)
                    return;
                //处理逻辑
                m_PanelMode = value;

                ReSetPanelMode();
                //触发显示模式变化后事件
                if (AfterPanelModeChanged != null)
                    AfterPanelModeChanged(this, null);
            }
        }

        /// <summary>
        /// 定义文本信息
        /// </summary>
        [Category("UStyle控件集")]
        [Description("定义提示控件的文本信息")]
        [Localizable(true)]
        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Places the label 4 pixels past the measured title at y = -1; for a title
                // measuring 60.7 pixels, the width truncates to 60 and the label goes to x = 64.
                int nTitleWidth = CalculateTitleWidth();
                ModeSelect.Location = new Point(nTitleWidth + 4, -1);
            }
        }

        #endregion

        #region 公共的事件

        /// <summary>
        /// 当面板显示状态变化后触发
        /// </summary>
        [Category("UStyle控件集")]
        [Description("当面板显示模式变化后发生")]
        [Localizable(true)]
        public new event EventHandler AfterPanelModeChanged;

        #endregion

        #region 重写基类方法

        /// <summary>
        /// 控件创建后执行
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Positions the label exactly as the Text setter does. This also creates the label, so
            // Controls holds it before the design-time check below.
            ModeSelect.Location = new Point(CalculateTitleWidth() + 4, -1);

            //如果当前是在设计模式下
            if (DesignMode)
            {
                // Design mode only. The Controls.Count > 2 check treats the label plus two more
                // children as the panels already being present, so they are not created twice when
                // the control is recreated.
                IDesignerHost host = (IDesignerHost)Site.GetService(typeof(IDesignerHost));

                //如果已经存在则不继续处理
                if (this.Controls.Count > 2)
                    return;
                //增加一个用户面板，折叠后隐藏
                if (this.Controls.ContainsKey(Site.Name + "_HideUserPanel") == false)
                {
                    // Created through the designer host so it becomes a designed component of the
                    // form; its name is the site name plus a fixed suffix, which is what the
                    // ContainsKey check matches on.
                    UPanel panelHide = host.CreateComponent(typeof(UPanel), Site.Name + "_HideUserPanel") as UPanel;                    
                    // SplitHideMode true marks this panel to be hidden, and left out of the height
                    // sum, in simple mode.
                    panelHide.SplitHideMode = true;
                    panelHide.Dock = DockStyle.Fill;
                    panelHide.Parent = this;                    
                }
                //增加一个用户面板用于显示折叠后的状态
                if (this.Controls.ContainsKey(Site.Name + "_ShowUserPanel") == false)
                {
                    UPanel panelShow = host.CreateComponent(typeof(UPanel), Site.Name + "_ShowUserPanel") as UPanel;                    
                    // SplitHideMode false keeps this panel visible in simple mode, and its height
                    // counts toward the collapsed height.
                    panelShow.SplitHideMode = false;
                    // Docked to the top, so it stays at the top edge while the fill panel takes
                    // the remaining space.
                    panelShow.Dock = DockStyle.Top;
                    panelShow.Parent = this;                   
                }                
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化控件样式.
        /// </summary>
        private void InitControlStyle()
        {
            try
            {
                // Any exception from these base-class setters is swallowed, leaving the base
                // defaults. CaptionRightSpace is 17, one more than the 16-pixel toggle label
                // width.
                DrawType = UGroupBoxDrawTypes.OnlyTitle;
                CaptionRightSpace = 17;
            }
            catch 
            {                
            }            
        }

        /// <summary>
        /// 重新设置控件的显示状态
        /// </summary>
        private void ReSetPanelMode()
        {
            // Full branch: shows every UPanel, then sets Height back to m_DefaultHeight captured
            // on the first collapse.
            if (PanelMode == PanelModes.Full)
            {
                ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.FullMode_Normal);
                //显示所有的面板
                foreach (Control controlTemp in Controls)
                {
                    // Only UPanel children are affected; the toggle label and any other controls
                    // are skipped.
                    if (controlTemp is UPanel == false)                    
                        continue;
                    // Panels hidden in simple mode are made visible again here.
                    controlTemp.Visible = true;
                }
                //调整控件为给定大小
                Height = m_DefaultHeight;
            }
            else
            {
                // Records the current height once, before the first shrink, so the full branch has
                // a value to restore.
                if (m_DefaultHeight == 0)
                    m_DefaultHeight = Height;
                //图片显示
                ModeSelect.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.SimpleMode_Normal);
                //计算显示面板需要的空间
                int nHeight = 0;
                //进行循环处理
                foreach (Control controlTemp in Controls)
                {
                    if (controlTemp is UPanel == false)
                        continue;

                    UPanel panelSelect = controlTemp as UPanel;
                    // Panels flagged for hiding are hidden and skipped, so their height is not
                    // added.
                    if (panelSelect.SplitHideMode)
                    {
                        panelSelect.Visible = false;
                        continue;
                    }

                    // Only kept UPanels contribute. Two kept panels of 30 and 25 give nHeight 55,
                    // so the box becomes 75 high.
                    nHeight += controlTemp.Height;
                }
                Height = nHeight + 20;
            }
        }

        /// <summary>
        /// 计算标题需要的宽度,方便左边对齐显示.
        /// </summary>
        /// <returns></returns>
        private int CalculateTitleWidth()
        {
            // Measures with a Graphics object from this control, which the using block disposes.
            using (Graphics grapCalculate = CreateGraphics())
            {
                SizeF calculateSize = grapCalculate.MeasureString(Text, Font);
                // The cast truncates the fractional width toward zero.
                return (int)calculateSize.Width;
            }
        }
        #endregion       

        #region 组件设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal; the base class then
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
