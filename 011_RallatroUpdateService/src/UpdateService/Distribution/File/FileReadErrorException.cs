namespace Rallatro.UpdateService.Distribution
{
    /// <summary>
    /// Представляет исключение ситуации, когда ошибка чтения файла.
    /// </summary>
    internal class FileReadErrorException : System.Exception
    {
        /// <summary>
        /// Fixed message only; no file details or inner exception are kept.
        /// </summary>
        public FileReadErrorException()
            : base("Ошибка чтения файла.")
        {
        }
    }
}
