// STAND-IN for part 007's (BRIRITOR.DataBaseTool) hidden-string table (see README, "stubs/").
// ResourceStrings.StringTable (read as GetString(n) by MainForm's designer code and as e8Z2cyNK3(n) by the Bll classes)
// held encrypted text that is not part of this source.
// This stand-in decodes nothing: every string call returns a placeholder that names its id ("#276").
namespace BRIRITOR.DataBaseTool
{
    internal static class ResourceStrings
    {
        internal static class StringTable
        {
            internal static string GetString(int id)
            {
                return "#" + id;
            }

            internal static string e8Z2cyNK3(int id)
            {
                return "#" + id;
            }
        }
    }
}
