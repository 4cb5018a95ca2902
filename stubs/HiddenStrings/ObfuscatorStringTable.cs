// STAND-IN for the obfuscator's string table (see README, "stubs/").
// The real table holds the encrypted text of the code's hidden strings; it is not part of this source.
// This stand-in decodes nothing: every string call returns a placeholder that names its id ("#206"),
// and the byte call hands its bytes back unchanged. Each part links its own internal copy of this file.
namespace ObfuscatorStrings
{
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "#" + id;
        }

        internal static byte[] Transform(byte[] data)
        {
            return data;
        }
    }
}
