/*
 * Declares P/Invoke signatures and constants for Win32 calls in advapi32, user32 and kernel32.
 * They cover starting a system shutdown or reboot, opening, duplicating and closing process
 * handles, copying, moving and deleting files, and creating a process and waiting for it. Most
 * imports set SetLastError = true, so after a false or zero result the error can be read with
 * Marshal.GetLastWin32Error and compared with the ERROR_ constants. InitiateShutdown does not set
 * it, because it returns its error code directly.
 */
using System;

namespace Rallatro.UpdateService.Utils
{
    /// <summary>
    /// Holds only static members and nested types, so it is used without creating an instance.
    /// </summary>
    internal class Win32Api
    {
        /// <summary>
        /// Win32 error codes compared against GetLastWin32Error results or the return value of
        /// InitiateShutdown, where ERROR_SUCCESS means success.
        /// </summary>
        public const int ERROR_SUCCESS = 0;
        public const int ERROR_FILE_NOT_FOUND = 2;
        public const int ERROR_ACCESS_DENIED = 5;
        public const int ERROR_NOT_READY = 21;
        public const int ERROR_SHARING_VIOLATION = 32;
        public const int ERROR_SHUTDOWN_IN_PROGRESS = 1115;
        public const int ERROR_SHUTDOWN_IS_SCHEDULED = 1190;
        public const int ERROR_NOT_ALL_ASSIGNED = 1300;
        public const int ERROR_DIR_NOT_EMPTY = 145;
        public const int ERROR_OPERATION_ABORTED = 995;
        public const int ERROR_CANCELLED = 1223;

        /// <summary>
        /// INFINITE is passed to WaitForSingleObject as a timeout, while the WAIT_ values are its
        /// results. WAIT_FAILED has the same bits as INFINITE, so its meaning depends on whether
        /// the value is an argument or a result.
        /// </summary>
        public const uint INFINITE = 0xFFFFFFFF;
        public const uint WAIT_ABANDONED = 0x00000080;
        public const uint WAIT_OBJECT_0 = 0x00000000;
        public const uint WAIT_TIMEOUT = 0x00000102;
        public const uint WAIT_FAILED = 0xFFFFFFFF;

        // https://docs.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-initiateshutdowna
        [System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int InitiateShutdown(string lpMachineName, string lpMessage, uint dwGracePeriod, ShutdownFlags dwShutdownFlags, ShutdownReason dwReason);

        // https://docs.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-exitwindowsex
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        public static extern bool ExitWindowsEx(ExitWindows uFlags, ShutdownReason dwReason);

        /// <summary>
        /// Returns a pseudo-handle for the calling process that needs no CloseHandle. This call
        /// cannot fail, so no last error is captured.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = false)]
        public static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// Returns IntPtr.Zero on failure. A non-zero handle must be released with CloseHandle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenProcess(ProcessAccessFlags dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        /// <summary>
        /// With DUPLICATE_SAME_ACCESS, dwDesiredAccess is ignored. With DUPLICATE_CLOSE_SOURCE, the
        /// source handle is closed even if duplication fails.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DuplicateHandle(IntPtr hSourceProcessHandle, IntPtr hSourceHandle, IntPtr hTargetProcessHandle, out IntPtr lpTargetHandle, uint dwDesiredAccess, bool bInheritHandle, DuplicateOptions dwOptions);

        /// <summary>
        /// Releases handles from OpenProcess, DuplicateHandle and CreateProcess. Each handle is
        /// closed exactly once.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// With bFailIfExists set to true, the call returns false instead of overwriting an
        /// existing target.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists);

        /// <summary>
        /// The flags are combined bitwise. With MOVEFILE_DELAY_UNTIL_REBOOT, the move is only
        /// recorded and happens at the next restart, and a null lpNewFileName then means delete at
        /// reboot.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool DeleteFile(string lpFileName);

        /// <summary>
        /// Removes only empty directories. Otherwise it fails, and the last error is
        /// ERROR_DIR_NOT_EMPTY.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool RemoveDirectory(string lpPathName);

        /// <summary>
        /// lpStartupInfo.cb must hold the marshaled size of STARTUPINFO before the call. On
        /// success, PROCESS_INFORMATION carries a process handle and a thread handle that the
        /// caller must close.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool CreateProcess(
            string lpApplicationName,
            string lpCommandLine,
            IntPtr lpProcessAttributes,
            IntPtr lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            [System.Runtime.InteropServices.In] ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation);

