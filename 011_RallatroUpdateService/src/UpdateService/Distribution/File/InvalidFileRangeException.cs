namespace Rallatro.UpdateService.Distribution
{
    ///<summary>
    /// Представляет ошибку что диапазон задан некорректно.
    ///</summary>
    internal class InvalidFileRangeException : System.Exception
    {
        /// <summary>
        /// Fixed message only; the rejected range is not included.
        /// </summary>
        public InvalidFileRangeException()
            : base("Диапазон задан неверно.")
        {
        }
    }
}
