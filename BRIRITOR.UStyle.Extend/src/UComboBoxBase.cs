/*
 * A ComboBox whose native list is suppressed and replaced by a ToolStripDropDown hosting a panel
 * that the derived class builds in CreateBindControl. The menu, its panel host and the optional
 * settings strip are created lazily on first access. ShowDropMenu raises DelayBindDataSource once,
 * sizes the hosts and shows the menu under the control. The drop button, F4 and Alt+Down all go
 * through DropDownButtonFunction, which toggles the menu. ReadOnly and MustInput drive the
 * background through ReSetControlBackColor, and the handle lifecycle attaches and releases a
 * UComboBoxBaseEditor on the inner edit window. After each WM_PAINT, WndProc lets derived classes
 * draw the drop button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRITOR.UStyle.BaseControl;
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.ControlEx;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;

namespace BRIRITOR.UStyle
{
    /// <summary>
    /// 下拉组合框基类：按下拉按钮时弹出派生类创建的面板（CreateBindControl），
    /// 下拉菜单可带设置链接与确定/取消按钮（DropMenuSetType）
    /// </summary>
    [ToolboxItem(false)]
    public abstract class UComboBoxBase : ComboBox, IUStyleEntering
    {
        #region 字段

        /// <summary>
        /// 编辑框句柄，UComboBoxBaseEditor 据此接管粘贴与空文本提示的绘制
        /// </summary>
        internal IntPtr m_EditHandle = IntPtr.Zero;

        /// <summary>
        /// 下拉菜单
        /// </summary>
        protected ToolStripDropDown m_DropMenu;

        /// <summary>
        /// 下拉按钮状态（皮肤按钮图片的段号）
        /// </summary>
        protected int m_DropButtonStatus = DropButtonStatuses.Normal;

        /// <summary>
        /// 背景画刷，背景色改变时清空
        /// </summary>
        protected Brush m_BackColorBrush;

        /// <summary>
        /// Set on the first read of DropHostContainer and never reset, so CreateBindControl runs at
        /// most once per instance.
        /// </summary>
        private ToolStripControlHost m_DropHostContainer;
        /// <summary>
        /// Built on the first ShowDropMenu that needs a settings strip, then added to or removed
        /// from the menu as DropMenuSetType changes.
        /// </summary>
        private ToolStripControlHost m_DropSetHost;
        /// <summary>
        /// Created lazily by DropSetContainer, which subscribes the click handler at the same
        /// moment.
        /// </summary>
        private UComboBoxSet m_DropSetContainer;
        /// <summary>
        /// Exists only while a handle exists and an inner edit window was found; see
        /// OnHandleCreated and ReleaseEditor.
        /// </summary>
        private UComboBoxBaseEditor m_Editor;
        private UMessageHit m_EmptyHitInstance;
        /// <summary>
        /// Backing fields for ReadOnly, MustInput and MultiSelect. Each setter returns early when
        /// the value is unchanged, so side effects and events follow real changes only.
        /// </summary>
        private bool m_ReadOnly;
        private bool m_MustInput;
        private bool m_MultiSelect;
        /// <summary>
        /// Set on the first ShowDropMenu that needs binding and never cleared, so
        /// DelayBindDataSource is raised at most once.
        /// </summary>
        private bool m_IsDelayBinded;
        /// <summary>
        /// Both formats start as new instances, so the properties are non-null until a caller
        /// assigns something else.
        /// </summary>
        private TextDisplayFormat m_TextDisplayFormat = new TextDisplayFormat();
        private TextSearchFormat m_TextSearchFormat = new TextSearchFormat();

        #endregion

        /// <summary>
        /// 受保护的构造函数
        /// </summary>
        protected UComboBoxBase()
        {
            // These defaults match the DefaultValue attributes on the properties, so the designer
            // does not serialize them.
            this.MultiSplitChar = ',';
            this.DropMenuHeight = 200;
            // Starts as passed; only derived or internal code can change it.
            this.IsValidatePass = true;
            this.GoToNextControlByEnter = true;
            this.MaxLengthControlMode = MaxLengthControlModes.CharNum;
            // 与文本框相同的默认最大长度（派生类按 MaxLength 截断输入，0 会截掉全部文本）
            this.MaxLength = 32767;
        }

        #region 属性

        /// <summary>
        /// 获取当前组件的类型
        /// </summary>
        [Browsable(false)]
        public virtual ControlTypes ControlType
        {
            // Reports the base kind; derived combos override it to report their own.
            get { return ControlTypes.UComboBoxBase; }
        }

        /// <summary>
        /// 获取当前组合框选定记录
        /// </summary>
        [Browsable(false)]
        public virtual object SelectedRecord
        {
            // The base class holds no records, so this is null unless a derived class overrides
            // it.
            get { return null; }
        }

        /// <summary>
        /// 获取或设置是否只读
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public virtual bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                if (m_ReadOnly == value) return;
                // The field is set before ReSetControlBackColor runs, because that method reads
                // ReadOnly to choose the color.
                m_ReadOnly = value;
                ReSetReadOnlyStyle();
                ReSetControlBackColor();
                Invalidate();
                // Raised only after the style and color updates, so handlers see the final colors.
                if (ReadOnlyChanged != null) ReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置只读时的颜色
        /// </summary>
        [DefaultValue(ReadOnlyColors.Standard), Category("UStyle控件集")]
        public ReadOnlyColors ReadOnlyColor { get; set; }

        /// <summary>
        /// 获取或设置只读类型
        /// </summary>
        [DefaultValue(ReadOnlyTypes.Standard), Category("UStyle控件集")]
        public ReadOnlyTypes ReadOnlyType { get; set; }

        /// <summary>
        /// 获取或设置是否必须输入
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool MustInput
        {
            get { return m_MustInput; }
            set
            {
                if (m_MustInput == value) return;
                m_MustInput = value;
                // While not read-only, this switches between the skin's must-input and normal back
                // colors. A control that is read-only with the standard read-only color keeps that
                // color.
                ReSetControlBackColor();
                if (MustInputChanged != null) MustInputChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获取或设置回车时是否跳到下一个控件
        /// </summary>
        [DefaultValue(true), Category("UStyle控件集")]
        public bool GoToNextControlByEnter { get; set; }

        /// <summary>
        /// 获取或设置输入值是否已通过校验
        /// </summary>
        [Browsable(false)]
        public bool IsValidatePass { get; protected internal set; }

        /// <summary>
        /// 是否需要绑定数据源
        /// </summary>
        protected internal virtual bool IsNeedBindDataSource
        {
            // Derived classes that need no data return false, so ShowDropMenu skips
            // DelayBindDataSource.
            get { return true; }
        }

        /// <summary>
        /// 下拉框是否可以显示
        /// </summary>
        protected internal virtual bool IsDiaplayDropMenu
        {
            // Returning false makes ShowDropMenu do nothing, and with it the drop button and the
            // F4 and Alt+Down keys.
            get { return true; }
        }

        /// <summary>
        /// 获取或设置当前组合框文本展示格式化
        /// </summary>
        [Browsable(false)]
        public TextDisplayFormat TextDisplayFormat
        {
            get { return m_TextDisplayFormat; }
            set { m_TextDisplayFormat = value; }
        }

        /// <summary>
        /// 获取或设置当前组合框文本搜索格式化
        /// </summary>
        [Browsable(false)]
        public TextSearchFormat TextSearchFormat
        {
            get { return m_TextSearchFormat; }
            set { m_TextSearchFormat = value; }
        }

        /// <summary>
        /// 获取或设置是否自动隐藏下拉按钮
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool AutoHideButton { get; set; }

        /// <summary>
        /// 获取或设置是否验证输入的文本存在于记录中
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool ValidateRecord { get; set; }

        /// <summary>
        /// 获取或设置是否可多选
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool MultiSelect
        {
            get { return m_MultiSelect; }
            set
            {
                if (m_MultiSelect == value) return;
                m_MultiSelect = value;
                // Called only when the value actually changes; the base implementation does
                // nothing.
                OnMultiSelectChanged(value);
            }
        }

        /// <summary>
        /// 获取或设置多选时选中项在文本中的分隔符
        /// </summary>
        [DefaultValue(','), Category("UStyle控件集")]
        public char MultiSplitChar { get; set; }

        /// <summary>
        /// 获取或设置下拉菜单中设置功能包含类型
        /// </summary>
        [DefaultValue(DropMenuSetTypes.None), Category("UStyle控件集")]
        public DropMenuSetTypes DropMenuSetType { get; set; }

        /// <summary>
        /// 获取或设置下拉菜单的高度
        /// </summary>
        [DefaultValue(200), Category("UStyle控件集")]
        public int DropMenuHeight { get; set; }

        /// <summary>
        /// 获取或设置下拉菜单的最小宽度（0 为与控件同宽）
        /// </summary>
        [DefaultValue(0), Category("UStyle控件集")]
        public int MinimumMenuWidth { get; set; }

        /// <summary>
        /// 获取或设置是否改变下拉方式（为真时下拉面板不随数据定位）
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool IsChangeDropMode { get; set; }

        /// <summary>
        /// 获取或设置是否禁止修改下拉样式
        /// </summary>
        [Browsable(false)]
        public bool DisAllowChange { get; set; }

        /// <summary>
        /// 获取或设置输入值最大长度控制模式
        /// </summary>
        [DefaultValue(MaxLengthControlModes.CharNum), Category("UStyle控件集")]
        public MaxLengthControlModes MaxLengthControlMode { get; set; }

        /// <summary>
        /// 获取或设置输入值类型
        /// </summary>
        [DefaultValue(InputValueTypes.All), Category("UStyle控件集")]
        public InputValueTypes InputValueType { get; set; }

        /// <summary>
        /// 获取或设置双字节输入模式
        /// </summary>
        [DefaultValue(DoubleByteControlModes.None), Category("UStyle控件集")]
        public DoubleByteControlModes DoubleByteControlMode { get; set; }

        /// <summary>
        /// 获取或设置是否禁止粘贴
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool DisablePaste { get; set; }

        /// <summary>
        /// 获取或设置是否禁止录入
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool DisableEntering { get; set; }

        /// <summary>
        /// 获取或设置文本为空时是否显示提示
        /// </summary>
        [DefaultValue(false), Category("UStyle控件集")]
        public bool EnableEmptyTextTip { get; set; }

        /// <summary>
        /// 获取或设置文本为空时的提示
        /// </summary>
        [DefaultValue(null), Category("UStyle控件集")]
        public string EmptyTextTipValue { get; set; }

        /// <summary>
        /// 下拉按钮区域
        /// </summary>
        protected Rectangle ButtonRect
        {
            get
            {
                // Example: with a 17-pixel scroll bar width and a 100x24 control, the button is
                // Rectangle(81, 2, 17, 20), inset 2 pixels from the right, top and bottom edges.
                int width = SystemInformation.VerticalScrollBarWidth;
                return new Rectangle(this.Width - width - 2, 2, width, this.Height - 4);
            }
        }

        /// <summary>
        /// 空值提示
        /// </summary>
        protected UMessageHit EmptyHitInstance
        {
            get
            {
                // Created on first use and disposed in Dispose.
                if (m_EmptyHitInstance == null) m_EmptyHitInstance = new UMessageHit(this);
                return m_EmptyHitInstance;
            }
        }

        /// <summary>
        /// 下拉面板的容器，面板由 CreateBindControl 创建
        /// </summary>
        protected ToolStripControlHost DropHostContainer
        {
            get
            {
                if (m_DropHostContainer == null)
                {
                    // CreateBindControl is called lazily here on first access, not from the base
                    // constructor.
                    Control bindControl = CreateBindControl();
                    m_DropHostContainer = new ToolStripControlHost(bindControl);
                    m_DropHostContainer.Margin = Padding.Empty;
                    m_DropHostContainer.Padding = Padding.Empty;
                    // With AutoSize off, ShowDropMenu can set Width and Height explicitly.
                    m_DropHostContainer.AutoSize = false;
                }
                return m_DropHostContainer;
            }
        }

        /// <summary>
        /// 下拉菜单底部的设置容器（设置链接、确定、取消）
        /// </summary>
        protected Control DropSetContainer
        {
            get
            {
                if (m_DropSetContainer == null)
                {
                    m_DropSetContainer = new UComboBoxSet(this);
                    // Subscribed once, together with creation, so each click reaches
                    // DropSetContainer_AfterLinkClick once.
                    m_DropSetContainer.AfterLinkClick += DropSetContainer_AfterLinkClick;
                }
                return m_DropSetContainer;
            }
        }

        /// <summary>
        /// 下拉菜单
        /// </summary>
        protected internal ToolStripDropDown DropMenu
        {
            get
            {
                if (m_DropMenu == null)
                {
                    m_DropMenu = new ToolStripDropDown();
                    m_DropMenu.Padding = Padding.Empty;
                    // AutoClose lets the menu close itself when the user clicks outside it.
                    m_DropMenu.AutoClose = true;
                    // Reading DropHostContainer here creates the panel if it does not exist yet.
                    // The settings host, when used, is added after it by ShowDropMenu.
                    m_DropMenu.Items.Add(DropHostContainer);
                    m_DropMenu.Opened += DropMenu_Opened;
                    // The Closed handler returns the drop button to its normal image; see
                    // DropMenu_Closed.
                    m_DropMenu.Closed += DropMenu_Closed;
                }
                return m_DropMenu;
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 在延迟绑定数据源时发生（第一次下拉前）
        /// </summary>
        [Category("UStyle控件集")]
        public event EventHandler DelayBindDataSource;

        /// <summary>
        /// 单击下拉菜单的设置链接或确定、取消按钮后发生
        /// </summary>
        [Category("UStyle控件集")]
        public event AfterClickComboBoxSetEventHandler AfterLinkClick;

        /// <summary>
        /// 只读状态改变后发生
        /// </summary>
        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// 必输状态改变后发生
        /// </summary>
        public event EventHandler MustInputChanged;

        #endregion

        #region 公开方法

        /// <summary>
        /// 是否为空值（必输、可用、可见且文本为空时提示并返回真）
        /// </summary>
        public virtual bool IsEmptyValue(bool includeHide = false)
        {
            // Disabled, read-only and optional controls never count as empty. Hidden controls are
            // skipped unless includeHide is true.
            if (!this.Enabled || this.ReadOnly || !this.MustInput) return false;
            if (!this.Visible && !includeHide) return false;
            // Because of Trim, text made only of spaces counts as empty.
            bool isEmpty = string.IsNullOrEmpty(this.Text.Trim());
            // In design mode nothing is focused or shown, but the empty result is still returned.
            if (isEmpty && !this.DesignMode)
            {
                this.Focus();
                EmptyHitInstance.ShowHit();
            }
            return isEmpty;
        }

        /// <summary>
        /// 显示下拉菜单
        /// </summary>
        public void ShowDropMenu()
        {
            if (!IsDiaplayDropMenu) return;
            // The flag is set before the event is raised, so a handler that opens the menu again
            // does not raise it a second time.
            if (IsNeedBindDataSource && !m_IsDelayBinded)
            {
                m_IsDelayBinded = true;
                if (DelayBindDataSource != null) DelayBindDataSource(this, EventArgs.Empty);
            }

            ToolStripDropDown menu = this.DropMenu;
            // Example: a 120-pixel control with MinimumMenuWidth 300 gives a 300-pixel panel; with
            // MinimumMenuWidth 0 the panel is 120 pixels.
            int width = Math.Max(this.Width, MinimumMenuWidth);
            // The width only grows, so a panel widened once keeps that width on later openings,
            // while the height is reset every time.
            if (DropHostContainer.Width < width) DropHostContainer.Width = width;
            DropHostContainer.Height = DropMenuHeight;

            if (DropMenuSetType != DropMenuSetTypes.None)
            {
                UComboBoxSet setPanel = DropSetContainer as UComboBoxSet;
                // Link shows only the link, Button shows only the OK and Cancel buttons, and Both
                // shows all of them.
                setPanel.ShowSetLink = DropMenuSetType == DropMenuSetTypes.Link || DropMenuSetType == DropMenuSetTypes.Both;
                setPanel.ShowEnterButton = DropMenuSetType == DropMenuSetTypes.Button || DropMenuSetType == DropMenuSetTypes.Both;
                if (m_DropSetHost == null)
                {
                    m_DropSetHost = new ToolStripControlHost(setPanel);
                    m_DropSetHost.Margin = Padding.Empty;
                    m_DropSetHost.AutoSize = false;
                }
                // The settings strip takes the panel width so the two rows line up.
                m_DropSetHost.Width = DropHostContainer.Width;
                m_DropSetHost.Height = setPanel.Height;
                // The Contains check keeps the host from being added twice across repeated
                // openings.
                if (!menu.Items.Contains(m_DropSetHost)) menu.Items.Add(m_DropSetHost);
            }
            else if (m_DropSetHost != null && menu.Items.Contains(m_DropSetHost))
            {
                // The host is removed when the type goes back to None, so a strip shown earlier
                // disappears.
                menu.Items.Remove(m_DropSetHost);
            }

            // The point is in control coordinates, so the menu opens at the control's bottom-left
            // corner.
            menu.Show(this, new Point(0, this.Height));
            // Focus moves to the hosted panel so keyboard input goes to it rather than to the
            // combo text.
            DropHostContainer.Focus();
        }

        /// <summary>
        /// 关闭下拉菜单
        /// </summary>
        public void CloseDropMenu()
        {
            // Does nothing if the menu was never created or is already closed.
            if (m_DropMenu != null && m_DropMenu.Visible) m_DropMenu.Close();
        }

        /// <summary>
        /// 下拉菜单显示或关闭后调用
        /// </summary>
        public EventHandler OnDropMenuVisibleChanged { get; set; }

        #endregion

        #region 可重写方法

        /// <summary>
        /// 创建下拉面板
        /// </summary>
        protected abstract Control CreateBindControl();

        /// <summary>
        /// 下拉菜单打开后
        /// </summary>
        protected virtual void DropMenu_Opened(object sender, EventArgs e)
        {
            // Derived classes position the current value in OnDropMenuOpend before the visibility
            // callback runs.
            OnDropMenuOpend();
            if (OnDropMenuVisibleChanged != null) OnDropMenuVisibleChanged(this, e);
        }

        /// <summary>
        /// 下拉菜单关闭后
        /// </summary>
        protected virtual void DropMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // The button goes back to its normal image segment, and only the button rectangle is
            // repainted.
            m_DropButtonStatus = DropButtonStatuses.Normal;
            Invalidate(ButtonRect);
            // Opening passes plain EventArgs and closing passes ToolStripDropDownClosedEventArgs,
            // so the callback can tell the two apart by the argument type.
            if (OnDropMenuVisibleChanged != null) OnDropMenuVisibleChanged(this, e);
        }

        /// <summary>
        /// 下拉菜单打开后定位当前值
        /// </summary>
        protected virtual void OnDropMenuOpend()
        {
        }

        /// <summary>
        /// 按下回车时，按输入的文本查找记录；取消时留在本控件
        /// </summary>
        protected virtual void OnKeyEnter(string text, CancelEventArgs e)
        {
        }

        /// <summary>
        /// 多选状态改变后
        /// </summary>
        protected virtual void OnMultiSelectChanged(bool isMultiSelected)
        {
        }

        /// <summary>
        /// 单击设置链接或确定、取消按钮前；取消时不关闭下拉菜单
        /// </summary>
        protected virtual void BeforeClickLink(SetClickTypes linkType, CancelEventArgs e)
        {
        }

        /// <summary>
        /// 重设只读样式
        /// </summary>
        protected virtual void ReSetReadOnlyStyle()
        {
        }

        /// <summary>
        /// 重设背景色
        /// </summary>
        protected virtual void ReSetControlBackColor()
        {
            // Priority: read-only with the standard color first, then must-input, then normal. A
            // read-only control with any other ReadOnlyColor falls through to the must-input or
            // normal color.
            if (this.ReadOnly && this.ReadOnlyColor == ReadOnlyColors.Standard)
                this.BackColor = SkinStyleManage.CurrentSkin.ReadOnlyBackColor;
            else if (this.MustInput)
                this.BackColor = SkinStyleManage.CurrentSkin.MustInputBackColor;
            else
                this.BackColor = SkinStyleManage.CurrentSkin.NormalBackColor;
            // The cached brush is cleared whenever the color may have changed, so it never holds a
            // stale color.
            m_BackColorBrush = null;
        }

        /// <summary>
        /// 绘制下拉按钮（默认由系统绘制）
        /// </summary>
        protected virtual void PaintComboBoxDropDownButton(Graphics g)
        {
        }

        /// <summary>
        /// 下拉按钮的功能：打开或关闭下拉菜单
        /// </summary>
        protected virtual void DropDownButtonFunction()
        {
            // Only the standard read-only type blocks the drop-down; other read-only types still
            // allow it.
            if (this.ReadOnly && this.ReadOnlyType == ReadOnlyTypes.Standard) return;
            // Toggles the menu: a visible menu is closed, and otherwise ShowDropMenu opens it.
            if (m_DropMenu != null && m_DropMenu.Visible) m_DropMenu.Close();
            else ShowDropMenu();
        }

        #endregion

        #region 重写基类方法

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A new handle means a new edit window, so any previous editor is released and the
            // stored handle reset before searching again.
            ReleaseEditor();
            // 下拉样式的编辑部分是子窗口 "Edit"；DropDownList 样式没有
            if (DropDownStyle != ComboBoxStyle.DropDownList)
                m_EditHandle = WindowsAPI.FindWindowEx(Handle, IntPtr.Zero, "Edit", null);
            // The editor is attached only when an inner edit window exists, so a DropDownList
            // combo never gets one.
            if (m_EditHandle != IntPtr.Zero) m_Editor = new UComboBoxBaseEditor(this);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Released first so the editor does not outlive the window it was attached to.
            ReleaseEditor();
            base.OnHandleDestroyed(e);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The property setters recolor only on change, so without this call a control whose
            // flags were never changed would keep the default back color instead of the skin's.
            ReSetControlBackColor();
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            // 系统列表不显示，改为弹出下拉面板
            this.BeginInvoke(new MethodInvoker(delegate { this.DroppedDown = false; }));
            // Goes through the same toggle as the F4 and Alt+Down keys.
            DropDownButtonFunction();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys already handled by the base class or a KeyDown subscriber are left alone.
            if (e.Handled) return;
            if (e.KeyCode == Keys.Enter)
            {
                CancelEventArgs ce = new CancelEventArgs();
                // The typed text goes to OnKeyEnter first, and canceling there keeps focus on this
                // control.
                OnKeyEnter(this.Text, ce);
                // Focus moves on only when not canceled, when GoToNextControlByEnter is set and
                // when there is a parent. Enter is marked handled in every case, even when focus
                // stays.
                if (!ce.Cancel && GoToNextControlByEnter && this.Parent != null)
                    this.Parent.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                // F4 and Alt+Down toggle the custom menu instead of the native list.
                DropDownButtonFunction();
                e.Handled = true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Characters are swallowed before the base handler runs, so neither the text nor
            // KeyPress subscribers see them while the control is read-only or entry is disabled.
            if (this.ReadOnly || this.DisableEntering)
            {
                e.Handled = true;
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Painting after base.WndProc draws the derived button on top of what the system just
            // painted; the base hook draws nothing.
            base.WndProc(ref m);
            // Skipped when the handle no longer exists, because Graphics.FromHwnd needs it.
            if (m.Msg == WindowsAPI.WM_PAINT && this.IsHandleCreated)
            {
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    PaintComboBoxDropDownButton(g);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The editor, the menu and the hint are disposed and cleared only on explicit
                // disposal.
                ReleaseEditor();
                if (m_DropMenu != null)
                {
                    m_DropMenu.Dispose();
                    m_DropMenu = null;
                }
                if (m_EmptyHitInstance != null)
                {
                    m_EmptyHitInstance.Dispose();
                    m_EmptyHitInstance = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region 私有方法

        private void ReleaseEditor()
        {
            if (m_Editor != null)
            {
                m_Editor.Dispose();
                m_Editor = null;
            }
            // The handle is cleared even when no editor exists, so m_EditHandle never refers to a
            // destroyed window.
            m_EditHandle = IntPtr.Zero;
        }

        private void DropSetContainer_AfterLinkClick(object sender, SetClickTypes clickType)
        {
            CancelEventArgs e = new CancelEventArgs();
            // A derived class can cancel here to keep the menu open, and then AfterLinkClick is
            // not raised either.
            BeforeClickLink(clickType, e);
            if (e.Cancel) return;
            // The menu closes before AfterLinkClick is raised, so handlers run with the drop-down
            // already closed.
            if (m_DropMenu != null) m_DropMenu.Close();
            if (AfterLinkClick != null) AfterLinkClick(this, clickType);
        }

        #endregion
    }
}
