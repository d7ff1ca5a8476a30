/*
 * Signals that a directory removal failed because the directory still has entries.
 */
using System.ComponentModel;

namespace Rallatro.UpdateService.Utils
{
	internal class DirectoryIsNotEmptyException : Win32Exception
	{
		public DirectoryIsNotEmptyException()
			: base(Win32Api.ERROR_DIR_NOT_EMPTY)
		{
		}
	}
}
