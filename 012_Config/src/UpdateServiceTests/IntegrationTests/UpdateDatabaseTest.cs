/*
 * Checks that database configuration runs without throwing against the test database resolved from
 * the environment; under Postgres the test returns early and passes without touching a database.
 */
using Dal.IntegrationTests;
using Rallatro.UpdateService.Core;
using Xunit;

namespace Rallatro.UpdateService.Tests
{
    /// <summary>
    /// Класс тестов обновления базы данных
    /// </summary>
    public class UpdateDatabaseTest
    {
        
        /// <summary>
        /// Установка конфигурации баз данных
        /// </summary>
        [Fact]
        public void SetDatabaseConfiguration_DoesNotThrow()
        {

            (string connString, Config.DatabaseProvider dbProvider) = DatabaseTestContext.GetTestConnection();
            if (dbProvider == Rallatro.Config.DatabaseProvider.Postgres) return;
            DataBaseClient db = new DataBaseClient(connString);
            // The client is connected before the configurator receives it.
            db.Connect();
            var config = new DatabaseConfigurator(db);
            config.Configure();
        }
    }
}
