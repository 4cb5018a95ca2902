/*
 * Supplies this machine's host name in upper case as the server name.
 */
using System.Net;

namespace BRIRITOR.DataBaseTool
{
    /// <summary>
    /// 本机名称解析
    /// </summary>
    internal static class DnsAnalysis
    {
        /// <summary>
        /// 本机的服务器名称(大写的计算机名)
        /// </summary>
        public static string GetServerName()
        {
            // ToUpper uses the current culture's casing rules.
            return Dns.GetHostName().ToUpper();
        }
    }
}
