/*
 * Windows Forms window that drives an update service client through checking, self-updating,
 * downloading and installing updates, and also offers restoring a backup and editing settings. One
 * FormState field records the stage and is changed only by SetFormState, which also sets up all
 * controls for that stage; the action button and the closing handlers read it to choose what to
 * do. A check stores the changelog, the warnings and the backup demand, and the install click uses
 * them in order: warnings, backup question, download, then install. A user without administrator
 * rights gets an elevated relaunch for checks and an elevated copy of the agent for settings.
 * Result tells the caller whether a self-restart is needed, and F11 opens a bug report through an
 * application-wide message filter.
 */
using Rallatro.SelfUpdate;
using Rallatro.UpdateAgent.BugReport;
using Rallatro.UpdateService;
using Rallatro.UpdateService.Control;
using Rallatro.UpdateService.Utils;
using Rallatro.Utils;
using Microsoft.Win32;
using NLog;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Rallatro.UpdateAgent
{
    partial class MainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Called from MainForm_Load with GWL_HWNDPARENT to make the caller's window the owner of
        /// this form.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Called after the elevated settings process exits, to bring this form back to the front.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Used by AddShieldToButton to send BCM_SETSHIELD to a button.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Matched in PreFilterMessage: a key-down message whose wParam is the F11 virtual key
        /// opens the bug report form.
        /// </summary>
        private const int WM_KEY_DOWN = 0x0100;
        private const int VK_F11 = 0x7A;

        /// <summary>
        /// Launch options, required non-null by the constructor: owner window handle, update
        /// source, and whether to start a check as soon as the form is shown.
        /// </summary>
        private RunParameters settings;
        /// <summary>
        /// Compact window size, taken from the designer layout; used by every stage except
        /// ProductUpdateAvailable.
        /// </summary>
        private readonly Size OriginalSize;
        /// <summary>
        /// Taller size that leaves room for the changelog box when an update is offered.
        /// </summary>
        private readonly Size LargeSize;
        /// <summary>
        /// One client shared by checking, self-update, download, install and download cancel; the
        /// designer part's Dispose disposes it along with the form. Restore uses a client of its
        /// own.
        /// </summary>
        private readonly UpdateServiceClient updateClient = new UpdateServiceClient();
        /// <summary>
        /// The user's answer to the backup question. InstallUpdateAsync uses it only when the
        /// latest check also set dataBaseBackupDemand.
        /// </summary>
        private bool createDataBaseBackup;
        /// <summary>
        /// Warnings parsed from the last check that found an update; each is shown before
        /// installing and any one can cancel the install.
        /// </summary>
        private WarningEntry[] warningMessages;
        /// <summary>
        /// Set by the last check that found an update; when true the install click first asks
        /// whether to back up the database.
        /// </summary>
        private bool dataBaseBackupDemand;

        /// <summary>
        /// Stages of the update workflow. SetFormState lays out the controls for each one, and
        /// actionButton_Click and the closing handlers branch on the current value.
        /// </summary>
        private enum FormState
        {
            Default,
            Checking,
            NoUpdatesFound,
            ProductUpdateAvailable,
            SelfUpdateDownloading,
            SelfUpdateInstalling,
            Downloading,
            Installing,
            InstallCompleted,
            Restoring,
            ErrorOccurred
        }

        /// <summary>
        /// Written only at the end of SetFormState. Until the first call it keeps the enum's
        /// default, Default, which is why a click from MainForm_Shown starts a check.
        /// </summary>
        private FormState state;

        public MainForm(RunParameters settings)
        {
            InitializeComponent();

            this.settings = settings
                            ?? throw new ArgumentNullException(nameof(settings));

            // Size is a value type, so LargeSize is a separate copy; adding 180 changes only
            // LargeSize. For example, a height of 200 gives a large height of 380.
            OriginalSize = Size;
            LargeSize = Size;
            LargeSize.Height += 180;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // A zero handle means no owner was given, and the form stays a normal top-level
            // window.
            if (settings.OwnerWindow != IntPtr.Zero)
            {
                int GWL_HWNDPARENT = -8;
                // Setting GWL_HWNDPARENT through SetWindowLong makes the given window the owner,
                // so this form stays above it and is minimized with it.
                SetWindowLong(Handle, GWL_HWNDPARENT, ((IntPtr)settings.OwnerWindow).ToInt32());
            }

            // BCM_SETSHIELD draws the administrator shield on the settings button, telling the
            // user that settings may ask for elevation.
            AddShieldToButton(settingsButton);

            // Registers PreFilterMessage for every message in this thread's message loop, so F11
            // works whichever control has focus.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// The button's meaning depends on the stage: in Default, NoUpdatesFound and ErrorOccurred
        /// it starts a check, so "retry" checks again instead of resuming a download; in
        /// ProductUpdateAvailable it installs; in every other state it does nothing.
        /// </summary>
        private async void actionButton_Click(object sender, EventArgs e)
        {
            if (state == FormState.Default || state == FormState.NoUpdatesFound || state == FormState.ErrorOccurred)
            {
                await CheckForUpdatesAsync(CancellationToken.None);
            }
            else if (state == FormState.ProductUpdateAvailable)
            {
                // Warnings are shown one at a time in modal dialogs. Cancelling any one stops the
                // install and leaves the form in ProductUpdateAvailable, so the user can click
                // again.
                if (warningMessages != null)
                {
                    foreach (var warning in warningMessages)
                    {
                        using (UserWarningForm userWarningForm = new UserWarningForm())
                        {
                            userWarningForm.Version = warning.Version;
                            userWarningForm.Message = warning.Message;
                            userWarningForm.HelpLink = warning.HelpLink;
                            if (userWarningForm.ShowDialog(this) == DialogResult.Cancel)
                                return;
                        }
                    }
                }

                // Yes or No records whether to back up and goes on; Cancel stops before anything
                // is downloaded.
                if (dataBaseBackupDemand)
                {
                    DialogResult dialogResult = MessageBox.Show(this,
                        "Создать резервную копию базы данных?\r\n\r\n" +
                        "Резервную копию можно использовать для отката на предыдущую версию OBTEMEX УЧЕТ, в случае необходимости. При отсутствии резервной копии сделать это будет невозможно.",
                        Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Cancel)
                        return;
                    createDataBaseBackup = dialogResult == DialogResult.Yes;
                }

                // Downloading is followed by installing inside DownloadUpdateAsync, so this single
                // await covers the whole install path.
                await DownloadUpdateAsync(CancellationToken.None);
            }
        }

        /// <summary>
        /// Closing goes through MainForm_FormClosing, which may ask for confirmation or stop the
        /// close while downloading or installing.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Asks the service to check the configured source, then moves to NoUpdatesFound,
        /// ProductUpdateAvailable, a self-update, or ErrorOccurred. Service-side errors come back
        /// as result codes, and client-side failures come back as exceptions.
        /// </summary>
        private async Task CheckForUpdatesAsync(CancellationToken cancellationToken)
        {
            try
            {
                SetFormState(FormState.Checking);

                var checkResult = await updateClient.CheckForUpdatesAsync(settings.UpdateSource, cancellationToken);

                // Result is an int and is compared with the service's CheckResultCode values after
                // casting them.
                if (checkResult.Result == (int)UpdateService.Core.CheckResultCode.NoUpdatesFound)
                {
                    SetFormState(FormState.NoUpdatesFound);
                }
                else if (checkResult.Result == (int)UpdateService.Core.CheckResultCode.SelfUpdateRequired)
                {
                    // A service self-update has to come first. OK starts it, and Cancel returns
                    // the form to Default without showing an error.
                    if (MessageBox.Show(this,
                        "Для продолжения необходимо установить новую версию службы обновления OBTEMEX УЧЕТ.",
                        Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        await InstallSelfUpdateAsync(cancellationToken);
                    }
                    else
                    {
                        SetFormState(FormState.Default);
                    }
                }
                else if (checkResult.Result == (int)UpdateService.Core.CheckResultCode.ProductUpdateAvailable)
                {
                    // Bytes converted to megabytes and shown with two decimals: 5,242,880 bytes
                    // gives 5.00.
                    var downloadSizeMb = checkResult.DownloadSize / 1024.0f / 1024.0f;

                    // The download-only wording applies only when neither product files nor the
                    // database change. Distribution updates are checked first, so a result with
                    // both distribution and plugin updates gets the distribution text.
                    if (checkResult.HasDistributionUpdates && !checkResult.HasProductFileSystemUpdates && !checkResult.HasProductDataBaseUpdates)
                    {
                        textLabel.Text = $"Необходимо загрузить обновления, которые затем будут раздаваться с вашего компьютера.\r\n" +
                                         $"Размер файлов для загрузки: {downloadSizeMb:n2} Мб";
                    }
                    else if (checkResult.HasPluginsUpdates && !checkResult.HasProductFileSystemUpdates && !checkResult.HasProductDataBaseUpdates)
                    {
                        textLabel.Text = $"Необходимо загрузить обновления для внешних модулей.\r\n" +
                                         $"Размер файлов для загрузки: {downloadSizeMb:n2} Мб";
                    }
                    else
                    {
                        // Otherwise the label compares the available version, build and date with
                        // the installed ones, using short date format.
                        textLabel.Text = $"Доступна новая версия {checkResult.Version} (сборка {checkResult.Build} от {checkResult.Date:d})\r\n" +
                                         $"Установлена версия {checkResult.InstalledProductVersion} (сборка {checkResult.InstalledProductBuild} от {checkResult.InstalledProductDate:d})\r\n" +
                                         $"Размер обновления: {downloadSizeMb:n2} Мб";
                    }

                    changelogTextBox.Text = checkResult.Changelog;
                    // These three values are kept for the next actionButton_Click in the
                    // ProductUpdateAvailable state.
                    warningMessages = WarningEntry.Parse(checkResult.WarningMessages);
                    dataBaseBackupDemand = checkResult.DataBaseBackupDemand;
                    SetFormState(FormState.ProductUpdateAvailable);
                }
                else
                {
                    // Each error code gets its own dialog, but every branch then ends in
                    // ErrorOccurred, even after a reboot was started or a link was opened.
                    if (checkResult.ErrorCode == UpdateEngineErrorCode.UnhandledException)
                    {
                        BugReportForm.Show(this, "Необработанное исключение при проверке обновлений.", checkResult.ErrorMessage);
                    }
                    else if (checkResult.ErrorCode == UpdateEngineErrorCode.RebootRequired)
                    {
                        // The default button is No, so pressing Enter by accident does not reboot
                        // the computer.
                        var dr = MessageBox.Show(this,
                            "Проверка обновлений невозможна, т.к. требуется перезагрузка компьютера.\r\n\r\n" +
                            "Перезагрузить компьютер сейчас?",
                            Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            RebootSystem();
                        }
                    }
                    else if (checkResult.ErrorCode == UpdateEngineErrorCode.SystemRequirementsNotMet)
                    {
                        // If the service sent a link, the user is offered to open it. Without a
                        // link, only the error and a pointer to the documentation are shown.
                        if (checkResult.ErrorLink != null)
                        {
                            var dr = MessageBox.Show(this,
                                checkResult.ErrorMessage + "\r\n\r\n"
                                + "Хотите загрузить необходимый компонент сейчас?",
                                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                            if (dr == DialogResult.Yes)
                            {
                                try
                                {
                                    // A failure to open the link is reported in its own message
                                    // and does not skip the ErrorOccurred state below.
                                    Process.Start(checkResult.ErrorLink);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, "Не удалось открыть ссылку в браузере. " + ex.Message,
                                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, "Конфигурация компьютера не удовлетворяет системным требованиям.\r\n\r\n"
                                + checkResult.ErrorMessage
                                + "\r\n\r\nПодробности в документации: http://support.vendor.example/manual/systemrequirements.html",
                                Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(this, "Ошибка при проверке обновлений.\r\n\r\n" + checkResult.ErrorMessage,
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    SetFormState(FormState.ErrorOccurred);
                }
            }
            catch(UpdateServiceAccessDeniedException) when (IsElevationRequired())
            {
                string arguments = Environment.CommandLine;

                // Adding /check makes the relaunched process start checking at once, and it is not
                // added twice if it is already there.
                if (!settings.StartCheck)
                    arguments += " /check";

                try
                {
                    // The relaunched process takes over. This form hides itself, and the posted
                    // call closes it once that process exits.
                    var process = Program.RestartProcess(arguments, true);
                    Hide();
                    // BeginInvoke posts the wait to the UI thread's queue, so the catch block
                    // returns first and the hidden form then waits there for the child to exit.
                    BeginInvoke(new Action<Process>(WaitForEndProcessAndClose), process);
                }
                catch (Win32Exception ex2)
                {
                    // ERROR_CANCELLED is what Windows returns when the user declines the elevation
                    // prompt, so the form just stays where it is with no message.
                    if (ex2.NativeErrorCode == Win32Api.ERROR_CANCELLED)
                    {
                        // ignore
                    }
                    else
                    {
                        ShowError("Не удалось запустить проверку с повышенными привилегиями.\r\n\r\n" + ex2.Message);
                        SetFormState(FormState.ErrorOccurred);
                    }
                }
            }
            catch (UpdateServiceClientException ex)
            {
                ShowError("Не удалось проверить наличие обновлений.\r\n\r\n" + ex.Message);
                SetFormState(FormState.ErrorOccurred);
            }
        }

        /// <summary>
        /// Error message box owned by this form, with the form's title as caption.
        /// </summary>
        private void ShowError(string message)
        {
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Disposes the Process object after the wait and then closes this form.
        /// </summary>
        private void WaitForEndProcessAndClose(Process process)
        {
            using (process)
            {
                process.WaitForExit();
            }

            Close();
        }

        /// <summary>
        /// Asks the service to install its own update. Success sets Result and closes the form so
        /// the caller can restart. A failure exit code or exception shows its cause and moves to
        /// ErrorOccurred.
        /// </summary>
        private async Task InstallSelfUpdateAsync(CancellationToken cancellationToken)
        {
            try
            {
                SetFormState(FormState.SelfUpdateInstalling);

                var selfUpdateExitCode = await updateClient.InstallSelfUpdateAsync(cancellationToken);
                if (selfUpdateExitCode == SelfUpdateExitCode.Success)
                {
                    SelfRestart();
                }
                else
                {
                    // GetDescription turns the exit code into text for the dialog.
                    string message = selfUpdateExitCode.GetDescription();

                    MessageBox.Show(this,
                        $"При выполнении самообновления произошла ошибка.\r\n\r\n{message}.\r\n\r\n" +
                        "Подробности смотрите в журнале событий Windows с названием \"OBTEMEX УЧЕТ\".",
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetFormState(FormState.ErrorOccurred);
                }
            }
            catch (UpdateServiceException ex)
            {
                // An exception carrying the Success code is not treated as an error: the form
                // stays in the self-update stage, and the check below switches it to
                // SelfUpdateDownloading.
                if (ex.Code == UpdateEngineErrorCode.Success)
                {
                    SetFormState(FormState.SelfUpdateInstalling);
                }
                else if (ex.Code == UpdateEngineErrorCode.UnhandledException)
                {
                    BugReportForm.Show(this, "Необработанное исключение при самообновлении.", ex.Message);
                    SetFormState(FormState.ErrorOccurred);
                }
                else
                {
                    MessageBox.Show(this, "Не удалось начать самообновление из-за ошибки.\r\n\r\n" + ex.Message,
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetFormState(FormState.ErrorOccurred);
                }
            }
            catch (UpdateServiceClientException ex)
            {
                MessageBox.Show(this, "Не удалось начать самообновление.\r\n\r\n" + ex.Message,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetFormState(FormState.ErrorOccurred);
                // Returning here skips the final state check, although ErrorOccurred would not
                // match it anyway.
                return;
            }

            // Matches only when no restart was requested and no error state was set, which in
            // practice is the Success-code exception path above.
            if (state == FormState.SelfUpdateInstalling && Result != UpdateResult.SelfRestartRequired)
                SetFormState(FormState.SelfUpdateDownloading);
        }

        /// <summary>
        /// Result must be set before Close so the code that opened the form can read it after the
        /// form closes.
        /// </summary>
        private void SelfRestart()
        {
            Result = UpdateResult.SelfRestartRequired;
            Close();
        }

        /// <summary>
        /// Set only by SelfRestart, and otherwise keeps its default value.
        /// </summary>
        public UpdateResult Result { get; private set; }

        /// <summary>
        /// Downloads with progress reports and then goes on to install. InstallUpdateAsync catches
        /// the same two exception types itself, so these handlers see download failures.
        /// </summary>
        private async Task DownloadUpdateAsync(CancellationToken cancellationToken)
        {
            try
            {
                SetFormState(FormState.Downloading);

                await updateClient.DownloadAsync(updateClient_DownloadProgress, cancellationToken);

                await InstallUpdateAsync(cancellationToken);
            }
            catch (UpdateServiceException ex)
            {
                // не показываем ошибку, если пользователь отменил выполнение операции
                if (ex.Code != UpdateEngineErrorCode.UserCancelled)
                {
                    if (ex.Code == UpdateEngineErrorCode.UnhandledException)
                    {
                        BugReportForm.Show(this, "Необработанное исключение при загрузке обновления.", ex.Message);
                        SetFormState(FormState.ErrorOccurred);
                    }
                    else
                    {
                        MessageBox.Show(this, "При загрузке обновления произошла ошибка.\r\n\r\n" + ex.Message +
                            "\r\n\r\nПодробности об ошибке смотрите в журнале службы обновления.",
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetFormState(FormState.ErrorOccurred);
                    }

                    
                }
            }
            catch (UpdateServiceClientException ex)
            {
                MessageBox.Show(this, "Не удалось начать загрузку обновления.\r\n\r\n" + ex.Message,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetFormState(FormState.ErrorOccurred);
            }
        }

        /// <summary>
        /// Formats bytes as megabytes and treats speed as bytes per second. For example, 3,145,728
        /// of 10,485,760 bytes at 51,200 gives 3.00 of 10.00 MB at 50.0 KB/s. A non-empty file name
        /// adds a second line.
        /// </summary>
        private void updateClient_DownloadProgress(string fileName, long downloadedBytes, long totalBytes, int speed)
        {
            progressLabel.Text = $"Загружено: {(downloadedBytes / 1024d / 1024d):n2} из {(totalBytes / 1024d / 1024d):n2} Мб. "
                                 + $"Скорость: {speed / 1024d:n1} Кб/с";
            if (fileName.Length > 0)
                progressLabel.Text += $"\r\nЗагрузка файла {fileName} ...";
            // The bar's range is the total byte count, and the value is capped at that total
            // because ProgressBar rejects a Value above Maximum.
            progressBar.Maximum = (int)totalBytes;
            progressBar.Value = (int)Math.Min(downloadedBytes, totalBytes);
        }

        /// <summary>
        /// Runs the install through the service with percentage progress. RebootRequired counts as
        /// a finished install and only offers a reboot; other errors move to ErrorOccurred.
        /// </summary>
        private async Task InstallUpdateAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Both flags must be true. This stops a Yes given during an earlier update from
                // causing a backup when the current check did not ask for one.
                var createDataBaseBackup = dataBaseBackupDemand && this.createDataBaseBackup;

                SetFormState(FormState.Installing);

                // Progress arrives as a percentage and fills the 0–100 range set up by the
                // Installing state.
                await updateClient.InstallAsync(updateClient_InstallProgress, createDataBaseBackup, cancellationToken);

                SetFormState(FormState.InstallCompleted);
            }
            catch (UpdateServiceException ex)
            {
                if (ex.Code == UpdateEngineErrorCode.RebootRequired)
                {
                    // The state moves to completed before the question is asked, so a No leaves a
                    // finished form behind.
                    SetFormState(FormState.InstallCompleted);

                    DialogResult dialogResult = MessageBox.Show(this,
                        "Для завершения установки обновления требуется перезагрузить компьютер.\r\n\r\n" +
                        "Нажмите Да, чтобы перезагрузить компьютер немедленно.\r\n" +
                        "Нажмите Нет, если Вы планируете перезагрузить компьютер позже.",
                        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    if (dialogResult == DialogResult.Yes)
                    {
                        RebootSystem();
                    }
                }
                else
                {
                    if (ex.Code == UpdateEngineErrorCode.UnhandledException)
                    {
                        BugReportForm.Show(this, "Необработанное исключение при установке обновления.", ex.Message);
                        SetFormState(FormState.ErrorOccurred);
                    }
                    else
                    {

                        MessageBox.Show(this, "При установке обновления произошла ошибка.\r\n\r\n" + ex.Message,
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetFormState(FormState.ErrorOccurred);
                    }
                }
            }
            catch (UpdateServiceClientException ex)
            {
                MessageBox.Show(this, "Не удалось начать установку обновления.\r\n\r\n" + ex.Message,
                               Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetFormState(FormState.ErrorOccurred);
            }
        }

        /// <summary>
        /// The service's current step goes into the label, and the percentage goes into the bar set
        /// to 0–100. The bar stays continuous and visible from the Downloading stage, because
        /// installing always follows downloading.
        /// </summary>
        private void updateClient_InstallProgress(string currentAction, int progress)
        {
            progressLabel.Text = currentAction;
            progressBar.Value = progress;
        }

        /// <summary>
        /// The only place that changes state. Each branch sets the controls that stage needs, and
        /// the field is written last, so an unknown value throws before anything is recorded.
        /// Default, ErrorOccurred and Restoring use SetActionExecuting for the shared settings.
        /// </summary>
        private void SetFormState(FormState state)
        {
            if (state == FormState.Default)
            {
                textLabel.Text = "Чтобы проверить наличие обновлений для системы OBTEMEX УЧЕТ, нажмите кнопку \"Проверить\".";
                SetActionExecuting(false);
                changelogTextBox.Visible = false;
                actionButton.Visible = true;
                actionButton.Text = "Проверить";
                cancelButton.Enabled = true;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.Checking)
            {
                textLabel.Text = "Выполняется проверка на наличие обновлений...";
                progressLabel.Visible = false;
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                actionButton.Enabled = false;
                settingsButton.Visible = false;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.NoUpdatesFound)
            {
                textLabel.Text = "Нет доступных обновлений в выбранном источнике. Вы используете последнюю версию OBTEMEX УЧЕТ.";
                progressBar.Visible = false;
                progressLabel.Visible = false;
                changelogTextBox.Visible = false;
                actionButton.Visible = true;
                actionButton.Enabled = true;
                cancelButton.Text = "Закрыть";
                cancelButton.Enabled = true;
                settingsButton.Visible = true;
                // Goes back to the compact size in case the previous stage enlarged the window for
                // the changelog.
                Size = OriginalSize;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.ProductUpdateAvailable)
            {
                progressLabel.Visible = false;
                progressBar.Visible = false;
                changelogTextBox.Visible = true;
                actionButton.Text = "Установить";
                actionButton.Enabled = true;
                settingsButton.Visible = false;
                // Enlarges the window and lets the user resize it so the changelog box, anchored
                // on all sides, can grow with it.
                Size = LargeSize;
                FormBorderStyle = FormBorderStyle.Sizable;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.SelfUpdateDownloading)
            {
                textLabel.Text = "Выполняется загрузка самообновления...";
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                changelogTextBox.Visible = false;
                actionButton.Enabled = false;
                settingsButton.Visible = false;
                Size = OriginalSize;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.SelfUpdateInstalling)
            {
                textLabel.Text = "Выполняется установка самообновления...";
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                changelogTextBox.Visible = false;
                actionButton.Enabled = false;
                settingsButton.Visible = false;
                Size = OriginalSize;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.Downloading)
            {
                textLabel.Text = "Выполняется загрузка обновления...";
                progressLabel.Visible = true;
                progressLabel.Text = "";
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = true;
                changelogTextBox.Visible = false;
                actionButton.Enabled = false;
                settingsButton.Visible = false;
                Size = OriginalSize;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.Installing)
            {
                textLabel.Text = "Установка обновления...";
                // Value is reset before Maximum is lowered to 100, so leftover byte counts from
                // the download cannot exceed the new maximum.
                progressBar.Value = 0;
                progressBar.Maximum = 100;
                progressLabel.Text = "";
                actionButton.Visible = false;
                // The Cancel button is disabled while installing, but closing the window is still
                // possible and MainForm_FormClosing asks for confirmation.
                cancelButton.Enabled = false;
                settingsButton.Visible = false;
                Size = OriginalSize;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.InstallCompleted)
            {
                textLabel.Text = "Обновление успешно установлено.";
                progressBar.Visible = false;
                progressLabel.Visible = false;
                changelogTextBox.Visible = false;
                actionButton.Visible = false;
                cancelButton.Text = "Закрыть";
                cancelButton.Enabled = true;
                settingsButton.Visible = false;
                Size = OriginalSize;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                logLinkLabel.Visible = false;
            }
            else if (state == FormState.ErrorOccurred)
            {
                textLabel.Text = "Произошла ошибка. Подробности смотрите в журнале работы службы обновления OBTEMEX УЧЕТ.";
                changelogTextBox.Visible = false;
                actionButton.Text = "Повторить";
                actionButton.Enabled = true;
                actionButton.Visible = true;
                cancelButton.Text = "Закрыть";
                cancelButton.Enabled = true;
                logLinkLabel.Visible = true;
                // Called last, so its hiding of the progress bar and label and its return to the
                // compact size apply to the error state.
                SetActionExecuting(false);
            }
            else if (state == FormState.Restoring)
            {
                SetActionExecuting(true, "Восстанавливается предыдущая версия...");
            }
            else
            {
                throw new ArgumentException("Состояние задано неверно.");
            }

            this.state = state;
        }

        /// <summary>
        /// Shared toggles for a running or finished action. While running, the action button and
        /// restore menu are disabled, the marquee bar is shown and the changelog is hidden; when
        /// done, the progress controls are hidden. Layout and size always go back to the compact
        /// form.
        /// </summary>
        private void SetActionExecuting(bool isExecuting, string caption = null)
        {
            actionButton.Enabled = !isExecuting;
            restoreToolStrip.Enabled = !isExecuting;
            settingsButton.Visible = !isExecuting;
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.Visible = isExecuting;
            Size = OriginalSize;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            logLinkLabel.Visible = false;
            if (isExecuting)
            {
                changelogTextBox.Visible = false;
            }
            else
            {
                progressLabel.Visible = false;
            }
            // A null or empty caption leaves the current label text unchanged.
            if (!String.IsNullOrEmpty(caption))
            {
                textLabel.Text = caption;
            }
        }

        /// <summary>
        /// Runs after a close that MainForm_FormClosing allowed during a download, and asks the
        /// service to stop downloading.
        /// </summary>
        private async void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (state == FormState.Downloading)
            {
                try
                {
                    await updateClient.CancelDownloadAsync(CancellationToken.None);
                }
                catch (UpdateServiceClientException ex)
                {
                    MessageBox.Show(this, "Ошибка отмены загрузки обновлений.\r\n\r\n" + ex.Message,
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While downloading, answering No keeps the form open. Yes lets the close go ahead,
            // and MainForm_FormClosed then cancels the download.
            if (state == FormState.Downloading)
            {
                if (MessageBox.Show(this, "Вы действительно хотите отменить загрузку обновления?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
            else if (state == FormState.Installing)
            {
                // While installing, the form only asks for confirmation. Closing does not stop the
                // install in the service.
                if (MessageBox.Show(this, "Вы действительно хотите закрыть окно? Установка обновления все равно будет продолжена.", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Set when started with /check, including the elevated relaunch from
            // CheckForUpdatesAsync. The click goes through the normal button logic.
            if (settings.StartCheck)
            {
                actionButton.PerformClick();
            }
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            // Without administrator rights, another copy of this program is started elevated with
            // the /settings and /parentpid arguments, and this form is disabled until that copy
            // exits. With administrator rights, settings are edited in this process.
            if (IsElevationRequired())
            {
                // The "runas" verb asks Windows for elevation. ErrorDialog with this form's handle
                // lets the shell show its own errors over this window.
                var app = new ProcessStartInfo()
                {
                    FileName = System.Reflection.Assembly.GetEntryAssembly().Location,
                    Arguments = @"/settings:" + Handle.ToString() + @" /parentpid:" + Process.GetCurrentProcess().Id.ToString(),
                    Verb = "runas",
                    ErrorDialog = true,
                    ErrorDialogParentHandle = Handle
                };
                try
                {
                    var process = Process.Start(app);
                    process.EnableRaisingEvents = true;
                    // SynchronizingObject makes Exited run on this form's UI thread, so
                    // process_Exited can touch controls.
                    process.SynchronizingObject = this;
                    process.Exited += process_Exited;
                    Enabled = false;
                }
                catch (Win32Exception ex)
                {
                    // Declining the elevation prompt is silent, and other start failures are
                    // reported.
                    if (ex.NativeErrorCode != Win32Api.ERROR_CANCELLED)
                    {
                        MessageBox.Show(this, "Ошибка запуска агента для изменения настроек.\r\n\r\n" + ex.Message,
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                var settings = new Settings();

                try
                {
                    // A read failure is reported and the settings dialog is not opened.
                    settings.ReadSettings();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Не удалось считать настройки обновления OBTEMEX УЧЕТ.\r\n\r\n" + ex.Message,
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var settingsForm = new SettingsForm()
                {
                    Settings = settings
                };
                settingsForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Unsubscribes and disposes the finished elevated process, then turns this form back on
        /// and brings it to the front.
        /// </summary>
        private void process_Exited(object sender, EventArgs e)
        {
            var process = (Process)sender;
            process.Exited -= process_Exited;
            process.Dispose();
            Enabled = true;
            SetForegroundWindow(Handle);
        }

        /// <summary>
        /// Elevation is needed exactly when the current user is not an administrator.
        /// </summary>
        private bool IsElevationRequired()
        {
            return !Program.UserIsAdministrator();
        }

        /// <summary>
        /// BCM_SETSHIELD only shows the shield on buttons drawn by the system, so the flat style is
        /// switched to System before sending it.
        /// </summary>
        public static void AddShieldToButton(Button btn)
        {
            const uint BCM_SETSHIELD = 0x0000160C;
            btn.FlatStyle = FlatStyle.System;
            SendMessage(btn.Handle, BCM_SETSHIELD, 0, 0x00000001);
        }

        /// <summary>
        /// ExitWindowsEx can reboot only when the process token has the shutdown privilege enabled,
        /// so that is done first. The reason code marks the reboot as a planned restart by an
        /// application installation, and any failure is shown without changing the form's state.
        /// </summary>
        private void RebootSystem()
        {
            try
            {
                TokenPrivilege.Enable(TokenPrivilege.SE_SHUTDOWN_NAME);
                Win32Api.ShutdownReason reason = Win32Api.ShutdownReason.SHTDN_REASON_MAJOR_APPLICATION
                                                 | Win32Api.ShutdownReason.SHTDN_REASON_MINOR_INSTALLATION
                                                 | Win32Api.ShutdownReason.SHTDN_REASON_FLAG_PLANNED;
                if (!Win32Api.ExitWindowsEx(Win32Api.ExitWindows.Reboot, reason))
                {
                    // ExitWindowsEx reports failure through the last Win32 error, which becomes
                    // the exception message.
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            } catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось перезагрузить компьютер.\r\n" + ex.Message,
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void logLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Looks for the service log in the logs folder used by the bug report form, and
            // reports a missing file instead of trying to open it.
            string filePath = Path.Combine(BugReportForm.GetLogsDirectory(), "Rallatro.UpdateService.log");
            if (!File.Exists(filePath))
            {
                MessageBox.Show(this, $"Файл {filePath} не найден.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                Process.Start(filePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось открыть журнал службы обновления.\r\n" + ex.Message,
                       Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Sees messages for every window on this thread. Returning true for F11 consumes the key
        /// so no control receives it, and all other messages pass through.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEY_DOWN)
            {
                if (m.WParam.ToInt32() == VK_F11)
                {
                    using (var bugReportForm = new BugReportForm())
                    {
                        bugReportForm.ShowForm(this, null, null);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Выполняет откат к предыдущей версии.
        /// </summary>
        private async void restoreToolStrip_Click(object sender, EventArgs e)
        {
            // Uses a separate client disposed at the end of the method, so the shared updateClient
            // is not touched.
            using (var client = new UpdateServiceClient())
            {
                // The Restoring state disables the action button and this menu item, so a second
                // restore cannot start while one is running.
                SetFormState(FormState.Restoring);
                try
                {
                    string versions = await client.FindBackupAsync(CancellationToken.None);
                    // An empty or null answer means no backup was found, and the form goes back to
                    // Default after a warning.
                    if (String.IsNullOrEmpty(versions))
                    {
                        this.ShowWarning("Не удалось найти резервную копию.");
                        SetFormState(FormState.Default);
                        return;
                    }
                    // The found version is shown in the question, and No is the default button.
                    // Both Yes and No end in Default.
                    if (MessageBox.Show(
                        this,
                        "Восстановить версию " + versions + @"?",
                        Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        await client.RestoreBackupAsync(CancellationToken.None);
                        this.ShowInfo("Восстановление предыдущей версии успешно завершено.");
                    }
                    SetFormState(FormState.Default);
                    return;
                }
                catch (UpdateServiceClientException ex)
                {
                    this.ShowWarning(ex.Message);
                    SetFormState(FormState.Default);
                    return;
                }
                catch (Exception ex)
                {
                    SetFormState(FormState.ErrorOccurred);
                    BugReportForm.Show("Ошибка восстановления резервной копии", ex);
                    return;
                }
            }
        }
    }
}
