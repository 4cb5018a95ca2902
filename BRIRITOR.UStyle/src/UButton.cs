/*
 * Draws a Windows Forms button from the current skin's button image, falling back to the stock
 * button painting when the skin manager reports the system theme or the skin has no button image.
 * The mouse overrides record a hover, pressed or normal state and invalidate. OnPaint turns that
 * state, together with Enabled and focus, into an offset for SkinDrawManage, then draws the icon
 * and text inside a 4-pixel margin. Construction subscribes to the manager's static
 * AfterStyleModeChanged event so a style switch repaints the button, and Dispose removes that
 * handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    ///<summary>按钮</summary>
    [ToolboxBitmap(typeof(Button))]
    public class UButton : Button, IUStyle
    {
        /// <summary>
        /// OnPaint casts this to int as the starting draw offset; only the mouse overrides change
        /// it.
        /// </summary>
        private ControlStates m_CurrentState = ControlStates.Normal;
        /// <summary>
        /// Cached text brush, built lazily by ForeColorBrush and cleared whenever ForeColor is set
        /// through this type.
        /// </summary>
        private Brush m_ForeColorBrush;
        private IContainer components = null;

        #region Constructors
        public UButton()
        {
            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// Adds the button to the container first, then runs the same setup as the parameterless
        /// constructor.
        /// </summary>
        public UButton(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
            BControlSecurity.ValidateLicense();
        }
        #endregion

        /// <summary>
        /// Creates the SolidBrush on first use and reuses it until the ForeColor setter clears
        /// m_ForeColorBrush.
        /// </summary>
        private Brush ForeColorBrush
        {
            get
            {
                if (m_ForeColorBrush == null)
                {
                    m_ForeColorBrush = new SolidBrush(this.ForeColor);
                }
                return m_ForeColorBrush;
            }
        }

        /// <summary>
        /// Invalidating makes OnPaint choose again between skinned and stock painting under the new
        /// style.
        /// </summary>
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        ///<summary>定义当前组件的类型</summary>
        [Browsable(false)]
        [Category("UStyle控件集"), Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UButton; }
        }

        /// <summary>
        /// Hides Control.ForeColor so that each assignment through this type drops the cached
        /// brush, and the next paint builds a brush in the new color.
        /// </summary>
        [Category("UStyle控件集"), Description("组件的前景色")]
        [Localizable(true)]
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                m_ForeColorBrush = null;
            }
        }

        ///<summary>按钮图标的绘制偏移量</summary>
        [Category("UStyle控件集"), Description("定义按钮图标的绘制偏移量")]
        [Localizable(true)]
        public Point ImageOffset { get; set; }

        #region Overridden Functions
        protected override void OnMouseEnter(EventArgs e)
        {
            m_CurrentState = ControlStates.Hover;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_CurrentState = ControlStates.Normal;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Only a left press sets Pressed; for any other button the method returns before
        /// base.OnMouseDown runs.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            m_CurrentState = ControlStates.Pressed;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A left release returns to Normal, not Hover, even while the pointer stays over the
        /// button, until the next mouse enter.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            m_CurrentState = ControlStates.Normal;
            this.Invalidate();
            base.OnMouseUp(e);
        }
        #endregion


        #region Paint Functions
        protected override void OnPaint(PaintEventArgs e)
        {
            if (SkinStyleManage.StyleType == StyleTypes.SystemTheme)
            {
                base.OnPaint(e); return;
            }
            if (SkinStyleManage.CurrentSkin.CurrentButton.ButtonBackImage == null)
            { 
                base.OnPaint(e); return;
            }
            // The offset starts from the state's int value, and a disabled button uses 4. A
            // focused button then uses 5 in Normal and 2 in Hover, so focus combined with Pressed
            // keeps the Pressed value.
            int offset = (int)m_CurrentState;
            Rectangle myRect = this.ClientRectangle;
            if (!this.Enabled) offset = 4;
            if (this.Focused)
            {
                if (m_CurrentState == ControlStates.Normal) offset = 5;
                else if (m_CurrentState == ControlStates.Hover) offset = 2;
            }
            Graphics g = e.Graphics;
            // The background is painted first because BackColor is Transparent; the skin image is
            // then drawn over the client rectangle with the chosen offset.
            this.InvokePaintBackground(this, new PaintEventArgs(e.Graphics, this.ClientRectangle));
            SkinDrawManage.DrawImageByRectangle(g, SkinStyleManage.CurrentSkin.CurrentButton, myRect, offset);
            // Shrinks the area by 4 px on each side for the icon and text, so a 75x23 client
            // rectangle becomes 67x15 at (4,4).
            myRect.Inflate(-4, -4);
            //绘制按钮的图标
            this.PaintButtonIcon(myRect, g);
            //绘制按钮的文本
            this.PaintButtonText(myRect, g);
        }
        #endregion


        #region Private Functions
        /// <summary>
        /// 初始化控件样式
        /// </summary>
        private void InitControlStyle()
        {
            try
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // SupportsTransparentBackColor must be on before BackColor is set to
                // Color.Transparent below, or that setter throws; the empty catch swallows any
                // exception raised here.
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.SetStyle(ControlStyles.StandardDoubleClick, false);
                this.SetStyle(ControlStyles.Selectable, true);
                this.ResizeRedraw = true;
                this.BackColor = Color.Transparent;
                // This is a subscription to a static event, and Dispose removes it so the manager
                // does not keep the control reachable.
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            { }
        }

        /// <summary>
        /// 绘制按钮的图标
        /// </summary>
        /// <param name="myRect"></param>
        /// <param name="g"></param>
        private void PaintButtonIcon(Rectangle myRect, Graphics g)
        {
            Image image = null;
            Size imageSize = Size.Empty;

            // Image takes precedence; the ImageList entry is used only when Image is null and
            // ImageIndex is not -1.
            if (this.Image != null)
            {
                image = this.Image;
            }
            else if (this.ImageList != null && this.ImageIndex != -1)
            {
                image = this.ImageList.Images[this.ImageIndex];
            }

            if (image != null)
            {
                imageSize.Width = image.Width;
                imageSize.Height = image.Height;
            }

            // Moves the icon area up one pixel before alignment.
            myRect.Y -= 1;

            // A zero width or height, including the case with no image at all, skips drawing.
            if (imageSize.Width * imageSize.Height != 0)
            {
                // These calls adjust myRect by the image size and ImageAlign; the image is drawn
                // at its own size with its top-left corner at that rectangle's corner plus
                // ImageOffset.
                myRect = SkinDrawManage.HAlignWithin(imageSize, myRect, this.ImageAlign);
                myRect = SkinDrawManage.VAlignWithin(imageSize, myRect, this.ImageAlign);

                if (this.Enabled)
                    g.DrawImage(image, myRect.Left + this.ImageOffset.X, myRect.Top + this.ImageOffset.Y, image.Width, image.Height);
                else
                    ControlPaint.DrawImageDisabled(g, image, myRect.Left + this.ImageOffset.X, myRect.Top + this.ImageOffset.Y, this.BackColor);
            }
        }

        /// <summary>
        /// 绘制按钮的文本
        /// </summary>
        /// <param name="myRect"></param>
        /// <param name="g"></param>
        private void PaintButtonText(Rectangle myRect, Graphics g)
        {
            Size textSize = Size.Empty;

            StringFormat textFormat = new StringFormat();
            // Show makes an ampersand in Text draw as an underline under the next character
            // instead of printing.
            textFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            textFormat.LineAlignment = StringAlignment.Center;
            // Measures within the margin rectangle, and Size.Ceiling rounds up so the aligned box
            // is not narrower than the text; 41.3 x 12.1 becomes 42 x 13.
            SizeF tmeasure = g.MeasureString(this.Text, this.Font, new SizeF(myRect.Width, myRect.Height), textFormat);
            textSize = Size.Ceiling(tmeasure);
            myRect = SkinDrawManage.HAlignWithin(textSize, myRect, this.TextAlign);
            myRect = SkinDrawManage.VAlignWithin(textSize, myRect, this.TextAlign);
            if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
            {
                textFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }

            Brush brushText;
            if (this.Enabled)
                brushText = this.ForeColorBrush;
            else
                brushText = SkinDrawManage.BrushGrayText;
            g.DrawString(this.Text, this.Font, brushText, myRect, textFormat);
        }
        #endregion

        #region Component Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a new delegate with the same target and method detaches the handler
                // added in InitControlStyle.
                SkinStyleManage.AfterStyleModeChanged -= new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region IUStyle 成员

        /// <summary>
        /// Explicit IUStyle member that forwards to Control.Focus and returns its result.
        /// </summary>
        bool IUStyle.Focus()
        {
            return Focus();
        }

        #endregion
    }
}
