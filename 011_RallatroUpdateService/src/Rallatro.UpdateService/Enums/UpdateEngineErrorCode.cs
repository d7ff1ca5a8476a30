using System.ComponentModel;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Код результата операции службы обновления. Передается клиенту службы в ответах на команды.
	/// </summary>
	public enum UpdateEngineErrorCode
	{
		/// <summary>
		/// Операция выполнена успешно.
		/// </summary>
		[Description("Успешно")]
		Success = 0,

		/// <summary>
		/// При выполнении операции произошла ошибка.
		/// </summary>
		[Description("Ошибка")]
		ErrorOccurred = 1,

		/// <summary>
		/// Операция невозможна в текущем состоянии службы.
		/// </summary>
		[Description("Недопустимая операция")]
		InvalidOperation = 2,

		/// <summary>
		/// Необработанное исключение.
		/// </summary>
		[Description("Необработанное исключение")]
		UnhandledException = 3,

		/// <summary>
		/// Требуется перезагрузка компьютера.
		/// </summary>
		[Description("Требуется перезагрузка")]
		RebootRequired = 4,

		/// <summary>
		/// Нет источников обновлений.
		/// </summary>
		[Description("Нет источников обновлений")]
		NoUpdateSources = 5,

		/// <summary>
		/// Конфигурация компьютера не удовлетворяет системным требованиям.
		/// </summary>
		[Description("Системные требования не выполнены")]
		SystemRequirementsNotMet = 6,

		/// <summary>
		/// Лицензия или подписка не позволяет загрузить обновление.
		/// </summary>
		[Description("Недействительная подписка")]
		InvalidSubscription = 7,

		/// <summary>
		/// Операция отменена пользователем.
		/// </summary>
		[Description("Отменено пользователем")]
		UserCancelled = 8,

		/// <summary>
		/// Резервная копия не найдена.
		/// </summary>
		[Description("Резервная копия не найдена")]
		BackupNotFound = 9,
	}
}
