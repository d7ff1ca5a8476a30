/*
 * Checks the update manifest's system requirements against the running machine and throws when
 * they are not met. Test runs the operating-system check and then the .NET Framework check,
 * skipping any part the manifest leaves null. The framework check compares the manifest's release
 * number with the Release DWORD read from the 32-bit view of HKLM. A manifest value below the
 * threshold constant is treated as a broken manifest, not as an unmet requirement. Unmet
 * requirements surface as SystemRequirementsNotMetException, which can carry a download link for
 * the missing package.
 */
using Microsoft.Win32;
using System;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using Rallatro.UpdateService.Xsd;
using Rallatro.Utils;

namespace Rallatro.UpdateService.Core
{

	/// <summary>
	/// Тестировщик системных требований
	/// </summary>
	internal static class SystemRequirementsTester
	{
		/// <summary>
		/// Lowest release value a manifest may request. Because it is above zero, a machine with no
		/// readable Release (reported as 0) always fails the check.
		/// </summary>
		private const int NET_Framework_45 = 378389;

		/// <summary>
		/// Выполняет тест
		/// </summary>
		/// <param name="systemRequirements">Требования для выолнения теста</param>
		public static void Test(SystemRequirements systemRequirements)
		{
			if(systemRequirements == null)
				throw new ArgumentNullException(nameof(systemRequirements));

			if (systemRequirements.OperatingSystem != null)
				TestOperatingSystemRequirements(systemRequirements.OperatingSystem);

			if (systemRequirements.NetFramework != null)
				TestNetFrameworkRequirements(systemRequirements.NetFramework);
		}

        public static void TestOperatingSystemRequirements(SystemRequirementsOperatingSystem operatingSystem)
        {
	        // OSVersion decides the comparison. On failure the message uses the manifest's display
	        // name or builds one: Major 5, Minor 2, ServicePack 3 give 'ОС версии 5.2 с пакетом
	        // обновления 3 (SP3)', and a service pack of 0 or less adds no suffix.
	        if (!OSVersion.IsGreaterOrEqual(operatingSystem.Major, operatingSystem.Minor, (ushort) operatingSystem.ServicePack))
	        {
		        string displayName = operatingSystem.DisplayName;
		        if (string.IsNullOrEmpty(displayName))
		        {
			        displayName = $"ОС версии {operatingSystem.Major}.{operatingSystem.Minor}";
			        if (operatingSystem.ServicePack > default(int))
				        displayName += $" с пакетом обновления {operatingSystem.ServicePack} (SP{operatingSystem.ServicePack})";
		        }

		        throw new SystemRequirementsNotMetException("Эта операционная система не поддерживается. Для обновления требуется " + displayName + " или выше.");
	        }
        }

		public static void TestNetFrameworkRequirements(SystemRequirementsNetFramework netFramework)
        {
	        if (netFramework.Release < NET_Framework_45)
		        throw new InvalidManifestException($"В системных требованиях номер выпуска .NET Framework задан неверно. Поддерживаются значения {NET_Framework_45} и выше.");

            // The installed release must be at least the requested one. A missing key or value
            // yields 0, so any valid requirement then fails. The manifest's download link travels
            // with the exception.
            if (GetNetFramework45OrHigherRelease() < (int)netFramework.Release)
            {
                string displayName = netFramework.DisplayName;
                if (string.IsNullOrEmpty(displayName))
                    displayName = $".NET Framework с номером выпуска (Release) {netFramework.Release}";

                throw new SystemRequirementsNotMetException("Для обновления требуется платформа " + displayName + ". Установите её и повторите попытку.", netFramework.DownloadLink);
            }
        }
        
        /// <summary>
        /// Возвращает номер выпуска (Release) Microsoft .NET Framework 4.5 или выше из системного реестра Windows.
        /// </summary>
        /// <returns>Если .NET Framework 4.5 или выше не установлена, возвращает 0. В противном случае, возвращает Release вида 2232487.</returns>
		private static int GetNetFramework45OrHigherRelease()
        {
			try
            {
				// Opens the 32-bit registry view of HKLM explicitly, so the process bitness does
				// not change which key is read.
				using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
				using (RegistryKey key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    // Only a DWORD value counts. A missing subkey (null key), a missing value or a
                    // value of another kind falls through to return 0.
                    if (key?.GetValue("Release") != null && key.GetValueKind("Release") == RegistryValueKind.DWord)
                        return (int)key.GetValue("Release");
                }
            }
			catch(Exception exception) when (exception is UnauthorizedAccessException || exception is SecurityException)
            {
				// Only access-denied and security errors are wrapped here; other exceptions
				// propagate unchanged.
				throw new UpdateException("Не удалось определить версию платформы .NET Framework. " + exception.Message);
            }

			return 0;
        }

	}

    /// <summary>
    /// Исключение теста системных требований
    /// </summary>
    internal class SystemRequirementsNotMetException : Exception
    {
        /// <summary>
        /// Ссылка для скачивания пакета, необходимого для выполнения системных требований
        /// </summary>
        public string DownloadLink { get; private set; } = string.Empty;

        public SystemRequirementsNotMetException(string message) : base(message)
        {
        }
        /// <summary>
        /// A null, empty or whitespace link leaves DownloadLink as the empty string, so callers can
        /// test for emptiness instead of null.
        /// </summary>
        public SystemRequirementsNotMetException(string message, string downloadLink) : this(message)
        {
            if (!string.IsNullOrWhiteSpace(downloadLink))
                DownloadLink = downloadLink;
        }
    }
}
