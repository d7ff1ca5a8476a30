using System;
using System.IO;

using Microsoft.Win32;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// The defaults stay in effect when the key, a value, or a value of the expected type is
	/// missing.
	/// </summary>
	internal class Settings
	{
		/// <summary>
		/// Имя раздела в реестре, в котором находятся настройки службы обновления.
		/// </summary>
		public const string RegistryKeyName = @"SOFTWARE\RALLATRO\Updater";

		/// <summary>
		/// Режим загрузки обновлений.
		/// </summary>
		public UpdateSourceMode SourceMode { get; set; } = UpdateSourceMode.RallatroServers;

		/// <summary>
		/// Нестандартный источник обновлений.
		/// </summary>
		public string CustomSource { get; set; } = string.Empty;

		/// <summary>
		/// Обновление плагинов разрешено.
		/// </summary>
		public bool PluginsUpdateEnabled { get; set; } = true;

		/// <summary>
		/// Автоматическая перезагрузка для установки обновления разрешена.
		/// </summary>
		public bool AutoRebootEnabled { get; set;} = false;

		/// <summary>
		/// Тайм-аут автоматической перезагрузки.
		/// </summary>
		public TimeSpan AutoRebootTimeout { get; set; } = TimeSpan.FromMinutes(30.0);

		/// <summary>
		/// Автоматическое обновление разрешено.
		/// </summary>
		public bool AutoUpdateEnabled { get; set; } = false;

		/// <summary>
		/// Режим распределения обновлений разрешен.
		/// </summary>
		public bool DistributionEnabled { get; set; } = false;

		/// <summary>
		/// Разрешить доступ на подключение к службе системы обновлений для обычных пользователей (не Администраторов).
		/// </summary>
		public bool AllowNonAdmins { get; set; } = false;

		/// <summary>
		/// Использовать предварительные релизы
		/// </summary>
		public bool UsePreReleases { get; set; } = false;

		/// <summary>
		/// Создавать резервную копию файлов перед их обновлением.
		/// </summary>
		public bool EnableBackupFiles { get; set; } = false;

		/// <summary>
		/// Режим использования источника обновлений через прокси сервер.
		/// </summary>
		public bool ProxyMode { get; set; } = false;

		/// <summary>
		/// Сетевое имя или IP-адрес прокси-сервера.
		/// </summary>
		public string ProxyHost { get; set; } = string.Empty;

		/// <summary>
		/// Порт прокси-сервера.
		/// </summary>
		public ushort ProxyPort { get; set; } = 8080;

		/// <summary>
		/// Обходить прокси-сервер для локальных адресов.
		/// </summary>
		public bool ProxyBypassOnLocal { get; set; } = true;

		/// <summary>
		/// Использовать Windows-аутентификацию на прокси-сервере.
		/// </summary>
		public bool ProxyWindowsAuth { get; set; } = false;

		/// <summary>
		/// Пользовательские данные для проверки подлинности на прокси-сервере (зашифрованный массив байтов).
		/// </summary>
		public byte[] ProxyCredentials { get; set; } = new byte[0];

		/// <summary>
		/// Папка данных приложения на диске.
		/// </summary>
		public static string GetApplicationDataPath()
		{
			// The folder is shared by all users under CommonApplicationData.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), $@"RALLATRO\Updater");
		}

		/// <summary>
		/// Читает настройки из реестра.
		/// </summary>
		public void ReadSettings()
		{
			// Opened read-only from HKLM. In a 32-bit process on 64-bit Windows, registry
			// redirection applies.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Settings.RegistryKeyName))
			{
				if (key != null)
				{
					// Each reader overwrites a field only when the stored value is valid. A value
					// deleted from the registry therefore keeps its previous setting until the
					// process restarts.
					this.Read_SourceMode(key);
					this.Read_CustomSource(key);

					this.Read_AutoRebootEnabled(key);
					this.Read_AutoRebootTimeout(key);

					this.Read_DistributionEnabled(key);

					this.Read_AllowNonAdmins(key);

					this.Read_ProxyMode(key);
					this.Read_ProxyHost(key);
					this.Read_ProxyPort(key);
					this.Read_ProxyBypassOnLocal(key);
					this.Read_ProxyCredentials(key);

					this.ProxyWindowsAuth = key.GetBool("ProxyWindowsAuth", this.ProxyWindowsAuth);

					this.PluginsUpdateEnabled = key.GetBool("PluginsUpdateEnabled", this.PluginsUpdateEnabled);
					
					this.UsePreReleases = key.GetBool("UsePreReleases", this.UsePreReleases);
					this.AutoUpdateEnabled = key.GetBool("AutoUpdateEnabled", this.AutoUpdateEnabled);
					this.EnableBackupFiles = key.GetBool("EnableBackupFiles", this.EnableBackupFiles);
				}
			}
		}

		private void Read_SourceMode(RegistryKey key)
		{
			var value = key.GetValue("SourceMode");
			
			// Only DWORD 0 and 1 are recognized; any other value leaves the mode unchanged.
			if (value is int)
			{
				if ((int)value == 0)
					this.SourceMode = UpdateSourceMode.RallatroServers;
				else if ((int)value == 1)
					this.SourceMode = UpdateSourceMode.Custom;
			}
		}

		private void Read_CustomSource(RegistryKey key)
		{
			var value = key.GetValue("CustomSource");
			if (value is string)
				this.CustomSource = (string)value;
		}

		private void Read_AutoRebootEnabled(RegistryKey key)
		{
			this.AutoRebootEnabled = key.GetBool("AutoRebootEnabled", this.AutoRebootEnabled);
		}

		private void Read_AutoRebootTimeout(RegistryKey key)
		{
			var value = key.GetValue("AutoRebootTimeout");

			if (value is int)
			{
				// The value is in seconds: 1800 gives 30 minutes, the same as the default.
				// Negative values are ignored.
				int totalSeconds = (int)value;
				if (totalSeconds >= 0)
					this.AutoRebootTimeout = TimeSpan.FromSeconds(totalSeconds);
			}
		}

		private void Read_DistributionEnabled(RegistryKey key)
		{
			this.DistributionEnabled = key.GetBool("DistributionEnabled", this.DistributionEnabled);
		}

		private void Read_AllowNonAdmins(RegistryKey key)
		{
			this.AllowNonAdmins = key.GetBool("AllowNonAdmins", this.AllowNonAdmins);
		}

		private void Read_ProxyMode(RegistryKey key)
		{
			this.ProxyMode = key.GetBool("ProxyMode", this.ProxyMode);
		}

		private void Read_ProxyHost(RegistryKey key)
		{
			var value = key.GetValue("ProxyHost");
			if (value is string)
				this.ProxyHost = (string)value;
		}

		private void Read_ProxyPort(RegistryKey key)
		{
			var value = key.GetValue("ProxyPort");
			// Accepts 0..65535 only; 70000, for example, is ignored and the previous port stays.
			if (value is int)
				if ((int)value >= 0 && (int)value <= ushort.MaxValue)
					this.ProxyPort = (ushort)(int)value;
		}

		private void Read_ProxyBypassOnLocal(RegistryKey key)
		{
			this.ProxyBypassOnLocal = key.GetBool("ProxyBypassOnLocal", this.ProxyBypassOnLocal);
		}

		private void Read_ProxyCredentials(RegistryKey key)
		{
			var value = key.GetValue("ProxyCredentials");
			// The bytes are kept as stored in REG_BINARY and are not decoded here.
			if (value is byte[])
				this.ProxyCredentials = (byte[])value;
		}
	}

	internal static class RegistryExtensions
	{
		/// <summary>
		/// Only DWORD 1 and 0 count. Any other number, a string "1", or a missing value returns
		/// defaultValue.
		/// </summary>
		public static bool GetBool(this RegistryKey key, string name, bool defaultValue)
		{
			var value = key.GetValue(name);

			if (value is int)
			{
				var intValue = (int)value;
				if (intValue == 1)
				{
					return true;
				}
				else if (intValue == 0)
				{
					return false;
				}
			}
			
			return defaultValue;
		}
	}
}
