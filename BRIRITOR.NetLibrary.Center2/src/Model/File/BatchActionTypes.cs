namespace BRIRITOR.NetLibrary.Center2.Model.File
{
    /// <summary>
    /// 批量操作行为
    /// </summary>
    public enum BatchActionTypes
    {
        /// <summary>
        /// 覆盖
        /// </summary>
        Cover = 1,
        /// <summary>
        /// 追加
        /// </summary>
        Append = 2
    };
}
