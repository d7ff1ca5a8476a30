namespace Rallatro.Interop
{
	/// <summary>
	/// Формат сообщения электронной почты.
	/// </summary>
	public enum MessageFormat
	{
		/// <summary>
		/// Простой текст.
		/// </summary>
		Plain = 0,
		/// <summary>
		/// HTML.
		/// </summary>
		Html = 1
	}
}
