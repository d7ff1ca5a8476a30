using System;

namespace Rallatro
{
    /// <summary>
    /// Уровень важности
    /// </summary>
    [Flags]
    public enum Importance
    {
        /// <summary>
        /// Ошибка
        /// </summary>
        Error=1,

        /// <summary>
        /// Внимание
        /// </summary>
        Warn=2,

        /// <summary>
        /// Информационное сообщение
        /// </summary>
        Info=4,

        /// <summary>
        /// Отладочное сообщение
        /// </summary>
        Debug=8,

        /// <summary>
        /// Критическая ошибка
        /// </summary>
        FatalError=16,

        /// <summary>
        /// Все
        /// </summary>
        Any=Error | FatalError | Warn | Info | Debug
    }
}
