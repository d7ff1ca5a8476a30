using System;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Описывает исключение, возникающее при неправильной контрольной сумме файла.
	/// </summary>
	class InvalidChecksumException : Exception
	{
		/// <summary>
		/// Carries only a message about a mismatched file checksum, with no inner exception.
		/// </summary>
		public InvalidChecksumException(string message)
			: base(message)
		{ }
	}
}
