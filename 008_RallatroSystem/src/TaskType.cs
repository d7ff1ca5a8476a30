namespace Rallatro.Common
{
    /// <summary>
    /// Тип задачи.
    /// </summary>
    public enum TaskType 
    {
        /// <summary>
        /// Тип не задан.
        /// </summary>
        None = 0,

        /// <summary>
        /// Осбщение о событиях.
        /// </summary>
        NotifyIncident = 1,

        /// <summary>
        /// Осбщение о состоянии системы.
        /// </summary>
        NotifySystemState = 2,

        /// <summary>
        /// Формирование отчета.
        /// </summary>
        ReportGenerating = 3,

        /// <summary>
        /// Получение обновлений с сервера ЛЭРС УЧЕТ
        /// </summary>
        CheckForUpdates = 4,

        /// <summary>
        /// Резервное копирвание базы данных
        /// </summary>
        BackupDatabase = 5,

        /// <summary>
        /// Напоминания о поверке средств измерений.
        /// </summary>
        NotifyEquipmentCalibration = 6

    }
}
