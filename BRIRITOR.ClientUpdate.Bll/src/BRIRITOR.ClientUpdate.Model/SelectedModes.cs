/*
 * Choices in a silent upgrade; the default value 0 is Cancel.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 静默升级时的选择方式
    /// </summary>
    public enum SelectedModes
    {
        Cancel,
        Delay,
        Ignore,
    }
}
