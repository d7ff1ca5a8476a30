using Rallatro.Utils;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Static holder of one shared SqlConnection for the whole process. Every Execute* helper goes
    /// through it and logs the query text and the result size via SignalLogger.
    /// </summary>
    internal class Connection
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Признак подключения к SQL-серверу.
        /// </summary>
        internal static bool IsConnected;

        /// <summary>
        /// Подключение к SQL-серверу.
        /// </summary>
        internal static SqlConnection connection { get; private set; }

        /// <summary>
        /// Имя учётной записи, под которой было произведено подключение.
        /// </summary>
        internal static string LoginName { get; private set; }

        /// <summary>
        /// Произвести подключение к базе данных используя Windows аутентификацию.
        /// </summary>
        /// <param name="server">Имя или IP-адрес SQL-сервера.</param>
        internal static void Connect(string server)
        {
            // Windows authentication: no user or password is passed, and LoginName comes from the
            // current Windows account.
            Connect(server, true, null, null);
        }

        /// <summary>
        /// Произвести подключение к базе данных используя SQL Server аутентификацию.
        /// </summary>        
        /// <param name="server">Имя или IP-адрес SQL-сервера.</param>
        /// <param name="user">Имя пользователя SQL Server.</param>
        /// <param name="password">Пароль пользователя SQL Server.</param>
        internal static void Connect(string server, string user, string password)
        {
            Connect(server, false, user, password);
        }

        /// <summary>
        /// Произвести подключение к базе данных.
        /// </summary>        
        /// <param name="server">Имя или IP-адрес SQL-сервера.</param>
        /// <param name="user">Имя пользователя SQL Server.</param>
        /// <param name="password">Пароль пользователя SQL Server.</param>
        private static void Connect(string server, bool winAuth, string user, string password)
        {
            // When winAuth is true, UserID and Password are never set, so only integrated security
            // is used.
            SqlConnectionStringBuilder dbSettings = new SqlConnectionStringBuilder();
            dbSettings.DataSource = server;
            dbSettings.IntegratedSecurity = winAuth;
            dbSettings.ApplicationName = "ЛЭРС УЧЕТ. Восстановление базы данных";
            if (!winAuth)
            {
                dbSettings.UserID = user;
                dbSettings.Password = password;
                LoginName = user;
            }
            else
            {
                // Upper-case "DOMAIN\USER" form, e.g. domain "dom" and user "usr" give "DOM\USR".
                // This is the same upper-case form the service classes return from GetAccountName.
                LoginName = Environment.UserDomainName.ToUpper() + "\\" + Environment.UserName.ToUpper();
            }
            connection = new SqlConnection(dbSettings.ToString());
            connection.Open();
            // Set only after Open succeeds, so a failed Open does not flip the flag to true.
            IsConnected = true;
        }

        /// <summary>
        /// Отключиться от базы данных.
        /// </summary>
        internal static void Disconnect()
        {
            // Can be called repeatedly or before any Connect: a null connection is skipped and the
            // flag is cleared anyway.
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
            IsConnected = false;
        }

        /// <summary>
        /// Needs a prior Connect; connection is null before Connect and after Disconnect.
        /// </summary>
        internal static void ChangeDatabase(string database)
        {
            connection.ChangeDatabase(database);
        }

        /// <summary>
        /// Commands created here bypass ExecuteInternal, so they are neither logged nor checked
        /// against IsConnected.
        /// </summary>
        internal static SqlCommand CreateCommand()
        {
            return connection.CreateCommand();
        }

        /// <summary>
        /// Выполняет текст SQL-запроса, возвращающего кортеж.
        /// </summary>
        /// <param name="query">Текст SQL-запроса</param>
        /// <returns>Объект, содержащий в себе строки кортежа.</returns>
        internal static DataTable Execute(string query)
        {
            DataTable dt = (DataTable)ExecuteInternal(query, ExecutionResultType.DataTable);
            SignalLogger.LogMessage(String.Format("   <<  Число строк в результирующей таблице = {0}.", dt.Rows.Count));
            return dt;
        }

        /// <summary>
        /// Выполняет текст SQL-запроса, возвращающего число обработанных запросом строк (INSERT, UPDATE, DELETE).
        /// </summary>
        /// <param name="query">Текст SQL-запроса</param>
        internal static int ExecuteNonQuery(string query)
        {
            // For statements other than INSERT, UPDATE and DELETE, such as BEGIN TRAN,
            // SqlCommand.ExecuteNonQuery returns -1, and that value is logged and returned.
            int rows = (int)ExecuteInternal(query, ExecutionResultType.AffectedRecords);
            SignalLogger.LogMessage(String.Format("   <<  Число обработанных строк = {0}.", rows));
            return rows;
        }

        /// <summary>
        /// Выполняет текст SQL-запроса, возвращающего скалярное значение.
        /// </summary>
        /// <param name="query">Текст SQL-запроса</param>
        /// <returns>Значение, первой ячейки результирующего набора.</returns>
        internal static object ExecuteScalar(string query)
        {
            object result = ExecuteInternal(query, ExecutionResultType.Scalar);
            // A null result (empty result set) and DBNull are both logged as "DBNULL".
            SignalLogger.LogMessage(String.Format("   <<  Результат = {0}.", (result != null && result != DBNull.Value) ? result.ToString() : "DBNULL"));
            return result;
        }

        /// <summary>
        /// Выполняет текст запроса.
        /// </summary>
        /// <param name="query">Текст запроса.</param>
        /// <param name="resultType">Тип возвращаемого результата выполнения запроса.</param>
        /// <returns>Результат выполнения запроса в соответствии с <paramref name="resultType"/>.</returns>
        private static object ExecuteInternal(string query, ExecutionResultType resultType)
        {
            // Null or empty query text is rejected before anything is logged or sent to the
            // server.
            if (query == null) throw new ArgumentNullException("query");
            if (query.Length == 0) throw new ArgumentException("Не передан текст запроса", "query");

            SignalLogger.LogMessage(String.Format("   >>  {0}", query));
            // Checked after logging, so the query still appears in the log when there is no
            // connection.
            if (!IsConnected)
            {
                throw new Exception("Нет подключения к SQL-серверу.");
            }
            // No CommandTimeout is set, so the SqlCommand default of 30 seconds applies to every
            // query.
            SqlCommand cmd = connection.CreateCommand();
            cmd.CommandText = query;
            cmd.CommandType = CommandType.Text;
            try
            {
                switch (resultType)
                {
                    case ExecutionResultType.AffectedRecords:
                        return cmd.ExecuteNonQuery();
                    case ExecutionResultType.DataTable:
                        DataTable dt = new DataTable();
                        // The connection is already open here, so Fill leaves it open after
                        // reading.
                        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                        return dt;
                    case ExecutionResultType.Scalar:
                        return cmd.ExecuteScalar();
                    default:
                        throw new ArgumentException("resultType");
                }
            }
            catch (SqlException ex)
            {
                // Attaches the failing statement to the exception for the dump below and for
                // callers. Only SqlException is logged here; other exceptions pass through
                // unlogged.
                ex.Data.Add("Query", query);
                _logger.Error("Произошла ошибка при выполнении SQL-запроса.\r\n" + ExceptionUtils.Dump(ex));
                throw;
            }
        }

        /// <summary>
        /// Начать выполнение транзакции.
        /// </summary>
        internal static void BeginTransaction()
        {
            // The transaction is opened with plain T-SQL on the shared connection, so later
            // commands need no SqlTransaction assigned. The logged row count for this statement is
            // -1.
            ExecuteNonQuery("BEGIN TRAN");
        }

        /// <summary>
        /// Завершить выполнение транзакции.
        /// </summary>
        internal static void CommitTransaction()
        {
            ExecuteNonQuery("COMMIT TRAN");
        }

        /// <summary>
        /// Отменить транзакцию.
        /// </summary>
        internal static void RollbackTransaction()
        {
            ExecuteNonQuery("ROLLBACK TRAN");
        }

        /// <summary>
        /// Тип возвращаемого результата выполнения запроса.
        /// </summary>
        private enum ExecutionResultType
        {
            /// <summary>
            /// Набор данных.
            /// </summary>
            DataTable,
            /// <summary>
            /// Затронутые записи.
            /// </summary>
            AffectedRecords,
            /// <summary>
            /// Скалярное значение.
            /// </summary>
            Scalar
        }
    }
}
