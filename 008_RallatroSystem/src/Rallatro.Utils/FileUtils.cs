using System;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Security;
using System.Text.RegularExpressions;

namespace Rallatro.Utils
{
    /// <summary>
    /// Содержит вспомогательные методы для работы с файлами.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Определяет совпадают ли два заданных пути к файлу без учета регистра символов.
        /// </summary>
        /// <param name="pathX">Первый путь к файлу.</param>
        /// <param name="pathY">Второй путь к файлу.</param>
        /// <returns><b>True</b> если пути совпадают, иначе <b>False</b>.</returns>
        public static bool IsTwoPathsEquals(string pathX, string pathY) {
            // GetFullPath resolves relative paths against the current directory, and trailing
            // separators are trimmed. So "C:\Data\" and "c:\data" compare equal.
            string path1 = Path.GetFullPath(pathX).TrimEnd(Path.DirectorySeparatorChar);
            string path2 = Path.GetFullPath(pathY).TrimEnd(Path.DirectorySeparatorChar);
            return String.Compare(path1, path2, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Удаляет из указанного имени файла знаки, которые недопустимы для файловых систем.
        /// </summary>
        /// <param name="fileName">Имя файла, из которого необходимо удалить все недопустимые знаки.</param>
        /// <returns>Строка, эквивалентная заданному имени файла, без знаков, которые недопустимы для файловых систем.</returns>
        public static string RemoveInvalidFileNameCharacters(string fileName) {
            // Removes \ / : * ? " < > | only, so "a:b?.txt" becomes "ab.txt". Other characters,
            // such as control characters, are kept.
            string pattern = @"[\\/:*?""<>|]"; //Url Encode ignored char             
            return Regex.Replace(fileName, pattern, String.Empty);
        }

        /// <summary>
        /// Корректирует текущую рабочую директорию в случае, если она не существует.
        /// </summary>
        public static void CorrectCurrentDirectory()
        {
            // Runs only when the current directory no longer exists; otherwise nothing changes.
            if (!Directory.Exists(Environment.CurrentDirectory))
            {
                // GetEntryAssembly returns null when managed code is started from unmanaged code,
                // so the executing assembly is used instead. Location is empty for assemblies
                // loaded from bytes, which leads to the system folder.
                Assembly asm = Assembly.GetEntryAssembly();
                if (asm == null) {
                    asm = Assembly.GetExecutingAssembly();
                }
                string newDir;
                if (asm.Location.Length != 0) {//Есть директория находжения exe-файла
                    newDir = Path.GetDirectoryName(asm.Location);
                }
                else {//Директория не определена
                    newDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
                }
                try {
                    Environment.CurrentDirectory = newDir;
                }
                catch (Exception ex) {
                    // IOException and SecurityException are wrapped with the target path in the
                    // message. Any other exception is rethrown with its stack intact.
                    if (ex is IOException || ex is SecurityException) {
                        throw new IOException(String.Format("Не удалось сменить текущую директорию на '{0}'.", newDir), ex);
                    }
                    else {
                        throw;
                    }
                }
            }
        }
    }
}
