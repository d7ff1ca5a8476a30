using System;
using System.Data;
using System.Data.SqlClient;

namespace Rallatro.UpdateService.Core
{
    /// <summary>
    /// Предоставляет методы для подключения к базе данных SQL Server 
    /// и выполнения команд языка Transact-SQL.
    /// </summary>
    public class DataBaseClient : IDisposable
    {
        #region Поля

        private SqlConnection? sqlConnection;

        private SqlCommand? sqlCommand;

        private SqlTransaction? sqlTransaction;

        private readonly string _connectionString;

        #endregion

        #region Свойства

        /// <summary>
        /// Возвращает имя SQL-сервера.
        /// </summary>
        public string SqlServer { get; }

        /// <summary>
        /// Возвращает имя подключенной базы данных.
        /// </summary>
        public string DataBaseName { get; }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="connectionString">Строка подключения к базе данных.</param>
        /// <exception cref="ArgumentNullException">
        /// Параметр <paramref name="connectionString"/> равен null (Nothing в Visual Basic).
        /// </exception>
        public DataBaseClient(string connectionString)
        {
            if (connectionString is null)
                throw new ArgumentNullException(nameof(connectionString));

            // The builder always overrides the caller's application name and sets a 90-second
            // connect timeout, whatever the connection string says.
            var builder = new SqlConnectionStringBuilder(connectionString)
            {
                ApplicationName = "Ресурс-Контроль - Служба обновления",
                ConnectTimeout = 90
            };
            // SqlServer and DataBaseName come from Data Source and Initial Catalog, so they are
            // empty when the string omits them.
            _connectionString = builder.ToString();
            SqlServer = builder.DataSource;
            DataBaseName = builder.InitialCatalog;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Устанавливает соединение с сервером SQL.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Соединение уже установлено.
        /// </exception>
        public void Connect()
        {
            if (sqlConnection is not null)
                throw new InvalidOperationException("Соединение уже установлено.");

            // The field is set before Open, so a failed Open or language switch still leaves it
            // non-null.
            sqlConnection = new SqlConnection(_connectionString);
            sqlConnection.Open();
            try
            {
                using (var sqlCommand = sqlConnection.CreateCommand())
                {
                    // Every session is switched to us_english so that date formats and message
                    // language do not depend on the login's default language.
                    sqlCommand.CommandText = "SET LANGUAGE 'us_english'";
                    sqlCommand.ExecuteNonQuery();
                }
            }
            catch
            {
                DisposeConnection();
                throw;
            }
            // The shared command has no timeout (0), because update statements can run for a long
            // time. ExecuteCommand reuses it, so it picks up the transaction set in
            // BeginTransaction.
            sqlCommand = new SqlCommand
            {
                Connection = sqlConnection,
                CommandTimeout = 0
            };
        }

        /// <summary>
        /// Извлекает информацию о версии базы данных.
        /// </summary>
        /// <returns>
        /// Возвращает информацию о версии базы данных.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Соединение не установлено.
        /// </exception>
        /// <exception cref="UpdateException">
        /// Информация о версии базы данных повреждена.
        /// </exception>
        public VersionInfo GetVersion()
        {
            EnsureConnected();
            int build;
            string version;
            DateTime date;
            using (var sqlCommand = new SqlCommand("SELECT Build, Version, Date FROM Version", sqlConnection))
            {
                using (var reader = sqlCommand.ExecuteReader())
                {
                    // Only the first row of Version is read; any other rows are ignored.
                    if (reader.Read())
                    {
                        try
                        {
                            // A NULL or a value of the wrong type raises InvalidCastException,
                            // which is reported as corrupted version data.
                            build = (int)reader["Build"]!;
                            version = (string)reader["Version"]!;
                            date = (DateTime)reader["Date"]!;
                        }
                        catch (InvalidCastException)
                        {
                            throw new UpdateException(@"Информация о версии базы данных повреждена.");
                        }
                    }
                    else
                        throw new UpdateException(@"Информация о версии базы данных повреждена.");
                }
            }
            // A build of zero or less, an empty version string, or DateTime.MinValue also counts
            // as corrupted.
            if (build <= 0 || version.Length == 0 || date == DateTime.MinValue)
                throw new UpdateException(@"Информация о версии базы данных повреждена.");
            return new VersionInfo(build, version, date);
        }

        /// <summary>
        /// Извлекает информацию о лицензии.
        /// </summary>
        /// <returns>
        /// Возвращает информацию о лицензии.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Соединение не установлено.
        /// </exception>
        /// <exception cref="UpdateException">
        /// Информация о лицензии в базе данных повреждена.
        /// </exception>
        public byte[] GetLicense()
        {
            EnsureConnected();
            using (var sqlCommand = new SqlCommand("SELECT License FROM Version", sqlConnection!))
            {
                using (var reader = sqlCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var license = reader["License"];
                        // A NULL license, or no row at all, falls through to the exception below.
                        if (license is byte[] bytes) 
                            return bytes;
                    }
                }
            }
            throw new UpdateException(@"Информация о лицензии в базе данных повреждена.");
        }

