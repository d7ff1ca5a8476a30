using System;

namespace Rallatro.Poll.Driver
{
	/// <summary>
	/// Исключение, которое выбрасывается методами драйверами
	/// </summary>
	public class DriverException : Exception
	{
		/// <summary>
		/// Новый экземпляр класса
		/// </summary>
		/// <param name="message">Сообщение исключения</param>
		/// <param name="errorCode">Код ошибки</param>
		internal DriverException(string message, int errorCode) : base(message)
		{
			// Code is set only here. The private setter keeps it fixed after construction.
			Code = errorCode;
		}

		/// <summary>
		/// Код ошибки
		/// </summary>
		public int Code { get; private set; }
	}
}
