/*
 * Runs the update agent in one of three modes picked from the command line. Logging is set up
 * first and the arguments are parsed; bad arguments show the error with the usage text and exit
 * with code 1. With /auto, the update runs without any window and its result becomes the process
 * exit code. With /settings, only the settings dialog is shown. Otherwise the main window runs,
 * and if it reports that the agent replaced itself, a new copy is started with the same command
 * line so the update continues.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using NLog.Targets;
using Rallatro.UpdateService;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Точка входа агента обновления.
    /// </summary>
    static class Program
    {
        private const string Caption = "Обновление OBTEMEX УЧЕТ";

        /// <summary>
        /// Windows Forms windows and the shell dialogs they open need a single-threaded apartment
        /// on the UI thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Logging is configured before anything else so that parsing and every later mode
            // write to the same log file.
            ConfigureNLog();

            RunParameters parameters;
            try
            {
                parameters = RunParameters.Parse(args);
            }
            catch (ArgumentException ex)
            {
                MessageBox.Show(ex.Message + "\r\n\r\n" + RunParameters.Usage, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }

            // The automatic mode creates no window, so visual styles are never enabled for it.
            // GetAwaiter().GetResult() blocks until the update ends and rethrows the task's own
            // exception rather than an AggregateException.
            if (parameters.AutoUpdate)
            {
                using (var autoUpdater = new AutoUpdater(parameters.UpdateSource))
                {
                    return (int)autoUpdater.Update(CancellationToken.None).GetAwaiter().GetResult();
                }
            }

            // These two calls must come before the first form is created, or they have no effect
            // on that form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (parameters.ShowSettings)
            {
                ShowSettings(parameters.OwnerWindow);
                return 0;
            }

            // Result is read after Application.Run returns, while the closed form is not yet
            // disposed. On SelfRestartRequired the new copy gets " /check" appended unless /check
            // was already given, so it starts checking at once. Disposing the returned Process
            // only releases its handle; the new process keeps running.
            UpdateResult result;
            using (var mainForm = new MainForm(parameters))
            {
                Application.Run(mainForm);
                result = mainForm.Result;
            }

            // после самообновления агент запускается заново и продолжает обновление
            if (result == UpdateResult.SelfRestartRequired)
                RestartProcess(Environment.CommandLine + (parameters.StartCheck ? "" : " /check"), false).Dispose();
            return 0;
        }

        /// <summary>
        /// Запускает агент заново с указанной командной строкой (имя программы в ее начале отбрасывается).
        /// </summary>
        /// <param name="arguments">Командная строка.</param>
        /// <param name="runAsAdministrator">Запустить с правами администратора (запрос UAC).</param>
        /// <returns>Запущенный процесс.</returns>
        /// <exception cref="System.ComponentModel.Win32Exception">Не удалось запустить процесс (ERROR_CANCELLED — пользователь отказался).</exception>
        public static Process RestartProcess(string arguments, bool runAsAdministrator)
        {
            // The program path comes from the entry assembly, and only the arguments of the given
            // command line are kept. UseShellExecute must be true for the "runas" verb to raise
            // the elevation prompt.
            var startInfo = new ProcessStartInfo(Assembly.GetEntryAssembly().Location, RemoveProgramName(arguments))
            {
                UseShellExecute = true
            };
            if (runAsAdministrator)
                startInfo.Verb = "runas";
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Возвращает true, если агент запущен с правами администратора.
        /// </summary>
        public static bool UserIsAdministrator()
        {
            // The check uses the current process token, so under UAC a process that was not
            // elevated returns false even for a member of Administrators.
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        private static string RemoveProgramName(string commandLine)
        {
            commandLine = commandLine.TrimStart();
            // A quoted program path ends at the next quote, and an unquoted one ends at the first
            // space. For example, "\"C:\A B\agent.exe\" /check" becomes "/check", and "agent.exe
            // /owner:5" becomes "/owner:5". A command line with no space or closing quote gives an
            // empty string.
            int end = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) : commandLine.IndexOf(' ');
            return end < 0 ? string.Empty : commandLine.Substring(end + 1).Trim();
        }

        /// <summary>
        /// Открывает настройки службы обновления (агент, перезапущенный с правами администратора).
        /// </summary>
        private static void ShowSettings(IntPtr ownerWindow)
        {
            // If reading the settings fails, the dialog is not opened, so it never shows values
            // that were only partly read.
            var settings = new Settings();
            try
            {
                settings.ReadSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Не удалось считать настройки обновления OBTEMEX УЧЕТ.\r\n\r\n" + ex.Message,
                    Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            using (var settingsForm = new SettingsForm { Settings = settings })
            {
                // A zero handle means no owner was passed, and WinForms then picks the active
                // window. Otherwise the dialog is modal to the caller's window.
                settingsForm.ShowDialog(ownerWindow == IntPtr.Zero ? null : new WindowHandle(ownerWindow));
            }
        }

        /// <summary>
        /// Окно другого процесса, заданное дескриптором.
        /// </summary>
        private class WindowHandle : IWin32Window
        {
            public WindowHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }

        /// <summary>
        /// The log file sits in a fixed subfolder of the common application data folder and is
        /// named after the entry assembly. NLog resolves the folder token when it writes. Every
        /// logger from Debug through Fatal goes to this one file.
        /// </summary>
        private static void ConfigureNLog()
        {
            var logFileName = "${specialfolder:folder=CommonApplicationData}/RALLATRO/Logs/" + Assembly.GetEntryAssembly().GetName().Name + ".log";
            var nlogConfig = new LoggingConfiguration();
            var fileTarget = new FileTarget("logfile") { FileName = logFileName };
            nlogConfig.AddRule(LogLevel.Debug, LogLevel.Fatal, fileTarget, "*");
            LogManager.Configuration = nlogConfig;
        }
    }
}
