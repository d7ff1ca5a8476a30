/*
 * Defines the command-line verbs: db, with an optional script folder and connection string, and
 * service, which is the default verb, so a run without a verb starts the service.
 */
using CommandLine;

namespace Rallatro.UpdateService
{
	[Verb("db", false, HelpText = "Обновление БД скриптами из указанной папки.")]
	public class UpdateDatabaseOptions
	{
		[Option("scripts", HelpText = "Путь к скриптам обновления БД.")]
		public string Scripts { get; set; }

		[Option("connection-string", HelpText = "Строка подключения к обновляемой БД.")]
		public string ConnectionString { get; set; }
	}

	[Verb("service", true)]
	public class RunServiceOptions
	{
	}
}
