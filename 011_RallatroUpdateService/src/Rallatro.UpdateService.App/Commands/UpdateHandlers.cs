/*
 * Turns update-service commands into calls on one UpdateEngine and maps each engine result into an
 * IResponse for the client. Checking builds a CheckUpdatesResponse whose details are filled only
 * when the result is not an error. Self-update, download and install answer with a plain Response
 * that carries the result's code, message and link. Download and install also pass a callback that
 * sends each progress event through Ipc, so progress messages go out while the command is still
 * pending and the final response follows when the engine finishes.
 */
using System;
using System.Threading.Tasks;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Commands.Responses;
using Rallatro.UpdateService.Control;
using Rallatro.UpdateService.Core;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Обрабатывает команду проверки обновлений.
	/// </summary>
	internal class CheckForUpdatesHandler
	{
		private readonly UpdateEngine engine;

		public CheckForUpdatesHandler(UpdateEngine engine)
		{
			this.engine = engine ?? throw new ArgumentNullException(nameof(engine));
		}

		/// <summary>
		/// Проверяет наличие обновлений и возвращает сведения о найденном обновлении.
		/// </summary>
		public async Task<IResponse> Handle(ISession session, CheckUpdatesRequest request)
		{
			// An empty UpdateSource is passed as null, so the engine gets the same argument
			// whether the client sent an empty string or nothing.
			var result = await engine.CheckForUpdates(string.IsNullOrEmpty(request.UpdateSource) ? null : request.UpdateSource);
			var response = new CheckUpdatesResponse
			{
				ErrorCode = result.ErrorCode,
				ErrorMessage = result.ErrorMessage,
				ErrorLink = result.ErrorLink,
			};
			// On error only the code, message and link are set, and CheckResult and
			// InstalledProductVersion are not read at all.
			if (result.IsError)
				return response;

			// The check code is sent as a plain int, matching the property bag, which carries
			// values as numbers.
			response.Result = (int)result.CheckResult.Code;
			response.InstalledProductVersion = result.InstalledProductVersion.Version;
			response.InstalledProductBuild = result.InstalledProductVersion.Build;
			response.InstalledProductDate = result.InstalledProductVersion.Date;

			// Only the two result kinds below add fields; any other check result sends just the
			// code and the installed version.
			if (result.CheckResult is CheckResultSelfUpdateRequired selfUpdate)
			{
				// The updater version is sent as text through ToString.
				response.UpdaterVersion = selfUpdate.UpdaterVersion.ToString();
			}
			else if (result.CheckResult is CheckResultProductUpdateAvailable update)
			{
				var info = update.UpdateInformation;
				response.Version = info.Version.Version;
				response.Build = info.Version.Build;
				response.Date = info.Version.Date;
				response.DownloadSize = info.DownloadList.TotalSize;
				response.HasProductFileSystemUpdates = info.ProductUpdate.HasFileSystemUpdates;
				response.HasProductDataBaseUpdates = info.ProductUpdate.HasDataBaseUpdates;
				// Plugin and distribution parts may be null, and a null part counts as having no
				// updates.
				response.HasPluginsUpdates = info.PluginsUpdate != null && info.PluginsUpdate.HasUpdates;
				response.HasDistributionUpdates = info.DistributonUpdate != null && info.DistributonUpdate.HasUpdates;
				response.Changelog = info.Changelog;
				response.WarningMessages = info.WarningMessages;
				response.DataBaseBackupDemand = update.DataBaseBackupDemand;
			}
			return response;
		}
	}

	/// <summary>
	/// Обрабатывает команду установки самообновления.
	/// </summary>
	internal static class InstallSelfUpdateHandler
	{
		/// <summary>
		/// Запускает установщик самообновления; ответ приходит после его запуска.
		/// </summary>
		public static async Task<IResponse> Handle(UpdateEngine engine, InstallSelfUpdateRequest request)
		{
			var result = await engine.InstallSelfUpdate();
			return new Response(result.ErrorCode, result.ErrorMessage, result.ErrorLink);
		}
	}

	/// <summary>
	/// Обрабатывает команду загрузки обновления и рассылает клиентам ход загрузки.
	/// </summary>
	internal static class DownloadUpdatesHandler
	{
		public static async Task<IResponse> Handle(UpdateEngine engine, Ipc ipc)
		{
			// The lambda runs for each progress event the engine raises and broadcasts a
			// DownloadProgressResponse without waiting for this command to end.
			var result = await engine.DownloadUpdate((sender, e) =>
				ipc.BroadcastCommand(IpcCommand.DownloadProgress, new DownloadProgressResponse
				{
					FileName = e.FileName,
					DownloadedBytes = e.DownloadedBytes,
					TotalBytes = e.TotalBytes,
					Speed = e.Speed,
				}));
			return new Response(result.ErrorCode, result.ErrorMessage, result.ErrorLink);
		}
	}

	/// <summary>
	/// Обрабатывает команду установки обновления и рассылает клиентам ход установки.
	/// </summary>
	internal static class InstallHandler
	{
		public static async Task<IResponse> Handle(UpdateEngine engine, Ipc ipc, InstallUpdateRequest request)
		{
			// Task.Run moves the install call off the caller's thread, and the request's
			// BackupDataBase flag goes straight to the engine.
			var result = await Task.Run(() => engine.InstallProductUpdate((sender, e) =>
				ipc.BroadcastCommand(IpcCommand.InstallProgress, new InstallProgressResponse
				{
					Action = e.CurrentAction,
					Progress = e.Progress,
				}), request.BackupDataBase));
			return new Response(result.ErrorCode, result.ErrorMessage, result.ErrorLink);
		}
	}
}
