/*
 * Wraps three kernel32 calls to answer two questions on Windows. IsGreaterOrEqual checks whether
 * the OS is at least a given major.minor version and service pack, by filling a version structure
 * and a condition mask and passing both to VerifyVersionInfo. GetProcessorArchitecture reads the
 * native system info and casts its architecture field to the ProcessorArchitecture enum. The
 * structs mirror the native layouts, so their field order and sizes must not change.
 */
using System;
using System.Runtime.InteropServices;

namespace Rallatro.Utils
{
    /// <summary>
    /// The values are the native architecture codes, so that a raw number can be cast directly to
    /// this enum.
    /// </summary>
    public enum ProcessorArchitecture : int
    {
        x86 = 0,
        IA64 = 6,
        x64 = 9
    }

    public class OSVersion
    {
        /// <summary>
        /// CharSet.Auto marshals szCSDVersion as a fixed 128-character inline buffer in the
        /// platform's default character set.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        }

        /// <summary>
        /// These are bit flags that can be OR-ed together. They tell VerifyVersionInfo which
        /// version fields to compare.
        /// </summary>
        const uint VER_MAJORVERSION = 0x0000002;
        const uint VER_MINORVERSION = 0x0000001;
        const uint VER_SERVICEPACKMAJOR = 0x0000020;
        const uint VER_SERVICEPACKMINOR = 0x0000010;

        const byte VER_EQUAL = 1;
        const byte VER_GREATER = 2;
        const byte VER_GREATER_EQUAL = 3;
        const byte VER_LESS = 4;
        const byte VER_LESS_EQUAL = 5;

        [DllImport("kernel32.dll")]
        static extern bool VerifyVersionInfo(
            [In] ref OSVERSIONINFOEX lpVersionInfo,
            uint dwTypeMask,
            ulong dwlConditionMask
        );

        [DllImport("kernel32.dll")]
        static extern ulong VerSetConditionMask(
            ulong dwlConditionMask,
            uint dwTypeBitMask,
            byte dwConditionMask   // Comparison operator
        );

        [DllImport("kernel32.dll")]
        static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// For example, IsGreaterOrEqual(6, 1, 1) is true only when the OS is at least version 6.1
        /// with service pack 1. A major version of zero or less, or a negative minor version,
        /// throws ArgumentException.
        /// </summary>
        public static bool IsGreaterOrEqual(int major, int minor, ushort servicePack)
        {
            if (major <= 0)
                throw new ArgumentException("major");

            if (minor < 0)
                throw new ArgumentException("minor");

            OSVERSIONINFOEX version = new OSVERSIONINFOEX();
            // The size field must hold the structure's marshalled size so that the native call
            // accepts the structure.
            version.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
            version.dwMajorVersion = major;
            version.dwMinorVersion = minor;
            version.wServicePackMajor = servicePack;

            ulong conditionMask = 0;

            // VerSetConditionMask returns a new mask rather than changing its argument, so each
            // result is fed into the next call. The three fields are each compared with
            // greater-or-equal.
            conditionMask = VerSetConditionMask(conditionMask, VER_MAJORVERSION, VER_GREATER_EQUAL);
            conditionMask = VerSetConditionMask(conditionMask, VER_MINORVERSION, VER_GREATER_EQUAL);
            conditionMask = VerSetConditionMask(conditionMask, VER_SERVICEPACKMAJOR, VER_GREATER_EQUAL);

            return VerifyVersionInfo(ref version,
                VER_MAJORVERSION | VER_MINORVERSION | VER_SERVICEPACKMAJOR, conditionMask);
        }

        /// <summary>
        /// GetNativeSystemInfo reports the machine's architecture, not the process's, so a 32-bit
        /// process on a 64-bit system still gets x64.
        /// </summary>
        public static ProcessorArchitecture GetProcessorArchitecture()
        {
            SYSTEM_INFO si = new SYSTEM_INFO();
            GetNativeSystemInfo(ref si);
            // Codes not listed in the enum do not throw; they produce an unnamed enum value.
            return (ProcessorArchitecture)si.wProcessorArchitecture;
        }
    }
}
