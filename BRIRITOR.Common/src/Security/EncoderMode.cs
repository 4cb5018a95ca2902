namespace BRIRITOR.Common.Security
{
	/// <summary>
	/// 编码方式
	/// </summary>
	public enum EncoderMode
	{
		/// <summary>
		/// Base64编码 
		/// </summary>
		Base64Encoder,
		/// <summary>
		/// Hex编码
		/// </summary>
		HexEncoder
	}
}
