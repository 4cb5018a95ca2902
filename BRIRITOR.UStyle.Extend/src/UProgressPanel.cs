/*
 * Shows a waiting panel: an image label docked to the left, a title label and a description label,
 * over an optional tiled skin background. Setting Visible drives its behaviour: the VisibleChanged
 * handler brings the panel to the front and centres it in its parent. When IsDisableParentControl
 * is set, the same handler disables the form's other top-level controls while the panel is shown
 * and re-enables them on hide. The Title, Description and font setters each re-run
 * SetTextControlSize, and so does a resize, so the labels stay arranged for the current height.
 * Skin images are read once, in Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRITOR.UStyle.StyleManage;
using System.Drawing.Drawing2D;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 定义一个用于显示操作等待的控件
    /// </summary>
    [ToolboxBitmap(typeof(UProgressPanel), "Extend.CustomIcon.UProgressPanel.png")]
    public class UProgressPanel : UUserControl, IUStyle
    {
        #region - 变量 -
        /// <summary>
        /// 标题信息
        /// </summary>
        private string m_Title;
        /// <summary>
        /// 描述信息
        /// </summary>
        private string m_Description;
        /// <summary>
        /// 定义等待控件是否自动位于调用控件的中心位置
        /// </summary>
        private bool m_AutoCenter;

        /// <summary>
        /// 用于定义当前等待控件的背景图片
        /// </summary>
        private Image m_WaitingBackgroud;
        /// <summary>
        /// 用于定义背景的绘制图像（修改性能的关键！）
        /// </summary>
        private TextureBrush m_BackgroudBrush;

        /// <summary>
        /// 设计器所需的组件容器
        /// </summary>
        private IContainer components = null;
        private ULabel t_lb_Title;
        private ULabel t_lb_Description;
        /// <summary>
        /// Load puts the skin's waiting image on this label, which is docked left and 80 pixels
        /// wide.
        /// </summary>
        private ULabel t_pb_Progress;

        #endregion

        #region - 构造函数 -
        /// <summary>
        /// 定义一个用于显示操作等待的控件  
        /// </summary>
        public UProgressPanel()
        {
            // Defaults go straight into the backing fields because the Title and Description
            // setters write to labels that do not exist until InitializeComponent has run; the
            // designer gives the labels the same text.
            m_Title = "请稍等";
            m_Description = "数据处理中...";
            m_AutoCenter = true;
            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }
        #endregion

        #region - 属性 -
        /// <summary>
        /// 定义当前组件的类型
        /// </summary>
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UProgressPanel; }
        }

        /// <summary>
        /// 定义等待控件的标题信息
        /// </summary>
        [Description("定义等待控件的标题信息")]
        [Category("UStyle控件集")]
        [DefaultValue("请稍等")]
        [Localizable(true)]
        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                this.t_lb_Title.Text = m_Title;
                // The label is updated before this call; SetTextControlSize reads Title through
                // the property, so the new value decides the layout, and an empty title changes
                // which label gets centred.
                SetTextControlSize();
            }
        }

        /// <summary>
        /// 定义等待控件的标题信息的字体
        /// </summary>
        [Description("定义等待控件的标题信息的字体")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        public Font TitleFont
        {
            get { return this.t_lb_Title.Font; }
            set
            {
                this.t_lb_Title.Font = value;
                SetTextControlSize();
            }
        }
        /// <summary>
        /// 定义等待控件的描述信息
        /// </summary>
        [Description("定义等待控件的描述信息")]
        [Category("UStyle控件集")]
        [DefaultValue("数据处理中...")]
        [Localizable(true)]
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                this.t_lb_Description.Text = m_Description;
                SetTextControlSize();
            }
        }

        /// <summary>
        /// 定义等待控件的描述信息的字体
        /// </summary>
        [Description("定义等待控件的描述信息的字体")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        public Font DescriptionFont
        {
            get { return this.t_lb_Description.Font; }
            set
            {
                this.t_lb_Description.Font = value;
                SetTextControlSize();
            }
        }

        /// <summary>
        /// 定义等待控件是否自动位于调用控件的中心位置
        /// </summary>
        [Description("定义等待控件是否自动位于调用控件的中心位置")]
        [Category("UStyle控件集")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool AutoCenter
        {
            get { return m_AutoCenter; }
            // Only read when the panel becomes visible, so changing it while the panel is shown
            // does not move the panel.
            set { m_AutoCenter = value; }
        }

        /// <summary>
        /// 定义等待控件启用时是否禁用父控件
        /// </summary>
        [Description("定义等待控件启用时是否禁用父控件")]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool IsDisableParentControl { get; set; }

        /// <summary>
        /// 定义控件的显示背景
        /// </summary>
        [Description("定义控件的显示背景")]
        [Category("UStyle控件集")]
        [DefaultValue(false)]
        [Localizable(true)]
        public bool IsTransparentBackgroup { get; set; }
        #endregion

        #region - 事件 -

        private void UProgressPanel_Load(object sender, EventArgs e)
        {
            try
            {
                //加载作业图片
                this.t_pb_Progress.Image = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.Waiting);
                // The brush is created only when the skin supplies a background image; OnPaint
                // tests the image, not the brush, and the two are set together here.
                m_WaitingBackgroud = SkinStyleManage.CurrentSkin.ReadImage(UStyleSkinConfig.WaitingBackgroud);
                if (m_WaitingBackgroud != null)
                {
                    m_BackgroudBrush = new TextureBrush(m_WaitingBackgroud);
                    m_BackgroudBrush.WrapMode = WrapMode.Tile;
                }
                // Applied only in Load, so changing IsTransparentBackgroup later affects painting
                // but does not reset BackColor.
                if (IsTransparentBackgroup)
                    this.BackColor = Color.Transparent;
            }
            catch (Exception ex)
            {
                // A failure reading skin images is reported in a message box and loading continues
                // with whatever was read before the failure.
                UMessageBox.Exception(ex);
            }
        }

        void UProgressPanel_VisibleChanged(object sender, EventArgs e)
        {
            // In the designer the panel is never repositioned and nothing on the form is disabled.
            if (this.DesignMode) return;
            if (Visible)
            {
                BringToFront();
                InitAutoCenter();
            }
            // Runs on every visibility change: showing passes false and disables other controls,
            // hiding passes true and enables them again; SetControlEnable does nothing unless
            // IsDisableParentControl is set.
            SetControlEnable(!Visible);
        }

        private void UProgressPanel_SizeChanged(object sender, EventArgs e)
        {
            //重设横向位置
            this.t_pb_Progress.Top = (Height - this.t_pb_Progress.Height) / 2;
            //重设文字位置
            SetTextControlSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //绘制背景
            if ((m_WaitingBackgroud == null) || (IsTransparentBackgroup)) return;
            // WrapMode.Tile repeats the background image across the whole client area, so any
            // panel size inside the 260x64 to 600x86 limits is covered.
            e.Graphics.FillRectangle(m_BackgroudBrush, ClientRectangle);
        }

        #endregion

        #region - 方法 -

        /// <summary>
        /// 初始化控件的样式
        /// </summary>
        private void InitControlStyle()
        {
            Visible = false;
            // Visible is set false before this subscription, so the initial hide does not run the
            // handler or touch the form's controls.
            VisibleChanged += new EventHandler(UProgressPanel_VisibleChanged);
        }

        /// <summary>
        /// 初始化当前等待控件的自动位置
        /// </summary>
        private void InitAutoCenter()
        {
            if (!AutoCenter) return;
            Control parent = Parent;
            if (parent == null)
                parent = ParentForm;
            if (parent == null) return;
            // Example: a parent 800 by 600 and a panel 300 by 75 give x = 400 - 150 = 250 and y =
            // 300 - 37 = 263 with integer division; a parent smaller than the panel gives negative
            // coordinates.
            int x = parent.Width / 2 - Width / 2;
            int y = parent.Height / 2 - Height / 2;
            this.Location = new Point(x, y);
        }

        /// <summary>
        /// 根据参数设置控件是否启用
        /// </summary>    
        /// <param name="isEnable">用于标识用户控件是否标记父窗体可用性</param>
        private void SetControlEnable(bool isEnable)
        {
            if (!IsDisableParentControl) return;
            Form form = FindForm();
            if (form == null) return;
            // Only the form's direct children are visited; nested controls follow their
            // container's Enabled state, and the container holding this panel is skipped, so the
            // panel's own siblings inside it stay enabled.
            foreach (Control ctrl in form.Controls)
            {
                if (ctrl is Label) continue;
                if (ctrl is UserControl)
                {
                    if (ctrl.Contains(this)) continue;
                }
                // Any container that holds this panel is skipped for the same reason.
                if (ctrl.Contains(this)) continue;
                // The panel itself stays enabled when it is a direct child of the form.
                if (ctrl == this) continue;
                ctrl.Enabled = isEnable;
            }
        }

        /// <summary>
        /// 设置标题和描述控件的显示位置
        /// </summary>
        private void SetTextControlSize()
        {
            // With both texts, the title sits 14 pixels above centre and the description 8 below;
            // for example, a height of 75 with 12-pixel labels gives title Top (75-12)/2-14 = 17
            // and description Top 31+8 = 39. With only one text, that label is centred and the
            // other label is left where it was.
            if (!string.IsNullOrEmpty(Title))
            {
                if (string.IsNullOrEmpty(Description))
                    this.t_lb_Title.Top = (this.Height - this.t_lb_Title.Height) / 2;
                else
                {
                    this.t_lb_Title.Top = (this.Height - this.t_lb_Title.Height) / 2 - 14;
                    this.t_lb_Description.Top = (this.Height - this.t_lb_Description.Height) / 2 + 8;
                }
            }
            else
                this.t_lb_Description.Top = (this.Height - this.t_lb_Description.Height) / 2;
        }
        #endregion

        #region - 组件设计器生成的代码 -

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the three ULabels, which are registered with it when they are
            // created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.t_lb_Description = new ULabel(this.components);
            this.t_lb_Title = new ULabel(this.components);
            this.t_pb_Progress = new ULabel(this.components);
            this.SuspendLayout();
            // 
            // t_lb_Description
            // 
            this.t_lb_Description.AutoSize = true;
            this.t_lb_Description.BackColor = Color.Transparent;
            this.t_lb_Description.Location = new Point(86, 39);
            this.t_lb_Description.Name = "t_lb_Description";
            this.t_lb_Description.Size = new Size(83, 12);
            this.t_lb_Description.TabIndex = 3;
            this.t_lb_Description.Text = "数据处理中...";
            // 
            // t_lb_Title
            // 
            this.t_lb_Title.AutoSize = true;
            this.t_lb_Title.BackColor = Color.Transparent;
            this.t_lb_Title.Font = new Font(this.Font.FontFamily, 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.t_lb_Title.Location = new Point(86, 16);
            this.t_lb_Title.Name = "t_lb_Title";
            this.t_lb_Title.Size = new Size(44, 12);
            this.t_lb_Title.TabIndex = 2;
            this.t_lb_Title.Text = "请稍等";
            // 
            // t_pb_Progress
            // 
            this.t_pb_Progress.BackColor = Color.Transparent;
            this.t_pb_Progress.Dock = DockStyle.Left;
            this.t_pb_Progress.Location = new Point(0, 0);
            this.t_pb_Progress.Name = "t_pb_Progress";
            this.t_pb_Progress.Size = new Size(80, 75);
            this.t_pb_Progress.TabIndex = 4;
            // 
            // UProgressPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.t_pb_Progress);
            this.Controls.Add(this.t_lb_Description);
            this.Controls.Add(this.t_lb_Title);
            this.MaximumSize = new Size(600, 86);
            this.MinimumSize = new Size(260, 64);
            this.Name = "UProgressPanel";
            this.Size = new Size(300, 75);
            this.Load += new EventHandler(this.UProgressPanel_Load);
            this.SizeChanged += new EventHandler(this.UProgressPanel_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region - 兼容接口 -
        /// <summary>
        /// 获取控件的焦点
        /// </summary>
        /// <returns>True => 成功获取焦点</returns>
        bool IUStyle.Focus()
        {
            // Explicit implementation that forwards to Control.Focus and returns whether focus was
            // taken.
            return this.Focus();
        }
        #endregion
    }
}
