/*
 * URadioItem pairs a key word with display text. It can also hold internal references to one
 * URadioButton and one UCheckBox linked to it. Construction sets at most KeyWord and Text. Both
 * bound controls stay null until code in the same assembly assigns them, because their properties
 * are internal.
 */
using System.Windows.Forms;

namespace BRIRITOR.UStyle.ControlEx
{
    public class URadioItem
    {
    private string m_KeyWord;
    private string m_Text;
    private global::BRIRITOR.UStyle.URadioButton m_BindRadioButton;
    private global::BRIRITOR.UStyle.UCheckBox m_BindCheckBox;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public URadioItem() { }

    /// <summary>
    /// Assigns through the properties, which has the same effect as writing m_KeyWord and m_Text
    /// directly. Null arguments are stored as given.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public URadioItem( string keyWord, string text )
    {
      KeyWord = keyWord;
      Text = text;
    }

        public string KeyWord
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_KeyWord;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_KeyWord = value;
    }

    public string Text
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_Text;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_Text = value;
    }

    /// <summary>
    /// Internal, so only this assembly can link an item to its control. Outside callers see only
    /// KeyWord and Text.
    /// </summary>
    internal global::BRIRITOR.UStyle.URadioButton BindRadioButton
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_BindRadioButton;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_BindRadioButton = value;
    }

    /// <summary>
    /// Independent of BindRadioButton. Nothing here stops both from being set at once.
    /// </summary>
    internal global::BRIRITOR.UStyle.UCheckBox BindCheckBox
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_BindCheckBox;
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_BindCheckBox = value;
    }
  }
}
