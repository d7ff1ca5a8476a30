/*
 * Thin wrappers over Win32 file and directory calls that throw on failure instead of returning
 * false. Each wrapper reads the last Win32 error right after the failed call and maps some codes
 * to FileSharingViolationException or DirectoryIsNotEmptyException. Any other code becomes a
 * Win32Exception. Two methods schedule a move or delete for the next reboot and report failure as
 * an IOException.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Rallatro.UpdateService.Utils
{
	internal class FileUtils
	{
		public static void MoveFile(string sourceFileName, string destFileName, bool overwriteExisting)
		{
			// Write-through makes MoveFileEx return only after the move is flushed to disk.
			Win32Api.MoveFileFlags moveFileFlags = Win32Api.MoveFileFlags.MOVEFILE_WRITE_THROUGH;
			if (overwriteExisting)
			{
				moveFileFlags |= Win32Api.MoveFileFlags.MOVEFILE_REPLACE_EXISTING;
			}
			if (!Win32Api.MoveFileEx(sourceFileName, destFileName, moveFileFlags))
			{
				// The error is read at once, before any other call can overwrite it.
				int lastWin32Error = Marshal.GetLastWin32Error();
				// Access denied is reported the same way as a sharing violation, so callers can
				// treat both as "file locked" and retry.
				if (lastWin32Error == Win32Api.ERROR_ACCESS_DENIED || lastWin32Error == Win32Api.ERROR_SHARING_VIOLATION)
				{
					throw new FileSharingViolationException();
				}
				throw new Win32Exception(lastWin32Error);
			}
		}

		public static void CopyFile(string sourceFileName, string destFileName, bool overwriteExisting)
		{
			// The Win32 flag means "fail if the file exists", so it is the negation of
			// overwriteExisting.
			if (!Win32Api.CopyFile(sourceFileName, destFileName, !overwriteExisting))
			{
				int lastWin32Error = Marshal.GetLastWin32Error();
				// Unlike move and delete, access denied here falls through to a plain
				// Win32Exception.
				if (lastWin32Error == Win32Api.ERROR_SHARING_VIOLATION)
				{
					throw new FileSharingViolationException();
				}
				throw new Win32Exception(lastWin32Error);
			}
		}

		public static void DeleteFile(string fileName)
		{
			if (!Win32Api.DeleteFile(fileName))
			{
				int lastWin32Error = Marshal.GetLastWin32Error();
				if (lastWin32Error == Win32Api.ERROR_ACCESS_DENIED || lastWin32Error == Win32Api.ERROR_SHARING_VIOLATION)
				{
					throw new FileSharingViolationException();
				}
				throw new Win32Exception(lastWin32Error);
			}
		}

		public static void DeleteDirectory(string directoryName)
		{
			if (!Win32Api.RemoveDirectory(directoryName))
			{
				int lastWin32Error = Marshal.GetLastWin32Error();
				if (lastWin32Error == Win32Api.ERROR_ACCESS_DENIED || lastWin32Error == Win32Api.ERROR_SHARING_VIOLATION)
				{
					throw new FileSharingViolationException();
				}
				if (lastWin32Error == Win32Api.ERROR_DIR_NOT_EMPTY)
				{
					throw new DirectoryIsNotEmptyException();
				}
				throw new Win32Exception(lastWin32Error);
			}
		}

		public static void ScheduleMoveFileAfterReboot(string sourceFileName, string destFileName, bool overwriteExisting)
		{
			// The system records the pending move and performs it at the next boot, so the call
			// succeeds even while the file is locked.
			Win32Api.MoveFileFlags moveFileFlags = Win32Api.MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT;
			if (overwriteExisting)
			{
				moveFileFlags |= Win32Api.MoveFileFlags.MOVEFILE_REPLACE_EXISTING;
			}
			if (!Win32Api.MoveFileEx(sourceFileName, destFileName, moveFileFlags))
			{
				string message = new Win32Exception(Marshal.GetLastWin32Error()).Message;
				throw new IOException("Невозможно отложить перемещение файла до перезагрузки. " + message);
			}
		}

		public static void ScheduleDeleteFileAfterReboot(string fileName)
		{
			// A null destination with the delay flag schedules deletion rather than a move.
			if (!Win32Api.MoveFileEx(fileName, null, Win32Api.MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT))
			{
				string message = new Win32Exception(Marshal.GetLastWin32Error()).Message;
				throw new IOException("Невозможно отложить удаление до перезагрузки. " + message);
			}
		}
	}
}
