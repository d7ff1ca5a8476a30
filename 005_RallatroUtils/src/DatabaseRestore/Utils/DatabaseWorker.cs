/*
 * Runs a database job on a BackgroundWorker after a fixed preparation sequence, and passes its
 * progress and completion to the UI thread of an owning control. A caller subscribes to the
 * events, calls Run with the settings, and may call Abort. On the worker thread the sequence logs
 * which local services exist, connects, checks sysadmin membership, reads the server version and
 * info, stops the server service if present, then hands off to the derived DoWork. Cancellation is
 * cooperative: Abort only sets a flag that is checked between stages. Events are passed to the UI
 * thread with Control.Invoke, so the worker waits for each handler to return.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ServiceProcess;
using Rallatro.Utils;


namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Derived classes implement DoWork, which runs on the worker thread after the shared
    /// preparation steps and before the disconnect.
    /// </summary>
    internal abstract class DatabaseWorker : IDisposable
    {
        /// <summary>
        /// Raised on the owner's thread when the worker finishes. An exception thrown anywhere in
        /// the sequence, including the RallatroException checks, arrives in Error, and Cancelled is
        /// set when a stage returned with e.Cancel.
        /// </summary>
        internal event EventHandler<RunWorkerCompletedEventArgs> Completed;

        /// <summary>
        /// Carries stage text from OnProgressReported, while ProgressIncremented carries the
        /// percentage from ReportProgress.
        /// </summary>
        internal event EventHandler<ProgressReportedEventArgs> ProgressReported;

        internal event EventHandler<ProgressChangedEventArgs> ProgressIncremented;

        internal event EventHandler RestoreBegin;

        internal event EventHandler RestoreEnd;

        private BackgroundWorker backgroundWorker;

        public bool CancellationPending => backgroundWorker.CancellationPending;

        /// <summary>
        /// Filled during preparation, before DoWork, so derived code can branch on the server
        /// version.
        /// </summary>
        protected Version SqlServerVersion { get; private set; }

        /// <summary>
        /// Used only to move event raising onto its UI thread; Control.Invoke needs its handle to
        /// be created.
        /// </summary>
        readonly Control parent;

        internal DatabaseWorker(Control owner)
        {
            parent = owner;
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            // Both flags are needed, because without them CancelAsync and ReportProgress throw
            // InvalidOperationException.
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
        }

        public void Dispose()
        {
            if (backgroundWorker != null)
            {
                backgroundWorker.Dispose();
                backgroundWorker = null;
            }
        }

        public virtual void Abort()
        {
            // Only requests cancellation. The worker notices it at the checks between stages and
            // inside the service-stop wait, so a running SQL call finishes first.
            backgroundWorker.CancelAsync();
        }

        internal void Run(DatabaseSettings settings)
        {
            // Validation runs on the caller's thread, so missing values throw straight to the
            // caller instead of arriving through Completed. With Windows authentication, User and
            // Password are not required.
            if (string.IsNullOrEmpty(settings.Server))
            {
                throw new ArgumentNullException("Server");
            }
            if (!settings.WinAuth)
            {
                if (string.IsNullOrEmpty(settings.User))
                {
                    throw new ArgumentNullException("User");
                }
                if (string.IsNullOrEmpty(settings.Password))
                {
                    throw new ArgumentNullException("Password");
                }
            }
            // Throws InvalidOperationException if a previous run is still busy; the settings
            // become the DoWork argument.
            backgroundWorker.RunWorkerAsync(settings);
        }

        protected void ReportProgress(int percentProgress)
        {
            backgroundWorker.ReportProgress(percentProgress);
        }

        protected void OnRestoreBegin()
        {
            // Control.Invoke blocks the worker until the UI-thread handlers return, so handlers
            // run in step with the worker's stages.
            if (parent.InvokeRequired)
            {
                MethodInvoker method = OnRestoreBegin;
                parent.Invoke(method);
                return;
            }
            RestoreBegin?.Invoke(this, EventArgs.Empty);
        }

        protected void OnRestoreEnd()
        {
            if (parent.InvokeRequired)
            {
                MethodInvoker method = OnRestoreEnd;
                parent.Invoke(method);
                return;
            }
            RestoreEnd?.Invoke(this, EventArgs.Empty);
        }

        protected void OnProgressReported(string message)
        {
            if (parent.InvokeRequired)
            {
                // Action<string> lets the message travel as the Invoke argument back into this
                // method, where InvokeRequired is false and the event is raised.
                Action<string> method = OnProgressReported;
                parent.Invoke(method, message);
                return;
            }
            ProgressReported?.Invoke(this, new ProgressReportedEventArgs { ProgressMessage = message });
        }

        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this on the context captured by RunWorkerAsync; the check
            // covers a Run started on a thread without the owner's context.
            if (parent.InvokeRequired)
            {
                EventHandler<ProgressChangedEventArgs> method = backgroundWorker_ProgressChanged;
                parent.Invoke(method, sender, e);
                return;
            }
            ProgressIncremented?.Invoke(sender, e);
        }

        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (parent.InvokeRequired)
            {
                EventHandler<RunWorkerCompletedEventArgs> method = backgroundWorker_RunWorkerCompleted;
                parent.Invoke(method, sender, e);
                return;
            }
            // The sender is the BackgroundWorker, not this DatabaseWorker.
            Completed?.Invoke(sender, e);
        }

        protected abstract void DoWork(DoWorkEventArgs e);

        void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Stages run in a fixed order because each needs the previous one: the role check and
            // the server queries use the open connection.
            DatabaseSettings databaseSettings = (DatabaseSettings)e.Argument;

            LogRallatroServices();

            OnProgressReported("Подключение к SQL-серверу...");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage("   Подключение к SQL-серверу...                 ");
            SignalLogger.LogMessage("================================================");

            ConnectToSqlServer(databaseSettings);

            if (CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            OnProgressReported($"Проверка прав администратора SQL-сервера у имени входа \"{Connection.LoginName}\"...");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage($"Проверка прав администратора SQL-сервера у имени входа \"{Connection.LoginName}\"...");
            SignalLogger.LogMessage("================================================");

            CheckLoginIsSysadmin();

            if (CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            OnProgressReported("Получение информации о SQL-сервере...");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage("   Получение информации о SQL-сервере...        ");
            SignalLogger.LogMessage("================================================");

            // Stored before DoWork so derived code can read SqlServerVersion.
            SqlServerVersion = SqlServer.GetSqlServerVersion();
            ShowDatabaseServerInfo();

            if (CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            OnProgressReported("Остановка службы сервера OBTEMEX УЧЕТ...");
            SignalLogger.LogMessage("================================================");
            SignalLogger.LogMessage("   Остановка службы сервера OBTEMEX УЧЕТ...        ");
            SignalLogger.LogMessage("================================================");

            // A missing service is only logged, not treated as an error.
            if (RallatroServerService.Exist)
            {
                StopRallatroServer();
            }
            else
            {
                SignalLogger.LogMessage($"Служба {RallatroServerService.Name} не найдена");
            }

            // Disconnect runs whether DoWork returns or throws, and the exception still reaches
            // Completed as Error.
            try
            {
                DoWork(e);
            }
            finally
            {
                Connection.Disconnect();
            }

            SignalLogger.LogMessage("Отключены от SQL-сервера.");
        }

        void LogRallatroServices()
        {
            if (RallatroServerService.Exist)
            {
                SignalLogger.LogMessage($"Служба сервера OBTEMEX УЧЕТ найдена на локальной машине. Служба работает под учетной записью \"{RallatroServerService.GetAccountName()}\".");
            }
            else
            {
                SignalLogger.LogMessage($"Служба сервера OBTEMEX УЧЕТ не найдена на локальной машине.");
            }

            if (RallatroUpdateService.Exist)
            {
                SignalLogger.LogMessage($"Служба обновления OBTEMEX УЧЕТ найдена на локальной машине. Служба работает под учетной записью \"{RallatroUpdateService.GetAccountName()}\".");
            }
            else
            {
                SignalLogger.LogMessage($"Служба обновления OBTEMEX УЧЕТ не найдена на локальной машине.");
            }
        }

        void ConnectToSqlServer(DatabaseSettings dbSettings)
        {
            string loginMode = dbSettings.WinAuth? "Windows" : "SQL сервер";
            string loginName = dbSettings.WinAuth ? Environment.UserDomainName + "\\" + Environment.UserName : dbSettings.User;

            SignalLogger.LogMessage($"Параметры подключения:\r\n" +
                $"Сервер: \"{dbSettings.Server}\"\r\n" +
                $"Авторизация: \"{loginMode}\"\r\n" +
                $"Пользователь: \"{loginName}\"");

            // Only SqlException is wrapped into a RallatroException that carries the server
            // message; other exceptions pass through unchanged.
            try
            {
                if (dbSettings.WinAuth)
                {
                    Connection.Connect(dbSettings.Server);
                }
                else
                {
                    Connection.Connect(dbSettings.Server, dbSettings.User, dbSettings.Password);
                }
            }
            catch (SqlException ex)
            {
                throw new RallatroException("Не удалось установить подключение.\r\n\r\n" + ex.Message);
            }

            SignalLogger.LogMessage("Подключение установлено.");
        }

        void CheckLoginIsSysadmin()
        {
            // Without sysadmin membership the run stops here, before any service is stopped.
            if (!SqlServer.Login.IsServerRole("sysadmin"))
            {
                throw new RallatroException($"Учетная запись \"{Connection.LoginName}\" не является администратором SQL-сервера (не входит в роль \"sysadmin\").\r\n\r\n" +
                    "Для восстановления базы данных OBTEMEX УЧЕТ учетная запись должна быть администратором SQL-сервера.");
            }
            SignalLogger.LogMessage($"Учетная запись \"{Connection.LoginName}\" является администратором SQL-сервера (входит в роль \"sysadmin\").");
        }

        void ShowDatabaseServerInfo()
        {
            // Server info is optional: a SqlException is logged, the empty string is logged in
            // place of the info, and the run continues.
            string databaseServerInfo = "";
            try
            {
                databaseServerInfo = SqlServer.GetInfo();
            }
            catch (SqlException sqlEx)
            {
                SignalLogger.LogMessage($"Не удалось получить информацию.\r\n" + sqlEx.Message);
            }
            SignalLogger.LogMessage(databaseServerInfo);
        }

        void StopRallatroServer()
        {
            // Polls up to 30 times with a one-second wait each, so it waits about 30 seconds
            // before giving up.
            RallatroServerService.Stop();
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    // WaitForStatus throws TimeoutException when the second runs out. Catching it
                    // lets the loop check the status and cancellation between waits.
                    RallatroServerService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 1));
                }
                catch (System.ServiceProcess.TimeoutException) { }

                if (RallatroServerService.Status == ServiceControllerStatus.Stopped)
                {
                    break;
                }

                // On cancellation the method returns without throwing or logging.
                if (CancellationPending)
                {
                    return;
                }
            }

            if (RallatroServerService.Status == ServiceControllerStatus.Stopped)
            {
                SignalLogger.LogMessage($"Служба успешно остановлена.");
            }
            else
            {
                // Reached only when all 30 waits passed without the Stopped status. The exception
                // ends the run before DoWork.
                throw new RallatroException("Не удалось остановить службу.");
            }
        }
    }

    /// <summary>
    /// Event data for ProgressReported, filled by OnProgressReported.
    /// </summary>
    internal class ProgressReportedEventArgs : EventArgs
    {
        internal string ProgressMessage;
    }
}
