/*
 * Two plain holders for pieces of a query. UQueryCache keeps a value member, an operator, a value
 * and a relation, all as strings. UQueryScript pairs a table alias and a value member with SQL
 * text and an untyped Value object. Neither class builds, parses or checks SQL; they carry only
 * what other code stores in them. Both constructors are empty, so every field starts as null.
 */
namespace BRIRITOR.UStyle.ControlEx
{
  /// <summary>
  /// All four members are strings, so a number or date stored in Value must already be formatted as
  /// text by the caller.
  /// </summary>
  public class UQueryCache
  {
    private string m_ValueMember;
    private string m_Operator;
    private string m_Value;
    private string m_Relation;
    public string ValueMember
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ValueMember;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ValueMember = value;
    }

    public string Operator
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Operator;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_Operator = value;
    }

    public string Value
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Value;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_Value = value;
    }

    public string Relation
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Relation;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_Relation = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public UQueryCache() { }
  }

  /// <summary>
  /// Unlike UQueryCache, Value here is typed as object. It can hold a boxed value of any type, and
  /// consumers must cast it back.
  /// </summary>
  public class UQueryScript
  {
    private string m_TableAlisa;
    private string m_ValueMember;
    /// <summary>
    /// Kept exactly as assigned. This class never combines it with Value or TableAlisa.
    /// </summary>
    private string m_QuerySql;
    private object m_Value;

    public string TableAlisa
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_TableAlisa;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_TableAlisa = value;
    }

    public string ValueMember
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ValueMember;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ValueMember = value;
    }

    public string QuerySql
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_QuerySql;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_QuerySql = value;
    }

    public object Value
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Value;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_Value = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public UQueryScript() { }
  }
}
