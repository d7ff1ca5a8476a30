namespace Rallatro.UpdateService.Distribution
{
    /// <summary>
    /// Представляет исключение ситуации, когда файл не найден.
    /// </summary>
    internal class FileNotFoundException : System.Exception
    {
        /// <summary>
        /// This is a different type from System.IO.FileNotFoundException. It carries only a fixed
        /// message and no file name.
        /// </summary>
        public FileNotFoundException()
            : base("Файл не найден.")
        {
        }
    }
}
