/*
 * Skins a horizontal scroll bar by drawing its arrows, thumb and track from images in the current
 * skin through SkinDrawManage. Each part gets a state index worked out from the enabled, hover and
 * pressed state. Each time the window handle is created, a UScrollBarManage is built for the
 * control, and any earlier one is disposed first. The control subscribes to the static
 * SkinStyleManage.AfterStyleModeChanged event on construction, repaints whenever it fires, and
 * unsubscribes in Dispose. Height is pinned to 17 pixels whatever bounds are requested.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.Common;
    using BRIRITOR.UStyle;
    using BRIRITOR.UStyle.ControlEx;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.StyleManage;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(HScrollBar))]
    public class UHScrollBar : HScrollBar, IScrollBarPaint, IUStyle
    {
        /// <summary>
        /// Created in OnHandleCreated with this control as its argument; it stays null until the
        /// first handle exists.
        /// </summary>
        private UScrollBarManage m_UScrollBarManage;
        private IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UHScrollBar()
        {
            this.components = null;
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UHScrollBar(IContainer container)
        {
            this.components = null;
            // Adding to the container makes the container the owner, so disposing the container
            // also disposes this control.
            container.Add(this);
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        [Description("定义当前组件的类型"), Browsable(false), Category("UStyle控件集")]
        public ControlTypes ControlType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ControlTypes.UHScrollBar;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IUStyle.Focus()
        {
            return base.Focus();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPaintScrollBarArrow(ScrollBarArrowPaintEventArgs e)
        {
            // Index 1 is normal, 2 hover, 3 pressed and 4 disabled. The switch runs after the
            // Enabled check, so a Pressed or Hover state overrides the disabled value.
            int stateIndex = 1;
            if (!base.Enabled)
            {
                stateIndex = 4;
            }
            switch (e.ControlState)
            {
                case ControlStates.Pressed:
                    stateIndex = 3;
                    break;

                case ControlStates.Hover:
                    stateIndex = 2;
                    break;
            }
            // The right arrow uses indexes 5 to 8 instead of 1 to 4. For example, a hovered right
            // arrow gives 2 + 4 = 6, and a disabled left arrow in normal state stays 4.
            if (e.ArrowDirection == ArrowDirection.Right)
            {
                stateIndex += 4;
            }
            SkinDrawManage.DrawImageByOriginal(e.Graphics, SkinStyleManage.CurrentSkin.CurrentHScrollBarArrow, e.ArrowRectangle, stateIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPaintScrollBarThumb(ScrollBarThumbPaintEventArgs e)
        {
            // A disabled bar draws no thumb at all; only the track and arrows are painted.
            if (base.Enabled)
            {
                int stateIndex = 1;
                switch (e.ControlState)
                {
                    case ControlStates.Pressed:
                        stateIndex = 3;
                        break;

                    case ControlStates.Hover:
                        stateIndex = 2;
                        break;
                }
                SkinDrawManage.HorizontalDrawMiddleStandard(e.Graphics, SkinStyleManage.CurrentSkin.CurrentHScrollBarThumb, e.ThumbRectangle, stateIndex, 3);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPaintScrollBarTrack(ScrollBarTrackPaintEventArgs e)
        {
            // The track has only two indexes, 1 for enabled and 2 for disabled; hover and pressed
            // are not told apart.
            int stateIndex = 1;
            if (!base.Enabled)
            {
                stateIndex = 2;
            }
            SkinDrawManage.HorizontalDrawMiddleStandard(e.Graphics, SkinStyleManage.CurrentSkin.CurrentHScrollBarTrack, e.TrackRectangle, stateIndex, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A handle can be recreated during the control's life, so the previous manager is
            // disposed before a new one is made for this control.
            if (this.m_UScrollBarManage != null)
            {
                this.m_UScrollBarManage.Dispose();
            }
            this.m_UScrollBarManage = new UScrollBarManage(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Every move or resize keeps the requested position and width but forces the height to
            // 17, so any Height set in the designer or in code has no effect.
            height = 0x11;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitControlStyle()
        {
            try
            {
                // Double buffering combined with painting everything in WM_PAINT avoids flicker
                // from a separate background erase.
                base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // This is a static event, so the subscription holds a reference to this control
                // until Dispose removes it.
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method removes the one added in
                // InitControlStyle. After that, a disposed control is no longer kept alive or
                // invalidated by skin changes.
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
