/*
 * A ComboBox that paints a skinned border and drop button, and adds read-only, required-input
 * checks, Enter-key focus moves and an empty-text tip. The constructors check the licence, build
 * the component container, set the list height and subscribe to the static skin-change event. When
 * the handle is created, the child Edit window is found and wrapped in UComboBoxEditor; it is
 * released again when the handle goes. ReadOnly, MustInput and ReadOnlyColor all end in
 * ReSetControlBackColor. WM_PAINT lets the native combo draw first and then paints over it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 当前控件为UI支持库中的一个UStyle绘制的下拉框：皮肤边框和下拉按钮，只读、必输、
    /// 回车跳转和空文本提示。
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
    public class UComboBox : ComboBox, IUStyleDrop, IUStyleEntering, IUStyleList, IUStyle
    {
        /// <summary> 文本框部分的句柄（DropDownList 样式下没有） </summary>
        internal IntPtr m_EditHandle = IntPtr.Zero;

        /// <summary> 文本框部分的子类，绘制空文本提示 </summary>
        private UComboBoxEditor m_Editor = null;

        /// <summary>
        /// When true, the setter also makes the child edit read-only, and WndProc and the key
        /// handlers swallow clicks and keys.
        /// </summary>
        private bool m_ReadOnly = false;

        /// <summary>
        /// Read by IsEmptyValue; only required boxes can report an empty value.
        /// </summary>
        private bool m_MustInput = false;

        /// <summary>
        /// Tracks whether this control is registered with BControlAutoFocus; the setter keeps the
        /// two in step.
        /// </summary>
        private bool m_IsGotoNext = false;

        private bool m_EnableEmptyTextTip = false;

        /// <summary>
        /// Matches the DefaultValue attribute on EmptyTextTipValue, so the designer does not
        /// serialize the default text.
        /// </summary>
        private string m_EmptyTextTipValue = "请选择...";

        private ReadOnlyColors m_ReadOnlyColor = ReadOnlyColors.Standard;

        /// <summary> 鼠标是否在控件上 </summary>
        private bool m_IsHover = false;

        /// <summary>
        /// Created on first use by BorderPenInstance; the skin-change handler calls Invalidate on
        /// it.
        /// </summary>
        private BorderPenManage m_BorderPenInstance = null;

        /// <summary>
        /// Created on first use by EmptyHitInstance, and disposed in Dispose.
        /// </summary>
        private UMessageHit m_EmptyHitInstance = null;

        private IContainer components = null;

        public UComboBox()
        {
            // The licence check runs before any other setup in both constructors.
            BControlSecurity.ValidateLicense();
            InitializeComponent();
            InitControlStyle();
        }

        public UComboBox(IContainer container)
        {
            BControlSecurity.ValidateLicense();
            // The container must not be null here; the control adds itself before it builds its
            // own components.
            container.Add(this);
            InitializeComponent();
            InitControlStyle();
        }

        #region 属性
        private BorderPenManage BorderPenInstance
        {
            get
            {
                if (m_BorderPenInstance == null) m_BorderPenInstance = new BorderPenManage(this);
                return m_BorderPenInstance;
            }
        }

        private UMessageHit EmptyHitInstance
        {
            get
            {
                if (m_EmptyHitInstance == null) m_EmptyHitInstance = new UMessageHit(this);
                return m_EmptyHitInstance;
            }
        }

        [Category("UStyle控件集"), Description("定义当前组件的类型"), Browsable(false)]
        public ControlTypes ControlType
        {
            get { return ControlTypes.UComboBox; }
        }

        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件的内容值是否为只读")]
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                // Assigning the current value returns early, so ReadOnlyChanged fires only on a
                // real change.
                if (m_ReadOnly == value) return;
                m_ReadOnly = value;
                // Before the handle exists m_EditHandle is zero, so only the field changes;
                // OnHandleCreated applies the flag to the edit later.
                if (m_EditHandle != IntPtr.Zero) WindowsAPI.SetControlReadOnly(m_EditHandle, value);
                ReSetControlBackColor();
                if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        [DefaultValue(ReadOnlyColors.Standard), Category("UStyle控件集"), Description("定义当前控件只读状态下的颜色")]
        public ReadOnlyColors ReadOnlyColor
        {
            get { return m_ReadOnlyColor; }
            set
            {
                if (m_ReadOnlyColor == value) return;
                m_ReadOnlyColor = value;
                ReSetControlBackColor();
            }
        }

        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件是否进行必输操作和验证")]
        public bool MustInput
        {
            get { return m_MustInput; }
            set
            {
                if (m_MustInput == value) return;
                m_MustInput = value;
                ReSetControlBackColor();
                if (MustInputChanged != null) MustInputChanged(this, EventArgs.Empty);
            }
        }

        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
        public bool GoToNextControlByEnter
        {
            get { return m_IsGotoNext; }
            set
            {
                if (m_IsGotoNext == value) return;
                m_IsGotoNext = value;
                // Registering and unregistering happen only on a change, so a control is never
                // registered twice.
                if (value) BControlAutoFocus.Instance.StartControlFocusByEnter(this);
                else BControlAutoFocus.Instance.StopControlFocusByEnter(this);
            }
        }

        [DefaultValue(false), Category("UStyle控件集"), Description("定义当前下拉框是否启用空文本提示")]
        public bool EnableEmptyTextTip
        {
            get { return m_EnableEmptyTextTip; }
            set
            {
                if (m_EnableEmptyTextTip == value) return;
                m_EnableEmptyTextTip = value;
                // Passing true also repaints child windows, so the edit part redraws its tip.
                this.Invalidate(true);
            }
        }

        [DefaultValue("请选择..."), Category("UStyle控件集"), Description("定义当前下拉框的空文本提示内容")]
        public string EmptyTextTipValue
        {
            get { return m_EmptyTextTipValue; }
            set
            {
                // No equality check here; every assignment repaints.
                m_EmptyTextTipValue = value;
                this.Invalidate(true);
            }
        }

        /// <summary> 下拉列表的高度 </summary>
        [DefaultValue(106), Category("UStyle控件集"), Description("定义下拉列表的高度")]
        public int DropMenuHeight
        {
            // This is the same value as DropDownHeight; InitControlStyle sets it to 106 to match
            // the DefaultValue attribute.
            get { return DropDownHeight; }
            set { DropDownHeight = value; }
        }

        /// <summary> 当前选中的记录（绑定数据源时为 DataRowView 或实体），设为 null 清除选择 </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedRecord
        {
            get { return SelectedItem; }
            set
            {
                // A null value clears the selection by setting the index to -1.
                if (value == null) SelectedIndex = -1;
                else SelectedItem = value;
            }
        }
        #endregion

        #region 事件
        [Category("UStyle控件集"), Description("在 ReadOnly 属性更改后发生")]
        public event EventHandler ReadOnlyChanged;

        [Category("UStyle控件集"), Browsable(false), Description("在 MustInput 属性更改后发生")]
        public event EventHandler MustInputChanged;
        #endregion

        #region IUStyleList 接口
        /// <summary>
        /// Disabled, read-only and optional boxes never count as empty, and hidden boxes count only
        /// when includeHide is true. A box is empty when nothing is selected and the text is blank
        /// after trimming. For example, SelectedIndex -1 with Text "  " is empty. At run time this
        /// also moves focus to the box and shows the hint.
        /// </summary>
        public bool IsEmptyValue(bool includeHide = false)
        {
            if (!Enabled || ReadOnly || !MustInput) return false;
            if (!Visible && !includeHide) return false;
            bool isEmpty = SelectedIndex < 0 && string.IsNullOrEmpty(Text.Trim());
            if (!DesignMode && isEmpty)
            {
                Focus();
                EmptyHitInstance.ShowHit();
            }
            return isEmpty;
        }
        #endregion

        #region 重写
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The old editor is dropped first, so a recreated handle never keeps the previous
            // editor or edit handle.
            ReleaseEditor();
            // The edit part of a DropDown combo is a child "Edit" window; DropDownList has none.
            if (DropDownStyle != ComboBoxStyle.DropDownList)
                m_EditHandle = WindowsAPI.FindWindowEx(Handle, IntPtr.Zero, "Edit", null);
            if (m_EditHandle != IntPtr.Zero)
            {
                m_Editor = new UComboBoxEditor(this);
                // A ReadOnly value set before the handle existed is applied to the new edit window
                // here.
                if (ReadOnly) WindowsAPI.SetControlReadOnly(m_EditHandle, true);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The editor is released before the base class destroys the window it wraps.
            ReleaseEditor();
            base.OnHandleDestroyed(e);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // ReSetControlBackColor returns at once until Created is true, so the colours set in
            // the designer or the constructor take effect here.
            ReSetControlBackColor();
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WindowsAPI.WM_PAINT:
                    // The native paint runs first so the skin's button and border cover the system
                    // ones.
                    base.WndProc(ref m);
                    // In the designer or under the system theme, the native look is kept.
                    if (DesignMode || SkinStyleManage.StyleType == StyleTypes.SystemTheme) return;
                    using (Graphics g = Graphics.FromHwnd(Handle))
                    {
                        PaintDropButton(g);
                        PaintComboBoxBorder(g);
                    }
                    return;
                case 0x0201: //WM_LBUTTONDOWN
                case 0x0203: //WM_LBUTTONDBLCLK
                    // A read-only box does not drop down.
                    if (ReadOnly)
                    {
                        Focus();
                        return;
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A read-only box keeps its selection: arrow, page and delete keys change nothing.
            if (ReadOnly && e.KeyCode != Keys.Tab && e.KeyCode != Keys.Enter)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Typed characters are dropped, so a read-only box with an edit part cannot be typed
            // into.
            if (ReadOnly) e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // PaintDropButton reads this flag to choose the hover image.
            m_IsHover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_IsHover = false;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseEditor();
                if (m_EmptyHitInstance != null)
                {
                    m_EmptyHitInstance.Dispose();
                    m_EmptyHitInstance = null;
                }
                if (components != null) components.Dispose();
                // The handler is on a static event; removing it lets the skin manager stop holding
                // this control.
                SkinStyleManage.AfterStyleModeChanged -= SkinStyleManage_AfterStyleModeChanged;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 私有方法
        private void InitControlStyle()
        {
            try
            {
                // Any exception during this setup is ignored.
                DropDownHeight = 106;
                SkinStyleManage.AfterStyleModeChanged += SkinStyleManage_AfterStyleModeChanged;
            }
            catch { }
        }

        private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e)
        {
            // The pen is rebuilt so the border uses the new skin's colour.
            BorderPenInstance.Invalidate();
        }

        private void ReleaseEditor()
        {
            if (m_Editor != null)
            {
                m_Editor.Dispose();
                m_Editor = null;
            }
            // The handle is reset even when no editor existed, for example after a switch to
            // DropDownList.
            m_EditHandle = IntPtr.Zero;
        }

        /// <summary> 设置控件背景颜色 </summary>
        private void ReSetControlBackColor()
        {
            if (!this.Created) return;
            // A read-only box with the Standard colour wins over MustInput. A read-only box with
            // any other ReadOnlyColor falls through: it gets the must-input colour if required,
            // otherwise the normal one.
            if (ReadOnly && ReadOnlyColor == ReadOnlyColors.Standard)
                BackColor = SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
            else if (MustInput)
                BackColor = SkinStyleManage.CurrentSkin.MustInputBackColor;
            else BackColor = SkinStyleManage.CurrentSkin.NormalBackColor;
        }

        /// <summary> 下拉按钮的区域 </summary>
        private Rectangle DropButtonRect
        {
            get
            {
                // The button is as wide as a vertical scroll bar and sits 1 px inside the border.
                // For example, with Width 120 and a 17 px bar, x is 102 and the button covers
                // pixels 102 to 118, leaving column 119 for the border.
                int width = SystemInformation.VerticalScrollBarWidth;
                return new Rectangle(Width - width - 1, 1, width, Height - 2);
            }
        }

        /// <summary> 绘制下拉按钮：1 普通、2 移入、3 按下、4 禁用 </summary>
        private void PaintDropButton(Graphics g)
        {
            // The checks run in priority order: disabled, then open list, then hover, then normal.
            // A disabled box shows image 4 even while the mouse is over it.
            int index = !Enabled ? 4 : DroppedDown ? 3 : m_IsHover ? 2 : 1;
            SkinDrawManage.DrawImageByOriginal(g, SkinStyleManage.CurrentSkin.CurrentDrop, DropButtonRect, index);
        }

        /// <summary> 绘制边框 </summary>
        private void PaintComboBoxBorder(Graphics g)
        {
            // Width-1 and Height-1 keep the one-pixel outline inside the client area, on its last
            // column and row.
            g.DrawRectangle(BorderPenInstance.BorderPen, 0, 0, Width - 1, Height - 1);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
