using System.ComponentModel;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Состояние системы обновления. Описание состояния выводится в сообщениях как название выполняемой работы.
	/// </summary>
	internal enum UpdateEngineState
	{
		/// <summary>
		/// Готова к проверке обновлений.
		/// </summary>
		[Description("Ожидание команды")]
		Ready = 0,

		/// <summary>
		/// Выполняется проверка обновлений.
		/// </summary>
		[Description("Проверка обновлений")]
		CheckingUpdates,

		/// <summary>
		/// Обновления найдены.
		/// </summary>
		[Description("Ожидание загрузки найденных обновлений")]
		UpdatesFound,

		/// <summary>
		/// Выполняется загрузка обновлений.
		/// </summary>
		[Description("Загрузка обновлений")]
		Downloading,

		/// <summary>
		/// Обновления загружены.
		/// </summary>
		[Description("Ожидание установки загруженных обновлений")]
		DownloadComplete,

		/// <summary>
		/// Выполняется установка обновлений.
		/// </summary>
		[Description("Установка обновлений")]
		Installing,

		/// <summary>
		/// Выполняется самообновление.
		/// </summary>
		[Description("Самообновление")]
		SelfUpdating,

		/// <summary>
		/// Требуется перезагрузка компьютера.
		/// </summary>
		[Description("Ожидание перезагрузки компьютера")]
		RebootPending,

		/// <summary>
		/// Служба остановлена.
		/// </summary>
		[Description("Остановка службы")]
		Stopped,
	}
}
