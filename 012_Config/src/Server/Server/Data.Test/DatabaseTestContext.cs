/*
 * Resolves which database the integration tests run against, reading everything from environment
 * variables. The provider name decides the path: SQL Server gets a connection string built here
 * with Windows integrated security and a local default data source, while Postgres requires a full
 * connection string supplied by the environment. The string and the provider come back together as
 * a tuple.
 */
using System;
using System.Data.Common;
using Rallatro.Config;
using SqlClient = System.Data.SqlClient;
using Npgsql;

namespace Dal.IntegrationTests
{
    /// <summary>
    /// Класс содержит информацию о настройках проведения тестирования
    /// </summary>
    static class DatabaseTestContext
    {
        private const string DatabaseProvider_EnvVarName = "ServerTest_Provider";
        private const string PostgresConnString_EnvVarName = "ServerTest_Postgres_ConnectionString";

        public static (string, DatabaseProvider) GetTestConnection()
        {
            // Process scope wins over user scope; with neither set, the name falls back to
            // "SqlServer", which the upper-cased switch below matches.
            string databaseProviderName = Environment.GetEnvironmentVariable(DatabaseProvider_EnvVarName) ?? Environment.GetEnvironmentVariable(DatabaseProvider_EnvVarName, EnvironmentVariableTarget.User) ?? nameof(DatabaseProvider.SqlServer);
            string postgresConnectionString = Environment.GetEnvironmentVariable(PostgresConnString_EnvVarName) ?? Environment.GetEnvironmentVariable(PostgresConnString_EnvVarName, EnvironmentVariableTarget.User);
            string dataSource = Environment.GetEnvironmentVariable("ServerTest_DataSource") ?? @"(localdb)\MsSqlLocalDb";
            string connString;
            DatabaseProvider dbProvider;
            // Matching is case-insensitive, so "postgres" and "POSTGRES" both select Postgres; any
            // other name throws in the default branch.
            switch (databaseProviderName.ToUpperInvariant())
            {
                case "SQLSERVER":
                    // The catalog name comes only from user scope, else from the lower-cased
                    // machine name, e.g. machine BUILD01 gives RallatroIntegrationTest_build01;
                    // the connect timeout works out to 60 seconds.
                    DbConnectionStringBuilder sqlConnStrBuilder = new SqlClient.SqlConnectionStringBuilder()
                    {
                        DataSource = dataSource,
                        InitialCatalog = Environment.GetEnvironmentVariable("ServerTest_DatabaseName", EnvironmentVariableTarget.User) ?? ("RallatroIntegrationTest_" + Environment.MachineName.ToLower()),
                        ConnectTimeout = (int)TimeSpan.FromMinutes(1).TotalSeconds,
                        IntegratedSecurity = true,
                        ApplicationName = Rallatro.Environment.Resources.DefaultAppName + " - Интеграционные тесты сервера",
                        CurrentLanguage = "us_english",
                    };
                    connString = sqlConnStrBuilder.ToString();
                    dbProvider = DatabaseProvider.SqlServer;
                    break;
                case "POSTGRES":
                    // Postgres has no default, so a missing or empty variable fails at once.
                    if (string.IsNullOrEmpty(postgresConnectionString))
                    {
                        throw new InvalidOperationException($"В переменной {PostgresConnString_EnvVarName} нужно задать строку подключения к серверу.");
                    }
                    DbConnectionStringBuilder pgBuilder = new NpgsqlConnectionStringBuilder(postgresConnectionString);
                    connString = pgBuilder.ToString();
                    dbProvider = DatabaseProvider.Postgres;
                    break;
                default:
                    throw new InvalidOperationException($"Unknown provider: {databaseProviderName}");
            }
            return (connString, dbProvider);
        }

    }
}
