using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rallatro.Activation;
using Rallatro.Common;
using Rallatro.Telemetry;
using Rallatro.Telemetry.Utils;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Обработчик необработанных исключений приложения.
    /// </summary>
    internal class ExceptionHandler
    {
        /// <summary>
        /// When true, both handlers send the report directly and show no BugReportForm.
        /// </summary>
        public static bool SilentExceptionsHandle = false;
        /// <summary>
        /// Используется для отправкие сообщений об ошибках и исключениях.
        /// </summary>
        private TelemetryClient telemetryClient;

        /// <summary>
        /// Флаг, указывающий, что обработчик был уже инициализирован.
        /// </summary>
        private static bool isInitialized;
        /// <summary>
        /// Инициализация обработчика ошибок.
        /// </summary>
        public void Initialize()
        {
            // The flag is static: the first Initialize in the process wins, and a later call on
            // any instance throws.
            if (isInitialized)
                throw new InvalidOperationException("Обработчик ошибок уже был инициализирован.");

            InitializeTelemetry();
            isInitialized = true;
        }

        /// <summary>
        /// Инициализация механизма отправки сообщений об ошибках и исключений.
        /// </summary>
        private void InitializeTelemetry()
        {
            // BugReportForm gets the same client, so interactive and silent reports use one
            // channel.
            var telemetryclient = new TelemetryClient(new Telemetry.Channel.DirectChannel(TelemetryUtils.ServerEndPointAddress));
            var token = TelemetryUtils.GenerateToken(string.Empty);
            telemetryclient.Context.Initialize(token, "Rallatro.DatabaseRestore", "00000000-0000-0000-0000-000000000000", Assembly.GetEntryAssembly().GetName().Version.GetRallatroBuildNumber().ToString());
            telemetryclient.Context.License.Type = RallatroLicenseType.None.ToString();
            telemetryClient = telemetryclient;
            BugReportForm.TelemetryClient = telemetryclient;
        }

        /// <summary>
        /// Обработчик событий возникающих при возникновении исключительной ситуации.
        /// </summary>
        /// <remarks>
        /// В случае приема и обработки сообщения об ошибке, пользовательское приложение завершается.
        /// </remarks>
        /// <param name="sender">Объект, создавший исключение.</param>
        /// <param name="e">Сведения об исключении.</param>
        public async void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // async void so it fits the ThreadException event signature. Failures in the body,
            // including the awaited send, end up in the catch below.
            try
            {
                var ex = e.Exception;
                var realException = e.Exception.GetBaseException();

                var caption = $"Необрабатываемое исключение в приложении.";
                if (!SilentExceptionsHandle)
                {
                    BugReportForm.Show(caption, ex);
                }
                else
                {
                    var bugReport = new BugReport(telemetryClient, caption, ex, null);
                    await bugReport.SendReportAsync();
                }
            }
            //если возникает исключение при обработке, то показываем его и завершаем приложение
            catch (Exception ex)
            {
                // Application.Exit sits in finally, so the application exits even if showing the
                // message box throws.
                try
                {
                    MessageBox.Show(ex.ToString(), "Критическая ошибка.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Обработчик события, возникающего при возникновении исключения в одном из потоков приложения.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Информация о событии.</param>
        public async void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Non-Exception objects are wrapped in a new Exception built from their ToString text,
            // so BugReport always receives an Exception.
            try
            {
                if (e.ExceptionObject is Exception)
                {
                    var ex = (Exception)e.ExceptionObject;

                    var caption = $"Критическая ошибка в приложении.";
                    if (!SilentExceptionsHandle)
                    {
                        BugReportForm.Show(caption, ex);
                    }
                    else
                    {
                        var bugReport = new BugReport(telemetryClient, caption, ex, null);
                        await bugReport.SendReportAsync();
                    }
                }
                else
                {
                    var caption = $"Критическая ошибка в приложении.";
                    if (!SilentExceptionsHandle)
                    {
                        BugReportForm.Show(caption, new Exception(e.ExceptionObject.ToString()));
                    }
                    else
                    {
                        var bugReport = new BugReport(telemetryClient, caption, new Exception(e.ExceptionObject.ToString()), null);
                        await bugReport.SendReportAsync();
                    }
                }
            }
            //если возникает исключение при обработке, то показываем его
            catch (Exception ex)
            {
                // Unlike the ThreadException handler, this one does not call Application.Exit
                // after showing the error.
                MessageBox.Show(ex.ToString(), "Критическая ошибка.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
