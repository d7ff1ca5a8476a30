using System;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Описывает исключение, возникающее при отсутствии источников обновлений.
	/// </summary>
	class NoUpdateSourcesException : Exception
	{
		/// <summary>
		/// Carries only a message and has no inner exception.
		/// </summary>
		public NoUpdateSourcesException(string message)
			: base(message)
		{ }
	}
}
