/*
 * Windows service host that creates the update engine and a named-pipe IPC server on start, routes
 * incoming IPC commands to their handlers, and stops both on stop. A single Settings instance is
 * filled from the registry before the engine and pipe are built and is read again before each
 * update check. Initialization failures are logged and rethrown as ServiceInitializationException,
 * which fails the service start. Start and stop messages go both to the NLog logger and to a
 * custom Windows event log.
 */
using Rallatro.Common;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Commands.Responses;
using Rallatro.UpdateService.Control;
using NLog;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using Rallatro.UpdateService.Core;

namespace Rallatro.UpdateService
{
	public class RallatroUpdateService : ServiceBase
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
		
		private UpdateEngine updateEngine;
		private Ipc ipc;
		private IContainer components;
		private Settings settings = new Settings();

		public RallatroUpdateService()
		{
			// InitializeComponent sets a placeholder name, so the real service name must be
			// assigned after it; the event log source reuses that name.
			this.InitializeComponent();

			this.ServiceName = "RallatroUpdateService";
			// Automatic logging is off because start and stop entries are written to the custom
			// log by WriteEventLogMessage instead.
			this.AutoLog = false;
			this.EventLog.Source = this.ServiceName;
			this.EventLog.Log = "ЛЭРС УЧЕТ";
		}

		/// <summary>
		/// Записывает информационное сообщение в журнал событий Windows.
		/// </summary>
		private void WriteEventLogMessage(string message)
		{
			logger.Info(message);
			// Event log failures are swallowed so logging can never break start or stop; the NLog
			// entry is written first regardless.
			try
			{
				this.EventLog.WriteEntry(message, System.Diagnostics.EventLogEntryType.Information, 1);
			}
			catch { }
		}

		/// <summary>
		/// Записывает сообщение об ошибке в журнал событий Windows.
		/// </summary>
		private void WriteEventLogError(string message)
		{
			logger?.Error(message);

			try
			{
				this.EventLog.WriteEntry(message, System.Diagnostics.EventLogEntryType.Error, 1);
			}
			catch { }
		}

