using System;

namespace Rallatro.UpdateService.Commands.Responses
{
	/// <summary>
	/// Ответ на поиск резервной копии.
	/// </summary>
	public class BackupInfoResponse : Response
	{
		/// <summary>
		/// Версия, сборка и дата системы в резервной копии.
		/// </summary>
		public string BackupInfo { get; set; }
	}

	/// <summary>
	/// Ответ на проверку обновлений.
	/// </summary>
	public class CheckUpdatesResponse : Response
	{
		/// <summary>
		/// Результат проверки (<see cref="Core.CheckResultCode"/>): 0 — обновлений нет, 1 — требуется самообновление службы,
		/// 2 — доступно обновление продукта; -1 — проверка не выполнена (см. ErrorCode).
		/// </summary>
		public int Result { get; set; } = -1;

		/// <summary>
		/// Версия службы обновления в источнике, если требуется самообновление.
		/// </summary>
		public string UpdaterVersion { get; set; }

		/// <summary>
		/// Версия обновления.
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// Сборка обновления.
		/// </summary>
		public int Build { get; set; }

		/// <summary>
		/// Дата обновления.
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// Установленная версия.
		/// </summary>
		public string InstalledProductVersion { get; set; }

		/// <summary>
		/// Установленная сборка.
		/// </summary>
		public int InstalledProductBuild { get; set; }

		/// <summary>
		/// Дата установленной сборки.
		/// </summary>
		public DateTime InstalledProductDate { get; set; }

		/// <summary>
		/// Размер загрузки в байтах.
		/// </summary>
		public long DownloadSize { get; set; }

		/// <summary>
		/// Есть обновления файлов продукта.
		/// </summary>
		public bool HasProductFileSystemUpdates { get; set; }

		/// <summary>
		/// Есть скрипты изменений базы данных.
		/// </summary>
		public bool HasProductDataBaseUpdates { get; set; }

		/// <summary>
		/// Есть обновления внешних модулей.
		/// </summary>
		public bool HasPluginsUpdates { get; set; }

		/// <summary>
		/// Есть обновления папки распространения.
		/// </summary>
		public bool HasDistributionUpdates { get; set; }

		/// <summary>
		/// История изменений.
		/// </summary>
		public string Changelog { get; set; }

		/// <summary>
		/// Предупреждения: записи "версия (сборка)&amp;сообщение&amp;ссылка", разделенные '|'.
		/// </summary>
		public string WarningMessages { get; set; }

		/// <summary>
		/// Пользователь решает, делать ли резервную копию базы данных.
		/// </summary>
		public bool DataBaseBackupDemand { get; set; }
	}

	/// <summary>
	/// Ход загрузки обновления (<see cref="Control.IpcCommand.DownloadProgress"/>).
	/// </summary>
	public class DownloadProgressResponse : Response
	{
		/// <summary>
		/// Загружаемый файл.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Загружено байт.
		/// </summary>
		public long DownloadedBytes { get; set; }

		/// <summary>
		/// Всего байт.
		/// </summary>
		public long TotalBytes { get; set; }

		/// <summary>
		/// Скорость, байт/с.
		/// </summary>
		public int Speed { get; set; }
	}

	/// <summary>
	/// Ход установки обновления (<see cref="Control.IpcCommand.InstallProgress"/>).
	/// </summary>
	public class InstallProgressResponse : Response
	{
		/// <summary>
		/// Выполняемое действие.
		/// </summary>
		public Core.UpdateInstallerAction Action { get; set; }

		/// <summary>
		/// Ход действия, %.
		/// </summary>
		public int Progress { get; set; }
	}
}
