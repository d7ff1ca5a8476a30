/*
 * Serves two IPC commands that both use the newest *.zip archive in the Backup folder under the
 * product root, chosen by last write time; with no folder or no archive they return
 * BackupNotFound. HandleFind reports the version, build and date taken from that archive's name.
 * Handle stops the product's services and client process, restores the archive into the root
 * directory, and then restarts them.
 */
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Commands.Responses;
using Rallatro.UpdateService.Core;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Rallatro.UpdateService
{
	internal static class RestoreBackupHandler
	{
		private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

		internal static IResponse HandleFind()
		{
			_logger.Info("Поиск резервной копии.");

			var productInfo = InstalledProduct.GatherInformation();
			var file = FindBackup(productInfo);

			if (file == null)
			{
				return new Response(UpdateEngineErrorCode.BackupNotFound, "Резервная копия отсутствует.", null);
			}

			// A null result means the archive name has no readable version, so no partial
			// description is built.
			var backupDate = UpdateBackupper.GetVersionFromFileName(file);
			if (backupDate == null)
			{
				return new Response(UpdateEngineErrorCode.BackupNotFound, "Неизвестный формат резервной копии.", null);
			}
			return new BackupInfoResponse
			{
				BackupInfo = $"{backupDate.Version} (сборка {backupDate.Build}) от {backupDate.Date.ToShortDateString()}",
			};
		}

		internal static Response Handle()
		{
			_logger.Info("Восстанавливаем резервую копию системы.");

			var productInfo = InstalledProduct.GatherInformation();
			string file = FindBackup(productInfo);

			if (file == null)
			{
				string message = "Не найдена резервная копия.";
				_logger.Warn(message);

				return new Response(UpdateEngineErrorCode.BackupNotFound, message, null);
			}
			// Exceptions from Restore are not caught here, so a failed restore propagates instead
			// of returning Success.
			Restore(productInfo.RootDirectory, file);

			return new Response(UpdateEngineErrorCode.Success, string.Empty, null);
		}

		private static string FindBackup(InstalledProduct productInfo)
		{
			var backupDir = new DirectoryInfo(Path.Combine(productInfo.RootDirectory, "Backup"));
			if (!backupDir.Exists)
				return null;

			return FindLatestBackup(backupDir.GetFiles("*.zip"));
		}

		private static string FindLatestBackup(IEnumerable<FileInfo> backupFiles)
		{
			if (!backupFiles.Any())
				return null;

			// Ordering uses the file time, not the version in the name, so a recently rewritten
			// older archive is picked first.
			return backupFiles
				.OrderByDescending(x => x.LastWriteTimeUtc)
				.FirstOrDefault()?
				.FullName;
		}

		private static void Restore(string rootDir, string backupFile)
		{
			var shutdown = new AppShutdownManager();
			shutdown.Services.AddRange(new[] { "RallatroServer", "RallatroPollService" });
			shutdown.Processes.AddRange(new[] { "Rallatro.Client.exe" });

			_logger.Info("Остановка процессов");
			// Services and the client process are stopped before extraction so the files being
			// replaced are not in use.
			shutdown.Shutdown();

			try
			{
				UpdateBackupper.RestoreBackup(rootDir, backupFile);
			}
			finally
			{
				// This runs in finally, so the stopped processes come back even when the restore
				// throws.
				_logger.Info("Перезапуск процессов");
				shutdown.Restart(false);
			}
		}
	}
}