        /// <summary>
        /// Returns WAIT_OBJECT_0 when the handle is signalled, WAIT_TIMEOUT when dwMilliseconds
        /// elapses, or WAIT_FAILED on error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        /// <summary>
        /// Gives a final code only after the process has exited, so it is normally called after
        /// WaitForSingleObject returns WAIT_OBJECT_0.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetExitCodeProcess(IntPtr hProcess, out int lpExitCode);

        [System.Flags]
        public enum DuplicateOptions : uint
        {
            DUPLICATE_CLOSE_SOURCE = 1,
            DUPLICATE_SAME_ACCESS = 2,
        }

        /// <summary>
        /// For example, MOVEFILE_REPLACE_EXISTING | MOVEFILE_WRITE_THROUGH is 0x9: an existing
        /// target is replaced and the call returns only after the move is flushed to disk.
        /// </summary>
        [System.Flags]
        public enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING          = 0x00000001,
            MOVEFILE_COPY_ALLOWED              = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT        = 0x00000004,
            MOVEFILE_WRITE_THROUGH             = 0x00000008,
            MOVEFILE_CREATE_HARDLINK           = 0x00000010,
            MOVEFILE_FAIL_IF_NOT_TRACKABLE     = 0x00000020
        }

        /// <summary>
        /// Flags for InitiateShutdown. For example, SHUTDOWN_RESTART | SHUTDOWN_FORCE_OTHERS is
        /// 0x5: a restart that does not wait for other sessions.
        /// </summary>
        [System.Flags]
        public enum ShutdownFlags : uint
        {
            SHUTDOWN_FORCE_OTHERS      = 0x00000001,
            SHUTDOWN_FORCE_SELF        = 0x00000002,
            SHUTDOWN_GRACE_OVERRIDE    = 0x00000020,
            SHUTDOWN_HYBRID            = 0x00000200,
            SHUTDOWN_INSTALL_UPDATES   = 0x00000040,
            SHUTDOWN_NOREBOOT          = 0x00000010,
            SHUTDOWN_POWEROFF          = 0x00000008,
            SHUTDOWN_RESTART           = 0x00000004,
            SHUTDOWN_RESTARTAPPS       = 0x00000080
        }

        /// <summary>
        /// Only the reboot value for ExitWindowsEx is declared.
        /// </summary>
        [System.Flags]
        public enum ExitWindows : uint
        {
            Reboot = 0x00000002,
        }

