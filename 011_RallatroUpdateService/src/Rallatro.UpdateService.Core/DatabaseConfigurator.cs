/*
 * Prepares a database for an update through a DataBaseClient that is already connected. It puts
 * the database in single-user mode, sets the compatibility level to a fixed value and turns on
 * read-committed snapshot. It then returns the database to multi-user mode whether or not those
 * steps succeed. Names are escaped before they go into SQL text, either as a bracketed identifier
 * or as a quoted literal.
 */
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace Rallatro.UpdateService.Core;

/// <summary>
/// Осуществляет настройку базы данных для обновления.
/// </summary>
public class DatabaseConfigurator
{
    private readonly DataBaseClient _client;

    /// <summary>
    /// Создает новый экземпляр класса <see cref="DatabaseConfigurator"/>.
    /// </summary>
    /// <param name="client">Клиент для обращения к базе данных.</param>
    public DatabaseConfigurator(DataBaseClient client)
    {
        _client = client;
    }

    /// <summary>
    /// Осуществляет настройку базы данных для обновления.
    /// </summary>
    public void Configure()
    {
        try
        {
            // ROLLBACK IMMEDIATE ends other sessions and rolls back their open transactions.
            // Changing READ_COMMITTED_SNAPSHOT requires that no other connections to the database
            // are open.
            _client.ExecuteCommand($"ALTER DATABASE [{EscapeIdentifier(_client.DataBaseName)}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE");
            EnsureCompatibilityLevelSet(_client.DataBaseName);
            SetRcsOn(_client.DataBaseName);
        }
        finally
        {
            // This runs even when a step above fails. If this command also throws, its exception
            // replaces the earlier one.
            _client.ExecuteCommand($"ALTER DATABASE [{EscapeIdentifier(_client.DataBaseName)}] SET MULTI_USER");
        }
    }

    private void EnsureCompatibilityLevelSet(string dataBaseName)
    {
        const int actualCompatibilityLevel = 100;
        // If no database with this name is listed, the subquery yields NULL. The comparison is
        // then not true, and nothing is altered.
        var sql = $"IF (SELECT COMPATIBILITY_LEVEL FROM sys.databases WHERE name='{EscapeLiteral(dataBaseName)}') != {actualCompatibilityLevel}\r\n\t\tALTER DATABASE [{EscapeIdentifier(dataBaseName)}] SET COMPATIBILITY_LEVEL = {actualCompatibilityLevel}";
        try
        {
            _client.ExecuteCommand(sql);
        }
        catch (SqlException e)
        {
            throw new UpdateException("Не удалось изменить уровень совместимости базы данных. " + e.Message);
        }
    }

    private void SetRcsOn(string databaseName)
    {
        try
        {
            var isReadCommittedSnapshotOn = _client.ExecuteScalar<bool>($"SELECT is_read_committed_snapshot_on FROM sys.databases WHERE name = '{EscapeLiteral(databaseName)}'");
            if(!isReadCommittedSnapshotOn) 
                _client.ExecuteCommand($"ALTER DATABASE [{EscapeIdentifier(databaseName)}] SET READ_COMMITTED_SNAPSHOT ON");
        }
        catch (SqlException e)
        {
            throw new UpdateException("Не удалось задать изоляцию транзакций базы данных. " + e.Message);
        }
    }

    private static string EscapeIdentifier(string name)
    {
        // Doubles each closing bracket so the name stays one identifier: a]b becomes [a]]b]. Null
        // is treated as empty.
        return (name ?? string.Empty).Replace("]", "]]");
    }

    private static string EscapeLiteral(string value)
    {
        // Doubles each single quote so the value stays one literal: it's becomes 'it''s'. Null is
        // treated as empty.
        return (value ?? string.Empty).Replace("'", "''");
    }
}
