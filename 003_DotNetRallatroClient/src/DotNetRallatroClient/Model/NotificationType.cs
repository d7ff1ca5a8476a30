/*
 * Kinds of notification, with None as 0 and every other member pinned to an explicit value from 1
 * to 15 with a Russian display description. Because each value is written out, reordering the
 * lines leaves the numbers unchanged.
 */
using System.ComponentModel;

namespace Rallatro
{
    public enum NotificationType
    {
        None = 0,
        [Description("Доступна новая версия")]
        NewVersionAvailable = 1,

        [Description("Истекла подписка на обновления")]
        UpdateSubscriptionExpired = 2,

        [Description("Объявление")]
        Announcement = 3,

        [Description("Требуется поверка оборудования")]
        EquipmentCalibrationRequired = 4,

        /// <summary>
        /// NodeJobAssigned, NewNodeJobComment, NodeJobDueDateApproaches and CompletedJobReceived
        /// (5, 9, 11, 15) all concern jobs, but their values are not contiguous.
        /// </summary>
        [Description("Назначена работа")]
        NodeJobAssigned = 5,

        [Description("Критическая ошибка")]
        CriticalError = 6,

        [Description("Нештатная ситуация")]
        Incident = 7,

        /// <summary>
        /// Value 8 marks a news feed item.
        /// </summary>
        [Description("Новости OBTEMEX УЧЁТ")]
        RallatroRssNews = 8,

        [Description("Добавлен новый комментарий к работе на объекте учёта")]
        NewNodeJobComment = 9,

        [Description("Системное сообщение")]
        SystemMessage = 10,

        [Description("Приближается дата выполнения работы")]
        NodeJobDueDateApproaches = 11,

        [Description("Заканчивается допуск в эксплуатацию")]
        AdmissionDeadline = 12,

        [Description("Приближается дата окончания временной лицензии")]
        TemporaryLicenseExpiring = 13,

        [Description("Не удалось автоматически сформировать отчёт")]
        ReportAutoGenerationFailed = 14,

        /// <summary>
        /// C# allows the trailing comma after the last member, and it has no effect.
        /// </summary>
        [Description("Получена выполненная работа")]
        CompletedJobReceived = 15,
    }
}
