// STAND-IN for the obfuscator's string tables of part 005 (see README, "stubs/").
// The real tables hold the encrypted text of the code's hidden strings; they are not part of this source.
// This stand-in decodes nothing: every call returns a placeholder that names its id ("#206").
// DataResourceInfo.Text(n) is called by MBizConfig, SpaceManage; ProtectedStrings.StringDecryptor.Decrypt(n)
// by Properties/Resources.Designer.cs (the names the resource lookups ask for).
namespace BRIRITOR.DataManage.Bll
{
    internal static class DataResourceInfo
    {
        internal static string Text(int id)
        {
            return "#" + id;
        }
    }
}

namespace ProtectedStrings
{
    internal static class StringDecryptor
    {
        internal static string Decrypt(int id)
        {
            return "#" + id;
        }
    }
}
