/*
 * Runs DBCC CHECKDB on the selected database on a worker, sending every server message to
 * SignalLogger and reporting progress. DoWork switches to the database, confirms that it exists
 * and attaches Connection_InfoMessage only while DbccCheckDb runs. Afterwards it turns any
 * collected error text into a RallatroException. A pending cancellation ends the run quietly,
 * without the success message and without setting e.Cancel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;

namespace Rallatro.Tools.DatabaseRestore
{
	class CheckDatabase : DatabaseWorker
	{
		/// <summary>
		/// Holds error lines collected by Connection_InfoMessage. It is reset before each check so
		/// that text from an earlier run does not carry over.
		/// </summary>
		string sqlErrorMessage;

		public CheckDatabase(Control owner)
			: base(owner)
		{ }

		protected override void DoWork(DoWorkEventArgs e)
		{
			DatabaseSettings settings = (DatabaseSettings)e.Argument;
			string database = settings.DatabaseName;
			try
			{
				OnProgressReported("Проверка ошибок в  базе данных " + settings.DatabaseName + "...");
				SignalLogger.LogMessage("================================================");
				SignalLogger.LogMessage("   Проверка и исправление ошибок в базе данных " + settings.DatabaseName);
				SignalLogger.LogMessage("================================================");
                SignalLogger.LogMessage("!!! Внимание! Процедура проверки БД может занять продолжительное время.");
                SignalLogger.LogMessage("!!! Пожалуйста, дождитесь окончания процедуры.");
				SignalLogger.LogMessage("================================================");

				SignalLogger.LogMessage("Смена текущей базы данных на \"" + database + "\"...");
				Connection.ChangeDatabase(database);

                SignalLogger.LogMessage(string.Format("Проверка существования базы данных \"{0}\".", database));
                if (!SqlServer.Database.Exist(database))
                    throw new RallatroException("База данных " + database + " не найдена.");
                SignalLogger.LogMessage("База данных найдена.");

                // With FireInfoMessageEventOnUserErrors set, SqlClient sends errors of severity 16
                // or lower to InfoMessage instead of throwing them, so every CHECKDB finding is
                // collected. Both settings are undone once the command returns.
                Connection.connection.InfoMessage += new SqlInfoMessageEventHandler(Connection_InfoMessage);
                Connection.connection.FireInfoMessageEventOnUserErrors = true;

                sqlErrorMessage = "";
                this.OnRestoreBegin();

                DbccCheckDb(database);

                Connection.connection.InfoMessage -= new SqlInfoMessageEventHandler(Connection_InfoMessage);
                Connection.connection.FireInfoMessageEventOnUserErrors = false;
                this.OnRestoreEnd();

                if (this.CancellationPending)
                    return;
                // Collected errors are raised only after the handler has been detached, so the
                // full text of all of them goes into one exception.
                if (sqlErrorMessage.Length > 0)
                    throw new RallatroException("Не удалось выполнить проверку базы данных.\r\n\r\n" + sqlErrorMessage);
            }
            catch (SqlException ex)
            {
                throw new RallatroException("Не удалось выполнить проверку базы данных.\r\n\r\n" + ex.Message);
            }

            SignalLogger.LogMessage("Проверка базы данных успешно завершена.");
		}

        private void DbccCheckDb(string database)
        {
            SqlCommand command = Connection.CreateCommand();
            command.CommandText = "DBCC CHECKDB (" + SqlServer.QuoteIdentifier(database) + ")";
            // A timeout of 0 lets CHECKDB run without a time limit.
            command.CommandTimeout = 0;
            command.CommandType = CommandType.Text;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Every message is logged. Only the first error in each message decides how it is handled:
        /// class 10 or lower is informational, and number 3211 advances progress by one step.
        /// Higher classes are appended to sqlErrorMessage, one line each.
        /// </summary>
        void Connection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            SignalLogger.LogMessage(e.Message);
            if (e.Errors[0].Class <= 10)
            {
                // информационные сообщения
                if (e.Errors[0].Number == 3211)
                {
                    ReportProgress(1);
                }
            }
            else
                // ошибки
                sqlErrorMessage += e.Message + System.Environment.NewLine;
        }
	}
}
