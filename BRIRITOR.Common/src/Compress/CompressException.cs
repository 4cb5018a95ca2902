namespace BRIRITOR.Common.Compress
{
	using System;
	using BRIRITOR.Common;

	/// <summary>
	/// 压缩异常类
	/// </summary>
	public class CompressException : ExceptionAbstrac
	{

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="message">消息通知</param>
		/// <param name="type">异常类型:BRIRITOR.Common.ExceptionType</param>
		public CompressException(string message, ExceptionType type) : base(message, ExceptionType.None)
		{
			// The base is given None and the real type is set after, so ExceptionType holds the
			// caller's type once construction ends.
			this.ExceptionType = type;
		}

		public CompressException(ExceptionType type, string message) : base(message, type)
		{

		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="type">异常类型:BRIRITOR.Common.ExceptionType</param>
		/// <param name="ex">真实的异常类型</param>
		/// <param name="message">消息通知</param>
		public CompressException(ExceptionType type, Exception ex, string message = "") : base(type, ex, message)
		{

		}
	}
}
