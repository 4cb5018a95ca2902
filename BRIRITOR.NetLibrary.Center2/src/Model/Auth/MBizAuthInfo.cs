using System;
using System.Reflection;
using System.Text;

namespace BRIRITOR.NetLibrary.Center2.Model.Auth
{
    /// <summary>
    /// 认证信息
    /// </summary>
    public class MBizAuthInfo : IBizMessage
    {

        #region 公共属性

        /// <summary>
        /// 认证标识
        /// <example>
        /// SMS+8位：SMS20130813
        /// </example>
        /// </summary>
        public string AuthId { get; internal set; }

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

        /// <summary>
        /// 单位编号
        /// <example>
        /// 310000 上海交易所
        /// </example>
        /// </summary>
        public string DestinationId { get; set; }

        /// <summary>
        /// 单位名称
        /// <example>
        /// 310000 上海交易所
        /// </example>
        /// </summary>
        public string DestinationName { get; set; }

        /// <summary>
        /// 认证时间
        /// </summary>
        public DateTime AuthTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 体
        /// </summary>
        public byte[] Body
        {

            get
            {
                // An authentication message carries no payload, so the IBizMessage body always
                // reads as null.
                return null;
            }
            set
            {
                // Assigning any value, null included, throws CenterException of type
                // Argument. Shared message-handling code must therefore never
                // write Body on this type, even to clear it.
                throw new CenterException(string.Format(Properties.Resources.H115, MethodBase.GetCurrentMethod().GetMethodPosition()), ExceptionTypes.Argument);
            }

        }
        /// <summary>
        /// 承载用户的任意数据信息
        /// </summary>
        public object Tag { get; set; }

        #endregion

        #region 方法
 
        /// <summary>
        /// 获取身份字符串
        /// </summary>
        public string GetCommConfig()
        {
            StringBuilder myBuilder = new StringBuilder();
            return myBuilder.ToString();
        }//Function GetCommConfig.

        #endregion

    }//Class MBizAuthInfo.
}
