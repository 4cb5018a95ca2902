/*
 * Seven edition kinds; the default value 0 is Official and the last is Skin.
 */
namespace BRIRITOR.ClientUpdate.Model
{
    /// <summary>
    /// 版本类型
    /// </summary>
    public enum EditionTypes
    {
        Official,
        Previewed,
        Beta,
        Debug,
        Normal,
        Ignore,
        Skin,
    }
}