        /// <summary>
        /// Извлекает настройки резервного копирования базы данных.
        /// </summary>
        /// <param name="backupMode">При возврате из метода содержит режим резервного копирования.</param>
        /// <param name="backupDirectory">При возврате из метода содержит папку резервного копирования.</param>
        public void GetBackupSettings(out Administration.DataBaseBackupMode backupMode, out string backupDirectory)
        {
            // The column is read through EXEC so that the batch still compiles on a schema without
            // it. A direct SELECT of a missing column would fail at compile time. When the column
            // is absent, NULL is returned.
            using (var sqlCommand = new SqlCommand("IF COL_LENGTH('SystemParameters', 'UpdaterDataBaseBackupMode') IS NOT NULL\r\n   EXEC ('SELECT UpdaterDataBaseBackupMode FROM SystemParameters')\r\nELSE\r\n   SELECT NULL;", sqlConnection!))
            {
                var backupModeNumber = sqlCommand.ExecuteScalar();
                // Without the column, or with a NULL value, the mode is Demand. Otherwise the
                // value must be a tinyint to unbox as byte.
                if (backupModeNumber == DBNull.Value)
                    backupMode = Administration.DataBaseBackupMode.Demand;
                else
                    backupMode = (Administration.DataBaseBackupMode)(byte)backupModeNumber!;
            }
            // Without the column, the directory is an empty string.
            using (var sqlCommand = new SqlCommand("IF COL_LENGTH('SystemParameters', 'BackupDirectory') IS NOT NULL\r\n   EXEC ('SELECT BackupDirectory FROM SystemParameters')\r\nELSE\r\n   SELECT '';", sqlConnection!))
            {
                backupDirectory = (string)sqlCommand.ExecuteScalar()!;
            }
        }

        /// <summary>
        /// Начинает выполнение транзакции.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Соединение не установлено.
        /// -или-
        /// Транзакция уже начата.
        /// </exception>
        public void BeginTransaction()
        {
            EnsureConnected();
            if (sqlTransaction is not null)
                throw new InvalidOperationException(@"Транзакция уже начата.");
            sqlTransaction = sqlConnection!.BeginTransaction();
            // Statements run through ExecuteCommand join this transaction. Commands created
            // elsewhere in this class do not.
            sqlCommand!.Transaction = sqlTransaction;
        }

        /// <summary>
        /// Завершает выполнение транзакции, подтверждая любые изменения в базе данных.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Соединение не установлено.
        /// -или-
        /// Транзакция не была начата.
        /// </exception>
        public void CommitTransaction()
        {
            EnsureConnected();
            if (sqlTransaction is null)
                throw new InvalidOperationException(@"Транзакция не была начата.");
            sqlTransaction.Commit();
            sqlTransaction = null;
        }

