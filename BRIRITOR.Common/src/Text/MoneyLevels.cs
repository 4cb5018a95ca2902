namespace BRIRITOR.Common.Text
{
	/// <summary>
	/// 货币等级
	/// </summary>	
	/// <remarks>
	/// eg: MoneyLevels.Cent
	/// </remarks>		
	enum MoneyLevels
	{
		/// <summary>
		/// 分，最小的单位
		/// </summary>
		Cent = 0x00,
		/// <summary>
		/// 角
		/// </summary>
		Chiao = 0x01,
		/// <summary>
		/// 元，最大的单位
		/// </summary>
		Yuan = 0x02,
		/// <summary>
		/// 十
		/// </summary>
		Ten = 0x03,
		/// <summary>
		/// 百
		/// </summary>
		Hundred = 0x04,
		/// <summary>
		/// 仟
		/// </summary>
		Thousand = 0x05,
		/// <summary>
		/// 万
		/// </summary>
		TenThousand = 0x06,
		/// <summary>
		/// 兆
		/// </summary>
		HundredMillion = 0x07,
		/// <summary>
		/// 万亿
		/// </summary>
		Trillion = 0x08
	}
}
