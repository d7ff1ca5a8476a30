using System;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Исключение инициализации службы.
	/// </summary>
	internal class ServiceInitializationException : Exception
	{
		/// <summary>
		/// Инициализирует экземпляр класса <see cref="ServiceInitializationException"/>.
		/// </summary>
		public ServiceInitializationException(string message) : base(message) { }

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="ServiceInitializationException"/>.
		/// </summary>
		public ServiceInitializationException(string message, Exception innerException) : base(message, innerException) { }
	}
}
