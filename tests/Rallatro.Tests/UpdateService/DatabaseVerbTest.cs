/*
 * Runs the update service's entry point in-process with the "db" verb, a scripts folder and a
 * LocalDB connection string. It expects exit code 2 and a database connection error on standard
 * error. The folder holds one script, is unique for each run and is deleted afterwards.
 * Console.Error is restored in the same finally block.
 */
using System;
using System.IO;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Команда "db" программы Rallatro.UpdateService.exe.
	/// </summary>
	[Collection("Console")]
	public class DatabaseVerbTest
	{
		[Fact]
		public void DbVerb_WithoutSqlServer_ReportsConnectionErrorWithExitCode2()
		{
			// A Guid name keeps parallel or repeated runs from sharing a folder.
			var scripts = Path.Combine(Path.GetTempPath(), "rallatro-db-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(scripts);
			// One script named 1234.sql, with a GO line ending its batch.
			File.WriteAllText(Path.Combine(scripts, "1234.sql"), "CREATE TABLE T (Id int)\r\nGO\r\n");
			var error = new StringWriter();
			var oldError = Console.Error;
			int exitCode;
			try
			{
				Console.SetError(error);
				// The entry point is found by reflection. The arguments array is wrapped in
				// object[] because Main takes a single string[] parameter, and its int result
				// becomes the exit code.
				var main = typeof(Rallatro.UpdateService.RallatroUpdateService).Assembly.EntryPoint;
				// LocalDB здесь недоступен: соединение с SQL Server не устанавливается сразу, без ожидания тайм-аута.
				exitCode = (int)main.Invoke(null, new object[] { new[] { "db", "--scripts", scripts, "--connection-string", @"Data Source=(localdb)\MSSQLLocalDB;Initial Catalog=Rallatro" } });
			}
			finally
			{
				Console.SetError(oldError);
				Directory.Delete(scripts, true);
			}

			// 2 is the exit code the "db" verb gives for a connection failure.
			Assert.Equal(2, exitCode);
			Assert.StartsWith("Ошибка обновления БД. Не удалось установить соединение с базой данных.", error.ToString());
		}
	}
}
