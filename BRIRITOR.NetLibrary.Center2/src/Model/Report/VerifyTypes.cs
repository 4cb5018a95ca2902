
namespace BRIRITOR.NetLibrary.Center2.Model.Report
{
    /// <summary>
    /// 验证方式
    /// </summary>
    public enum VerifyTypes
    {
        /// <summary>
        /// 账号
        /// </summary>
        Account = 0,
        /// <summary>
        /// 密匙
        /// </summary>
        Key = 1
    }
}
