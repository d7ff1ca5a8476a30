/*
 * Chooses, from the command-line verb, between a one-off database update and running as a Windows
 * service. The db verb fills a missing script folder or connection string from locations under the
 * application root, and the result becomes the exit code: 0 on success, 2 on an update error, 3 on
 * any other error, and 1 when the arguments cannot be parsed. The service verb refuses non-Windows
 * platforms and otherwise hands the service to the service control manager.
 */
using CommandLine;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Control;
using Rallatro.UpdateService.Core;
using Rallatro.UpdateService.Xsd.Misc;
using Rallatro.Utils;
using NLog;
using NLog.Targets;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;

namespace Rallatro.UpdateService
{
	static class Program
	{
		/// <summary>
		/// The debug loop in RunService polls this once a second; setting it to true ends the loop
		/// and stops the service.
		/// </summary>
		public static bool Stop = false;

		static int Main(string[] args)
		{
			return Parser.Default.ParseArguments<UpdateDatabaseOptions, RunServiceOptions>(args)
			.MapResult(
			  (UpdateDatabaseOptions options) => UpdateDatabase(options),
			  (RunServiceOptions options) => RunService(),
			  errors => 1);
		}

		private static int UpdateDatabase(UpdateDatabaseOptions options)
		{
			try
			{
				// The root is the parent of the executable's folder, so an executable in
				// <root>\Updater finds scripts and the server config under <root>.
				var appRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ".."));
				var scripts = string.IsNullOrEmpty(options.Scripts) ? Path.Combine(appRoot, @"Database\SqlServer") : options.Scripts;
				var connectionString = string.IsNullOrEmpty(options.ConnectionString) ? GetConnectionStringFromConfig(appRoot) : options.ConnectionString;

				UpdateDatabaseHandler.UpdateDatabase(scripts, connectionString);

				return 0;
			}
			catch (Core.UpdateException ex)
			{
				Console.Error.WriteLine("Ошибка обновления БД. " + ex.JoinMessages(" "));
				return 2;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("Ошибка обновления БД. ");
				Console.Error.WriteLine(ex.ToString());
				return 3;
			}
		}

		/// <summary>
		/// Считывает необходимые параметры из файла конфигурации сервера.
		/// </summary>
		private static string GetConnectionStringFromConfig(string root)
		{
			// Used only when no connection string was passed, so a db run without that option
			// needs this config file to exist.
			var appConfig = Path.Combine(root, @"Server\Rallatro.Server.xml");
			var xConfig = ConfigurationReader.Read(appConfig);

			return xConfig.DataBase.ConnectionString;
		}
		
		/// <summary>
		/// Точка входа для запуска службы обновления.
		/// </summary>
		private static int RunService()
		{
			// With zero the service is run by the service control manager; any other value starts
			// it in-process and keeps it alive until Stop is set.
			int debug = 0;

			// Если запущено не в Windows, выходим
			if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				throw new PlatformNotSupportedException($"Запуск службы возможен только на Windows.");
			}

			var service = new RallatroUpdateService();
			if (debug != 0)
			{
				service.RunDebug();

				while (true)
				{
					if (Stop) break;
					Thread.Sleep(1000);
				}

				service.StopDebug();
			}
			else
			{
				ServiceBase.Run(service);
			}

			return 0;
		}
	}
}
