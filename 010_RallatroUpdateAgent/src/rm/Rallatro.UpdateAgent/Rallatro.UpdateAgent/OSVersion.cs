using System;
using System.Runtime.InteropServices;

namespace Rallatro.Utils
{
	/// <summary>
	/// Defines well-known values.
	/// </summary>
	/// <remarks>
	///     (ok)
	///     http://www.vistax64.com/tutorials/209865-os-version-numbers.html    
	///     http://msdn.microsoft.com/en-us/library/ms724833(VS.85).aspx
	///     also cheack this
	///     http://blogs.cozi.com/tech/2009/05/how-to-get-the-version-of-windows-in-c-and-c.html    
	/// OperatingSystem 	                   [4.1]Version   nativeMinorVersion [x64]Version  x64nativeMinorVersion
	/// Win NT 4.0                               4.0        0                    -            -
	/// Win 95                                   4.0                             -            -
	/// Win 98                                   4.10                            -            -
	/// Win Me                                   4.90                            -            -
	/// Win 2000                                 5.0        0                    -            -
	/// --------------------------------------------------=========------------=============--------------------
	/// Win XP                                   5.1        1                    5.2          1
	/// Win XP Pro x64                           5.1        1					 5.2          1
	/// Win Home Server                          5.1        1                    5.2          1
	/// Windows Server 2003                      5.1        1                    5.2          1
	/// Windows Server 2003 "R2"                 5.1        1                    5.2          1
	/// -------------------------------------------------------=========------------=============--------------------
	/// Win Vista                                6.0        0                    6.0          0
	/// Windows Server 2008                      6.0        0                    6.0          0
	/// Windows Server 2008 R2                   6.1        1                    6.1          1
	/// Win 7                                    6.1        1                    6.1          1
	/// Windows Server 2012                      6.2        2                    6.2          2
	/// -------------------------------------------------------=========------------=============--------------------
	/// BTW Vista/Server 2008 and Win 7/Server 2008 R2 has the same minor versions!
	/// also &quot;Windows 8(-1,-2)/Server 2012(-2012 "R2")&quot; too
	/// </remarks>
	public class OSVersion
	{
		/// <summary>
		/// This struct is passed by reference to native code, so field order and widths must match
		/// the native layout. dwOSVersionInfoSize must be set to the marshalled size of this
		/// struct.
		/// </summary>
		private struct OSVERSIONINFOEX
		{
			public int dwOSVersionInfoSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformId;
#pragma warning disable CS0649
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string szCSDVersion;
#pragma warning restore CS0649
			public ushort wServicePackMajor;
			public ushort wServicePackMinor;
			public ushort wSuiteMask;
			public byte wProductType;
			public byte wReserved;
		}

		/// <summary>
		/// Filled by GetNativeSystemInfo. The IntPtr and UIntPtr fields keep the layout correct in
		/// both 32-bit and 64-bit processes.
		/// </summary>
		private struct SYSTEM_INFO
		{
			public ushort wProcessorArchitecture;
			public ushort wReserved;
			public uint dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
#pragma warning disable CS0169
			public UIntPtr dwActiveProcessorMask;
#pragma warning restore CS0169
			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public ushort wProcessorLevel;
			public ushort wProcessorRevision;
		}

		// typeMask
		private const uint VER_MAJORVERSION = 0x0000002;		// Prepare xxy +
		/// <summary>
		/// Each type mask bit names one OSVERSIONINFOEX field for VerifyVersionInfo to compare. The
		/// condition for each bit is set separately through VerSetConditionMask.
		/// </summary>
		private const uint VER_MINORVERSION = 0x0000001;		// Prepare xyy +
		private const uint VER_SERVICEPACKMAJOR = 0x0000020;	// SP1	+
		private const uint VER_SERVICEPACKMINOR = 0x0000010;	// ignore this (u)
		// Condition
		private const byte VER_EQUAL = 1;
		private const byte VER_GREATER = 2;
		private const byte VER_GREATER_EQUAL = 3;
		private const byte VER_LESS = 4;
		private const byte VER_LESS_EQUAL = 5;
		// FUNCTIONS
		[DllImport("kernel32.dll")]
		private static extern bool VerifyVersionInfo([In] ref OSVERSIONINFOEX lpVersionInfo, uint dwTypeMask, ulong dwlConditionMask);

		/// <summary>
		/// Returns the updated mask instead of changing its argument, so every result must be
		/// assigned back.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern ulong VerSetConditionMask(ulong dwlConditionMask, uint dwTypeBitMask, byte dwConditionMask);

        [DllImport("kernel32.dll")]
        private static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		#region IsGreaterOrEqual

		/// <summary>
		/// Checks if current OS is greater or equal then specified
		/// </summary>
		/// <param name="major">Major version</param>
		/// <param name="minor">Minor version</param>
	    /// <param name="servicePack">Service pack number (ShortLiteral High part)</param>
		/// <returns>True if Current OS is greater or equal then specified</returns>
		public static bool IsGreaterOrEqual(int major, int minor, ushort servicePack)
		{
			// Rejects a non-positive major and a negative minor. The parameter name is passed as
			// the message text, not as paramName.
			if (major <= 0)
				throw new ArgumentException("major");
			if (minor < 0)
				throw new ArgumentException("minor");

			ulong mask = 0;
			// All three fields use greater-or-equal, so they are compared in order: major, then
			// minor, then service pack. On a 6.1 SP0 system, (6, 1, 1) gives false and (6, 0, 2)
			// gives true.
			mask = VerSetConditionMask(mask, VER_MAJORVERSION, VER_GREATER_EQUAL);
			mask = VerSetConditionMask(mask, VER_MINORVERSION, VER_GREATER_EQUAL);
			mask = VerSetConditionMask(mask, VER_SERVICEPACKMAJOR, VER_GREATER_EQUAL);
			// Fields outside the type mask stay zero and are not compared.
			var newOsInfo = new OSVERSIONINFOEX
			{
				dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX)),
				dwMajorVersion = major,
				dwMinorVersion = minor,
				wServicePackMajor = servicePack
			};

			return VerifyVersionInfo(ref newOsInfo, VER_MAJORVERSION | VER_MINORVERSION | VER_SERVICEPACKMAJOR, mask);
		}

		#endregion

		/// <summary>
		/// Reports the native architecture, not that of the process: a 32-bit process on 64-bit
		/// Windows still sees the 64-bit value. The raw code is cast with no mapping, so the enum
		/// values must equal the native codes.
		/// </summary>
		public static ProcessorArchitecture GetProcessorArchitecture()
		{
			var systemInfo = new SYSTEM_INFO();
			GetNativeSystemInfo(ref systemInfo);
			return (ProcessorArchitecture) systemInfo.wProcessorArchitecture;
		}
	}
}
