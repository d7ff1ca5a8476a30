namespace Rallatro.Interop
{
    /// <summary>
    /// Состояние блокировки объекта для редактирования.
    /// </summary>
    public enum LockStatus
    {
        /// <summary>
        /// Объект заблокирован текущим пользователем.
        /// </summary>
        Locked = 0,

        /// <summary>
        /// Объект заблокирован другим пользователем.
        /// </summary>
        LockedByOther = 1,

        /// <summary>
        /// Блокировка снята.
        /// </summary>
        Unlocked = 2,
    }
}
