using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using Rallatro.Common;
using Rallatro.Utils;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Главное окно: восстановление базы данных ЛЭРС УЧЕТ из резервной копии, проверка базы данных и запуск сервера ЛЭРС УЧЕТ.
    /// </summary>
    internal partial class MainForm : Form
    {
        /// <summary>
        /// Выполняемая операция над базой данных (восстановление или проверка).
        /// </summary>
        private DatabaseWorker worker;

        /// <summary>
        /// Выполняемый запуск службы сервера ЛЭРС УЧЕТ.
        /// </summary>
        private RallatroServerStarter serverStarter;

        /// <summary>
        /// Индикатор выполнения операции над панелью параметров.
        /// </summary>
        private readonly BusyIndicatorControl busyIndicator;

        public MainForm()
        {
            InitializeComponent();
            busyIndicator = new BusyIndicatorControl(settingsPanel);
            busyIndicator.ShowCancelButton = true;
            busyIndicator.CancelClick += busyIndicator_CancelClick;
            SignalLogger.ReceiveMessage += SignalLogger_ReceiveMessage;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            BugReportForm.DefaultOwner = this;
            InitializeServices();
            LoadSettings(RallatroServerDetector.GetLocalServerConfig());
        }

        /// <summary>
        /// Поиск служб сервера и обновления ЛЭРС УЧЕТ на этом компьютере.
        /// </summary>
        private void InitializeServices()
        {
            try
            {
                RallatroServerService.Initialize();
                RallatroUpdateService.Initialize();
            }
            catch (Exception ex)
            {
                SignalLogger.LogError("Не удалось получить сведения о службах ЛЭРС УЧЕТ. " + ExceptionUtils.JoinMessages(ex));
            }
            SignalLogger.LogMessage(RallatroServerService.Exist
                ? $"Служба {RallatroServerService.Name} найдена на этом компьютере."
                : $"Служба {RallatroServerService.Name} не найдена на этом компьютере.");
        }

        /// <summary>
        /// Заполнение параметров подключения из настроек сервера ЛЭРС УЧЕТ.
        /// </summary>
        /// <param name="settings">Параметры доступа сервера к базе данных.</param>
        private void LoadSettings(Config.DatabaseSettings settings)
        {
            var connection = new SqlConnectionStringBuilder(settings.ConnectionString);
            serverTextBox.Text = connection.DataSource;
            databaseTextBox.Text = string.IsNullOrEmpty(connection.InitialCatalog) ? settings.DatabaseName : connection.InitialCatalog;
            winAuthRadioButton.Checked = true;

            if (!connection.IntegratedSecurity)
            {
                accessModeComboBox.SelectedIndex = (int)RallatroServerAccess.SqlLogin;
                serverLoginTextBox.Text = connection.UserID;
                serverPasswordTextBox.Text = connection.Password;
            }
            else if (RallatroServerService.Exist)
            {
                accessModeComboBox.SelectedIndex = (int)RallatroServerAccess.Local;
                serverLoginTextBox.Text = RallatroServerService.GetAccountName();
                updaterLoginTextBox.Text = RallatroUpdateService.Exist ? RallatroUpdateService.GetAccountName() : string.Empty;
            }
            else
            {
                accessModeComboBox.SelectedIndex = (int)RallatroServerAccess.None;
            }
            SignalLogger.LogMessage($"Параметры подключения заполнены по настройкам сервера ЛЭРС УЧЕТ: сервер \"{serverTextBox.Text}\", база данных \"{databaseTextBox.Text}\".");
        }

        /// <summary>
        /// Параметры восстановления по значениям, указанным в окне.
        /// </summary>
        private RestoreSettings GetRestoreSettings()
        {
            var accessMode = (RallatroServerAccess)accessModeComboBox.SelectedIndex;
            return new RestoreSettings
            {
                Server = serverTextBox.Text.Trim(),
                DatabaseName = databaseTextBox.Text.Trim(),
                WinAuth = winAuthRadioButton.Checked,
                User = userTextBox.Text.Trim(),
                Password = passwordTextBox.Text,
                BackupFile = backupFileTextBox.Text.Trim('"', ' '),
                AccessMode = accessMode,
                serverSqlLogin = serverLoginTextBox.Text.Trim(),
                ServerSqlPassword = accessMode == RallatroServerAccess.SqlLogin ? serverPasswordTextBox.Text : null,
                updaterSqlLogin = updaterLoginTextBox.Text.Trim()
            };
        }

        /// <summary>
        /// Проверка заполнения параметров подключения.
        /// </summary>
        /// <returns>Текст ошибки или <see langword="null"/>, если параметры заполнены.</returns>
        private static string CheckSettings(DatabaseSettings settings)
        {
            if (string.IsNullOrEmpty(settings.Server))
                return "Укажите имя SQL-сервера.";
            if (string.IsNullOrEmpty(settings.DatabaseName))
                return "Укажите имя базы данных.";
            if (!settings.WinAuth && (string.IsNullOrEmpty(settings.User) || string.IsNullOrEmpty(settings.Password)))
                return "Укажите имя входа и пароль SQL Server.";
            return null;
        }

        private void restoreButton_Click(object sender, EventArgs e)
        {
            var settings = GetRestoreSettings();
            var error = CheckSettings(settings);
            if (error == null && string.IsNullOrEmpty(settings.BackupFile))
                error = "Укажите файл резервной копии базы данных.";
            if (error == null && settings.AccessMode != RallatroServerAccess.None && string.IsNullOrEmpty(settings.serverSqlLogin))
                error = "Укажите учетную запись сервера ЛЭРС УЧЕТ.";
            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (MessageBox.Show(this, $"База данных \"{settings.DatabaseName}\" на сервере \"{settings.Server}\" будет заменена данными из файла \"{settings.BackupFile}\".\r\n\r\nПродолжить?",
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            var restore = new DatabaseRestore(this);
            StartWorker(restore, "Восстановление базы данных...");
            restore.Restore(settings);
        }

        private void checkButton_Click(object sender, EventArgs e)
        {
            var settings = GetRestoreSettings();
            var error = CheckSettings(settings);
            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            var check = new CheckDatabase(this);
            StartWorker(check, "Проверка базы данных...");
            check.Run(settings);
        }

        private void StartWorker(DatabaseWorker databaseWorker, string message)
        {
            worker = databaseWorker;
            worker.ProgressReported += worker_ProgressReported;
            worker.ProgressIncremented += worker_ProgressIncremented;
            worker.RestoreBegin += worker_RestoreBegin;
            worker.RestoreEnd += worker_RestoreEnd;
            worker.Completed += worker_Completed;
            SetBusy(message);
        }

        private void worker_ProgressReported(object sender, ProgressReportedEventArgs e)
        {
            busyIndicator.Message = e.ProgressMessage;
            statusLabel.Text = e.ProgressMessage;
        }

        private void worker_ProgressIncremented(object sender, ProgressChangedEventArgs e)
        {
            busyIndicator.ProgressBarValue = Math.Min(busyIndicator.ProgressBarMaximum, busyIndicator.ProgressBarValue + e.ProgressPercentage);
        }

        private void worker_RestoreBegin(object sender, EventArgs e)
        {
            busyIndicator.ProgressBarValue = busyIndicator.ProgressBarMinimum;
            busyIndicator.ShowProgressBar = true;
        }

        private void worker_RestoreEnd(object sender, EventArgs e)
        {
            busyIndicator.ShowProgressBar = false;
        }

        private void worker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            bool restored = worker is DatabaseRestore && e.Error == null && !e.Cancelled;
            worker.Dispose();
            worker = null;
            SetIdle();

            if (ShowResult(e, "Операция успешно завершена.") && restored && RallatroServerService.Exist &&
                MessageBox.Show(this, "Запустить службу сервера ЛЭРС УЧЕТ?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                StartServer();
            }
        }

        private void startServerButton_Click(object sender, EventArgs e)
        {
            StartServer();
        }

        private void StartServer()
        {
            serverStarter = new RallatroServerStarter(this);
            serverStarter.Completed += serverStarter_Completed;
            SetBusy("Запуск сервера ЛЭРС УЧЕТ...");
            SignalLogger.LogMessage("Запуск службы сервера ЛЭРС УЧЕТ...");
            serverStarter.Start();
        }

        private void serverStarter_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            serverStarter = null;
            SetIdle();
            ShowResult(e, "Сервер ЛЭРС УЧЕТ запущен.");
        }

        /// <summary>
        /// Вывод результата операции в журнал, строку состояния и сообщение.
        /// </summary>
        /// <returns><see langword="true"/>, если операция успешно завершена.</returns>
        private bool ShowResult(RunWorkerCompletedEventArgs e, string successMessage)
        {
            if (e.Error != null)
            {
                SignalLogger.LogError(e.Error.Message);
                statusLabel.Text = "Ошибка: " + e.Error.Message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[0];
                if (e.Error is RallatroException)
                    MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    BugReportForm.Show(this, "Ошибка при выполнении операции.", e.Error);
                return false;
            }
            if (e.Cancelled)
            {
                SignalLogger.LogMessage("Операция прервана пользователем.");
                statusLabel.Text = "Операция прервана.";
                return false;
            }
            SignalLogger.LogMessage(successMessage);
            statusLabel.Text = successMessage;
            MessageBox.Show(this, successMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        private void SetBusy(string message)
        {
            restoreButton.Enabled = checkButton.Enabled = startServerButton.Enabled = false;
            statusLabel.Text = message;
            busyIndicator.ShowProgressBar = false;
            busyIndicator.Show(message);
        }

        private void SetIdle()
        {
            busyIndicator.Hide();
            restoreButton.Enabled = checkButton.Enabled = startServerButton.Enabled = true;
        }

        private void busyIndicator_CancelClick(object sender, EventArgs e)
        {
            SignalLogger.LogMessage("Прерывание операции...");
            worker?.Abort();
            serverStarter?.Abort();
        }

        private void SignalLogger_ReceiveMessage(string message)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new SignalLogger.ReceiveMessageEventHandler(SignalLogger_ReceiveMessage), message);
                return;
            }
            logTextBox.AppendText($"{DateTime.Now:HH:mm:ss} {message}\r\n");
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            openFileDialog.FileName = backupFileTextBox.Text;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                backupFileTextBox.Text = openFileDialog.FileName;
        }

        private void authRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            userTextBox.Enabled = passwordTextBox.Enabled = sqlAuthRadioButton.Checked;
        }

        private void accessModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var accessMode = (RallatroServerAccess)accessModeComboBox.SelectedIndex;
            serverLoginTextBox.Enabled = accessMode != RallatroServerAccess.None;
            serverPasswordTextBox.Enabled = accessMode == RallatroServerAccess.SqlLogin;
            updaterLoginTextBox.Enabled = accessMode == RallatroServerAccess.Local || accessMode == RallatroServerAccess.Remote;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (worker != null || serverStarter != null)
            {
                MessageBox.Show(this, "Дождитесь окончания операции или прервите её.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                return;
            }
            SignalLogger.ReceiveMessage -= SignalLogger_ReceiveMessage;
        }
    }
}
