using System.ComponentModel;

namespace Rallatro.Interop
{
	/// <summary>
	/// Тип сообщения.
	/// </summary>
	public enum MessageType
	{
		/// <summary>
		/// Эектронное сообщение.
		/// </summary>
		[Description("Сообщение электронной почты")]
		Email = 0,
		/// <summary>
		/// СМС сообщение.
		/// </summary>
		[Description("SMS-сообщение")]
		Sms = 1
	}
}
