namespace BRIRITOR.NetLibrary.Center2.Model.Storage
{
    /// <summary>
    /// 存储查询类型
    /// </summary>
    public enum StorageQueryTypes
    {
        /// <summary>
        /// 按应用标识操作
        /// </summary>
        AppSign = 1,
        /// <summary>
        /// 按授权码操作
        /// </summary>
        AuthCode = 2,
        /// <summary>
        /// 按数据条件操作
        /// </summary>
        AllData = 3,
        /// <summary>
        /// 按授权在临时方式
        /// </summary>
        AuthInTemp = 4
    }
}
