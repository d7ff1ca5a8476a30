/*
 * Switches one named privilege on or off in the current process's access token through Win32
 * calls. Enable and Disable both go through Adjust, which opens the token, looks up the
 * privilege's LUID and writes a single-entry TOKEN_PRIVILEGES with the wanted attributes. The
 * token handle is closed on every path once it has been opened. Each Win32 call that returns false
 * becomes a Win32Exception carrying the last error code.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Rallatro.Utils
{
	/// <summary>
	/// Включает и отключает привилегии в маркере доступа текущего процесса (например, право на выключение компьютера).
	/// </summary>
	public static class TokenPrivilege
	{
		/// <summary>
		/// Имя привилегии выключения компьютера.
		/// </summary>
		public const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

		/// <summary>
		/// Attribute bit that marks the privilege as enabled; Disable passes 0 instead, which
		/// leaves it disabled.
		/// </summary>
		private const int SE_PRIVILEGE_ENABLED = 0x00000002;
		private const int TOKEN_QUERY = 0x00000008;
		private const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;

		/// <summary>
		/// Holds room for exactly one LUID and attribute pair, so PrivilegeCount must stay 1 to
		/// match.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private struct TOKEN_PRIVILEGES
		{
			public int PrivilegeCount;
			public long Luid;
			public int Attributes;
		}

		[DllImport("kernel32.dll")]
		private static extern IntPtr GetCurrentProcess();

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr handle);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

		[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

		[DllImport("advapi32.dll", SetLastError = true)]
		private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, IntPtr returnLength);

		/// <summary>
		/// Включает привилегию.
		/// </summary>
		/// <exception cref="Win32Exception">Не удалось изменить привилегию.</exception>
		public static void Enable(string privilege)
		{
			Adjust(privilege, SE_PRIVILEGE_ENABLED);
		}

		/// <summary>
		/// Отключает привилегию.
		/// </summary>
		/// <exception cref="Win32Exception">Не удалось изменить привилегию.</exception>
		public static void Disable(string privilege)
		{
			Adjust(privilege, 0);
		}

		private static void Adjust(string privilege, int attributes)
		{
			// If opening the token fails, no handle exists yet, so the exception is thrown before
			// the try and nothing is closed.
			if (!OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out IntPtr token))
				throw new Win32Exception(Marshal.GetLastWin32Error());
			try
			{
				var tp = new TOKEN_PRIVILEGES { PrivilegeCount = 1, Attributes = attributes };
				// A null system name looks the privilege up on the local computer; the LUID is
				// written straight into the struct.
				if (!LookupPrivilegeValue(null, privilege, out tp.Luid))
					throw new Win32Exception(Marshal.GetLastWin32Error());
				// A zero buffer length and null pointers mean the previous state is not returned.
				// Only a false return raises here.
				if (!AdjustTokenPrivileges(token, false, ref tp, 0, IntPtr.Zero, IntPtr.Zero))
					throw new Win32Exception(Marshal.GetLastWin32Error());
			}
			finally
			{
				// Runs after both success and an exception, so the handle from OpenProcessToken is
				// always released.
				CloseHandle(token);
			}
		}
	}
}
