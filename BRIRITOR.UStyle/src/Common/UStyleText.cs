namespace BRIRITOR.UStyle.Common.Text
{
    /// <summary>
    /// Messages of the controls' argument checks.
    /// </summary>
    internal static class UStyleText
    {
        public const string BindDataReferenceNoValue = "BindDataReferenceNoValue";

        public const string BindDataReferenceNotValid = "BindDataReferenceNotValid";
    }
}
