using System.ComponentModel;

namespace Rallatro.UpdateService.Utils
{
	internal class DirectoryIsNotEmptyException : Win32Exception
	{
		public DirectoryIsNotEmptyException()
			: base(145)
		{
		}
	}
}
