/*
 * Unhandled UI-thread and app-domain exceptions go either to an interactive bug report form or,
 * when SilentExceptionsHandle is set, to a telemetry report sent without showing anything.
 * Initialize must run before either handler, because it builds the telemetry client that the form
 * and the silent reports both use.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rallatro.Activation;
using Rallatro.Common;
using Rallatro.Telemetry;
using Rallatro.Telemetry.Channel;
using Rallatro.Telemetry.Utils;


namespace Rallatro.Tools.ModemTune
{
	class ExceptionHandler
	{
		/// <summary>
		/// Включить переход на режим тихой ошибки
		/// </summary>
		public static bool SilentExceptionsHandle = false;

		private TelemetryClient telemetryClient;
		/// <summary>
		/// Static, so a second Initialize call on any instance throws, while telemetryClient
		/// belongs to a single instance.
		/// </summary>
		private static bool isInitialized = false;

		public void Initialize()
		{
			if (isInitialized)
			{
				throw new InvalidOperationException("Обработчик ошибок уже был инициализирован.");
			}

			InitializeTelemetry();

			isInitialized = true;
		}

		private void InitializeTelemetry()
		{
			var channel = new DirectChannel(TelemetryUtils.ServerEndPointAddress);
			var client = new TelemetryClient(channel, null);
			var token = TelemetryUtils.GenerateToken(string.Empty);
			client.Context.Initialize(token, "Rallatro.ModemTune", "YOUR-TELEMETRY-APPLICATION-ID",
							VersionExtensions.GetRallatroBuildNumber(Assembly.GetEntryAssembly().GetName().Version).ToString());
			client.Context.License.Type = RallatroLicenseType.Commercial.ToString();
			telemetryClient = client;

			// The form receives the same client through a static property, so reports from both
			// paths go through one channel.
			BugReportForm.TelemetryClient = client;
		}

		/// <summary>
		/// If showing or sending the report fails, the error text is shown and the application
		/// exits; the finally block runs Exit even if the message box itself throws.
		/// </summary>
		public async void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			try
			{
				var exception = e.Exception;
				var baseException = e.Exception.GetBaseException();
				string description = "Необрабатываемое исключение в приложении.";

				if (!SilentExceptionsHandle)
				{
					BugReportForm.Show(description, exception);
				}
				else
				{
					var report = new BugReport(telemetryClient, description, exception, null);
					// The handler is async void, so it returns to the message loop at this await
					// before the send completes.
					await report.SendReportAsync();
				}
				return;
			}
			catch (Exception ex)
			{
				try
				{
					MessageBox.Show(ex.ToString(), "Настройка модема.", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					Application.Exit();
				}
			}
		}

		public async void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// ExceptionObject is typed as object, so a value that is not an Exception is
				// wrapped in a new Exception built from its ToString text.
				if (e.ExceptionObject is Exception)
				{
					var exception = (Exception)e.ExceptionObject;
					string description = "Критическая ошибка в приложении.";

					if (!SilentExceptionsHandle)
					{
						BugReportForm.Show(description, exception);
					}
					else
					{
						var report = new BugReport(telemetryClient, description, exception, null);
						await report.SendReportAsync();
					}
				}
				else
				{
					string description = "Критическая ошибка в приложении.";

					if (!SilentExceptionsHandle)
					{
						BugReportForm.Show(description, new Exception(e.ExceptionObject.ToString()));
					}
					else
					{
						var report = new BugReport(telemetryClient, description, new Exception(e.ExceptionObject.ToString()), null);
						await report.SendReportAsync();
					}
				}
				return;
			}
			catch (Exception ex)
			{
				// This handler shows the failure but does not call Application.Exit.
				MessageBox.Show(ex.ToString(), "Настройка модема.", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
