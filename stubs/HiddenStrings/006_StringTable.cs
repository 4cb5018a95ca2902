// STAND-IN for the string table of BRIRITOR.NetLibrary.Center2 (part 006, see README, "stubs/").
// The real table holds the encrypted text of the part's hidden strings; it is not part of this source.
// This stand-in decodes nothing: every call returns a placeholder that names its id ("#2402").
namespace BRIRITOR.NetLibrary.Center2
{
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "#" + id;
        }
    }
}
