// STAND-IN for part 013's (BRIRITOR.UStyle) hidden-string tables (see README, "stubs/").
// StringDecryptHelper.GetString(n) (read by Properties/Resources.Designer.cs for its resource names) and
// StringResources.Table (read by AssemblyLoading's resolver) held encrypted text that is not part of this source.
// This stand-in decodes nothing: every string call returns a placeholder that names its id ("#4584"),
// and the byte call hands its bytes back unchanged.
namespace BRIRITOR.UStyle
{
    internal static class StringDecryptHelper
    {
        internal static string GetString(int id)
        {
            return "#" + id;
        }
    }

    internal static class StringResources
    {
        internal static readonly HiddenTable Table = new HiddenTable();

        internal sealed class HiddenTable
        {
            internal string Get(int id)
            {
                return "#" + id;
            }

            internal byte[] Scramble(byte[] data)
            {
                return data;
            }
        }
    }
}