		internal static string LogFileName
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"RALLATRO\Logs\Updater\Rallatro.UpdateService.log");
			}
		}
		
		protected override void OnStart(string[] args)
		{
			// Requests 60000 ms of extra start time before the slow startup work, so the control
			// manager keeps waiting for the start to finish.
			this.RequestAdditionalTime(60000);
			logger.Info($"Версия операционной системы: {Environment.OSVersion} {Rallatro.Utils.OSVersion.GetProcessorArchitecture()}");
			logger.Info($"Версия службы обновления: {InstalledProduct.GetUpdateServiceVersion()} ({InstalledProduct.GetUpdaterProcessorArchitecture()})");
			logger.Info($"Версия среды CLR: " + Environment.Version);

			// Данная версия операционной системы не поддерживается
			if (!Rallatro.Utils.OSVersion.IsGreaterOrEqual(6, 1, 1))
			{
				// The reason is written to the event log before throwing, because the exception
				// alone only marks the start as failed.
				this.WriteEventLogError("Данная версия операционной системы не поддерживается. Для запуска ЛЭРС УЧЕТ требуется Microsoft Windows 7 с пакетом обновления 1 (SP1) или выше.");
				throw new ServiceInitializationException("Данная версия операционной системы не поддерживается.");
			}
			
			logger.Info("Имя компьютера: " + Environment.MachineName);
			logger.Info("Имя текущей учетной записи: " + WindowsIdentity.GetCurrent().Name);
			logger.Info("Папка хранилища данных приложения: " + Settings.GetApplicationDataPath());

			// Удаление временных файлов после обновления.
			Task.Run(new Func<Task>(this.DeleteTemporaryFilesThreadStart));

			// Читаем настройки из реестра.
			this.ReadSettings();

			// Инициализируем системные объекты.

			try
			{
				// The engine gets the same Settings instance that ReadSettings just filled and
				// that later update checks refresh.
				this.updateEngine = new UpdateEngine(settings);
			}
			catch (Exception ex)
			{
				logger.Error(ex.ToString());
				throw new ServiceInitializationException("Ошибка инициализации системы обновления.", ex);
			}

			try
			{
				// AllowNonAdmins takes part in building the pipe's access rules, so settings must
				// be read before this line.
				this.ipc = new Ipc(PipeSecurityInitializer.Initialize(settings.AllowNonAdmins));
				this.ipc.CommandReceived += this.ipc_CommandReceived;
			}
			catch (Exception ex)
			{
				logger.Error(ex.ToString());
				throw new ServiceInitializationException("Ошибка инициализации сервера именованных каналов.", ex);
			}

			this.WriteEventLogMessage("Служба обновления ЛЭРС УЧЕТ успешно запущена.");
		}

		protected override void OnStop()
		{
			// The pipe stops first so that no new commands reach the engine while it shuts down;
			// each stop has its own try, so one failure still lets the other run and the stop
			// message be written.
			try { this.ipc.Stop(); }
			catch (Exception ex)
			{
				logger.Error("Ошибка при остановке контроллера взаимодействия IPC.\r\n" + ex.ToString());
			}

			try { this.updateEngine.Stop(); }
			catch (Exception ex)
			{
				logger.Error("Ошибка при остановке системы обновления.\r\n" + ex.ToString());
			}

			this.WriteEventLogMessage("Служба обновления ЛЭРС УЧЕТ остановлена.");
		}

		/// <summary>
		/// Deserializes the property bag into the request type the command expects and awaits the
		/// matching handler; CancelDownloadProductUpdate and any unknown command both return null.
		/// </summary>
		private async Task<IResponse> ipc_CommandReceived(ISession session, IpcCommand command, PropertyBag param)
		{
			// Проверить наличие обновлений системы.
			if (command == IpcCommand.CheckForUpdates)
			{
				// Settings are read again so that a check sees registry changes made since the
				// service started.
				this.ReadSettings();
				var handler = new CheckForUpdatesHandler(this.updateEngine);
				return await handler.Handle(session,
				PropertyBagSerializer.Deserialize<CheckUpdatesRequest>(param));

			}
			else if (command == IpcCommand.InstallSelfUpdate)
				return await InstallSelfUpdateHandler.Handle(this.updateEngine,
					PropertyBagSerializer.Deserialize<InstallSelfUpdateRequest>(param));

			// Загрузить из Интернета файлы обновления Онлайн.
			else if (command == IpcCommand.DownloadProductUpdate)
				return await DownloadUpdatesHandler.Handle(this.updateEngine, this.ipc);

			// Установить обновления системы.
			else if (command == IpcCommand.InstallProductUpdate)
				return await InstallHandler.Handle(this.updateEngine, this.ipc,
					PropertyBagSerializer.Deserialize<InstallUpdateRequest>(param));

			// Отменяем загрузку обновлений Online.
			else if (command == IpcCommand.CancelDownloadProductUpdate)
				this.updateEngine.CancelDownload();

			// Найти резервную копию.
			else if (command == IpcCommand.FindBackup)
				return RestoreBackupHandler.HandleFind();

			// Восстановить резервную копию системы.
			else if (command == IpcCommand.RestoreBackup)
				return RestoreBackupHandler.Handle();

			return null;
		}

		/// <summary>
		/// Удаление временных файлов после обновления.
		/// </summary>
		private async Task DeleteTemporaryFilesThreadStart()
		{
			// OnStart starts this without awaiting it, so the one-minute wait before deleting
			// installer leftovers does not delay the start.
			await Task.Delay(TimeSpan.FromMinutes(1.0));

			var currDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

			try
			{
				SelfUpdater.DeleteTemporaryFiles(currDir);
			}
			catch (Exception ex)
			{
				logger.Error("Ошибка удаления временных файлов установщика самообновления. " + ex.Message);
			}
		}

		/// <summary>
		/// Читает настройки службы обновления из реестра.
		/// </summary>
		private void ReadSettings()
		{
			try
			{
				// A read failure is only logged; values read before the failure and the remaining
				// defaults stay in place, so start continues.
				settings.ReadSettings();
			}
			catch (Exception ex)
			{
				logger.Error("Ошибка чтения настроек из реестра. " + ex.Message);
			}
		}

		public void RunDebug()
		{
			// Exposes the protected start and stop so Program.RunService can run the service
			// in-process.
			this.OnStart(new string[0]);
		}

		public void StopDebug()
		{
			this.OnStop();
		}

		protected override void Dispose(bool disposing)
		{
			// The container from InitializeComponent is disposed only on an explicit Dispose, not
			// from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			this.ServiceName = "Service1";
		}
	}
}
