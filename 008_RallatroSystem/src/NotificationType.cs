namespace Rallatro
{
    /// <summary>
    /// Типы хинтов.
    /// </summary>
    public enum NotificationType
    {
        /// <summary>
        /// Хинт пустой
        /// </summary>
        None = 0,

        /// <summary>
        /// Доступна новая версия c официального сайта.
        /// </summary>
        NewVersionAvailable = 1,
        
        /// <summary>
        /// Истек срок действия обновленй программы
        /// </summary>
        UpdateSubscriptionExpired = 2,

        /// <summary>
        /// Анонс
        /// </summary>
        Announcement = 3,

        /// <summary>
        /// Требуется поверка оборудования
        /// </summary>
        EquipmentCalibrationRequired = 4,


        /// <summary>
        /// Назначены работы
        /// </summary>
        NodeJobAssigned = 5
    }
}
