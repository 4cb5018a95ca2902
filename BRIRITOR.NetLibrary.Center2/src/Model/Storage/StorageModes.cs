namespace BRIRITOR.NetLibrary.Center2.Model.Storage
{
    /// <summary>
    /// 存储模式
    /// </summary>
    public enum StorageModes
    {
        /// <summary>
        /// 临时
        /// </summary>
        Temporary = 0,
        /// <summary>
        /// 永久
        /// </summary>
        Permanent = 1
    }
}
