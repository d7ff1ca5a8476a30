using System;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Исключение указывает на то, что лицензионный ключ ЛЭРСа недействительный.
	/// </summary>
	internal class InvalidLicenseException : Exception
	{
		/// <summary>
		/// Инициализирует экземпляр класса <see cref="InvalidLicenseException"/>.
		/// </summary>
		public InvalidLicenseException(string message)
			: base(message)
		{
		}
	}
}
