namespace Rallatro.UpdateService.Distribution
{
    /// <summary>
    /// Представляет ошибку что путь к файлу некорректен.
    /// </summary>
    internal class InvalidPathException : System.Exception
    {
        /// <summary>
        /// Fixed message only; the rejected path is not included.
        /// </summary>
        public InvalidPathException()
            : base("Неверный путь.")
        {
        }
    }
}
