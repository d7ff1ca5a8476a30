/*
 * Exception type for an invalid file range, carrying a message and optionally the exception that
 * caused it.
 */
using System;

namespace Rallatro.UpdateService.Core
{
	class InvalidFileRangeException : Exception
	{
		public InvalidFileRangeException(string message)
			: base(message)
		{ }

		public InvalidFileRangeException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
