namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Результат работы окна обновления, который обрабатывает <see cref="Program"/> после его закрытия.
    /// </summary>
    public enum UpdateResult
    {
        /// <summary>
        /// Окно закрыто, дальнейших действий не требуется.
        /// </summary>
        None = 0,

        /// <summary>
        /// Установлено самообновление: агент нужно перезапустить, чтобы продолжить обновление.
        /// </summary>
        SelfRestartRequired,
    }

    /// <summary>
    /// Результат автоматического обновления (<see cref="AutoUpdater"/>); он же код выхода агента с параметром /auto.
    /// </summary>
    public enum AutoUpdateError
    {
        /// <summary>
        /// Обновление выполнено или не требуется.
        /// </summary>
        None = 0,

        /// <summary>
        /// При обновлении произошла ошибка.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Истекло время ожидания окончания обновления.
        /// </summary>
        Timeout = 2,

        /// <summary>
        /// Нет доступа к службе обновления.
        /// </summary>
        AccessDenied = 3,
    }
}
