using BRIRITOR.NetLibrary.Center2;

namespace BRIRITOR.NetLibrary.Center2.Model.Auth
{
    /// <summary>
    /// 认证参数
    /// </summary>
    public class MBizAuthParam
    {
        #region 公共属性

        /// <summary>
        /// 认证系统
        /// </summary>
        public AuthApps AuthApp { get; set; }

        /// <summary>
        /// 来源标识
        /// <example>
        /// 550000 TxEngine->RJEngine
        /// 其它服务 to 监控系统 ：SMS
        /// </example>
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// 来源系统
        /// </summary>
        public string SourceApp { get; set; }

        #endregion
    }//Class MBizAuthParam.
}
