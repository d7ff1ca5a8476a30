/*
 * Restores a SQL Server database from a backup file on a worker, then rebuilds access to it inside
 * one transaction. Restore stores the settings and starts the run. DoWork then calls
 * RestoreBackup, which creates the database if it is absent and runs ExecuteRestoreBackup. After
 * that, DropExistSchema and GrantAccessToSqlServer run under a single transaction. While the
 * restore runs, connection_InfoMessage reports progress and collects error text in sqlErrorMessage
 * instead of letting errors throw. Abort cancels the running command held in restoreBackupCommand,
 * and each stage checks CancellationPending, rolling back when cancellation arrives inside the
 * transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace Rallatro.Tools.DatabaseRestore
{
	class DatabaseRestore : DatabaseWorker 
	{
        /// <summary>
        /// Set by Restore before Run. DoWork reads the settings from here, not from its event
        /// argument.
        /// </summary>
        RestoreSettings restoreSettings;
        /// <summary>
        /// Holds the restore command only while ExecuteRestoreBackup runs, so that Abort can cancel
        /// it. RestoreBackup clears it afterwards.
        /// </summary>
        internal SqlCommand restoreBackupCommand = null;
        /// <summary>
        /// Error text for the current restore. RestoreBackup sets it to empty before the command
        /// and throws if it is non-empty afterwards.
        /// </summary>
        string sqlErrorMessage;

		internal DatabaseRestore(Control owner)
			: base(owner)
		{ }

        /// <summary>
        /// Besides the base abort, this cancels the restore command if one is running. Outside the
        /// restore the field is null, and only the base abort applies.
        /// </summary>
        public override void Abort()
        {
            base.Abort();
            if (restoreBackupCommand != null)
                restoreBackupCommand.Cancel();
        }

        /// <summary>
        /// A null settings object or an empty BackupFile throws ArgumentNullException before
        /// anything runs. The settings are stored before Run because DoWork reads them from the
        /// field.
        /// </summary>
        internal void Restore(RestoreSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("param");
			if (string.IsNullOrEmpty(settings.BackupFile)) throw new ArgumentNullException("BackupFile");

            restoreSettings = settings;
			Run(settings);
		}

		/// <summary>
		/// The restore runs outside any transaction, because RESTORE is not allowed inside an
		/// explicit transaction. Schema removal and access setup come after it and share one
		/// transaction, so a failure or cancellation there rolls them back together. A SqlException
		/// from any stage is rewrapped as a RallatroException carrying its message.
		/// </summary>
		protected override void DoWork(DoWorkEventArgs e)
		{
			try
			{
                OnProgressReported("Восстановление базы данных " + restoreSettings.DatabaseName + "...");
                SignalLogger.LogMessage("================================================");
                SignalLogger.LogMessage("   Восстановление базы данных " + restoreSettings.DatabaseName);
                SignalLogger.LogMessage("================================================");

				RestoreBackup(restoreSettings.DatabaseName);
                // RestoreBackup returns normally when cancellation is pending, so this check is
                // what stops the run before any transaction starts.
                if (this.CancellationPending)
				{
					e.Cancel = true;
					return;
				}

				try
				{
					SignalLogger.LogMessage("Выполнение работ над восстановленной базой данных в транзакции.");
					// выполняем транзакцию для переустановки доступа
					Connection.BeginTransaction();
                    SignalLogger.LogMessage("Начата транзакция.");

                    OnProgressReported("Удаление схемы из востановленной базы данных...");

                    SignalLogger.LogMessage("================================================");
                    SignalLogger.LogMessage("   Удаление схемы из восстановленной базы данных.");
                    SignalLogger.LogMessage("================================================");

                    DropExistSchema();

                    // если была вызвана отмена работы, то откатываем транзакцию
                    if (this.CancellationPending)
					{
                        e.Cancel = true;
						Connection.RollbackTransaction();
						SignalLogger.LogMessage("Транзакция откачена.");
						return;
					}

                    // Access is set up only when the mode is not None and a server login is given.
                    // Otherwise the restored database keeps whatever users came with it.
                    if (restoreSettings.AccessMode != RallatroServerAccess.None && !string.IsNullOrEmpty(restoreSettings.serverSqlLogin))
                    {
                        GrantAccessToSqlServer(e);
                        // GrantAccessToSqlServer has already rolled back and set e.Cancel, so
                        // returning here skips the commit.
                        if (e.Cancel)
                            return;
                    }
                    else
                    {
                        SignalLogger.LogMessage("Пропускаем настройку доступа к базе данных учетных записей ЛЭРС УЧЕТ.");
                    }
                        
				}
				catch (SqlException)
				{
					Connection.RollbackTransaction();
					SignalLogger.LogMessage("Транзакция откачена.");
					throw;
				}
				catch (Exception)
				{
					Connection.RollbackTransaction();
					SignalLogger.LogMessage("Транзакция откачена.");
					throw;
				}

				// Reached only when neither cancellation nor an exception occurred after
				// BeginTransaction.
				Connection.CommitTransaction();
				SignalLogger.LogMessage("Транзакция выполнена.");
			}
			catch (SqlException ex)
			{
				throw new RallatroException("Не удалось восстановить базу данных.\r\n\r\n" + ex.Message);
			}

            SignalLogger.LogMessage("Восстановление базы данных успешно завершено.");
		}

        /// <summary>
        /// Recreates the server logins first, then the database users mapped to them. The server
        /// login uses ServerSqlPassword: a null password gives a Windows login and a non-null one
        /// gives a SQL login (see SqlServer.Login.Create). The updater login is recreated only in
        /// Remote mode, always as a Windows login. Local mode skips it, and SqlLogin mode takes
        /// neither branch.
        /// </summary>
        private void GrantAccessToSqlServer(DoWorkEventArgs e)
        {
            OnProgressReported("Пересоздание имен входа на SQL-сервере...");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage("   Пересоздание имен входа на SQL-сервере     .");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage("Для учетной записи сервера ЛЭРС УЧЕТ.");

            RecreateLogin(restoreSettings.serverSqlLogin, restoreSettings.ServerSqlPassword);
            if (restoreSettings.AccessMode == RallatroServerAccess.Local)
                SignalLogger.LogMessage("Пропускаем создание имени входа для службы обновления. Используется локальная учетная запись: "+ RallatroUpdateService.GetAccountName());
            else
            if (restoreSettings.AccessMode == RallatroServerAccess.Remote)
            {
                SignalLogger.LogMessage("Для учетной записи службы обновления ЛЭРС УЧЕТ.");
                RecreateLogin(restoreSettings.updaterSqlLogin, null);
            }

            // если была вызвана отмена работы, то откатываем транзакцию
            if (this.CancellationPending)
            {
                e.Cancel = true;
                Connection.RollbackTransaction();
                SignalLogger.LogMessage("Транзакция откачена.");
                return;
            }

            OnProgressReported("Пересоздание пользователей в базе данных...");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage("   Пересоздание пользователей в базе данных.     ");
            SignalLogger.LogMessage("================================================");

            // SqlLogin mode maps one user to the server login. Every other mode that reaches this
            // point creates two users, one per login, and RecreateUser makes each of them
            // db_owner.
            if (restoreSettings.AccessMode == RallatroServerAccess.SqlLogin)
                RecreateUser("RallatroUchetAccount", restoreSettings.serverSqlLogin);
            else
            {
                RecreateUser("RallatroServerAccount", restoreSettings.serverSqlLogin);
                RecreateUser("RallatroUpdaterAccount", restoreSettings.updaterSqlLogin);
            }

        }

        /// <summary>
        /// If the target database is missing, it is created first, so GetDataFileLocation always
        /// finds the database's files in master.sys.master_files.
        /// </summary>
        private void RestoreBackup(string database)
        {
            // временно переключаем текущую базу данных на master,
            // чтобы сбросить пул соединений к пользовательской базе данных
            SignalLogger.LogMessage("Смена текущей базы данных на \"master\"...");
            Connection.ChangeDatabase("master");

            SignalLogger.LogMessage(string.Format("Проверка существования базы данных \"{0}\".", database));
            if (!SqlServer.Database.Exist(database))
            {
                SignalLogger.LogMessage("База данных не найдена.");
                SignalLogger.LogMessage(string.Format("Создаем базу данных \"{0}\".", database));
                SqlServer.Database.Create(database);
                SignalLogger.LogMessage("База данных успешно создана.");
            }
            else
                SignalLogger.LogMessage("База данных найдена.");

            SignalLogger.LogMessage(string.Format(
                "Восстановление базы данных \"{0}\" из резервной копии, файл: \"{1}\"...", 
                database, restoreSettings.BackupFile));
            
            // Errors of severity 16 or lower now arrive through connection_InfoMessage instead of
            // being thrown, so restore failures are collected in sqlErrorMessage. Both settings
            // are reverted right after the command.
            Connection.connection.InfoMessage += new SqlInfoMessageEventHandler(connection_InfoMessage);
            Connection.connection.FireInfoMessageEventOnUserErrors = true;

            sqlErrorMessage = "";
            this.OnRestoreBegin();

            ExecuteRestoreBackup(database, restoreSettings.BackupFile);
            // Cleared so that a later Abort does not cancel a command that has already finished.
            restoreBackupCommand = null;

            Connection.connection.InfoMessage -= new SqlInfoMessageEventHandler(connection_InfoMessage);
            Connection.connection.FireInfoMessageEventOnUserErrors = false;
            this.OnRestoreEnd();

            // A cancelled restore returns without error and leaves DoWork to set e.Cancel.
            // Collected errors become an exception only when there was no cancellation.
            if (this.CancellationPending)
                return;
            if (sqlErrorMessage.Length > 0)
                throw new RallatroException("Не удалось восстановить базу данных.\r\n\r\n" + sqlErrorMessage);

            // переключаем текущую базу данных на созаднную базу, чтобы выполнить операции без указания полного имени объекта
            SignalLogger.LogMessage(string.Format("Смена текущей базы данных на \"{0}\"...", database));
            Connection.ChangeDatabase(database);
        }

        /// <summary>
        /// Builds one batch that lists the backup's files and picks the logical names of its data
        /// ('D') and log ('L') files. It then restores over the database WITH REPLACE, moving those
        /// files to RALLATRO.mdf and RALLATRO.ldf in the folder that GetDataFileLocation returns.
        /// STATS = 1 makes the server send progress messages during the restore.
        /// </summary>
        internal void ExecuteRestoreBackup(string databaseName, string backupFile)
        {
            SqlCommand command = Connection.CreateCommand();

            string locationData = SqlServer.GetDataFileLocation(databaseName);
            var mdf = Path.Combine(locationData, "RALLATRO.mdf");
            var ldf = Path.Combine(locationData, "RALLATRO.ldf");
            // This value is escaped once for the RESTORE DATABASE literal. The FILELISTONLY path
            // sits inside EXEC('...') and is escaped a second time. For a path D:\it's.bak, the
            // outer literal holds it''s and the EXEC string holds it''''s.
            var backupFileLiteral = SqlServer.EscapeLiteral(backupFile);

            // These columns must match the RESTORE FILELISTONLY result set exactly, because INSERT
            // ... EXEC needs the shapes to agree.
            var table = $@"
	LogicalName nvarchar(128)
,	[PhysicalName] nvarchar(260)
,	[Type] char(1)
,	[FileGroupName] nvarchar(128)
,	[Size] numeric(20,0)
,	[MaxSize] numeric(20,0)
,	[FileId] bigint
,	[CreateLSN] numeric(25,0)
,	[DropLSN] numeric(25,0)
,	[UniqueId] uniqueidentifier
,	[ReadOnlyLSN] numeric(25,0)
,	[ReadWriteLSN] numeric(25,0)
,   [BackupSizeInBytes] bigint
,	[SourceBlockSize] int
,	[FileGroupId] int
,	[LogGroupGUID] uniqueidentifier
,	[DifferentialBaseLSN] numeric(25,0)
,	[DifferentialBaseGUID] uniqueidentifier
,	[IsReadOnly] bit
,	[IsPresent] bit
,	[TDEThumbprint] varbinary(32)";

            // Servers with major version 13 or later return one more column, SnapshotURL.
            if (SqlServerVersion.Major >= 13)
            {
                table += @"
,	[SnapshotURL] nvarchar(360)";
            }

            string sql = string.Format(@"DECLARE @Table TABLE (
	" + table + @"
)

INSERT INTO
	@table
	EXEC('
		RESTORE FILELISTONLY FROM DISK=''" + SqlServer.EscapeLiteral(backupFileLiteral) + @"''
   ')

DECLARE @LogicalNameData nvarchar(128),@LogicalNameLog nvarchar(128)

SET @LogicalNameData=(SELECT LogicalName FROM @Table WHERE Type='D')
SET @LogicalNameLog=(SELECT LogicalName FROM @Table WHERE Type='L')

RESTORE DATABASE " + SqlServer.QuoteIdentifier(databaseName) + " FROM DISK = '" + backupFileLiteral + @"' WITH FILE = 1, NOUNLOAD, STATS = 1, REPLACE, MOVE @LogicalNameData TO '" + SqlServer.EscapeLiteral(mdf) + "', MOVE @LogicalNameLog TO '" + SqlServer.EscapeLiteral(ldf) + @"'");
            SignalLogger.LogMessage(string.Format("   >>  {0}", sql));
            command.CommandText = sql;
            command.CommandTimeout = 0;
            command.CommandType = CommandType.Text;
            int rows = 0;
            // Stored before execution so that Abort can cancel the command while ExecuteNonQuery
            // blocks.
            restoreBackupCommand = command;
            try
            {
                rows = command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // Exceptions of severity class 11 are swallowed, and the method returns with rows
                // still 0. All other SqlExceptions propagate.
                if (ex.Class != 11)
                    throw;
            }
            SignalLogger.LogMessage(string.Format("   <<  Число обработанных строк = {0}.", rows));
        }

        /// <summary>
        /// Only the first error in each message decides how it is handled. Class 10 or lower is
        /// informational: number 3211 advances progress by one step, and number 3014 logs the
        /// success line. Higher classes are appended to sqlErrorMessage for RestoreBackup to throw
        /// once the command ends. Unlike the CheckDatabase handler, this one does not log every
        /// message.
        /// </summary>
        void connection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            if (e.Errors[0].Class <= 10)
            {
                // информационные сообщения
                if (e.Errors[0].Number == 3211)
                    ReportProgress(1);
                if (e.Errors[0].Number == 3014)
                {
                    SignalLogger.LogMessage("База данных успешно восстановлена.");
                    return;
                }
            }
            else
                // ошибки
                sqlErrorMessage += e.Message + "\r\n";
        }

        /// <param name="login">Имя входа пользователя.</param>
        void RecreateLogin(string login, string password)
        {
            // если это не текущее имя входа - удаляем его и создаем заново,
            // иначе пропускаем пересоздание - с текущим именем входа мы и так сюда подключились 
            // производить подключение под другим именем входа мы не можем (удаляем - создаем)
            if (login.ToUpper() != Connection.LoginName.ToUpper())
            {
                // The login counts as the current one regardless of case, so "sa" and "SA" match.
                // Otherwise any existing login with that name is dropped first so that Create does
                // not meet a duplicate. A null password creates a Windows login.
                SignalLogger.LogMessage(
                    string.Format("Имя входа ({0}) отличается от имени входа текущего подключения к серверу баз данных {1}.", login, Connection.LoginName));
                SignalLogger.LogMessage(string.Format("Проверка существования имени входа \"{0}\".", login));
                if (SqlServer.Login.Exist(login))
                {
                    SignalLogger.LogMessage("Имя входа найдено.");
                    SignalLogger.LogMessage(string.Format("Удаление имени входа \"{0}\"...", login));
                    SqlServer.Login.Drop(login);
                    SignalLogger.LogMessage("Имя входа успешно удалено.");
                }
                else
                    SignalLogger.LogMessage("Имя входа не найдено.");

                SignalLogger.LogMessage(string.Format("Создание имени входа \"{0}\"...", login));
                SqlServer.Login.Create(login, password);
                SignalLogger.LogMessage("Имя входа успешно создано.");
            }
            else
            {
                SignalLogger.LogMessage(
                    string.Format("Имя входа ({0}) совпадает с именем входа текущего подключения к серверу баз данных ({1}).", login, Connection.LoginName));
                SignalLogger.LogMessage("Пропускаем пересоздание имени входа.");
            }
        }

        /// <param name="user">Имя пользователя.</param>
        /// <param name="login">Имя входа пользователя.</param>
        void RecreateUser(string user, string login)
        {
            // если пользователь существует - удаляем его
            SignalLogger.LogMessage(string.Format("Проверка существования пользователя \"{0}\".", user));
            // Dropping first lets the following Create succeed whether or not a user of that name
            // already exists. The new user is then bound to the given login and added to db_owner.
            if (SqlServer.Database.User.Exist(user))
            {
                SignalLogger.LogMessage(string.Format("Пользователь найден. Удаление пользователя \"{0}\"...", user));
                SqlServer.Database.User.Drop(user);
                SignalLogger.LogMessage("Пользователь успешно удален.");
            }
            else
                SignalLogger.LogMessage("Пользователь не найден.");

            SignalLogger.LogMessage(string.Format("Создание пользователя \"{0}\", связанного с именем входа {1}...", user, login));
            SqlServer.Database.User.Create(user, login);

            SignalLogger.LogMessage("Пользователь успешно создан.");
            SignalLogger.LogMessage(string.Format("Установка роли \"Владелец базы данных\" (db_owner) для пользователя \"{0}\"...", user));
            SqlServer.Database.User.SetRoleOwner(user);
            SignalLogger.LogMessage("Роль успешно установлена.");
        }

        private void DropExistSchema()
        {
            // проверка существования схемы с именем RALLATROService в базе данных 
            // если схема есть - удаляем ее 
            // если в ней есть объекты, то доступ будет закрыт пользователям
            const string rallatro = "RALLATROService";
            SignalLogger.LogMessage(string.Format("Проверка существование схемы: \"{0}\" в базе данных.", rallatro));
            if (SqlServer.Database.Schema.Exist(rallatro))
            {
                SignalLogger.LogMessage("Схема найдена. Удаление схемы из базы данных...");
                // схема имеет смысл только в Enterprise Edition, поэтому производим удаление 
                SignalLogger.LogMessage("Удаление схемы из базы данных...");
                // DROP SCHEMA fails if the schema still contains objects. That SqlException
                // reaches DoWork, which rolls back the transaction.
                SqlServer.Database.Schema.Drop(rallatro);
                SignalLogger.LogMessage("Схема успешно удалена.");
            }
            else
                SignalLogger.LogMessage("Схема не была найдена.");
        }
    }
}
