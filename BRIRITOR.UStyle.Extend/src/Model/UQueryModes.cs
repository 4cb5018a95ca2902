using BRIRITOR.UStyle.Model;

namespace BRIRITOR.UStyle.Model
{
    /// <summary>
    /// 属性条件查询方式
    /// </summary>
    public enum UQueryModes
    {
        /// <summary>
        /// 简单模式
        /// </summary>
        Simple,

        /// <summary>
        /// 高级模式
        /// </summary>
        Advanced
    }
}
