/*
 * An owner-drawn list box that keeps its own UListBoxItemCollection in Items, which hides the base
 * collection; the base collection stays reachable internally through OldItems. OnDrawItem paints
 * each row. Selected rows get a gradient highlight from PaintBackground, and other rows alternate
 * between even and odd brushes built lazily from the current skin. An optional item image is then
 * drawn in a square at the start of the row, followed by the item text, and both are mirrored for
 * right-to-left layout. On a skin change the cached brushes are dropped, so the next paint
 * rebuilds them from the new skin colors.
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

    [ToolboxBitmap(typeof(ListBox))]
    public class UListBox : ListBox, IUStyleList, IUStyle
    {
        /// <summary>
        /// Created in InitControlStyle with this list box passed in, and returned by the public
        /// Items property.
        /// </summary>
        private UListBoxItemCollection m_Items;
        /// <summary>
        /// Created lazily by EvenRowBackColorBrush and reset to null when the skin changes;
        /// m_OddRowBackColorBrush follows the same pattern.
        /// </summary>
        private System.Drawing.Brush m_EvenRowBackColorBrush;
        private System.Drawing.Brush m_OddRowBackColorBrush;
        private System.ComponentModel.IContainer components;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UListBox()
        {
            this.components = null;
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UListBox(System.ComponentModel.IContainer container)
        {
            this.components = null;
            container.Add(this);
            this.InitializeComponent();
            this.InitControlStyle();
            BControlSecurity.ValidateLicense();
        }

        /// <summary>
        /// Exposes the base ListBox items internally, because the public Items property hides
        /// base.Items.
        /// </summary>
        internal ListBox.ObjectCollection OldItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.Items;
            }
        }

        private System.Drawing.Brush EvenRowBackColorBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The brush is built on first use, so its color comes from the skin that is
                // current at paint time.
                if (this.m_EvenRowBackColorBrush == null)
                {
                    this.m_EvenRowBackColorBrush = new SolidBrush(SkinStyleManage.CurrentSkin.GridEvenRowBackColor);
                }
                return this.m_EvenRowBackColorBrush;
            }
        }

        private System.Drawing.Brush OddRowBackColorBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.m_OddRowBackColorBrush == null)
                {
                    this.m_OddRowBackColorBrush = new SolidBrush(SkinStyleManage.CurrentSkin.GridOddRowBackColor);
                }
                return this.m_OddRowBackColorBrush;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // Clearing both caches makes the getters build new brushes with the new skin's row
            // colors on the next draw.
            this.m_EvenRowBackColorBrush = null;
            this.m_OddRowBackColorBrush = null;
            this.Invalidate();
        }

        [Browsable(false), Category("UStyle控件集"), Description("定义当前组件的类型")]
        public ControlTypes ControlType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ControlTypes.UListBox;
            }
        }

        [Category("UStyle控件集"), MergableProperty(false), Localizable(true), Description("列表框中的项的集合"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UListBoxItemCollection Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Items;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEmptyValue(bool includeHide = false)
        {
            // True when Items holds no entries, as in a newly created list box.
            return (this.Items.Count == 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            // The index is -1 when the list box paints with no item, for example an empty list
            // that gets focus. The count check also skips drawing when the base collection is
            // empty.
            if ((e.Index != -1) && (base.Items.Count != 0))
            {
                Rectangle bounds = e.Bounds;
                // Looks up the row in the UListBoxItemCollection using the index that the base
                // list box reports.
                UListBoxItem item = this.Items[e.Index];
                Graphics graphics = e.Graphics;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    this.PaintBackground(graphics, bounds);
                }
                else
                {
                    System.Drawing.Brush backColorBrush = null;
                    // Row 0 counts as even, so rows 0, 2 and 4 use the even color and rows 1, 3
                    // and 5 the odd one.
                    if ((e.Index % 2) == 0)
                    {
                        backColorBrush = this.EvenRowBackColorBrush;
                    }
                    else
                    {
                        backColorBrush = this.OddRowBackColorBrush;
                    }
                    graphics.FillRectangle(backColorBrush, bounds);
                }
                // The image square has a side of Height-4 and is inset 2 px; the text starts 2 px
                // after it. For bounds (0,0,200,20), imgRect is (2,2,16,16) with Right 18, and
                // textRect has X 20 and width 200-18-2 = 180.
                Rectangle imgRect = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Height - 4, bounds.Height - 4);
                Rectangle textRect = new Rectangle(imgRect.Right + 2, bounds.Y, (bounds.Width - imgRect.Right) - 2, bounds.Height);
                string text = item.ToString();
                TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                if (this.RightToLeft == RightToLeft.Yes)
                {
                    // Mirrors both rectangles within the row. With the example above, imgRect.X
                    // becomes 200-18 = 182 and textRect.X becomes 200-200 = 0.
                    imgRect.X = bounds.Right - imgRect.Right;
                    textRect.X = bounds.Right - textRect.Right;
                    flags |= TextFormatFlags.RightToLeft;
                    flags |= TextFormatFlags.Right;
                }
                else
                {
                    // TextFormatFlags.Default is zero, so left-to-right text keeps only
                    // VerticalCenter.
                    flags |= TextFormatFlags.Default;
                }
                if (item.Image != null)
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    // The whole source image is scaled into imgRect, so an image of any size fits
                    // the square.
                    graphics.DrawImage(item.Image, imgRect, 0, 0, item.Image.Width, item.Image.Height, System.Drawing.GraphicsUnit.Pixel);
                }
                // The text is placed after the image area even when the item has no image, which
                // keeps all rows aligned.
                TextRenderer.DrawText(graphics, text, this.Font, textRect, this.ForeColor, flags);
                if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
                {
                    e.DrawFocusRectangle();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitControlStyle()
        {
            try
            {
                base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // OwnerDrawFixed makes the ListBox raise OnDrawItem for every row; without it the
                // custom row painting never runs.
                base.DrawMode = DrawMode.OwnerDrawFixed;
                this.m_Items = new UListBoxItemCollection(this);
                SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintBackground(Graphics g, Rectangle rect)
        {
            // DrawRectangle covers width+1 by height+1 pixels, so shrinking the rectangle by one
            // keeps the outline inside the item bounds.
            rect.Width--;
            rect.Height--;
            float point = 0.45f;
            Color color = SkinStyleManage.CurrentSkin.GridSelectionBackColor;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, LinearGradientMode.Vertical))
            {
                // Stops at 0, 0.45, 0.5 and 1 give a sharp step just below the middle. Two tints
                // of the skin selection color sit above the step, the color itself is at 0.5, and
                // a third tint is at the bottom.
                ColorBlend blend = new ColorBlend
                {
                    Positions = new float[]
                    {
                            0f,
                            point,
                            point + 0.05f,
                            1f
                    },
                    Colors = new Color[]
                    {
                            SkinDrawManage.GetColor(color, 0, 35, 24, 9),
                            SkinDrawManage.GetColor(color, 0, 13, 8, 3),
                            color,
                            SkinDrawManage.GetColor(color, 0, 68, 69, 54)
                    }
                };
                brush.InterpolationColors = blend;
                g.FillRectangle(brush, rect);
            }
            // When the selection color's alpha is above 80, the top 45% is overlaid with
            // BrushAlpha. For example, a height of 19 gives an 8 px band after truncating 8.55.
            if (color.A > 80)
            {
                Rectangle glossRect = rect;
                glossRect.Height = (int) (glossRect.Height * point);
                g.FillRectangle(SkinDrawManage.BrushAlpha, glossRect);
            }
            g.DrawRectangle(SkinStyleManage.CurrentSkin.BoderDefaultColor, rect);
            // Draws a white line one pixel inside the outer border.
            rect.Inflate(-1, -1);
            g.DrawRectangle(Pens.White, rect);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing from the static event releases its reference to this list box and
                // stops skin changes from invalidating a disposed control.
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
            this.components = new System.ComponentModel.Container();
        }

        bool IUStyle.Focus()
        {
            return base.Focus();
        }
    }
}
