namespace Rallatro.Interop
{
    /// <summary>
    /// Способ чтения ответа устройства на прямой запрос.
    /// </summary>
    public enum ResponseReadType
    {
        /// <summary>
        /// Ответ не ожидается.
        /// </summary>
        NoResponse = 0,

        /// <summary>
        /// Блок ответа заданной длины.
        /// </summary>
        FixedLengthResponseBlock = 1,

        /// <summary>
        /// До тайм-аута после последнего байта.
        /// </summary>
        LastByteTimeout = 2,
    }
}
