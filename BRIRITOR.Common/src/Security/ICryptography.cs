using System.Text;
using System.Security.Cryptography;

namespace BRIRITOR.Common.Security
{
	/// <summary>
	/// Cryptography 的摘要说明
	/// </summary>
	interface ICryptography
	{
		/// <summary>
		/// 缺省编码
		/// </summary>
		System.Text.Encoding DefaultEncoding 
		{
			// Implementers should use this encoding wherever a caller supplies none; setting it
			// changes later conversions only.
			get;
			set;
		}
	}
}
