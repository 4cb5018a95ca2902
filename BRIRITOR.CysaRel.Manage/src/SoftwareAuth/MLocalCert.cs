using System;

namespace BRIRITOR.CysaRel.Manage.SoftwareAuth
{
	/// <summary>
	/// 表示本地证书文件
	/// </summary>
	[Serializable()]
	public sealed class MLocalCert
	{
		/// <summary>
		/// 证书序列号
		/// </summary>
        public string CertSN { get; set; }
		/// <summary>
		/// 证书名称
		/// </summary>
        public string CertName { get; set; }
		/// <summary>
		/// 证书版本
		/// </summary>
        public int CertVersion { get; set; }
		/// <summary>
		/// 证书起始时间
		/// </summary>
        public DateTime StartTime { get; set; }
		/// <summary>
		/// 证书终止时间
		/// </summary>
        public DateTime EndTime { get; set; }
		/// <summary>
		/// 证书绑定单位
		/// </summary>
        public string IssuedTo { get; set; }
		/// <summary>
		/// 证书建立时间
		/// </summary>
        public DateTime CreateTime { get; set; }
		/// <summary>
		/// 证书绑定的服务器ID
		/// </summary>
        public string ServerId { get; set; }
		/// <summary>
		/// 证书绑定的用户名
		/// </summary>
        public string UserCode { get; set; }
		/// <summary>
		/// 证书绑定的机器码
		/// </summary>
        public string MachineCode { get; set; }
		/// <summary>
		/// 证书绑定的软件ID
		/// </summary>
        public string SoftwareId { get; set; }
		/// <summary>
		/// 证书绑定的服务器流程机器数量
		/// </summary>
        public int ClientCount { get; set; }
		/// <summary>
		/// 证书类型
		/// </summary>
        public LocalCertTypes CertType { get; set; }
		/// <summary>
		/// 证书绑定的业务配置数据
		/// </summary>
        public string BizConfigData { get; set; }
	}
}
