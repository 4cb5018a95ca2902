/*
 * A TableLayoutPanel that lets a page of child input controls be set read-only, required-input or
 * Enter-to-next as a group, and asked which required field is still empty. Each setter stores its
 * flag and passes the new value to the shared BContainerValidate.Instance, which applies it to the
 * children. ReadOnly and MustInput also raise change events. Each constructor subscribes the panel
 * to SkinStyleManage.AfterStyleModeChanged so it repaints when the style mode changes, and Dispose
 * removes that subscription.
 */
using BRIRITOR.UStyle.Common;
using BRIRITOR.UStyle.Model;
using BRIRITOR.UStyle.StyleManage;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace BRIRITOR.UStyle
{
  /// <summary>统一风格 TableLayoutPanel</summary>
  [ToolboxBitmap(typeof (System.Windows.Forms.TableLayoutPanel))]
  public class UTableLayoutPanel : System.Windows.Forms.TableLayoutPanel, IUStyleContainer, IUStyleEntering, IUStyleList, IUStyle
  {
    private bool m_ReadOnly;
    private bool m_MustInput;
    private bool m_IsGotoNext;
    /// <summary>
    /// Set to ReadOnlyColors.Standard in both constructors, which matches the DefaultValue
    /// attribute on ReadOnlyColor, so the designer does not serialize the initial value.
    /// </summary>
    private ReadOnlyColors m_ReadOnlyColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EventHandler m_ReadOnlyChanged;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EventHandler m_MustInputChanged;
    private IContainer components;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public UTableLayoutPanel()
    {
      // Both constructors run the same steps. The container overload first adds the panel to the
      // given container so the panel is disposed with it.
      this.m_ReadOnlyColor = ReadOnlyColors.Standard;
      this.components = (IContainer) null;
      this.InitializeComponent();
      this.InitControlStyle();
      // Runs after the style setup, so the panel is fully initialized before this call is made.
      BControlSecurity.ValidateLicense();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public UTableLayoutPanel(IContainer container)
    {
      this.m_ReadOnlyColor = ReadOnlyColors.Standard;
      this.components = (IContainer) null;
      container.Add((IComponent) this);
      this.InitializeComponent();
      this.InitControlStyle();
      BControlSecurity.ValidateLicense();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SkinStyleManage_AfterStyleModeChanged(object sender, EventArgs e) => this.Invalidate();

    [Description("定义当前组件的类型")]
    [Category("UStyle控件集")]
    [Browsable(false)]
    public ControlTypes ControlType
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => ControlTypes.UTableLayoutPanel;
    }

    /// <summary>
    /// 定义当前控件是否进行必输操作和验证（包括所包含的控件）
    /// </summary>
    [Description("定义当前控件是否进行必输操作和验证")]
    [Category("UStyle控件集")]
    [DefaultValue(false)]
    [Localizable(true)]
    public bool MustInput
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.m_MustInput;
      [MethodImpl(MethodImplOptions.NoInlining)] 
      set
      {
        // An unchanged value returns early, so the children are not touched again and no
        // MustInputChanged event is raised.
        if (this.m_MustInput == value)
          return;
        this.m_MustInput = value;
        BContainerValidate.Instance.SetChildControlMustInput(this, value);
        // The handler is copied into a local before the null check, so a handler removed on
        // another thread between the check and the call cannot cause a null call.
        EventHandler handler = this.m_MustInputChanged;
        if (handler == null)
          return;
        handler(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// 定义当前控件的值是否只读（包括所包含的控件）
    /// </summary>
    [Category("UStyle控件集")]
    [Description("定义当前控件的内容值是否为只读")]
    [Localizable(true)]
    [DefaultValue(false)]
    public bool ReadOnly
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.m_ReadOnly;
      [MethodImpl(MethodImplOptions.NoInlining)] 
      set
      {
        // Same pattern as MustInput: store the flag, push it to the children, then raise
        // ReadOnlyChanged only if the value really changed.
        if (this.m_ReadOnly == value)
          return;
        this.m_ReadOnly = value;
        BContainerValidate.Instance.SetChildControlReadOnly(this, value);
        EventHandler handler = this.m_ReadOnlyChanged;
        if (handler == null)
          return;
        handler(this, EventArgs.Empty);
      }
    }

    [Localizable(true)]
    [DefaultValue(BRIRITOR.UStyle.Model.ReadOnlyColors.Standard)]
    [Category("UStyle控件集")]
    [Description("定义当前控件只读状态下的颜色")]
    public ReadOnlyColors ReadOnlyColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.m_ReadOnlyColor;
      [MethodImpl(MethodImplOptions.NoInlining)] 
      set
      {
        // Unlike ReadOnly and MustInput, a change here is only passed on to the children and no
        // event is raised.
        if (this.m_ReadOnlyColor == value)
          return;
        this.m_ReadOnlyColor = value;
        BContainerValidate.Instance.SetChildControlReadOnlyColor(this, value);
      }
    }

    /// <summary>
    /// 定义当前控件的是否根据回车键自动光标跳转到下一个控件上（包括所包含的控件）
    /// </summary>
    [Localizable(true)]
    [Description("定义当前控件是否根据回车键光标跳转到下一个控件上")]
    [DefaultValue(false)]
    [Category("UStyle控件集")]
    public bool GoToNextControlByEnter
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.m_IsGotoNext;
      [MethodImpl(MethodImplOptions.NoInlining)] 
      set
      {
        // Setting the same value again is ignored, so the children are updated only on a real
        // change.
        if (this.m_IsGotoNext == value)
          return;
        this.m_IsGotoNext = value;
        BContainerValidate.Instance.SetChildControlAutoGoToNext(this, value);
      }
    }

    /// <summary>ReadOnly 属性更改后发生</summary>
    [Description("在 ReadOnly 属性更改后发生")]
    [Category("UStyle控件集")]
    [Browsable(false)]
    [Localizable(true)]
    public event EventHandler ReadOnlyChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)] add
      {
        // Lock-free add: the current list is read, combined with the new handler, and stored only
        // if the field still holds what was read. If another thread swapped it in between, the
        // loop retries with the newer list.
        EventHandler eventHandler = this.m_ReadOnlyChanged;
        EventHandler comparand;
        do
        {
          comparand = eventHandler;
          EventHandler combined = (EventHandler) Delegate.Combine(comparand, value);
          eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_ReadOnlyChanged, combined, comparand);
        }
        while (eventHandler != comparand);
      }
      [MethodImpl(MethodImplOptions.NoInlining)] remove
      {
        // Same compare-exchange retry as add, but Delegate.Remove takes the handler out instead.
        EventHandler eventHandler = this.m_ReadOnlyChanged;
        EventHandler comparand;
        do
        {
          comparand = eventHandler;
          EventHandler remaining = (EventHandler) Delegate.Remove(comparand, value);
          eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_ReadOnlyChanged, remaining, comparand);
        }
        while (eventHandler != comparand);
      }
    }

    /// <summary>MustInput 属性更改后发生</summary>
    [Localizable(true)]
    [Description("在 MustInput 属性更改后发生")]
    [Category("UStyle控件集")]
    [Browsable(false)]
    public event EventHandler MustInputChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)] add
      {
        // Same lock-free pattern as ReadOnlyChanged, applied to m_MustInputChanged.
        EventHandler eventHandler = this.m_MustInputChanged;
        EventHandler comparand;
        do
        {
          comparand = eventHandler;
          EventHandler combined = (EventHandler) Delegate.Combine(comparand, value);
          eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_MustInputChanged, combined, comparand);
        }
        while (eventHandler != comparand);
      }
      [MethodImpl(MethodImplOptions.NoInlining)] remove
      {
        EventHandler eventHandler = this.m_MustInputChanged;
        EventHandler comparand;
        do
        {
          comparand = eventHandler;
          EventHandler remaining = (EventHandler) Delegate.Remove(comparand, value);
          eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.m_MustInputChanged, remaining, comparand);
        }
        while (eventHandler != comparand);
      }
    }

    /// <summary>
    /// Delegates the search to BContainerValidate for this panel, always passing true as the second
    /// argument. includeHide is passed through to that search.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public System.Windows.Forms.Control GetEmptyMustInputControl(bool includeHide = false) => BContainerValidate.Instance.GetEmptyMustInputControl(this, true, includeHide);

    /// <summary>
    /// Returns whether BContainerValidate finds a required-input control in this panel that is
    /// still empty, with includeHide passed through.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsEmptyValue(bool includeHide = false) => BContainerValidate.Instance.IsContainEmptyMustInputControl(this, includeHide);

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void WndProc(ref Message m)
    {
      // WindowsAPI.ShowScrollBar is called on the window handle of every message before the base
      // TableLayoutPanel handles it.
      WindowsAPI.ShowScrollBar(m.HWnd, 0, 0);
      base.WndProc(ref m);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitControlStyle()
    {
      // If SetStyle or the subscription throws, the error is swallowed and construction goes on.
      try
      {
        // Double buffering together with AllPaintingInWmPaint keeps the repaint triggered by style
        // changes from flickering.
        this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SkinStyleManage.AfterStyleModeChanged += new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
      }
      catch
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      // AfterStyleModeChanged is reached through the type, not an instance. Without this removal,
      // that event would keep a reference to a disposed panel and keep invalidating it.
      if (disposing)
        SkinStyleManage.AfterStyleModeChanged -= new EventHandler(this.SkinStyleManage_AfterStyleModeChanged);
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the components container that Dispose later frees.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent() => this.components = (IContainer) new Container();

    /// <summary>
    /// The explicit interface members simply forward to the inherited Control properties, so code
    /// using the UStyle interfaces controls the real Enabled and Visible state.
    /// </summary>
    bool IUStyleEntering.Enabled
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get => this.Enabled;
      [MethodImpl(MethodImplOptions.NoInlining)] 
      set => this.Enabled = value;
    }

    bool IUStyleEntering.Visible
    {
      [MethodImpl(MethodImplOptions.NoInlining)] 
      get => this.Visible;
      [MethodImpl(MethodImplOptions.NoInlining)] 
      set => this.Visible = value;
    }

    /// <summary>
    /// IUStyle.Focus is forwarded to Control.Focus, which returns whether the panel received focus.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    bool IUStyle.Focus() => this.Focus();
  }
}
