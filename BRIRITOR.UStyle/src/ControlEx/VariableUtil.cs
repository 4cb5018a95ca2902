namespace BRIRITOR.UStyle.ControlEx
{
    /// <summary>
    /// Placeholders of a custom node caption format, in the {Name} form FormatText reads.
    /// </summary>
    internal static class VariableUtil
    {
        public const string CODE = "{CODE}";

        public const string TEXT = "{TEXT}";
    }
}
