/*
 * A borderless, draggable message form that paints its own caption image, border and optional
 * close button from the current skin. It hosts one nested content control inside a panel and can
 * close itself after a countdown. When the form becomes visible with a non-zero AutoCloseTimeSpan,
 * a one-second timer starts. Each tick can show the remaining seconds in the title, and the form
 * closes when the count reaches zero. A modal box closes, while a modeless one hides and resets so
 * it can be shown again; AfterClose runs on both paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using BRIRITOR.UStyle.StyleManage;
using BRIRITOR.UStyle.BaseControl;

namespace BRIRITOR.UStyle.BaseForm
{
    /// <summary>
    /// 微调的包含倒计时自动关闭的MessageBox样式
    /// </summary>
    internal class UStateMessageBox : Form
    {
        #region SkinFormStyleManage_AfterStyleModeChanged
        /// <summary>
        /// Keeps the back color in step with skin changes; subscribed on Load and removed on
        /// Dispose.
        /// </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
        }

        #endregion

        public UStateMessageBox()
        {
            // The close image state is the index passed to DrawImageByOriginal: 1 on focus,
            // activation and mouse leave, 2 on mouse enter, 3 on mouse down.
            m_CloseImageState = 1;
            m_IsShowCloseButton = false;
            m_PassTime = 0;
            InitializeComponent();
        }

        #region Property

        private Rectangle m_CloseRect;
        private int m_CloseImageState;
        private bool m_IsShowCloseButton;
        private Point m_MouseDownPoint;
        public bool IsShowCloseButton
        {
            get { return m_IsShowCloseButton; }
            set { m_IsShowCloseButton = value; }
        }
        /// <summary>
        /// Built once, when the rectangle is still empty, at 5 pixels from the top and 6 from the
        /// right edge; for example, a 325-wide form with a 30-wide image gives X = 325 - 30 - 6 =
        /// 289. The rectangle is cached, so later resizes or skin changes do not move it.
        /// </summary>
        private Rectangle CloseRect
        {
            get
            {
                if (m_CloseRect.IsEmpty)
                {
                    int width = SkinStyleManage.CurrentSkin.CurrentFormClose.Width;
                    int height = SkinStyleManage.CurrentSkin.CurrentFormClose.Height;
                    m_CloseRect = new Rectangle(DisplayRectangle.Width - width - 6, 5, width, height);
                }
                return m_CloseRect;
            }
        }

        #region MyRegion
        private Control m_NestingControl;
        /// <summary>
        /// Seconds left in the countdown; the value is reset from AutoCloseTimeSpan whenever the
        /// form is shown, closed, hidden or hovered.
        /// </summary>
        private int m_PassTime;
        /// <summary>
        /// The title captured on Load, so the countdown suffix can be stripped off again.
        /// </summary>
        string m_OriginTitle;

        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Also updates the title label, because the native caption is hidden by the borderless
            // style.
            set
            {
                base.Text = value;
                this.t_lblTItle.Text = value;
            }
        }

        /// <summary>
        /// Countdown length in seconds; 0 turns auto-close off.
        /// </summary>
        public int AutoCloseTimeSpan { get; set; }

        /// <summary>
        /// When true, the mouse entering the form or its nested content stops and resets the
        /// countdown.
        /// </summary>
        public bool AutoStopCount { get; set; }

        public NullParamVoidDelegate AfterClose { get; set; }

        #endregion
        #endregion

        #region Load事件

        /// <summary>
        /// 加载样式
        /// </summary>
        private void UStateMessageBox_Load(object sender, EventArgs e)
        {
            this.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            // Removing the handler before adding it keeps a second Load from attaching it twice.
            SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            m_OriginTitle = this.Text;
        }
        private void UStateMessageBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timer and restores the title and count, so a reused instance starts clean.
            t_Timer.Enabled = false;
            Text = m_OriginTitle;
            m_PassTime = AutoCloseTimeSpan;
            if (AfterClose != null)
                AfterClose();
        }

        #endregion  


        #region UI Event


        private void UStateMessageBox_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible) return;
            if (AutoCloseTimeSpan != 0)
            {
                m_PassTime = AutoCloseTimeSpan;
                // Disabling and then enabling the timer restarts its one-second interval from now.
                t_Timer.Enabled = false;
                t_Timer.Enabled = true;
            }
        }
        #region Events
        private void UStateMessageBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the press point relative to the control that got the event; the move handler
            // on that same control measures the drag from it.
            m_MouseDownPoint.X = e.X;
            m_MouseDownPoint.Y = e.Y;
        }

        private void UStateMessageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;//只有在左键按下的时候才能移动窗体
            int left = Location.X;
            int top = Location.Y;
            // Each axis moves only if the new coordinate stays above 0; for example, X 10 with e.X
            // 5 and a press at 20 gives -5, so X stays 10.
            if (left + e.X - m_MouseDownPoint.X > 0)
                left = left + e.X - m_MouseDownPoint.X;
            if (top + e.Y - m_MouseDownPoint.Y > 0)
                top = top + e.Y - m_MouseDownPoint.Y;
            Location = new Point(left, top);
        }

        private void t_lblClose_MouseEnter(object sender, EventArgs e)
        {
            // Hover and press visuals change only while this form is the active one.
            if (this != Form.ActiveForm) return;
            m_CloseImageState = 2;
            Invalidate(CloseRect);
        }

        private void t_lblClose_MouseLeave(object sender, EventArgs e)
        {
            if (this != Form.ActiveForm) return;
            m_CloseImageState = 1;
            Invalidate(CloseRect);
        }

        private void t_lblClose_MouseDown(object sender, MouseEventArgs e)
        {
            if (this != Form.ActiveForm) return;
            m_CloseImageState = 3;
            Invalidate(CloseRect);
        }
        #endregion

        private void t_Timer_Tick(object sender, EventArgs e)
        {
            // With AutoCloseTimeSpan 3, the ticks show 3, 2, 1 and 0, and the fourth tick (about
            // four seconds after showing) closes the form.
            if (UMessageBox.DisplayCountDown)//需要显示时间倒计时？
                Text = m_OriginTitle + string.Format("  {0}后关闭", m_PassTime);
            if (m_PassTime == 0)//时间倒计时完毕，关闭窗口
                AutoCloseForm();
            m_PassTime--;
        }

        private void nestingControl_MouseEnter(object sender, EventArgs e)
        {
            WhenEnterForm();
        }

        private void t_lblClose_Click(object sender, EventArgs e)
        {
            // Goes through AutoCloseForm, so a modeless box hides rather than closing.
            AutoCloseForm();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Paint order matters: the caption image first, then the border, then the close button on
        /// top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //重绘窗体
            DrawControlFormBackImage(e);
            DrawFormBorder(e);

            //重绘关闭按钮
            if (IsShowCloseButton)
                SkinDrawManage.DrawImageByOriginal(e.Graphics,
                                            SkinStyleManage.CurrentSkin.CurrentFormClose,
                                            CloseRect,
                                            m_CloseImageState);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_CloseImageState = 1;
            Invalidate();
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            WhenEnterForm();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            m_CloseImageState = 1;
        }
        /// <summary>
        /// KeyPreview is set, so Escape closes the form even when a child has focus; returning
        /// early skips the base, so KeyDown subscribers never see Escape.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case (Keys.Escape):
                    this.Close();
                    return;
            }
            base.OnKeyDown(e);
        }

        #region Private Method
        /// <summary>
        /// 设置嵌套容器
        /// </summary>
        /// <param name="nestingControl"></param>
        public void AddNestingControl(Control nestingControl)
        {
            // Hooks the drag and hover handlers on the control and on its direct children only
            // (deeper descendants are not hooked), then adds it to the panel.
            m_NestingControl = nestingControl;
            nestingControl.Dock = DockStyle.Fill;
            nestingControl.BackColor = Color.Transparent;
            nestingControl.MouseDown += new MouseEventHandler(UStateMessageBox_MouseDown);
            nestingControl.MouseMove += new MouseEventHandler(UStateMessageBox_MouseMove);
            nestingControl.MouseEnter += new EventHandler(nestingControl_MouseEnter);
            for (int i = 0; i < nestingControl.Controls.Count; i++)
            {
                nestingControl.Controls[i].MouseEnter += new EventHandler(nestingControl_MouseEnter);
            }
            this.t_plContainer.Controls.Add(nestingControl);
        }
        /// <summary>
        /// 绘制窗体标题栏（背景色）
        /// </summary>
        /// <param name="e"></param>
        private void DrawControlFormBackImage(PaintEventArgs e)
        {
            // A band across the full client width, as tall as the skin caption image, drawn at
            // state index 1.
            Rectangle captionRect = this.ClientRectangle;
            captionRect.Height = SkinStyleManage.CurrentSkin.CurrentFormCaption.Height;
            SkinDrawManage.DrawImageByOriginal(e.Graphics,
                                        SkinStyleManage.CurrentSkin.CurrentFormCaption,
                                        captionRect,
                                        1);
        }
        /// <summary>
        /// 绘制窗体边框
        /// </summary>
        /// <param name="e"></param>
        private void DrawFormBorder(PaintEventArgs e)
        {
            Brush borderBrush = new SolidBrush(Color.FromArgb(96, 100, 103));
            Rectangle backBorderRect = this.ClientRectangle;
            // Shrinking by one pixel keeps the right and bottom lines inside the client area,
            // since DrawRectangle covers width + 1 pixels.
            backBorderRect.Height -= 1;
            backBorderRect.Width -= 1;
            e.Graphics.DrawRectangle(new Pen(borderBrush), backBorderRect);
        }
        /// <summary>
        /// 自动关闭窗体
        /// </summary>
        private void AutoCloseForm()
        {
            // Does nothing once the form is hidden, so a late tick or click has no effect.
            if (!this.Visible) return;
            // Close raises FormClosed, which does the same reset and calls AfterClose; the
            // modeless branch repeats that work by hand around Hide.
            if (this.Modal == true)
            {
                Close();
                /*AfterClose会在closed中执行*/
            }
            else
            {
                //如果是Modeless就Hide
                this.t_Timer.Enabled = false;
                m_PassTime = AutoCloseTimeSpan;
                this.Hide();
                if (AfterClose != null)
                    AfterClose();
            }
        }
        /// <summary>
        /// 鼠标移动到窗口上时候的处理
        /// </summary>
        private void WhenEnterForm()
        {
            // Returns unless a countdown is set and pausing is allowed; once paused, the timer
            // only restarts when the form becomes visible again.
            if (AutoCloseTimeSpan == 0 || !AutoStopCount) return;
            //如果是自动关闭窗口模式且允许暂停
            //则停止关闭计时，重置计时
            this.t_Timer.Enabled = false;
            this.Text = m_OriginTitle;
            m_PassTime = AutoCloseTimeSpan;
        }
        #endregion

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer t_Timer;
        internal System.Windows.Forms.Label t_lblTItle;
        internal System.Windows.Forms.Label t_lblClose;
        internal System.Windows.Forms.Panel t_plContainer;

        protected override void Dispose(bool disposing)
        {
            // Detaches from the static skin event, so the event no longer refers to a disposed
            // form.
            if (disposing)
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 1000 ms timer interval makes AutoCloseTimeSpan count seconds. Drag handlers on the
        /// form, the title label and the panel stand in for the missing system title bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.t_Timer = new System.Windows.Forms.Timer(this.components);
            this.t_lblTItle = new System.Windows.Forms.Label();
            this.t_lblClose = new System.Windows.Forms.Label();
            this.t_plContainer = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // t_Timer
            // 
            this.t_Timer.Interval = 1000;
            this.t_Timer.Tick += new System.EventHandler(this.t_Timer_Tick);
            // 
            // t_lblTItle
            // 
            this.t_lblTItle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lblTItle.BackColor = System.Drawing.Color.Transparent;
            this.t_lblTItle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.t_lblTItle.ForeColor = System.Drawing.Color.White;
            this.t_lblTItle.Location = new System.Drawing.Point(3, 2);
            this.t_lblTItle.Name = "t_lblTItle";
            this.t_lblTItle.Size = new System.Drawing.Size(317, 33);
            this.t_lblTItle.TabIndex = 6;
            this.t_lblTItle.Text = "Message";
            this.t_lblTItle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.t_lblTItle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UStateMessageBox_MouseDown);
            this.t_lblTItle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UStateMessageBox_MouseMove);
            // 
            // t_lblClose
            // 
            this.t_lblClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.t_lblClose.BackColor = System.Drawing.Color.Transparent;
            this.t_lblClose.Location = new System.Drawing.Point(278, 15);
            this.t_lblClose.Name = "t_lblClose";
            this.t_lblClose.Size = new System.Drawing.Size(41, 21);
            this.t_lblClose.TabIndex = 8;
            this.t_lblClose.Click += new System.EventHandler(this.t_lblClose_Click);
            this.t_lblClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.t_lblClose_MouseDown);
            this.t_lblClose.MouseEnter += new System.EventHandler(this.t_lblClose_MouseEnter);
            this.t_lblClose.MouseLeave += new System.EventHandler(this.t_lblClose_MouseLeave);
            // 
            // t_plContainer
            // 
            this.t_plContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.t_plContainer.BackColor = System.Drawing.Color.Transparent;
            this.t_plContainer.Location = new System.Drawing.Point(5, 39);
            this.t_plContainer.Name = "t_plContainer";
            this.t_plContainer.Size = new System.Drawing.Size(315, 103);
            this.t_plContainer.TabIndex = 7;
            this.t_plContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UStateMessageBox_MouseDown);
            this.t_plContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UStateMessageBox_MouseMove);
            // 
            // UStateMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 146);
            this.Controls.Add(this.t_lblClose);
            this.Controls.Add(this.t_plContainer);
            this.Controls.Add(this.t_lblTItle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UStateMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UStateMessageBox_FormClosed);
            this.Load += new System.EventHandler(this.UStateMessageBox_Load);
            this.VisibleChanged += new System.EventHandler(this.UStateMessageBox_VisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UStateMessageBox_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UStateMessageBox_MouseMove);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
