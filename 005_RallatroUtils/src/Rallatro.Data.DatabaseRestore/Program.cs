/*
 * Starts the Windows Forms restore tool. It first sets up file logging, then sends unhandled
 * exceptions from the UI thread and from other threads to one ExceptionHandler, and finally runs
 * MainForm.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using NLog.Targets;
using NLog.Config;
using NLog;

namespace Rallatro.Tools.DatabaseRestore
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
            // Logging is set up first so that the exception handler and the form can log from the
            // start.
            ConfigureNLog();
			ExceptionHandler exceptionHandler = new ExceptionHandler();
			exceptionHandler.Initialize();
			Application.ThreadException += new ThreadExceptionEventHandler(exceptionHandler.Application_ThreadException);
			// This has to be set before any form is created so that UI-thread exceptions reach
			// ThreadException.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(exceptionHandler.Application_UnhandledException);
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}

        private static void ConfigureNLog()
        {
            // For an entry assembly named Restore, the log goes to RALLATRO/Logs/Restore.log under
            // the common application data folder. The single rule sends every level from Debug to
            // Fatal, from every logger, to that file.
            var logFileName = "${specialfolder:folder=CommonApplicationData}/RALLATRO/Logs/" + Assembly.GetEntryAssembly().GetName().Name + ".log";
            var nlogConfig = new LoggingConfiguration();
            var fileTarget = new FileTarget("logfile") { FileName = logFileName };
            nlogConfig.AddRule(LogLevel.Debug, LogLevel.Fatal, fileTarget, "*");
            LogManager.Configuration = nlogConfig;
        }
    }
}
