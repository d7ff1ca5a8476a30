using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    /// Результат запуска задачи на опрос.
    /// </summary>
    public enum PollManualStartResult
	{
		/// <summary>
		/// Опрос успешно запущен.
		/// </summary>
        [DescriptionAttribute("Опрос успешно запущен")]
        Success=0,

		/// <summary>
		/// В системе отсутствует активный порт опроса.
		/// </summary>
        [DescriptionAttribute("Нет активированных портов опроса.")]
        NoActivePort=1,

		/// <summary>
		/// В системе отсутствует свободный порт опроса.
		/// </summary>
        [DescriptionAttribute("Нет свободного порта опроса.")]
        NoFreePort=2,

		/// <summary>
		/// Другая ошибка при старте опроса.
		/// </summary>
        [DescriptionAttribute("Другая ошибка при старте опроса.")]
        OtherError=3,

		/// <summary>
		/// Подключение с указанным идентификатором не существует.
		/// </summary>
        [DescriptionAttribute("Подключение с указанным идентификатором не существует.")]
        ConnectionDoesNotExists =4
	}
}
