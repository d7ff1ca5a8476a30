/*
 * Signals that a file operation failed because the file is in use.
 */
using System.ComponentModel;

namespace Rallatro.UpdateService.Utils
{
	internal class FileSharingViolationException : Win32Exception
	{
		public FileSharingViolationException()
			: base(32)
		{
		}
	}
}
