using System;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Возникает, если процесс уже завершается.
	/// </summary>
	internal class ShutdownIsInProgressException : Exception
	{
		/// <summary>
		/// Инициализирует экземпляр класса <see cref="ShutdownIsInProgressException"/>.
		/// </summary>
		public ShutdownIsInProgressException(string message) : base(message) { }
	}
}
