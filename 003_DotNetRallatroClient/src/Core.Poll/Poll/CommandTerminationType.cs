namespace Rallatro.Poll
{
    /// <summary>
    /// Символ(ы), которым завершается команда.
    /// </summary>
    public enum CommandTerminationType : byte
    {
        /// <summary>
        /// Нет (значение по умолчанию).
        /// </summary>
        None = 0,

        /// <summary>
        /// Возврат каретки.
        /// </summary>
        CR = 1,

        /// <summary>
        /// Возврат каретки/перевод строки.
        /// </summary>
        CRLF = 2,

        /// <summary>
        /// Перевод строки.
        /// </summary>
        LF = 3,

        /// <summary>
        /// Табуляция.
        /// </summary>
        TAB = 4
    }
}
