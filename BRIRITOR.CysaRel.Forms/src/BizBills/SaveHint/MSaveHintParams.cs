/*
 * Holds the options for the save prompt. By default Copy and New are shown, and Print and Send are
 * hidden. Once shown, Print and Send stay disabled until their Forbidden flag is cleared.
 * FrontText comes from a resource, and Items starts as an empty list.
 */
using System.Collections.Generic;

using BRIRITOR.UStyle;

using BRIRITOR.CysaRel.Forms.Properties;

namespace BRIRITOR.CysaRel.Forms.BizBills.SaveHint
{
    public class MSaveHintParams
    {
        public MSaveHintParams()
        {
            DisplayCopyButton = true;
            DisplayNewButton = true;
            ForbiddenPrint = true;
            ForbiddenSend = true;
            FrontText = Resources.H_2046;
            Items = new List<MButtonFunction>();
        }
        internal bool DisplayCopyButton { get; set; }
        internal bool DisplayNewButton { get; set; }
        public string FrontText { get; set; }
        internal string LocalCodeTitle { get; set; }
        public bool DisplaySendButton { get; set; }
        public bool DisplayPrintButton { get; set; }
        public bool ForbiddenPrint { get; set; }
        public bool ForbiddenSend { get; set; }
        public List<MButtonFunction> Items { get; set; }
    }
}
