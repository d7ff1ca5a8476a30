using System.ComponentModel;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Код результата проверки обновлений. Передается клиенту службы числом.
	/// </summary>
	internal enum CheckResultCode
	{
		/// <summary>
		/// Обновления отсутствуют.
		/// </summary>
		NoUpdatesFound = 0,

		/// <summary>
		/// Требуется обновить службу обновления.
		/// </summary>
		SelfUpdateRequired = 1,

		/// <summary>
		/// Доступно обновление продукта.
		/// </summary>
		ProductUpdateAvailable = 2,
	}

	/// <summary>
	/// Архитектура процессора, для которой предназначено обновление (папка в источнике и атрибут манифеста).
	/// </summary>
	internal enum ProcessorArchitectureType
	{
		/// <summary>
		/// Не задана.
		/// </summary>
		None = 0,

		/// <summary>
		/// Не зависит от архитектуры.
		/// </summary>
		Neutral,

		/// <summary>
		/// 32-разрядная.
		/// </summary>
		x86,

		/// <summary>
		/// 64-разрядная.
		/// </summary>
		amd64,
	}

	/// <summary>
	/// Вид файла дистрибутива в источнике.
	/// </summary>
	internal enum UpdateDistributionType
	{
		/// <summary>
		/// Файл в исходном виде.
		/// </summary>
		OriginalFile = 0,

		/// <summary>
		/// Файл, сжатый LZMA.
		/// </summary>
		LZMA,
	}

	/// <summary>
	/// Вид устаревшего элемента продукта.
	/// </summary>
	internal enum ObsoleteEntryType
	{
		/// <summary>
		/// Файл.
		/// </summary>
		File = 0,

		/// <summary>
		/// Папка.
		/// </summary>
		Directory,

		/// <summary>
		/// Файлы по маске.
		/// </summary>
		Pattern,
	}

	/// <summary>
	/// Условие обновления файла продукта.
	/// </summary>
	internal enum FileUpdateCondition
	{
		/// <summary>
		/// Только если файла нет.
		/// </summary>
		NotExists = 0,

		/// <summary>
		/// Если отличается версия, размер или содержимое.
		/// </summary>
		NewerVersionOrSizeDifferent,
	}

	/// <summary>
	/// Выполняемое действие установщика обновлений. Передается клиенту службы в ходе установки.
	/// </summary>
	public enum UpdateInstallerAction
	{
		/// <summary>
		/// Резервное копирование системы.
		/// </summary>
		[Description("Резервное копирование системы")]
		SystemBackup = 0,

		/// <summary>
		/// Остановка приложений.
		/// </summary>
		[Description("Остановка приложений")]
		ApplicationsStop,

		/// <summary>
		/// Резервное копирование базы данных.
		/// </summary>
		[Description("Резервное копирование базы данных")]
		DataBaseBackingUp,

		/// <summary>
		/// Обновление базы данных.
		/// </summary>
		[Description("Обновление базы данных")]
		DataBaseUpdating,

		/// <summary>
		/// Обновление файлов.
		/// </summary>
		[Description("Обновление файлов")]
		FileSystemUpdating,

		/// <summary>
		/// Обновление внешних модулей.
		/// </summary>
		[Description("Обновление внешних модулей")]
		PluginsUpdating,

		/// <summary>
		/// Обновление папки распространения.
		/// </summary>
		[Description("Обновление папки распространения")]
		DistributionDirectoryUpdating,

		/// <summary>
		/// Перезапуск приложений.
		/// </summary>
		[Description("Перезапуск приложений")]
		ApplicationsRestart,

		/// <summary>
		/// Установка завершена.
		/// </summary>
		[Description("Установка завершена")]
		Finished,
	}
}
