/*
 * Results of starting a manual poll, each with a Description holding its Russian message text.
 */
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    ///     Результат запуска ручного опроса.
    /// </summary>
    public enum PollManualStartResult
    {
        [Description("Опрос успешно запущен")]
        Success,
        [Description("Нет активированных портов опроса.")]
        NoActivePort,
        [Description("Нет свободного порта опроса.")]
        NoFreePort,
        /// <summary>
        /// Value 4 is set explicitly, so no member has 3; the following members continue as 5, 6
        /// and 7.
        /// </summary>
        [Description("Выбранное подключение не существует.")]
        ConnectionDoesNotExists = 4,
        [Description("Порт опроса не настроен в свойствах подключения.")]
        PortIsNotSpecified,
        [Description("Отсутствует разрешение на использование любого порта опроса.")]
        AnyPortIsNotAllowed,
        [Description("Подключение занято.")]
        ConnectionBusy
    }
}
