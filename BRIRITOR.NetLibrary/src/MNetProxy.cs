/*
 * Holds proxy settings and turns them into an IWebProxy for a request. IEProxy gives the system
 * proxy, CustomProxy builds one from HostName and HostPort, and any other ProxyType gives null.
 * When ProxyValidate is set, a NetworkCredential built from UserId, Password and Domain is
 * attached to whichever proxy was chosen.
 */
using System.Net;

namespace BRIRITOR.NetLibrary
{
    /// <summary>
    /// 代理设置
    /// </summary>
    public class MNetProxy
    {
        /// <summary>
        /// 代理方式
        /// </summary>
        public ProxyTypes ProxyType { get; set; }
        /// <summary>
        /// 代理地址
        /// </summary>
        public string HostName { get; set; }
        /// <summary>
        /// 代理端口
        /// </summary>
        public int HostPort { get; set; }
        /// <summary>
        /// 代理是否需要验证
        /// </summary>
        public bool ProxyValidate { get; set; }
        /// <summary>
        /// 验证用户
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 验证密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 验证用户域
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// 取得请求使用的代理，不使用代理时为null
        /// </summary>
        public IWebProxy GetWebProxy()
        {
            IWebProxy myProxy = null;
            switch (this.ProxyType)
            {
                case ProxyTypes.IEProxy:
                    myProxy = WebRequest.GetSystemWebProxy();
                    break;
                case ProxyTypes.CustomProxy:
                    myProxy = new WebProxy(this.HostName, this.HostPort);
                    break;
                default:
                    // Any other ProxyType means no proxy. Returning here also skips the credential
                    // step, so ProxyValidate has no effect in that case.
                    return null;
            }
            if (this.ProxyValidate)
            {
                // Credentials are applied to the system proxy as well, not only to the custom one.
                myProxy.Credentials = new NetworkCredential(this.UserId, this.Password, this.Domain);
            }
            return myProxy;
        }
    }
}
