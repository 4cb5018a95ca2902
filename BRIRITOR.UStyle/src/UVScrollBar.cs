/*
 * A vertical scroll bar drawn with images from the current skin. Each time its handle is created,
 * it builds a new UScrollBarManage for itself. The IScrollBarPaint methods paint the arrows, the
 * thumb and the track: each picks a frame number from the control state and the Enabled flag and
 * passes it to SkinDrawManage. The bar subscribes to the static AfterStyleModeChanged event so
 * that it repaints when the skin changes, and it unsubscribes on dispose. Its width is fixed at 17
 * pixels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle
{
    [ToolboxBitmap(typeof(VScrollBar))]
    public class UVScrollBar : VScrollBar, ControlEx.IScrollBarPaint, IUStyle
    {
        #region 主要对象变量...
        private ControlEx.UScrollBarManage m_UScrollBarManage;//滚动条管理类
        private IContainer components = null;
        #endregion
        #region 构造函数...
        public UVScrollBar()
        {
            InitializeComponent();
            InitControlStyle();
            //加载控件授权验证
            BControlSecurity.ValidateLicense();
        }
        public UVScrollBar(IContainer container)
        {
            // The control joins the container before initialisation, so the container disposes it
            // along with its other components.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
            //加载控件授权验证
            BControlSecurity.ValidateLicense();
        }
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion
        #region 属性变量...
        /// <summary>
        ///     定义当前组件的类型
        /// </summary>
        [Description("定义当前组件的类型"), Category("UStyle控件集"), Browsable(false)]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UVScrollBar; }
        }
        #endregion
        #region 接口函数...
        #region IScrollBarPaint 接口函数...
        public void OnPaintScrollBarArrow(ControlEx.ScrollBarArrowPaintEventArgs e)
        {
            //正常状态=1、经过=2、按下=3、禁用=4;
            int iState = (Enabled) ? 1 : 4;
            // Hover and Pressed replace the base state even when the bar is disabled; any other
            // state keeps 1 or 4.
            switch (e.ControlState)
            {
                case ControlStates.Hover:
                    iState = 2;
                    break;
                case ControlStates.Pressed:
                    iState = 3;
                    break;
            }
            // The down-arrow frames follow the four up-arrow frames, so a hovered down arrow draws
            // frame 6 and a disabled one draws frame 8.
            if (e.ArrowDirection == System.Windows.Forms.ArrowDirection.Down)
                iState += 4;
            StyleManage.SkinDrawManage.DrawImageByOriginal(e.Graphics,
                StyleManage.SkinStyleManage.CurrentSkin.CurrentVScrollBarArrow, e.ArrowRectangle, iState);
        }

        public void OnPaintScrollBarThumb(ControlEx.ScrollBarThumbPaintEventArgs e)
        {
            if (Enabled == false)
                return;
            //正常状态=1、经过=2、按下=3;
            int iState = 1;
            switch (e.ControlState)
            {
                case ControlStates.Hover:
                    iState = 2;
                    break;
                case ControlStates.Pressed:
                    iState = 3;
                    break;
            }
            StyleManage.SkinDrawManage.VerticalDrawMiddleStandard(e.Graphics,
                StyleManage.SkinStyleManage.CurrentSkin.CurrentVScrollBarThumb, e.ThumbRectangle, iState, 2);
        }

        public void OnPaintScrollBarTrack(ControlEx.ScrollBarTrackPaintEventArgs e)
        {
            //正常状态=1、禁用=2;
            int iState = (Enabled) ? 1 : 2;
            StyleManage.SkinDrawManage.VerticalDrawMiddleStandard(e.Graphics,
                StyleManage.SkinStyleManage.CurrentSkin.CurrentVScrollBarTrack, e.TrackRectangle, iState, 2);
        }
        #endregion
        #region 其它函数...
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A handle can be recreated during the control's life, so any manager tied to the old
            // handle is disposed before a new one is made.
            if (m_UScrollBarManage != null)
            {
                m_UScrollBarManage.Dispose();
            }
            m_UScrollBarManage = new ControlEx.UScrollBarManage(this);
        }
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Any requested width is replaced by 17, so layout and the designer cannot change the
            // bar's width; the requested height is kept.
            width = 17;
            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion
        #endregion
        #region 内部函数...
        private void InitControlStyle()
        {
            try
            {
                // Double buffering and painting only in WM_PAINT reduce flicker while the skin
                // images are drawn.
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // The event is static, so it holds a reference to this control until Dispose
                // removes the handler.
                StyleManage.SkinStyleManage.AfterStyleModeChanged += new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            {
            }
        }

        #endregion
        #region 组件设计器生成的代码...
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                StyleManage.SkinStyleManage.AfterStyleModeChanged -= new EventHandler(SkinStyleManage_AfterStyleModeChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
