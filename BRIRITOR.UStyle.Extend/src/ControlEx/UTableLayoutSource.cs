/*
 * UTableLayoutSource describes a grid of titled controls: a column count, a title width, a control
 * width and an ordered list of UTableLayoutItem entries. Each entry pairs a title string with a
 * Control. AddItem wraps a title and control into a new entry and appends it, so list order
 * matches the order of calls. Each entry also has an internal TitleControl slot for a ULabel,
 * which AddItem leaves null for other code in the assembly to fill. Nothing here positions
 * controls or validates the numbers.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.ControlEx
{
  public class UTableLayoutItem
  {
    private string m_Title;
    private global::BRIRITOR.UStyle.ULabel m_TitleControl;
    private global::System.Windows.Forms.Control m_ItemControl;

    public string Title
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Title;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_Title = value;
    }

    /// <summary>
    /// Internal, and left null by both the constructor and AddItem.
    /// </summary>
    internal global::BRIRITOR.UStyle.ULabel TitleControl
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_TitleControl;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_TitleControl = value;
    }

    public global::System.Windows.Forms.Control ItemControl
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ItemControl;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ItemControl = value;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public UTableLayoutItem() { }
  }

  public class UTableLayoutSource
  {
    private int m_ColumnNum;
    private int m_TitleWidth;
    private int m_ControlWidth;
    private global::System.Collections.Generic.List<UTableLayoutItem> m_Items;

    /// <summary>
    /// Items is created here so AddItem can append at once. Because its setter is private, the list
    /// is never replaced after construction.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public UTableLayoutSource()
    {
      // Defaults are one column, a title width of 50 and a control width of 150.
      ColumnNum = 1;
      TitleWidth = 50;
      ControlWidth = 150;
      Items = new List<UTableLayoutItem>();
    }

    /// <summary>
    /// No bound is enforced, so zero or negative values are stored as given.
    /// </summary>
    public int ColumnNum
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ColumnNum;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ColumnNum = value;
    }

    public int TitleWidth
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_TitleWidth;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_TitleWidth = value;
    }

    public int ControlWidth
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ControlWidth;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ControlWidth = value;
    }

    /// <summary>
    /// Callers cannot replace the list, but they receive the live list and can add, remove or
    /// reorder entries directly, bypassing AddItem.
    /// </summary>
    public List<UTableLayoutItem> Items
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Items;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set => m_Items = value;
    }

    /// <summary>
    /// Either argument may be null. There is no duplicate check, so calling this twice with the
    /// same control produces two entries that share it.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddItem( string myTitle, global::System.Windows.Forms.Control myControl )
    {
      UTableLayoutItem e = new UTableLayoutItem();
      e.Title = myTitle;
      e.ItemControl = myControl;
      Items.Add(e);
    }
  }
}
