/*
 * Describes one button on the save prompt. The public constructor makes a caller button that runs
 * ButtonClick, while the internal named constructor marks a built-in button.
 */
using System;

using BRIRITOR.UStyle;

namespace BRIRITOR.CysaRel.Forms.BizBills.SaveHint
{
    public class MButtonFunction
    {
        public MButtonFunction()
        {
            IsSystem = false;
            Visible = true;
            Enabled = true;
            // The form sizes and spaces its buttons from this width.
            Width = 65;
        }
        internal MButtonFunction(string myName)
        {
            FunctionName=myName;
            IsSystem = true;
            Visible = true;
            Enabled = true;
            Width = 65;
        }
        internal string FunctionName { get; set; }
        public string Title { get; set; }
        public int Width { get; set; }
        public bool IsSystem { get; private set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public EventHandler ButtonClick { get; set; }
    }
}
