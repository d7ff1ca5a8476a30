using System;

namespace Rallatro.Administration
{
	/// <summary>
	/// Plain data holder. Nothing here checks TokenExpiration against the current time.
	/// </summary>
	public class AccountTokenInfo
	{
		/// <summary>
		/// Доступный токен.
		/// </summary>
		public string Token { get; set; }
		/// <summary>
		/// Срок действия токена.
		/// </summary>
		public DateTime TokenExpiration { get; set; }
	}
}
