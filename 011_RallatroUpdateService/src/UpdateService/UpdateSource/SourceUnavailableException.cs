using System;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Источник временно недоступен
	/// </summary>
	internal class SourceUnavailableException : Exception
	{
		/// <summary>
		/// Thrown by CheckAvailability when a source cannot be used right now.
		/// </summary>
		public SourceUnavailableException(string message) : base(message) { }
	}
}
