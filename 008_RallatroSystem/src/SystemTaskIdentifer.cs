namespace Rallatro.Common
{
    /// <summary>
    /// Идентификатор системных задач
    /// </summary>
    public enum SystemTaskIdentifer 
	{
		/// <summary>
		/// Идентификатор не задан
		/// </summary>
        None = 0 ,

		/// <summary>
		/// Уведомление о событиях
		/// </summary>
        NotifyIncident = 1,

		/// <summary>
		/// Уведомление о состоянии системы
		/// </summary>
        NotifySystemState = 2,

        /// <summary>
        /// Получение обновлений с сервера ЛЭРС УЧЕТ
        /// </summary>
        CheckForUpdates = 3,

        /// <summary>
        /// Сохранение резервной копии БД
        /// </summary>
        BackupDatabase = 4
    }
}
