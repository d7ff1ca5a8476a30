/*
 * Task types for a dispatcher, stored as a byte, so every value has to stay within 0 to 255.
 */
using System.ComponentModel;

namespace Rallatro.Common
{
    /// <summary>
    ///     Тип задачи для диспетчера.
    /// </summary>
    public enum TaskType : byte
    {
        None,
        /// <summary>
        /// Set to 3, leaving 1 and 2 unused; each following member counts up by one, so
        /// CheckForUpdates is 4 and BackupDatabase is 5, the same numbers SystemTaskIdentifer uses.
        /// </summary>
        ReportGenerating = 3,
        CheckForUpdates,
        BackupDatabase,
        NotifyEquipmentCalibration,
        NotifyJobDueDate,
        RallatroRss,
        DiagDevicePollStatus,
        CollectTelemetry,
        NotifyAdmissionDeadline,
        NotifySqlExpressSpace,
        BackupPoll,
        ProcessGeneratedReports,
        NightlyMaintenance,
        RestoreTariffMinutes,
        DatabaseIndexMaintenance,
        IncidentAutoClose,
        Export,
        DeleteTemporaryFiles,
        DatabaseMaintenance,
        CorrectAutoPollStartDate,
        SynchronizeArshin,
        UpdateEffectiveAllowedObjects,
        /// <summary>
        /// Only the last four members carry a Description; the list ends with ResetPollQueue at 28,
        /// and inserting a member earlier shifts every later value.
        /// </summary>
        [Description("Обновление коэффициентов трансформации")]
        UpdateTransformationRatiosTask,
        [Description("Диагностика потребления помещений")]
        DiagRoomConsumption,
        [Description("Диагностика баланса источника")]
        DiagSourceBalance,
        [Description("Сброс очереди опроса")]
        ResetPollQueue
    }
}
