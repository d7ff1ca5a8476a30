using System;

namespace Rallatro.Interop
{
	/// <summary>
	/// Представляет параметры для получения списка сессий входа пользователей за период.
	/// </summary>
	public class UserSessionGetRequestParameters
	{
		/// <summary>
		/// Начало периода.
		/// </summary>
		public DateTime StartDate;
		/// <summary>
		/// Окончание периода (включительно).
		/// </summary>
		public DateTime EndDate;

		/// <summary>
		/// Создает новый экземпляр класса.
		/// </summary>
		public UserSessionGetRequestParameters()
		{

		}
	}
}
