/*
 * A Label that paints with double buffering and takes a transparent back color. It repaints on
 * every skin change raised by the static SkinStyleManage.AfterStyleModeChanged event and removes
 * its handler in Dispose.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.Common;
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

    [ToolboxBitmap(typeof(Label))]
    public class ULabel : Label, IUStyle
    {
        private IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ULabel()
        {
            this.components = null;
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ULabel(IContainer container)
        {
            this.components = null;
            // The container becomes the owner, so disposing it also disposes this label.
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
                return ControlTypes.ULabel;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitControlStyle()
        {
            // Any exception raised while setting styles, the back color or the subscription is
            // caught and ignored, so construction carries on to the license call.
            try
            {
                base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // A transparent back color lets the parent's skinned background show through
                // behind the text.
                this.BackColor = Color.Transparent;
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                // Removing the handler releases the reference the static event holds to this
                // label, so skin changes stop reaching it once it is disposed.
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
        }

        bool IUStyle.Focus()
        {
            return base.Focus();
        }
    }
}
