/*
 * Serves update files from a folder on disk, laid out as one subfolder per processor architecture
 * under Root. Every file request goes through the architecture-aware MapPath, which rejects empty
 * and rooted paths before combining with Root. The work is synchronous, and results are returned
 * as completed tasks to fit the async contract of the base class. I/O and access errors are
 * rethrown as UpdateException.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Источник обновлений в виде папки на диске
	/// </summary>
	internal class UpdateSourceDirectory : UpdateSource
	{
		public string Root { get; private set; } //Корневая папка

		/// <summary>
		/// Конструктор
		/// <param name="directory">Корневая папка</param>
		/// </summary>
		public UpdateSourceDirectory(string directory)
		{
			if (directory == null) throw new ArgumentNullException("directory");
			// Whitespace-only paths are rejected too, while the stored Root keeps the string
			// exactly as given.
			if (directory.Trim().Length == 0) throw new ArgumentException("Директория задана неверно.", "directory");
			Root = directory;
		}

		public override Task CheckAvailability()
		{
			// Directory.Exists also reports false when the folder can't be accessed, so both cases
			// become SourceUnavailableException.
			if (!Directory.Exists(Root))
				throw new SourceUnavailableException("Папка не существует или отсутствует доступ.");
			
			return Task.CompletedTask;
		}

		public override Task<byte[]> ReadFile(ProcessorArchitectureType processorArchitecture, string fileName)
		{
			if (fileName == null) throw new ArgumentNullException("fileName");

			string path = MapPath(processorArchitecture, fileName);

			try
			{
				return Task.FromResult(File.ReadAllBytes(path));
			}
			catch (Exception exception)
			{
				// Only I/O and access errors are translated; other exceptions rethrow with their
				// original stack.
				if (exception is IOException || exception is UnauthorizedAccessException) throw new UpdateException(exception.Message);
				throw;
			}
		}

        public override Task DownloadFile(ProcessorArchitectureType processorArchitecture, string fileName, string destFileName, DownloadProgressCallback downloadProgressCallback)
        {
	        if (fileName == null) throw new ArgumentNullException("fileName");
	        if (destFileName == null) throw new ArgumentNullException("destFileName");

	        string path = MapPath(processorArchitecture, fileName);

	        // Checked before copying so a missing file gives this message rather than an
	        // IOException text.
	        if (!File.Exists(path)) throw new UpdateException("Файл отсутствует в источнике.");

	        long fileSize;

	        // Копируем файл
	        try
	        {
		        var file = new FileInfo(path);
		        fileSize = file.Length;
		        file.CopyTo(destFileName, overwrite: true);
	        }
	        catch (Exception exception)
	        {
		        if (exception is IOException || exception is UnauthorizedAccessException) throw new UpdateException(exception.Message);
		        throw;
	        }

            // Progress is reported once, after the whole copy, with the file's full size. A cancel
            // request then throws UserCancelledException with the copied file already in place.
            if (downloadProgressCallback != null)
            {
	            // Вызов обработчика прогресса
	            var eventArgs = new DownloadProgressEventArgs(fileSize);
                downloadProgressCallback(eventArgs);
                if (eventArgs.Cancel) throw new UserCancelledException();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Получает полный путь до файла, доступного в источнике
        /// </summary>
        /// <param name="path">Путь относительно корневой папки источника.</param>
        private string MapPath(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Length == 0) throw new ArgumentException("Путь не может быть пустым.", "path"); 
            // Also catches rooted input coming through the architecture overload. Path.Combine
            // returns its second argument when that is rooted, so '<architecture>' plus an
            // absolute path yields the absolute path and fails here.
            if (Path.IsPathRooted(path)) throw new ArgumentException("Путь должен быть относительным.", "path");
            return Path.Combine(Root, path);
        }

        /// <summary>
        /// Получает полный путь до файла, доступного в источнике
        /// </summary>
        /// <param name="processorArchitecture">Разрядность процессора, под который требуется найти файл</param>
        /// <param name="path">Путь относительно папки разрядности в источнике.</param>
        private string MapPath(ProcessorArchitectureType processorArchitecture, string path)
        {
            return MapPath(Path.Combine(processorArchitecture.ToString(), path));
        }

        public override string ToString()
        {
            return Root;
        }
    }
}
