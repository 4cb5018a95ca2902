/*
 * Replaces the native TrackBar drawing with skinned drawing, except when the system theme is
 * active, where every message goes to the base control. WndProc intercepts WM_PAINT and
 * PaintTrackBar draws the background, channel, ticks and thumb into an off-screen ImageDc, then
 * copies the result to the window in one BitBlt. The channel rectangle is read from the native
 * control through TBM_GETCHANNELRECT and cached in m_TrackRect until a size or tick style change
 * clears it. Mouse and scroll handlers keep the drag state, which picks the thumb image frame and
 * drives the value tooltip. A handler on SkinStyleManage.AfterStyleModeChanged is attached at
 * construction and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    [ToolboxBitmap(typeof(TrackBar))]
    public class UTrackBar : TrackBar, IUStyle
    {
        /// <summary>
        /// Set while PaintTrackBar runs, so a WM_PAINT that arrives during custom painting is
        /// passed to the base control instead of starting a second paint.
        /// </summary>
        bool m_IsPaint;
        /// <summary>
        /// True from OnMouseDown until OnMouseUp; selects the pressed thumb frame and lets OnScroll
        /// update the value tooltip.
        /// </summary>
        bool m_IsMouseDown;
        /// <summary>
        /// Cached channel rectangle in client coordinates; Rectangle.Empty marks it stale so the
        /// TrackRect getter queries the native control again.
        /// </summary>
        Rectangle m_TrackRect;
        ToolTip m_ValueToolTip;
        bool m_ShowValueToolTip;
        System.ComponentModel.IContainer components;


        /// <summary>
        /// InitializeComponent runs before InitControlStyle, so the components container exists
        /// before the skin change handler is attached.
        /// </summary>
        public UTrackBar()
        {           
            m_IsMouseDown = false;
            m_ShowValueToolTip = true;
            components = null;
            InitializeComponent();
            InitControlStyle();          

            BControlSecurity.ValidateLicense();
        }       
        /// <summary>
        /// Adding the control to the container lets the container dispose it along with its other
        /// components.
        /// </summary>
        public UTrackBar(System.ComponentModel.IContainer container)
        {
            m_IsMouseDown = false;
            m_ShowValueToolTip = true;
            components = null;
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }  
        /// <summary>
        /// Lazily filled from TBM_GETCHANNELRECT; reading Handle here creates the window handle if
        /// it does not exist yet.
        /// </summary>
        Rectangle TrackRect
        {
            get
            {
                if (m_TrackRect.IsEmpty)
                {
                    WindowsAPI.RECT rectTrack = new WindowsAPI.RECT();
                    WindowsAPI.SendMessage(this.Handle, WindowsAPI.TBM_GETCHANNELRECT, 0, ref rectTrack);
                    // For a vertical bar the reported coordinates are swapped, so Left=8, Top=20,
                    // Right=200, Bottom=24 becomes X=20, Y=8, Width=4, Height=192.
                    if (Orientation == Orientation.Horizontal)
                        m_TrackRect = rectTrack.Rect;
                    else
                        m_TrackRect = Rectangle.FromLTRB(rectTrack.Top, rectTrack.Left, rectTrack.Bottom, rectTrack.Right);
                }
                return m_TrackRect;
            }
        }
        /// <summary>
        /// Created on first use as a plain rectangular tip with no icon, and reused for the life of
        /// the control.
        /// </summary>
        ToolTip ValueToolTip
        {
            get
            {
                if (m_ValueToolTip == null)
                {
                    m_ValueToolTip = new ToolTip();
                    m_ValueToolTip.ToolTipIcon = ToolTipIcon.None;
                    m_ValueToolTip.IsBalloon = false;
                }
                return m_ValueToolTip;
            }
        }  
        /// <summary>
        /// Repaints so the control picks up the newly selected skin.
        /// </summary>
        void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        #region 外观属性
        [Browsable(false)]
        [Description("定义当前组件的类型")]
        [Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            get
            {
                return ControlTypes.UTrackBar;
            }
        }

        /// <summary>
        /// Hides the base property so that a tick style change also clears the cached channel
        /// rectangle, since the native control moves the channel when tick placement changes.
        /// </summary>
        [Description("定义跟踪条上刻度线的位置")]
        [Category("UStyle控件集")]
        [Localizable(true)]
        [DefaultValue(TickStyle.BottomRight)]
        public new TickStyle TickStyle
        {
            get => base.TickStyle;
            set
            {
                base.TickStyle = value;
                m_TrackRect = Rectangle.Empty;
            }
        }
        /// <summary>
        /// When false, OnScroll sets no tip and OnMouseUp leaves the tooltip untouched.
        /// </summary>
        [Category("UStyle控件集")]
        [Localizable(true)]
        [Description("定义是否显示滑块的数值提示信息")]
        [DefaultValue(true)]
        public bool ShowValueToolTip
        {
            get => m_ShowValueToolTip;
            set => m_ShowValueToolTip = value;
        }

        #endregion


        /// <summary>
        /// Only WM_PAINT is handled here; all other messages go straight to the base control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WindowsAPI.WM_PAINT:
                    {
                        //系统样式下直接返回
                        if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
                        {
                            base.WndProc(ref m);
                            return;
                        }
                        // BeginPaint and EndPaint validate the update region so Windows stops
                        // resending WM_PAINT, while the drawing itself goes through GetDC inside
                        // PaintTrackBar.
                        if (m_IsPaint == false)
                        {
                            WindowsAPI.PAINTSTRUCT ps = new WindowsAPI.PAINTSTRUCT();
                            m_IsPaint = true;
                            WindowsAPI.BeginPaint(m.HWnd, ref ps);
                            PaintTrackBar(ref m);
                            WindowsAPI.EndPaint(m.HWnd, ref ps);
                            m_IsPaint = false;
                            m.Result = new IntPtr(1);
                        }
                        else
                        {
                            base.WndProc(ref m);
                        }
                        return;
                    }
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// The channel moves when the control is resized, so the cache is cleared before the base
        /// raises SizeChanged and any handler repaints.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            m_TrackRect = Rectangle.Empty;
            base.OnSizeChanged(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_IsMouseDown = true;
        }
        /// <summary>
        /// Invalidate redraws the thumb so it returns from the pressed frame to the normal or hover
        /// frame.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_IsMouseDown = false;
            if (ShowValueToolTip)
                ValueToolTip.RemoveAll();
            this.Invalidate();
        }
        /// <summary>
        /// The tip is set only while the mouse is held down, so keyboard or wheel scrolling never
        /// shows it.
        /// </summary>
        protected override void OnScroll(EventArgs e)
        {
            base.OnScroll(e);
            if (ShowValueToolTip && m_IsMouseDown)
                ValueToolTip.SetToolTip(this, "当前值：" + this.Value.ToString());
        }
        /// <summary>
        /// Double buffering with all painting in WM_PAINT keeps the background from being erased
        /// separately. Any exception from these calls is swallowed.
        /// </summary>
        void InitControlStyle()
        {
            try
            {
                //设置样式             
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            }
            catch { }
        }
        /// <summary>
        /// Layers are painted in order background, channel, ticks, thumb, so the thumb stays on
        /// top. The thumb rectangle is queried from the native control on every paint, so it always
        /// follows the current Value.
        /// </summary>
        void PaintTrackBar(ref Message m)
        {
            using (ImageDc id = new ImageDc(this.Width, this.Height))
            {
                WindowsAPI.RECT thumbRect = new WindowsAPI.RECT();
                WindowsAPI.SendMessage(this.Handle, WindowsAPI.TBM_GETTHUMBRECT, 0, ref thumbRect);
                using (Graphics g = Graphics.FromHdc(id.Hdc))
                {
                    PaintBackground(g);
                    PaintTrackBarTrack(g);
                    PaintTrackBarTick(g, thumbRect.Rect);
                    PaintTrackBarThumb(g, thumbRect.Rect);
                }
                IntPtr hDc = WindowsAPI.GetDC(m.HWnd);
                WindowsAPI.BitBlt(hDc, 0, 0, this.Width, this.Height, id.Hdc, 0, 0, WindowsAPI.SRCCOPY);
                WindowsAPI.ReleaseDC(m.HWnd, hDc);
            }
        }
        /// <summary>
        /// 绘制背景
        /// </summary>
        void PaintBackground(Graphics g)
        {
            // Lets the base control draw its normal background, parent or BackColor, onto the
            // off-screen Graphics through a synthesized PaintEventArgs.
            using (PaintEventArgs pe = new PaintEventArgs(g, this.ClientRectangle))
            {
                base.OnPaintBackground(pe);
            }
        }
        /// <summary>
        /// 绘制tracbar轨道区域信息
        /// </summary>
        void PaintTrackBarTrack(Graphics g)
        {
            // State 1 is the enabled frame and 2 the disabled frame of the skin image. Inflating
            // by one pixel across the channel makes a channel 4 pixels high draw 6 pixels high.
            Rectangle trackRect = TrackRect;
            int state = 1;
            if (!this.Enabled) state = 2;
            if (this.Orientation == Orientation.Horizontal)
            {
                trackRect.Inflate(0, 1);
                SkinDrawManage.HorizontalDrawBorderNormal(g, SkinStyleManage.CurrentSkin.CurrentHTrackBarTrack, trackRect, state);
            }
            else
            {
                trackRect.Inflate(1, 0);
                SkinDrawManage.VerticalDrawBorderNormal(g, SkinStyleManage.CurrentSkin.CurrentVTrackBarTrack, trackRect, state);
            }
        }
        /// <summary>
        /// 绘制拖动块
        /// </summary>
        void PaintTrackBarThumb(Graphics g, Rectangle thumbRect)
        {
            // The image frame is GetThumbStatus (1 to 4) plus a row offset of status*4 picked by
            // tick style: BottomRight row 0, TopLeft row 1, None and Both row 2. For example, a
            // hovered thumb with TopLeft ticks uses frame 2 + 4 = 6.
            int state = GetThumbStatus(thumbRect);
            Rectangle rect = thumbRect;
            int status = 0;
            int trackStatus = 0;
            switch (this.TickStyle)
            {
                case TickStyle.BottomRight:
                    status = 0;
                    trackStatus = 1;
                    break;
                case TickStyle.TopLeft:
                    status = 1;
                    trackStatus = 2;
                    break;
                case TickStyle.None:
                    status = 2;
                    trackStatus = 1;
                    break;
                case TickStyle.Both:
                    status = 2;
                    trackStatus = 3;
                    break;
            }
            // trackStatus shifts the thumb 1 to 3 pixels across the channel, and the cross size is
            // fixed at 16 pixels whatever size the native thumb reports.
            if (Orientation == Orientation.Horizontal)
            {
                rect.Y = rect.Y + trackStatus;
                rect.Height = 16;
            }
            else
            {
                rect.X = rect.X + trackStatus;
                rect.Width = 16;
            }           
            state += status * 4;
            if (Orientation == Orientation.Horizontal)
                SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentHTrackBarThumb, rect, state);
            else
                SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentVTrackBarThumb, rect, state);
        }
        /// <summary>
        /// 绘制刻度
        /// </summary>
        void PaintTrackBarTick(Graphics g, Rectangle thumbRect)
        {
            // Tick marks are spaced evenly along the channel, starting half a thumb in from its
            // start. With TrackRect X=8, Width=200, thumb width 10 and 11 ticks, step = 190/10 =
            // 19 and center = 13, giving marks at 13, 32, … 203.
            IntPtr result = WindowsAPI.SendMessage(this.Handle, WindowsAPI.TBM_GETNUMTICS, 0, 0);//获取刻度数量
            int ticks = result.ToInt32();
            if (ticks > 0)
            {
                WindowsAPI.RECT rectTrack = new WindowsAPI.RECT();
                WindowsAPI.SendMessage(this.Handle, WindowsAPI.TBM_GETCHANNELRECT, 0, ref rectTrack);              
                bool horizontal = this.Orientation == Orientation.Horizontal ? true : false;
                List<float> tickruns = new List<float>(ticks);
                float step = Orientation == Orientation.Horizontal ? (float)(TrackRect.Width - thumbRect.Width) / (float)(ticks - 1) : (float)(TrackRect.Height - thumbRect.Height) / (float)(ticks - 1);
                float center = Orientation == Orientation.Horizontal ? TrackRect.X + thumbRect.Width / 2f : TrackRect.Y + thumbRect.Height / 2f;
                for (int i = 0; i < ticks; i++)
                    tickruns.Add(center + step * i);
                // drawInt1 and drawInt2 hold the cross-axis position of the marks: 15 pixels
                // before the channel for TopLeft, 13 pixels past it for BottomRight, and both
                // positions for Both.
                int drawInt1 = 0;
                int drawInt2 = 0;
                if (horizontal)
                {
                    switch (this.TickStyle)
                    {
                        case TickStyle.TopLeft:
                            drawInt1 = TrackRect.Top - 15;
                            break;
                        case TickStyle.BottomRight:
                            drawInt1 = TrackRect.Bottom + 13;
                            break;
                        case TickStyle.Both:
                            drawInt1 = TrackRect.Top - 15;
                            drawInt2 = TrackRect.Bottom + 13;
                            break;
                    }
                }
                else
                {
                    switch (this.TickStyle)
                    {
                        case TickStyle.TopLeft:
                            drawInt1 = TrackRect.Left - 15;
                            break;
                        case TickStyle.BottomRight:
                            drawInt1 = TrackRect.Right + 13;
                            break;
                        case TickStyle.Both:
                            drawInt1 = TrackRect.Left - 15;
                            drawInt2 = TrackRect.Right + 13;
                            break;

                    }
                }
                if (horizontal)
                {
                    foreach (float f in tickruns)
                    {
                        int pos = (int)f;
                        // Each mark is a short line two pixels long, drawn perpendicular to the
                        // channel.
                        g.DrawLine(SkinDrawManage.PenControlDark, new Point(pos, drawInt1), new Point(pos, drawInt1 + 2));
                        if (this.TickStyle == TickStyle.Both)
                        {
                            g.DrawLine(SkinDrawManage.PenControlDark, new Point(pos, drawInt2), new Point(pos, drawInt2 + 2));
                        }
                    }
                }
                else
                {
                    foreach (float f in tickruns)
                    {
                        int pos = (int)f;
                        // The vertical case mirrors the horizontal one, with the mark running
                        // along X at each Y position.
                        g.DrawLine(SkinDrawManage.PenControlDark, new Point(drawInt1 + 2, pos), new Point(drawInt1, pos));
                        if (this.TickStyle == TickStyle.Both)
                        {
                            g.DrawLine(SkinDrawManage.PenControlDark, new Point(drawInt2 + 2, pos), new Point(drawInt2, pos));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取滑块的状态
        /// </summary>
        int GetThumbStatus(Rectangle thumbRect)
        {
            if (!this.Enabled)
                return 4;
            if (this.DesignMode)
                return 1;
            if (m_IsMouseDown)
                return 3;
            Point p = this.PointToClient(Control.MousePosition);
            if (thumbRect.Contains(p))
                return 2;
            return 1;
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Detaching from the shared AfterStyleModeChanged event stops it from holding a
            // reference to this control and invalidating it after disposal.
            if (disposing)
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Explicit IUStyle member that forwards to Control.Focus and returns whether focus was
        /// taken.
        /// </summary>
        bool IUStyle.Focus()
        {
            return Focus();
        }
    }
}