        /// <summary>
        /// Откатывает изменения в базе данных, внесенные в ходе транзакции.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Соединение не установлено.
        /// -или-
        /// Транзакция не была начата.
        /// </exception>
        public void RollbackTransaction()
        {
            EnsureConnected();
            if (sqlTransaction is null)
                throw new InvalidOperationException(@"Транзакция не была начата.");
            // The timeout is set to unlimited only while the rollback runs, and restored even if
            // the rollback throws.
            var commandTimeout = sqlCommand!.CommandTimeout;
            sqlCommand.CommandTimeout = 0;
            try
            {
                sqlTransaction.Rollback();
            }
            finally
            {
                sqlCommand.CommandTimeout = commandTimeout;
                // The field is cleared even when the rollback fails, so BeginTransaction can be
                // called again.
                sqlTransaction = null;
            }
        }

        /// <summary>
        /// Выполняет резервное копирование базы данных.
        /// </summary>
        /// <param name="fileName">Полное имя файла копии базы данных.</param>
        public void BackupDataBase(string fileName)
        {
            // SQL Server does not allow BACKUP inside a user transaction. WITH FORMAT overwrites
            // any existing media set in the target file.
            using (var command = new SqlCommand("BACKUP DATABASE @DataBaseName TO DISK = @FileName WITH FORMAT", sqlConnection!))
            {
                command.Parameters.Add("@DataBaseName", SqlDbType.VarChar).Value = DataBaseName;
                command.Parameters.Add("@FileName", SqlDbType.VarChar).Value = fileName;
                command.CommandTimeout = 0;
                command.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// Выполняет команду языка Transact-SQL.
        /// </summary>
        /// <param name="command">Текст команды.</param>
        /// <exception cref="ArgumentNullException">
        /// Параметр <paramref name="command"/> равен null (Nothing в Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Параметр <paramref name="command"/> содержит пустую строку.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Соединение не установлено.
        /// </exception>
        public void ExecuteCommand(string command)
        {
            if (command is null)
                throw new ArgumentNullException(nameof(command));
            if (command.Length == 0)
                throw new ArgumentException(@"Текст команды не может быть пустым.", nameof(command));

            EnsureConnected();
            sqlCommand!.CommandType = CommandType.Text;
            sqlCommand.CommandText = command;
            // This runs on the shared command, with no timeout and inside the current transaction
            // if one was begun.
            sqlCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Выполняет инструкцию Transact-SQL и возвращает первый столбец первой строки результирующего набора, 
        /// возвращенного запросом. Дополнительные столбцы или строки игнорируются.
        /// </summary>
        /// <typeparam name="T">Тип значения в первом столбце первой строки результирующего набора.</typeparam>
        /// <param name="commandText">Инструкция Transact-SQL, выполняемая в базе данных.</param>
        public T ExecuteScalar<T>(string commandText)
        {
            // This command is new and has no transaction assigned.
            using (var command = sqlConnection!.CreateCommand())
            {
                command.CommandText = commandText;
                // The cast unboxes, so T must match the column's runtime type exactly: a bit
                // column for bool. NULL or an empty result makes the cast throw.
                return (T)command.ExecuteScalar()!;
            }
        }

        /// <summary>
        /// Освобождает все ресурсы, используемые текущим экземпляром класса <see cref="DataBaseClient"/>.
        /// </summary>
        public void Dispose()
        {
            // The transaction is only dropped, not committed. Closing the connection below leaves
            // its uncommitted work to the server to roll back.
            if (sqlTransaction is not null)
                sqlTransaction = null;
            if (sqlCommand is not null)
                sqlCommand.Dispose();
            if (sqlConnection is not null)
                DisposeConnection();
        }

        private void EnsureConnected()
        {
            if (sqlConnection is null || sqlConnection.State != ConnectionState.Open) 
                throw new InvalidOperationException(@"Соединение не установлено.");
        }

        private void DisposeConnection()
        {
            if (sqlConnection!.State == ConnectionState.Open)
            {
                // Clearing the pool discards the pooled physical connections for this connection
                // string, so Close ends the session instead of returning it for reuse.
                SqlConnection.ClearPool(sqlConnection);
                sqlConnection.Close();
            }
            sqlConnection.Dispose();
        }

        #endregion
    }
}
