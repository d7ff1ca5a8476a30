using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.ServiceProcess;
using Rallatro.UpdateService.Xsd.Config;
using Microsoft.Win32;
using Rallatro.Activation;
using Rallatro.Administration;
using Rallatro.License;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Содержит информацию об установленном в системе продукте.
	/// </summary>
	internal class InstalledProduct
	{
		/// <summary>
		/// Получает архитектуру процессора продукта.
		/// </summary>
		public ProcessorArchitectureType ProcessorArchitecture
		{
			// Taken from the bitness of the running process, not from the registry, so a 32-bit
			// service reports x86 even on a 64-bit system.
			get { return InstalledProduct.GetUpdaterProcessorArchitecture(); }
		}

		/// <summary>
		/// Получает путь к корневой папке установленного продукта.
		/// </summary>
		public string RootDirectory { get; private set; }

		/// <summary>
		/// Получает версию службы обновлений, установленной в системе.
		/// </summary>
		public Version UpdateServiceVersion { get; private set; }

		/// <summary>
		/// Получает версию агента обновления, установленного в системе.
		/// </summary>
		public Version UpdateAgentVersion { get; private set; }

		/// <summary>
		/// Получает информацию о версии продукта.
		/// </summary>
		public VersionInfo Version { get; private set; }

		/// <summary>
		/// Получает коллекцию имен компонентов продукта, установленных в системе.
		/// </summary>
		public string[] InstalledComponents
		{
			// Returns a copy so callers cannot alter the array that IsComponentInstalled searches.
			get { return (string[])this.installedComponents.Clone(); }
		}

		/// <summary>
		/// Возвращает значение, показывающее, установлен ли в системе развернутый сервер.
		/// </summary>		
		public bool IsServerInstalled
		{
			// The name match is case-insensitive, so a "server" subkey also counts as installed.
			get { return this.IsComponentInstalled("Server"); }
		}

		/// <summary>
		/// Получает информацию о базах данных.
		/// </summary>
		public ReadOnlyCollection<DataBaseInformation> DataBases { get; private set; }

		/// <summary>
		/// Получает отпечаток компьютера, на котором установлен продукт.
		/// </summary>
		public byte[] Fingerprint
		{
			// Computed on first access and cached. A FingerprintException becomes an
			// UpdateException carrying only its message.
			get
			{
				if (this._fingerprint == null)
				{
					try
					{
						this._fingerprint = Rallatro.Activation.Fingerprint.Create();
					}
					catch (FingerprintException exc)
					{
						throw new UpdateException(exc.Message);
					}
				}
				return this._fingerprint;
			}
		}
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="InstalledProduct"/>
		/// без установки значения свойств.
		/// </summary>
		private InstalledProduct()
		{
		}
		
		/// <summary>
		/// Собирает информацию об установленном продукте.
		/// </summary>
		/// <returns>Объект, содержащий информацию об установленном в системе продукте.</returns>
		public static InstalledProduct GatherInformation()
		{
			InstalledProduct product = new InstalledProduct();

			// Чтение корневой папки и версии продукта
			RegistryKey key;
			try
			{
				// OpenSubKey returns null for a missing key; only access denial raises
				// SecurityException here.
				key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALLATRO\\RALLATRO_UCHET");
			}
			catch (SecurityException excp)
			{
				throw new UpdateException("Ошибка чтения раздела реестра продукта. " + excp.Message);
			}
			if (key == null)
				throw new UpdateException("Продукт не установлен.");
			using (key)
			{
				object tmp = key.GetValue("RootDirectory");
				// Exact type checks apply. A REG_SZ or REG_EXPAND_SZ value reads as string. Build
				// must be a DWORD, because a QWORD reads back as long and is rejected.
				if (tmp == null || tmp.GetType() != typeof(string))
					throw new UpdateException("Не удалось определить корневую папку установленного продукта.");
				product.RootDirectory = (string)tmp;

				object build = key.GetValue("Build");
				if (build == null || build.GetType() != typeof(int))
					throw new UpdateException("Не удалось определить номер сборки установленного продукта.");
				if ((int)build <= 0)
					throw new UpdateException("Номер сборки установленного продукта имеет неправильное значение.");

				object version = key.GetValue("Version");
				if (version == null || version.GetType() != typeof(string))
					throw new UpdateException("Не удалось определить версию установленного продукта.");
				if (((string)version).Trim().Length == 0)
					throw new UpdateException("Версия установленного продукта имеет неправильное значение.");

				// MinValue marks failure, so a missing, non-string or unparseable Date all end in
				// the same exception. The sortable form written by SetVersion parses back here.
				DateTime date = DateTime.MinValue;
				tmp = key.GetValue("Date");
				if (tmp != null && tmp.GetType() == typeof(string))
					DateTime.TryParse((string)tmp, out date);
				if (date == DateTime.MinValue)
					throw new UpdateException("Дата сборки установленного продукта имеет неправильное значение.");

				product.Version = new VersionInfo((int)build, (string)version, date);

				// Чтение установленных компонентов
				product.installedComponents = InstalledProduct.GetInstalledComponents(key);
			}

			// Чтение версии установленной службы обновлений
			product.UpdateServiceVersion = InstalledProduct.GetUpdateServiceVersion();

			// Чтение версии установленного агента обновления
			product.UpdateAgentVersion = InstalledProduct.GetUpdateAgentVersion(product.RootDirectory);

			return product;
		}

		/// <summary>
		/// Читает информацию об установленных компонентах.
		/// </summary>
		/// <param name="key">Раздел реестра, содержащий информацию об установленном продукте.</param>
		/// <returns>Массив, содержащий имена установленных компонентов.</returns>
		private static string[] GetInstalledComponents(RegistryKey key)
		{
			try
			{
				// A missing Components subkey and any read error both become UpdateException. An
				// empty subkey yields an empty array, so no component counts as installed.
				using (RegistryKey componentsKey = key.OpenSubKey("Components"))
				{
					if (componentsKey == null)
						throw new Exception("Раздел реестра не найден.");
					return componentsKey.GetSubKeyNames();
				}
			}
			catch (Exception excp)
			{
				throw new UpdateException("Не удалось определить установленные компоненты. " + excp.Message);
			}
		}

		/// <summary>
		/// Устанавливает версию установленного продукта.
		/// </summary>
		/// <param name="versionInfo">Версия установленного продукта.</param>
		public static void SetVersion(VersionInfo versionInfo)
		{
			if (versionInfo == null)
				throw new ArgumentNullException("versionInfo");

			try
			{
				// Opened writable, which needs administrative rights; denial surfaces as
				// SecurityException or UnauthorizedAccessException.
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALLATRO\\RALLATRO_UCHET", true))
				{
					if (key == null)
						throw new FileNotFoundException("Отсутствует раздел реестра.");

					// Written as a DWORD so the int type check in GatherInformation accepts it on
					// the next read.
					key.SetValue("Build", versionInfo.Build, RegistryValueKind.DWord);
					key.SetValue("Version", versionInfo.Version, RegistryValueKind.String);
					key.SetValue("Date", versionInfo.Date.ToString("yyyy-MM-ddTHH:mm:ss"), RegistryValueKind.String);
				}
			}
			catch (Exception excp) when (excp is SecurityException || excp is FileNotFoundException || excp is UnauthorizedAccessException)
			{
				// Only the three listed exception types are wrapped; anything else, such as
				// IOException, propagates unchanged.
				throw new UpdateException("Ошибка изменения версии установленного продукта. " + excp.Message);
			}
		}

		/// <summary>
		/// Собирает информацию о базах данных.
		/// </summary>
		public void GatherDataBaseInformation()
		{
			// The main configuration is read first. For Postgres the result is an empty collection
			// and instance files are never read. In every other case an empty result throws below.
			string serverDir = Path.Combine(this.RootDirectory, "Server");
			string configFileName = Path.Combine(serverDir, "Rallatro.Server.xml");
			ServerConfiguration config = ConfigurationReader.Read(configFileName);
			List<DataBaseInformation> info = new List<DataBaseInformation>();
			
			// Экземпляры сервера на Postgres используют общую БД
			if (config.DataBase?.IsPostgres() == true)
			{
				this.DataBases = new ReadOnlyCollection<DataBaseInformation>(info);
				return;
			}

			if (config.DataBase != null)
			{
				// Основная база
				info.Add(this.GetDataBaseInformation(config.DataBase, "default"));
			}

			// Базы экземпляров сервера
			string[] instanceConfigFiles = Directory.GetFiles(serverDir, "Rallatro.Server.*.xml");
			// A bad instance file is skipped silently. An UpdateException from
			// GetDataBaseInformation, for example a failed connection, is not caught and aborts
			// the whole gathering.
			foreach (string instanceConfigFile in instanceConfigFiles)
			{
				try
				{
					config = ConfigurationReader.Read(instanceConfigFile);

					if (config.DataBase == null)
						throw new InvalidManifestException("В конфигурационном файле для экземпляра сервера " + instanceConfigFile + " не заданы параметры базы данных.");

					// Проверяем, что другой экземпляр сервера еще не подключен к той же базе данных
					if (info.Any(x => String.Compare(x.SqlServer, config.DataBase.SqlServer, true) == 0 && String.Compare(x.Name, config.DataBase.DataBaseName, true) == 0))
						throw new InvalidManifestException("В конфигурационном файле каждый экземпляр сервера должен иметь свою базу данных. База данных " + config.DataBase.DataBaseName + " на сервере " + config.DataBase.SqlServer + " уже используется.");

					// The instance name is the bare file name, such as
					// "Rallatro.Server.Branch.xml". The main base uses "default".
					info.Add(GetDataBaseInformation(config.DataBase, Path.GetFileName(instanceConfigFile)));
				}
				catch (InvalidManifestException)
				{
					// Если конфигурационный файл неправильный, пропускаем его
				}
			}

			// Reached when the main file has no database section and every instance file was
			// skipped.
			if (info.Count == 0)
				throw new InvalidManifestException("В конфигурационном файле сервера отсутствует информация о базе данных.");
			
			this.DataBases = new ReadOnlyCollection<DataBaseInformation>(info);
		}

		/// <summary>
		/// Needs a connection string. SqlServer and DataBaseName are only reported, never used to
		/// connect.
		/// </summary>
		public DataBaseInformation GetDataBaseInformation(ServerConfigurationDataBase dataBase, string serverInstanceName)
		{
			const string TEMPLATE = "Не удалось считать информацию о базе данных '{0}' на SQL-сервере '{1}'.\r\n\r\n{2}";

			if (String.IsNullOrEmpty(dataBase.ConnectionString))
				throw new InvalidManifestException("В конфигурационном файле сервера не указана строка для подключения и имя сервера/базы данных.");

			// Чтение информации из БД
			VersionInfo dataBaseVersion;
			LicenseInformation license = null;
			Administration.DataBaseBackupMode backupMode;
			string backupPath;

			try
			{
				using (DataBaseClient client = new DataBaseClient(dataBase.ConnectionString))
				{
					client.Connect();
					dataBaseVersion = client.GetVersion();

					byte[] licenseBlob = client.GetLicense();
					// An empty blob means no license. The fingerprint is computed only when a blob
					// exists, so its failure surfaces only for licensed databases.
					if (licenseBlob.Length > 0)
					{
						try
						{
							license = LicenseReader.ParseLicenseBlob(licenseBlob, this.Fingerprint);
						}
						catch (InvalidLicenseException)
						{
							// Игнорируем неправильную лицензию
						}
					}

					client.GetBackupSettings(out backupMode, out backupPath);
				}
			}
			catch (Exception excp) when (excp is System.Data.Common.DbException || excp is UpdateException)
			{
				// Only DbException and UpdateException get the database context added; other
				// errors propagate unchanged.
				throw new UpdateException(String.Format(TEMPLATE, dataBase.DataBaseName, dataBase.SqlServer, excp.Message));
			}

			return new DataBaseInformation(dataBase.ConnectionString, dataBase.SqlServer, dataBase.DataBaseName,
				dataBaseVersion, license, backupMode, backupPath, serverInstanceName);
		}

		/// <summary>
		/// Возвращает версию установленного компонента "Служба обновлений".
		/// </summary>
		public static Version GetUpdateServiceVersion()
		{
			if (InstalledProduct.staticUpdaterVersion == null)
			{
				InstalledProduct.staticUpdaterVersion = 
					new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
			}
			return InstalledProduct.staticUpdaterVersion;
		}

		/// <summary>
		/// Возвращает версию установленного агента обновления.
		/// </summary>
		/// <param name="rootDirectory">Корневая папка установки продукта.</param>
		public static Version GetUpdateAgentVersion(string rootDirectory)
		{
			string fileName = Path.Combine(rootDirectory, "Updater\\Rallatro.UpdateAgent.exe");
			// Returns null both when the agent file is missing and when its version cannot be read
			// or parsed.
			if (!File.Exists(fileName))
				return null;
			try
			{
				return new Version(FileVersionInfo.GetVersionInfo(fileName).FileVersion);
			}
			catch
			{
				return null;
			}
		}

		public static ProcessorArchitectureType GetUpdaterProcessorArchitecture()
		{
			if (Environment.Is64BitProcess == false)
				return ProcessorArchitectureType.x86;
			else
				return ProcessorArchitectureType.amd64;
		}

		/// <summary>
		/// Определяет, установлен ли заданный компонент.
		/// </summary>
		/// <param name="name">Имя компонента.</param>
		/// <returns>True, если компонент установлен в системе; иначе false.</returns>
		public bool IsComponentInstalled(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			if (name.Length == 0)
				throw new ArgumentException("Имя компонента не может быть пустым.", "name");

			return this.installedComponents.Any(c => String.Compare(c, name, true) == 0);
		}

		/// <summary>
		/// Возвращает значение, показывающее, существует ли указанный файл.
		/// </summary>
		/// <param name="fileName">Имя файла. Должно быть путем, относительным корневой папки установки продукта.</param>
		public bool IsFileExists(string fileName)
		{
			return File.Exists(this.MapPath(fileName));
		}

		/// <summary>
		/// Возвращает значение, показывающее, существует ли указанная папка.
		/// </summary>
		/// <param name="directoryName">Имя папки. Должно быть путем, относительным корневой папки установки продукта.</param>
		public bool IsDirectoryExists(string directoryName)
		{
			return Directory.Exists(this.MapPath(directoryName));
		}

		/// <summary>
		/// Возвращает размер указанного файла.
		/// </summary>
		/// <param name="fileName">Имя файла. Должно быть путем, относительным корневой папки установки продукта.</param>
		public long GetFileSize(string fileName)
		{
			FileInfo fi = new FileInfo(this.MapPath(fileName));
			return fi.Length;
		}

		/// <summary>
		/// Возвращает полное имя папки или файла.
		/// </summary>
		/// <param name="path">
		/// Путь, относительный корневой папки установки продукта (так, как он указан в модификациях).
		/// </param>
		/// <returns>
		/// Полный путь к файлу или папке относительно корневой папки установки продукта.
		/// </returns>
		public string MapPath(string path)
		{
			// Accepts only a relative path that still lands inside the root after normalisation.
			// "Client\\..\\Server" passes, while "..\\Other" is rejected.
			if (path == null)
				throw new ArgumentNullException("path");
			if (path.Length == 0)
				throw new ArgumentException("Путь не может быть пустым.", "path");
			if (Path.IsPathRooted(path))
				throw new ArgumentException("Путь должен быть относительным.", "path");
			string result = Path.Combine(this.RootDirectory, path);

			// An empty root resolves to the current directory.
			string rootFullPath = Path.GetFullPath(String.IsNullOrEmpty(this.RootDirectory) ? "." : this.RootDirectory)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string resultFullPath = Path.GetFullPath(result)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			if (!String.Equals(resultFullPath, rootFullPath, StringComparison.OrdinalIgnoreCase) &&
				!resultFullPath.StartsWith(rootFullPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("Путь должен находиться внутри корневой папки установки продукта.", "path");

			// Returns the combined path, not the normalised one, so ".." segments remain in the
			// result.
			return result;
		}

		private string[] installedComponents;
		private byte[] _fingerprint;
		private static Version staticUpdaterVersion;
	}
}
