/*
 * Makes and restores a zip backup of a fixed set of application folders under a root directory.
 * Backup copies each existing folder into a fresh temporary directory and zips it into
 * root\Backup. The archive name encodes build date, build number and version, and every other zip
 * there is then deleted, so only the newest backup remains. RestoreBackup reads the version back
 * from that name through GetVersionFromFileName, removes the same folders, extracts the archive
 * over the root and records the restored version. The name format written by Backup and the
 * pattern parsed here must therefore stay in step.
 */
using NLog;
using System;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Rallatro.UpdateService.Core
{
    public static class UpdateBackupper
    {
        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        private const string BackupFileDateFormat = "yyyy-MM-dd_HH-mm-ss";

        /// <summary>
        /// Folders relative to the root that are backed up and, on restore, deleted before
        /// extraction; they become the top-level entries of the archive.
        /// </summary>
        private static readonly string[] _pathsToBackup = new string[]
        {
            "Server",
            "Client",
            "PollService"
        };

		public static string Backup(string rootDirectory, DateTime buildDate, string version, long buildNumber)
        {
            _logger.Info("Создаётся резервная копия файлов системы.");

			string date = buildDate.ToString(BackupFileDateFormat);
            // For example, build number 42 and version '1.2' give '<date>.42.1.2.zip', where
            // <date> follows BackupFileDateFormat. GetVersionFromFileName expects exactly this
            // layout.
            string file = $"{date}.{buildNumber}.{version}.zip";

            string backupDirectory = Path.Combine(rootDirectory, "Backup");
            string backupFile = Path.Combine(backupDirectory, file);

            // Убеждаемся, что папка для бекапов существует
            if (!Directory.Exists(backupDirectory)) Directory.CreateDirectory(backupDirectory);

            // Удаляем файл с таким же именем, если он существует
            if (File.Exists(backupFile)) File.Delete(backupFile);


            // Yields the same full path as backupFile. CleanBackupDir compares paths as plain
            // strings, and this form matches what Directory.GetFiles(backupDirectory) returns, so
            // the new archive is the one kept.
            file = Path.Combine(rootDirectory, "Backup", file);

            // A GUID-named folder under the system temp path, new on each call, so the archive
            // holds only what this call copied.
            string tempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            // Копируем файлы во временную папку
            foreach (string path in _pathsToBackup)
            {
                string directory = Path.Combine(rootDirectory, path);
                if (Directory.Exists(directory)) Copy(directory, Path.Combine(tempDirectory, path));
            }

			// Сжимаем
            ZipFile.CreateFromDirectory(tempDirectory, file);

			// Очищаем папку для бекапов от устаревших файлов
			CleanBackupDir(backupDirectory, file);

			Directory.Delete(tempDirectory, true);

			return file;
        }

        /// <summary>
        /// Очищает папку для бекапов от устаревших файлов
        /// </summary>
        /// <param name="backupDir">Папка для бекапов</param>
        /// <param name="fileToLeave">Файл, который необходимо оставить</param>
		private static void CleanBackupDir(string backupDir, string fileToLeave)
        {
			// Deletes every zip in the folder except the one just made. A file that can't be
			// deleted is logged as a warning and the loop goes on.
			foreach (string zipFile in Directory.GetFiles(backupDir, "*.zip"))
            {
	            try
	            {
		            if (zipFile != fileToLeave) File.Delete(zipFile);
	            }
	            catch (Exception exception)
	            {
		            _logger.Warn("Не удалось удалить файл " + zipFile + ". " + exception.Message + ".");
				}
            }
        }

		/// <summary>
		/// Recursive copy of files, then subfolders. Targets lie inside a fresh temp folder, so
		/// File.Copy without overwrite meets no existing files.
		/// </summary>
		private static void Copy(string sourceDir, string targetDir)
        {
            Directory.CreateDirectory(targetDir);

            foreach (string sourceFile in Directory.GetFiles(sourceDir))
            {
                File.Copy(sourceFile, Path.Combine(targetDir, Path.GetFileName(sourceFile)));
            }

            foreach (string sourceSubDir in Directory.GetDirectories(sourceDir))
            {
                Copy(sourceSubDir, Path.Combine(targetDir, Path.GetFileName(sourceSubDir)));
            }
        }

        public static void RestoreBackup(string rootDir, string backupFile)
        {
            _logger.Info("Восстанавливается резервная копия '" + backupFile + "'");

	        // Извлекаем информацию о файле
	        var version = GetVersionFromFileName(backupFile) ?? throw new UpdateException("Неверный формат имени файла с резервной копией: '" + backupFile + "'.");

            //Сначала нужно удалить специфичные папки и скопировать
            foreach (string path in _pathsToBackup)
            {
                // The backup name has already been parsed at this point, so a malformed name
                // aborts the restore before any folder is deleted.
                string directory = Path.Combine(rootDir, path);
                if (Directory.Exists(directory)) Directory.Delete(directory, true);
            }

            // Archive entries start with the folder names, so extracting into the root puts each
            // folder back in its place.
            ZipFile.ExtractToDirectory(backupFile, rootDir);

            // Recorded only after extraction returns; a failing extract throws first and the
            // version is not updated.
            InstalledProduct.SetVersion(version);
		}

        /// <summary>
        /// Из имени файла извлекает дату сборки, номер и версию
        /// </summary>
        /// <param name="fileName">Файл в виде yyyy-MM-dd_HH-mm-ss.BuildNumber.Version.zip</param>
        /// <returns>Информация о версии</returns>
        public static VersionInfo GetVersionFromFileName(string fileName)
        {
            fileName = Path.GetFileNameWithoutExtension(fileName);
			
            // The date group must match the fixed digit layout of BackupFileDateFormat, and the
            // build number is digits only. The version takes the greedy rest, so dots inside it
            // survive: '<date>.42.1.2.3' gives build 42 and version '1.2.3'. No match returns
            // null.
            var regEx = new Regex(@"(?<buildDate>\d\d\d\d-\d\d-\d\d_\d\d-\d\d\-\d\d)\.(?<buildNumber>[0-9]+)\.(?<version>.+)");
            var match = regEx.Match(fileName);
            if (!match.Success) return null;

			DateTime buildDate = DateTime.ParseExact(match.Groups["buildDate"].Value, BackupFileDateFormat, CultureInfo.InvariantCulture);
            long buildNumber = long.Parse(match.Groups["buildNumber"].Value);
            string version = match.Groups["version"].Value;

            return new VersionInfo((int) buildNumber, version, buildDate);
        }

    }
}
