/*
 * Entry point that runs either the window UI or a silent "/auto" tuning pass. NLog file logging is
 * set up first. Stdout is then wrapped in an auto-flushing writer, and the arguments are parsed.
 * Auto mode logs through LogMessage to the console and loads the assembly-named XML settings. It
 * then returns the tuner's result code as the exit code, while the UI path installs exception
 * handlers and returns 0 after the form closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

namespace Rallatro.Tools.ModemTune
{
	internal static class Program
	{
		/// <summary>
		/// Set by ParseCommandLine and read by Main.
		/// </summary>
		static bool autoMode = false;
		static string comPortName;
		static string modemName;
		/// <summary>
		/// Serializes LogMessage writes from concurrent threads.
		/// </summary>
		static object lockObject = new object();

		[STAThread]
		static int Main(string[] args)
		{
			ConfigureNLog();

			StreamWriter writer = null;
			try
			{
				writer = new StreamWriter(Console.OpenStandardOutput());
				// AutoFlush makes each Console.Write reach stdout at once; the writer is closed in
				// finally.
				writer.AutoFlush = true;
				Console.SetOut(writer);

				// "/?" or an "/auto" without two following values gives usage and exit code 1.
				if (!ParseCommandLine(args))
				{
					ShowUsage();
					return 1;
				}

				if (autoMode)
				{
					InitializeLogger(LogMessage);

					AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledExceptionAutoMode);

					// The settings file sits next to the executable and is named "<assembly
					// name>.xml".
					String appConfigFile = Path.Combine(Application.StartupPath, Assembly.GetEntryAssembly().GetName().Name + ".xml");
					if (!File.Exists(appConfigFile))
					{
						AppLogger.LogError("Не найден файл \"" + Assembly.GetEntryAssembly().GetName().Name + ".xml\", необходимый для работы программы.\r\n\r\n");
						return 1;
					}
					try
					{
						SettingsLoader.ReadFromXml(appConfigFile);
					}
					catch (Exception e)
					{
						// Only access, IO and invalid-operation errors become a logged message
						// with exit code 1; anything else is rethrown.
						if (e is UnauthorizedAccessException || e is IOException || e is InvalidOperationException)
						{
							AppLogger.LogError(string.Format("Ошибка при чтении параметров приложения.\r\n\r\n{0}\r\n\r\nВозможно, у пользователя, под которым запущена программа, отсутствует доступ к временной папке \"{1}\".", Utils.ExceptionUtils.JoinMessages(e), Path.GetTempPath()));
							return 1;
						}
						else
							throw;
					}

					var tuner = new ModemAutoTuner();
					// The tuner's result enum becomes the process exit code.
					return (int)tuner.Tune(comPortName, modemName);
				}
				else
				{
					var exceptionHandler = new ExceptionHandler();
					exceptionHandler.Initialize();

					Application.ThreadException += new ThreadExceptionEventHandler(exceptionHandler.Application_ThreadException);
					// CatchException sends UI-thread exceptions to the ThreadException handler.
					Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
					AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(exceptionHandler.Application_UnhandledException);

					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					Application.Run(new MainForm());

					return 0;
				}
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
		}

		public static void InitializeLogger(AppLogger.LogMessageDelegate logMessage)
		{
			// The same folder and file name that ConfigureNLog targets.
			String appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"RALLATRO\Logs");
			String fileName = Assembly.GetEntryAssembly().GetName().Name + ".log";
			AppLogger.Initialize(Path.Combine(appDataPath, fileName), logMessage);
		}

		static bool ParseCommandLine(string[] args)
		{
			// Example: "/auto COM3 X" with three args passes the check at i=0 because 2 < 3, while
			// "/auto COM3" fails because 2 >= 2. Unknown arguments are ignored, and a later
			// "/auto" overrides an earlier one.
			for (int i = 0; i < args.Length; i++)
			{
				String arg = args[i];
				if (arg == "/?")
					return false;
				else if (string.Compare(arg, "/auto", true) == 0)
				{
					if (i + 2 >= args.Length)
						return false;

					autoMode = true;
					comPortName = args[i + 1];
					modemName = args[i + 2];
				}
			}

			return true;
		}

		static void LogMessage(String message)
		{
			// NUL bytes become a visible "\0", and continuation lines get two tabs so they line up
			// under the timestamp prefix.
			message = message.Replace("\0", "\\0");
			message = message.Replace("\r\n", "\r\n\t\t");
			lock (lockObject)
			{
				Console.Write(String.Format("[{0}]\t{1}\r\n", DateTime.Now.ToString("HH:mm:ss.fff"), message));
			}
		}

		static void ShowUsage()
		{
			String usage = "Использование:\r\n\r\n/auto <имя COM-порта> <модель модема> - Настройка диспетчерского модема в тихом режиме,\r\nгде <имя COM-порта> - COM-порт (COM1, COM2, COM3...)\r\n<модель модема> - Строковое наименование модели модема, которое должно совпадать с полем модель модема на главном окне утилиты настройки модема.";
			Console.Write(usage);
			MessageBox.Show(usage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		static void CurrentDomain_UnhandledExceptionAutoMode(object sender, UnhandledExceptionEventArgs e)
		{
			AppLogger.LogError("Необработанное исключение.\r\n\r\n" + e.ExceptionObject.ToString());
		}

		static void ConfigureNLog()
		{
			String fileName = "${specialfolder:folder=CommonApplicationData}/RALLATRO/Logs/" + Assembly.GetEntryAssembly().GetName().Name + ".log";

			var config = new NLog.Config.LoggingConfiguration();
			var fileTarget = new NLog.Targets.FileTarget("logfile") { FileName = fileName };
			// Debug through Fatal from every logger goes to one file.
			config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, fileTarget, "*");
			NLog.LogManager.Configuration = config;
		}
	}
}
