/*
 * Holds a text key for the page container; its value equals its name.
 */
namespace BRIRITOR.UStyle.Properties
{
    /// <summary>
    /// 页容器的提示文本
    /// </summary>
    internal static class ResourcesLang
    {
        public const string H_06 = "H_06";
    }
}
