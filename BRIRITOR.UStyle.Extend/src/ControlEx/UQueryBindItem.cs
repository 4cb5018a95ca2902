/*
 * Two data holders describe how a form control takes part in a query. UQueryBindItem records the
 * bound Control, its display and value member names, a value kind, a control kind, a DataMembers
 * choice, a table alias and an optional NestQueryParams. NestQueryParams carries its own table
 * name and its own display and value member names. Every property is a plain get/set over a
 * private field, with no checks and no events, so code that reads these objects must handle nulls
 * and mismatched settings itself.
 */
using System;
using System.Windows.Forms;


using BRIRITOR.UStyle.Model;
using BRIRITOR.Common;

namespace BRIRITOR.UStyle.ControlEx
{
  /// <summary>
  /// Holds three independent strings. The empty constructor leaves all of them null until a caller
  /// sets them.
  /// </summary>
  public sealed class NestQueryParams
  {
    private string m_TableName;
    private string m_DisplayMember;
    private string m_ValueMember;

    public string TableName
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_TableName;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_TableName = value;
    }

    public string DisplayMember
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_DisplayMember;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_DisplayMember = value;
    }

    public string ValueMember
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ValueMember;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ValueMember = value;
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public NestQueryParams() { }
  }

  /// <summary>
  /// One query binding entry. Its DisplayMember and ValueMember are separate from the pair inside
  /// NestQueryParam, so setting one pair leaves the other unchanged.
  /// </summary>
  public sealed class UQueryBindItem
  {
    /// <summary>
    /// Holds only a reference to the control. This class does not subscribe to the control's events
    /// or dispose it.
    /// </summary>
    private Control m_BindControl;
    private string m_DisplayMember;
    private string m_ValueMember;
    private UQueryValueTypes m_QueryValueType;
    private UQueryControlTypes m_QueryControlTypes;
    private NestQueryParams m_NestQueryParam;
    private DataMembers m_DataMember;
    /// <summary>
    /// Stored and returned unchanged. No default is assigned, so it stays null until set.
    /// </summary>
    private string m_TableAlisa;

    public Control BindControl
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_BindControl; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_BindControl = value; }
    }

    public string DisplayMember
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_DisplayMember; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_DisplayMember = value; }
    }

    public string ValueMember
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_ValueMember; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_ValueMember = value; }
    }

    public UQueryValueTypes QueryValueType
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_QueryValueType; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_QueryValueType = value; }
    }

    public UQueryControlTypes QueryControlType
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_QueryControlTypes; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_QueryControlTypes = value; }
    }

    /// <summary>
    /// Null means no nested parameters are attached. This is the state after construction.
    /// </summary>
    public NestQueryParams NestQueryParam
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_NestQueryParam; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_NestQueryParam = value; }
    }

    public DataMembers DataMember
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return m_DataMember; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { m_DataMember = value; }
    }

    public string TableAlisa
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_TableAlisa;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_TableAlisa = value;
    }

    /// <summary>
    /// Only the two enum kinds, the DataMembers choice and the nested parameters get values here.
    /// BindControl, DisplayMember, ValueMember and TableAlisa stay null until assigned.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public UQueryBindItem()
    {
      // A new item reports String, TextBox and SelectedText until a caller changes these
      // properties.
      m_QueryValueType = UQueryValueTypes.String;
      m_QueryControlTypes = UQueryControlTypes.TextBox;
      // A reference field already starts as null, so this line keeps the same state.
      m_NestQueryParam = null;
      m_DataMember = DataMembers.SelectedText;
    }
  }
}
