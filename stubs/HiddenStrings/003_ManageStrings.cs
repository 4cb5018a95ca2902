// STAND-IN for the hidden strings of part 003 (BRIRITOR.CysaRel.Manage); see README, "stubs/".
// The real tables (EncryptedStrings, StringTable), the obfuscated constants of BLoginManage's other
// partial and the obfuscator's start-up call are not part of this source. This stand-in decodes
// nothing: every string is a placeholder that names its id ("#206", "#I5C26...").
namespace BRIRITOR.CysaRel.Manage
{
    internal static class EncryptedStrings
    {
        internal static string Get(int id)
        {
            return "#" + id;
        }
    }

    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "#" + id;
        }
    }
}

namespace BRIRITOR.CysaRel.Manage.UserLogin
{
    public partial class BLoginManage
    {
        private const string I8590668048E985E0B006CF9C54DE4B6 = "#I8590668048E985E0B006CF9C54DE4B6";
        private const string I8590668048E985E0B006CF9C54DE4B6_1 = "#I8590668048E985E0B006CF9C54DE4B6_1";
        private const string I8590668048E985E0B006CF9C54DE4B6_2 = "#I8590668048E985E0B006CF9C54DE4B6_2";
        private const string I81A497A32F3458346309AC1C5CCED8C1 = "#I81A497A32F3458346309AC1C5CCED8C1";
        private const string I81A497A32F3458346309AC1C5CCED8C1_1 = "#I81A497A32F3458346309AC1C5CCED8C1_1";
        private const string I81A497A32F3458346309AC1C5CCED8C1_2 = "#I81A497A32F3458346309AC1C5CCED8C1_2";
        private const string I8B400B6BE0AC631D641B3DF981E3481A = "#I8B400B6BE0AC631D641B3DF981E3481A";
        private const string I5C267796295D9F56B4C9C59FF4846FA5 = "#I5C267796295D9F56B4C9C59FF4846FA5";
        private const string I8F11AC014AEAC57651947A94E7E008FD = "#I8F11AC014AEAC57651947A94E7E008FD";
        private const string I929B7695F8A605776BE2CF66EE190BBF = "#I929B7695F8A605776BE2CF66EE190BBF";
        private const string I1E2CBD55FB58DFBAE81473E7EF0A8FEA = "#I1E2CBD55FB58DFBAE81473E7EF0A8FEA";
        private const string I8550D02823B2794C9AA0153B036FC725 = "#I8550D02823B2794C9AA0153B036FC725";
        private const string I9A02B76415F7466B606A5175E582BD43 = "#I9A02B76415F7466B606A5175E582BD43";

        private static class SC
        {
            internal const string REN = "#SC.REN";
        }
    }
}

namespace ObfuscatorRuntime
{
    internal static class RuntimeStartup
    {
        internal static void Initialize()
        {
        }
    }
}
