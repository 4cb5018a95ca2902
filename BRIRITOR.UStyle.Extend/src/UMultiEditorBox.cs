/*
 * A read-only text box with an ellipsis button drawn near its bottom-right corner; clicking the
 * button toggles a drop-down that hosts either a caller-supplied UserControl or a grid built from
 * ExtendSource. The drop-down, its host and the hosted control are created lazily on first use and
 * then cached, so ButtonFunction, ExtendControl or ExtendSource must be set before the first open.
 * When the drop-down closes, Text is rebuilt from the texts of the hosted control's leaf children.
 * Mouse handlers keep m_IsShoDropMenu and m_DropButtonStatus in step with the drop-down and
 * repaint only the button area.
 */
namespace BRIRITOR.UStyle
{
    using BRIRITOR.UStyle.Common;
    using BRIRITOR.UStyle.ControlEx;
    using BRIRITOR.UStyle.Model;
    using BRIRITOR.UStyle.Properties;
    using BRIRITOR.UStyle.StyleManage;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(TextBox))]
    public class UMultiEditorBox : UTextBox
    {
        /// <summary>
        /// Wraps m_BindControl for the drop-down; while it is null the hosted control has not been
        /// built yet.
        /// </summary>
        private ToolStripControlHost m_DropHostContainer;
        protected ToolStripDropDown m_DropMenu;
        private Rectangle m_ButtonRect;
        /// <summary>
        /// State index handed to the skin drawer when painting the button; OnMouseMove sets it to 2
        /// over the button and the other handlers return it to Normal.
        /// </summary>
        protected int m_DropButtonStatus;
        private int m_DropMenuHeight;
        private int m_DropMenuWidth;
        /// <summary>
        /// Click-toggle flag read by OnMouseDown; DropMenu_Closed clears it so a drop-down closed
        /// from outside does not need an extra click.
        /// </summary>
        private bool m_IsShoDropMenu;
        private Control m_BindControl;
        /// <summary>
        /// Set only in table mode; DropHostContainer compares m_BindControl against it to tell the
        /// two modes apart.
        /// </summary>
        private UTableLayoutPanel m_CurrentPanel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ButtonFunctions m_ButtonFunction;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UserControl m_ExtendControl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UTableLayoutSource m_ExtendSource;
        private IContainer components;

        public UMultiEditorBox()
        {
            this.m_DropButtonStatus = DropButtonStatuses.Normal;
            this.m_DropMenuHeight = 200;
            this.m_DropMenuWidth = 350;
            this.m_IsShoDropMenu = false;
            this.components = null;
            this.InitializeComponent();
        }

        public UMultiEditorBox(IContainer container)
        {
            this.m_DropButtonStatus = DropButtonStatuses.Normal;
            this.m_DropMenuHeight = 200;
            this.m_DropMenuWidth = 350;
            this.m_IsShoDropMenu = false;
            this.components = null;
            // Registers the box with the designer container so it is disposed along with it.
            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Over-wide titles get the taller 27-pixel row height with a 2-pixel top pad; others keep
        /// their height with a 7-pixel pad. The limit is TitleWidth minus 5, so with TitleWidth 80
        /// any text measuring over 75 pixels takes the first branch.
        /// </summary>
        private void ReSetLabelTextAlign(ULabel myLabel)
        {
            Graphics graphics = base.CreateGraphics();
            if (graphics.MeasureString(myLabel.Text, myLabel.Font).Width > (this.ExtendSource.TitleWidth - 5))
            {
                myLabel.Height = 0x1b;
                myLabel.Padding = new Padding(0, 2, 0, 0);
            }
            else
            {
                myLabel.Padding = new Padding(0, 7, 0, 0);
            }
            myLabel.TextAlign = ContentAlignment.TopRight;
        }

        public void CloseDropMenu()
        {
            // Tests the field rather than DropMenu, since that getter would build the whole
            // drop-down just to close it.
            if (this.m_DropMenu != null)
            {
                this.DropMenu.Close();
                this.UpdateTextValue();
            }
        }

        private Control CreateBindControl()
        {
            // Every ButtonFunction other than UserControl takes the table path and needs
            // ExtendSource.
            if (this.ButtonFunction == ButtonFunctions.UserControl)
            {
                if (this.ExtendControl == null)
                {
                    throw new UStyleException(Resources.H_020, BRIRITOR.Common.ExceptionType.Exception);
                }
                return this.ExtendControl;
            }
            if (this.ExtendSource == null)
            {
                throw new UStyleException(Resources.H_021, BRIRITOR.Common.ExceptionType.Exception);
            }
            return this.CreateTableLayoutPanel();
        }

        private UTableLayoutPanel CreateTableLayoutPanel()
        {
            this.m_CurrentPanel = new UTableLayoutPanel();
            this.m_CurrentPanel.BackColor = SkinStyleManage.CurrentSkin.CommonBackColor;
            // Each item uses two cells, a title then its control, so the column count is doubled
            // while rows round up: 5 items with ColumnNum 2 give 2 rows plus 1 for the remainder,
            // 3 in all.
            this.m_CurrentPanel.ColumnCount = this.ExtendSource.ColumnNum * 2;
            this.m_CurrentPanel.RowCount = this.ExtendSource.Items.Count / this.ExtendSource.ColumnNum;
            if ((this.ExtendSource.Items.Count % this.ExtendSource.ColumnNum) != 0)
            {
                this.m_CurrentPanel.RowCount++;
            }
            // Replaces any DropMenuHeight set earlier, giving 27 pixels per row, so the 3-row
            // example is 81 high.
            this.m_DropMenuHeight = this.m_CurrentPanel.RowCount * 0x1b;
            // With TitleWidth 80, ControlWidth 120 and ColumnNum 2 this is 200 × 2 + 30 = 430, and
            // DropHostContainer then uses the larger of this and DropMenuWidth.
            this.m_CurrentPanel.Width = ((this.ExtendSource.TitleWidth + this.ExtendSource.ControlWidth) * this.ExtendSource.ColumnNum) + 30;
            for (int i = 0; i < this.m_CurrentPanel.ColumnCount; i++)
            {
                ColumnStyle item = new ColumnStyle
                {
                    SizeType = SizeType.Absolute
                };
                if ((i % 2) == 0)
                {
                    item.Width = this.ExtendSource.TitleWidth;
                }
                else
                {
                    item.Width = this.ExtendSource.ControlWidth;
                }
                this.m_CurrentPanel.ColumnStyles.Add(item);
            }
            int row = 0;
            int column = 0;
            int tabIndex = 1;
            foreach (UTableLayoutItem layoutItem in this.ExtendSource.Items)
            {
                // Starts a new row once every title/control pair of the current row is filled.
                if (column == this.m_CurrentPanel.ColumnCount)
                {
                    row++;
                    column = 0;
                }
                ULabel control = new ULabel
                {
                    TabIndex = 0,
                    Text = layoutItem.Title,
                    Dock = DockStyle.Fill
                };
                // Stores the created label back on the item so its title control can be reached
                // from the source later.
                layoutItem.TitleControl = control;
                this.ReSetLabelTextAlign(control);
                this.m_CurrentPanel.Controls.Add(control, column, row);
                column++;
                Control itemControl = layoutItem.ItemControl;
                itemControl.Dock = DockStyle.Fill;
                // Item controls are numbered 1, 2, 3… in source order while labels keep 0, so
                // tabbing follows the item list.
                itemControl.TabIndex = tabIndex;
                this.m_CurrentPanel.Controls.Add(itemControl, column, row);
                column++;
                tabIndex++;
            }
            return this.m_CurrentPanel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected virtual void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.m_IsShoDropMenu = false;
            this.m_DropButtonStatus = DropButtonStatuses.Normal;
            // Only the button is repainted to show its Normal look again.
            base.Invalidate(this.ButtonRect);
            // Runs after any close, including one not started by CloseDropMenu, so Text always
            // reflects the panel when it disappears.
            this.UpdateTextValue();
        }

        protected virtual void DropMenu_Opened(object sender, EventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Resets a hover state that may have been left over when focus moved away.
            if (this.m_DropButtonStatus != DropButtonStatuses.Normal)
            {
                this.m_DropButtonStatus = DropButtonStatuses.Normal;
                base.Invalidate(this.ButtonRect);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base is not called and the press is marked handled, so typed characters never
            // reach the box; Text is filled by UpdateTextValue.
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                // Keeps the caret hidden so the box does not look editable.
                WindowsAPI.HideControlCaret(base.Handle);
                this.SelectionLength = 0;
                // A click on the button toggles the drop-down; a click elsewhere in the box only
                // closes an open one.
                if (this.ButtonRect.Contains(e.Location))
                {
                    if (this.m_IsShoDropMenu)
                    {
                        this.m_IsShoDropMenu = false;
                        this.CloseDropMenu();
                    }
                    else
                    {
                        this.m_IsShoDropMenu = true;
                        this.ShowDropMenu();
                    }
                }
                else if (this.m_IsShoDropMenu)
                {
                    this.m_IsShoDropMenu = false;
                    this.CloseDropMenu();
                }
            }
            catch
            {
                // If building the hosted control threw, for example because the needed source is
                // null, the DropMenu getter has already stored a menu with no host; disposing it
                // lets the next click try again from the start. The flag is then reset to the real
                // visibility and the error is swallowed.
                if ((this.m_DropHostContainer == null) && (this.m_DropMenu != null))
                {
                    this.m_DropMenu.Dispose();
                    this.m_DropMenu = null;
                }
                this.m_IsShoDropMenu = (this.m_DropMenu != null) && this.m_DropMenu.Visible;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                this.SelectionLength = 0;
                if (this.ButtonRect.Contains(e.Location))
                {
                    // Repaints and switches to the hand cursor only on entering the button, not on
                    // every move inside it.
                    if (this.m_DropButtonStatus != 2)
                    {
                        this.m_DropButtonStatus = 2;
                        base.Cursor = Cursors.Hand;
                        base.Invalidate(this.ButtonRect);
                    }
                }
                else
                {
                    base.Cursor = Cursors.Default;
                    if (this.m_DropButtonStatus != DropButtonStatuses.Normal)
                    {
                        this.m_DropButtonStatus = DropButtonStatuses.Normal;
                        base.Invalidate(this.ButtonRect);
                    }
                }
            }
            catch
            {
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.SelectionLength = 0;
            if (!this.ButtonRect.Contains(e.Location))
            {
                // Repaints the button after a release outside it so no pressed look stays behind.
                base.Invalidate(this.ButtonRect);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Invalidates the whole control, not just the text, so the button drawn over it is
            // redrawn too.
            base.Invalidate();
        }

        protected override void PaintDropMenuButton(Graphics g)
        {
            Rectangle bounds = this.ButtonRect;
            // Shrinks the area by one pixel at the top and bottom before drawing the skin's
            // ellipsis image in the current button state.
            bounds.Inflate(0, -1);
            ImageObject imageObject = SkinStyleManage.CurrentSkin.ReadImageObject(SkinStyleNodes.ButtonEditImage + ButtonStyles.Ellipsis.ToString(), 4);
            SkinDrawManage.DrawImageByOriginal(g, imageObject, bounds, this.m_DropButtonStatus);
        }

        /// <summary>
        /// Walks the tree depth-first in Controls order and reads only controls with no children
        /// that implement IUStyleText and have text; leaves with texts "A" and "B" append
        /// "[A];[B];".
        /// </summary>
        private void SetControlText(Control ctls)
        {
            if (ctls.HasChildren)
            {
                foreach (Control control in ctls.Controls)
                {
                    this.SetControlText(control);
                }
            }
            else
            {
                IUStyleText text = ctls as IUStyleText;
                if ((text != null) && !string.IsNullOrEmpty(ctls.Text))
                {
                    this.Text = this.Text + string.Format("[{0}];", ctls.Text);
                }
            }
        }

        public void ShowDropMenu()
        {
            // Opens the drop-down just under the box, aligned with its left edge; first use builds
            // the menu and may throw if the needed source is null.
            this.DropMenu.Show(this, new Point(0, base.Height));
            // Moves focus into the hosted content so keyboard input goes to it rather than to the
            // box.
            this.DropHostContainer.Focus();
            base.Invalidate(this.ButtonRect);
        }

        private void UpdateTextValue()
        {
            // Text is cleared first so repeated calls from CloseDropMenu and DropMenu_Closed do
            // not pile up entries; a bound control without children leaves Text as it was.
            if ((this.m_BindControl != null) && this.m_BindControl.HasChildren)
            {
                this.Text = string.Empty;
                this.SetControlText(this.m_BindControl);
            }
        }

        [Description("定义当前控件的按钮功能类型"), Category("UStyle控件集"), Localizable(true), DefaultValue(ButtonFunctions.ExecEvent)]
        public ButtonFunctions ButtonFunction
        {
            get
            {
                return this.m_ButtonFunction;
            }
            set
            {
                this.m_ButtonFunction = value;
            }
        }

        [Browsable(false), Description("定义弹出的扩展容器"), Category("UStyle控件集"), Localizable(true)]
        public UserControl ExtendControl
        {
            get
            {
                return this.m_ExtendControl;
            }
            set
            {
                this.m_ExtendControl = value;
            }
        }

        [Description("定义弹出的自定义网格面板的数据源"), Category("UStyle控件集"), Browsable(false), Localizable(true)]
        public UTableLayoutSource ExtendSource
        {
            get
            {
                return this.m_ExtendSource;
            }
            set
            {
                this.m_ExtendSource = value;
            }
        }

        protected ToolStripDropDown DropMenu
        {
            get
            {
                if (this.m_DropMenu == null)
                {
                    this.m_DropMenu = new ToolStripDropDown();
                    this.m_DropMenu.Opened += new EventHandler(this.DropMenu_Opened);
                    this.m_DropMenu.Closed += new ToolStripDropDownClosedEventHandler(this.DropMenu_Closed);
                    // The menu is stored before the host is added, so a failure while building the
                    // host leaves a menu without content, which OnMouseDown cleans up.
                    this.m_DropMenu.Items.Add(this.DropHostContainer);
                }
                return this.m_DropMenu;
            }
        }

        protected ToolStripControlHost DropHostContainer
        {
            get
            {
                if (this.m_DropHostContainer == null)
                {
                    // Built once; later changes to ButtonFunction, ExtendControl or ExtendSource
                    // do not affect a host that already exists.
                    this.m_BindControl = this.CreateBindControl();
                    this.m_BindControl.Font = this.Font;
                    this.m_BindControl.Margin = new Padding(0, 0, 0, 0);
                    this.m_DropHostContainer = new ToolStripControlHost(this.m_BindControl);
                    this.m_DropHostContainer.AutoSize = false;
                    // In table mode this height was just set by CreateTableLayoutPanel, which runs
                    // inside CreateBindControl above.
                    this.m_DropHostContainer.Height = this.m_DropMenuHeight;
                    this.m_DropHostContainer.Width = (this.m_BindControl == this.m_CurrentPanel) ? Math.Max(this.m_DropMenuWidth, this.m_CurrentPanel.Width) : this.m_DropMenuWidth;
                }
                return this.m_DropHostContainer;
            }
        }

        internal Rectangle ButtonRect
        {
            get
            {
                // Recomputed from the client area whenever it changes: 15 wide,
                // 18 high, near the bottom-right corner.
                if (this.m_ButtonRect.IsEmpty || (this.m_ButtonRect.Right != (base.ClientRectangle.Right - 2)) || (this.m_ButtonRect.Bottom != (base.ClientRectangle.Bottom - 2)))
                {
                    // The x offset of 17 minus the width of 15 leaves the right edge 2 pixels in:
                    // a 200×40 client area gives (183, 20, 15, 18), right 198 and bottom 38,
                    // matching the checks above.
                    this.m_ButtonRect = new Rectangle(base.ClientRectangle.Right - 0x11, base.ClientRectangle.Bottom - 20, 15, 0x12);
                }
                return this.m_ButtonRect;
            }
        }

        /// <summary>
        /// Read once when the host is built; in table mode the row-based height replaces it.
        /// </summary>
        [DefaultValue(200), Localizable(true), Category("UStyle控件集"), Description("定义当前组合框的下拉高度")]
        public int DropMenuHeight
        {
            get
            {
                return this.m_DropMenuHeight;
            }
            set
            {
                this.m_DropMenuHeight = value;
            }
        }

        /// <summary>
        /// Read once when the host is built; it is the exact width for a UserControl and the
        /// minimum width for the table.
        /// </summary>
        [DefaultValue(350), Localizable(true), Description("定义当前组合框的下拉高度"), Category("UStyle控件集")]
        public int DropMenuWidth
        {
            get
            {
                return this.m_DropMenuWidth;
            }
            set
            {
                this.m_DropMenuWidth = value;
            }
        }
    }
}