        /// <summary>
        /// A reason is one major value, one minor value and optional flag bits, joined with OR. For
        /// example, FLAG_PLANNED | MAJOR_APPLICATION | MINOR_INSTALLATION is 0x80040002. Several
        /// members are zero, so any of them adds nothing to a combination.
        /// </summary>
        [System.Flags]
        public enum ShutdownReason : uint
        {
            SHTDN_REASON_MAJOR_OTHER                 = 0x00000000,
            SHTDN_REASON_MAJOR_NONE                  = 0x00000000,
            SHTDN_REASON_MAJOR_HARDWARE              = 0x00010000,
            SHTDN_REASON_MAJOR_OPERATINGSYSTEM       = 0x00020000,
            SHTDN_REASON_MAJOR_SOFTWARE              = 0x00030000,
            SHTDN_REASON_MAJOR_APPLICATION           = 0x00040000,
            SHTDN_REASON_MAJOR_SYSTEM                = 0x00050000,
            SHTDN_REASON_MAJOR_POWER                 = 0x00060000,
            SHTDN_REASON_MAJOR_LEGACY_API            = 0x00070000,
            SHTDN_REASON_MINOR_OTHER                 = 0x00000000,
            SHTDN_REASON_MINOR_NONE                  = 0x000000ff,
            SHTDN_REASON_MINOR_MAINTENANCE           = 0x00000001,
            SHTDN_REASON_MINOR_INSTALLATION          = 0x00000002,
            SHTDN_REASON_MINOR_UPGRADE               = 0x00000003,
            SHTDN_REASON_MINOR_RECONFIG              = 0x00000004,
            SHTDN_REASON_MINOR_HUNG                  = 0x00000005,
            SHTDN_REASON_MINOR_UNSTABLE              = 0x00000006,
            SHTDN_REASON_MINOR_DISK                  = 0x00000007,
            SHTDN_REASON_MINOR_PROCESSOR             = 0x00000008,
            SHTDN_REASON_MINOR_NETWORKCARD           = 0x00000000,
            SHTDN_REASON_MINOR_POWER_SUPPLY          = 0x0000000a,
            SHTDN_REASON_MINOR_CORDUNPLUGGED         = 0x0000000b,
            SHTDN_REASON_MINOR_ENVIRONMENT           = 0x0000000c,
            SHTDN_REASON_MINOR_HARDWARE_DRIVER       = 0x0000000d,
            SHTDN_REASON_MINOR_OTHERDRIVER           = 0x0000000e,
            SHTDN_REASON_MINOR_BLUESCREEN            = 0x0000000F,
            SHTDN_REASON_MINOR_SERVICEPACK           = 0x00000010,
            SHTDN_REASON_MINOR_HOTFIX                = 0x00000011,
            SHTDN_REASON_MINOR_SECURITYFIX           = 0x00000012,
            SHTDN_REASON_MINOR_SECURITY              = 0x00000013,
            SHTDN_REASON_MINOR_NETWORK_CONNECTIVITY  = 0x00000014,
            SHTDN_REASON_MINOR_WMI                   = 0x00000015,
            SHTDN_REASON_MINOR_SERVICEPACK_UNINSTALL = 0x00000016,
            SHTDN_REASON_MINOR_HOTFIX_UNINSTALL      = 0x00000017,
            SHTDN_REASON_MINOR_SECURITYFIX_UNINSTALL = 0x00000018,
            SHTDN_REASON_MINOR_MMC                   = 0x00000019,
            SHTDN_REASON_MINOR_TERMSRV               = 0x00000020,
            SHTDN_REASON_FLAG_USER_DEFINED           = 0x40000000,
            SHTDN_REASON_FLAG_PLANNED                = 0x80000000,
            SHTDN_REASON_UNKNOWN                     = SHTDN_REASON_MINOR_NONE,
            /// <summary>
            /// Evaluates to 0x80070000: the planned flag plus the legacy-API major reason.
            /// </summary>
            SHTDN_REASON_LEGACY_API                  = (SHTDN_REASON_FLAG_PLANNED | SHTDN_REASON_MAJOR_LEGACY_API),
            /// <summary>
            /// Masks off bits that are not part of a valid reason; bits 24 to 29 must be zero.
            /// </summary>
            SHTDN_REASON_VALID_BIT_MASK              = 0xc0ffffff
        }

        /// <summary>
        /// The rights are combined per call. For example, SYNCHRONIZE |
        /// PROCESS_QUERY_LIMITED_INFORMATION is 0x00101000, enough for WaitForSingleObject and
        /// GetExitCodeProcess on the opened handle.
        /// </summary>
        [System.Flags]
        public enum ProcessAccessFlags : uint
        {
            PROCESS_ALL_ACCESS         = 0x001F0FFF,
            PROCESS_TERMINATE          = 0x00000001,
            PROCESS_CREATE_THREAD      = 0x00000002,
            PROCESS_VM_OPERATION       = 0x00000008,
            PROCESS_VM_READ            = 0x00000010,
            PROCESS_VM_WRITE           = 0x00000020,
            PROCESS_DUP_HANDLE         = 0x00000040,
            PROCESS_SET_INFORMATION    = 0x00000200,
            PROCESS_QUERY_INFORMATION  = 0x00000400,
            PROCESS_QUERY_LIMITED_INFORMATION = 0x00001000,
            SYNCHRONIZE                = 0x00100000,
        }

        /// <summary>
        /// Sequential Unicode layout, so the string fields marshal as wide-character pointers in
        /// the order the native structure expects.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public struct STARTUPINFO
        {
            public int cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public int dwX;
            public int dwY;
            public int dwXSize;
            public int dwYSize;
            public int dwXCountChars;
            public int dwYCountChars;
            public int dwFillAttribute;
            public int dwFlags;
            public short wShowWindow;
            public short cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }

        /// <summary>
        /// Filled in by CreateProcess. hProcess and hThread are open handles owned by the caller.
        /// </summary>
        public struct PROCESS_INFORMATION
        {
            public System.IntPtr hProcess;
            public System.IntPtr hThread;
            public int dwProcessId;
            public int dwThreadId;
        }
    }
}
