/*
 * Declares the kernel32 and user32 functions, and the structures they fill, that the system report
 * uses: native system info, the executable path, global memory status, tick counts and GUI object
 * counts. The structures use sequential layout to match the native definitions, so their field
 * order must not change.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallatro.Telemetry.Utils
{
    /// <summary>
    /// Only three processor codes are named; other values cast from SYSTEM_INFO print as numbers.
    /// </summary>
    internal enum PROCESSOR_ARCHITECTURE
    {
        x86 = 0,
        IA64 = 6,
        x64 = 9,
    }

    /// <summary>
    /// Contains information about the current computer system
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SYSTEM_INFO
    {
        public ushort wProcessorArchitecture;
        public ushort wReserved;
        public uint dwPageSize;
        public IntPtr lpMinimumApplicationAddress;
        public IntPtr lpMaximumApplicationAddress;
        /// <summary>
        /// The pointer-sized fields make the structure larger in 64-bit processes, matching the
        /// native layout in each bitness.
        /// </summary>
        public UIntPtr dwActiveProcessorMask;
        public uint dwNumberOfProcessors;
        public uint dwProcessorType;
        public uint dwAllocationGranularity;
        public ushort wProcessorLevel;
        public ushort wProcessorRevision;
    }

    /// <summary>
    /// A class rather than a struct, so it is passed by reference without ref and the call writes
    /// into the caller's object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal class MEMORYSTATUSEX
    {
        public uint dwLength;
        public uint dwMemoryLoad;
        public ulong ullTotalPhys;
        public ulong ullAvailPhys;
        public ulong ullTotalPageFile;
        public ulong ullAvailPageFile;
        public ulong ullTotalVirtual;
        public ulong ullAvailVirtual;
        public ulong ullAvailExtendedVirtual;

        public MEMORYSTATUSEX()
        {
            // The API needs dwLength set to the structure size, 64 bytes here: two uints plus
            // seven ulongs.
            this.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
        }
    }

    internal static class Win32Methods
    {

        [DllImport("kernel32.dll")]
        public static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);


        /// <summary>
        /// nSize is the buffer capacity in characters; the path is written into the StringBuilder.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetModuleFileName(IntPtr hModule, [Out]StringBuilder lpFilename, [In][MarshalAs(UnmanagedType.U4)] int nSize);

        /// <summary>
        /// The bool result reports success, and SetLastError keeps the Win32 error code available
        /// after a failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX buffer);

        [DllImport("kernel32.dll")]
        public static extern uint GetTickCount();

        [DllImport("kernel32.dll")]
        public static extern ulong GetTickCount64();

        /// <summary>
        /// user32 is Windows-only; uiFlags selects GDI objects (0) or USER objects (1).
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);
    }
}
