using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Rallatro.UpdateService.Core;
using NLog;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Обновляет базу данных скриптами из папки (команда "db").
	/// </summary>
	/// <remarks>
	/// Скрипт — файл *.sql, имя которого начинается с номера сборки (например, 1234.sql или 1234_Описание.sql);
	/// выполняются скрипты сборок выше сборки базы данных, по возрастанию сборки, в одной транзакции.
	/// </remarks>
	internal static class UpdateDatabaseHandler
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private static readonly Regex BuildPrefix = new Regex(@"^(\d+)");

		/// <summary>
		/// Выполняет скрипты из папки <paramref name="scriptsDirectory"/> в базе данных.
		/// </summary>
		/// <exception cref="UpdateException">Папка скриптов не найдена, нет соединения с базой данных или скрипт завершился ошибкой.</exception>
		public static void UpdateDatabase(string scriptsDirectory, string connectionString)
		{
			if (!Directory.Exists(scriptsDirectory))
				throw new UpdateException($"Папка скриптов обновления базы данных {scriptsDirectory} не найдена.");

			var scripts = GetScripts(scriptsDirectory).ToArray();
			logger.Info($"Скриптов обновления базы данных в папке {scriptsDirectory}: {scripts.Length}.");

			var updater = new DataBaseUpdater(scripts, new DownloadDirectory(scriptsDirectory))
			{
				ContinueWithoutVersion = true,
			};
			updater.Update(connectionString, new Progress<int>(p => Console.WriteLine($"Обновление базы данных: {p}%")));
		}

		private static IEnumerable<UpdateScriptInformation> GetScripts(string scriptsDirectory)
		{
			foreach (var file in new DirectoryInfo(scriptsDirectory).GetFiles("*.sql"))
			{
				var match = BuildPrefix.Match(file.Name);
				if (!match.Success || !int.TryParse(match.Groups[1].Value, out int build) || build <= 0)
				{
					logger.Warn($"Файл {file.Name} пропущен: имя не начинается с номера сборки.");
					continue;
				}

				var distribution = new UpdateDistributionEntry(ProcessorArchitectureType.None, file.Name,
					UpdateDistributionType.OriginalFile, file.Length, new byte[0]);
				yield return new UpdateScriptInformation(build, distribution);
			}
		}
	}
}
