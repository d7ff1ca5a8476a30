using System;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Описывает исключение, возникающее при неверных данных манифеста.
	/// </summary>
	class InvalidManifestException : Exception
	{
		/// <summary>
		/// ManifestParser catches these and rethrows them with a manifest-specific prefix.
		/// </summary>
		public InvalidManifestException(string message)
			: base(message)
		{ }
	}
}
