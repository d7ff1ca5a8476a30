/*
 * A Windows Forms dialog that collects a user's description, contact e-mail, optional screenshot
 * and optional attached file, then sends them as a bug report, saves them to disk, or hands them
 * to a mail client. ShowForm captures a screenshot, builds a BugReportUI and shows the dialog
 * modally, with a static guard so only one dialog is open at a time. Sending locks the inputs and
 * gzips any attachment in memory on a BackgroundWorker, then calls BugReportUI.SendReport; its
 * SendReportFinished event is marshalled back to the UI thread to unlock the controls or close the
 * dialog. The cancelled flag and the Cancel tag on the send button are shared by the click
 * handler, the worker and the completion handlers.
 */
using Rallatro.Common;
using Rallatro.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Rallatro.UpdateAgent.BugReport
{
    public class BugReportForm : Form
    {
        /// <summary>
        /// Thrown by the worker when the attachment exceeds MaxAttachmentSize;
        /// ProcessRunWorkerCompleted matches it by type to show a size warning instead of the
        /// generic failure path.
        /// </summary>
        private class TooBigFileException : Exception { }
        /// <summary>
        /// Thrown by the worker in place of the real error when compression failed after the user
        /// pressed Cancel, so ProcessRunWorkerCompleted resets the form silently.
        /// </summary>
        private class UserCancelException : Exception { }

        private const string REPORT_ADDRESS = "http://reports.example/bugreport.aspx";
        /// <summary>
        /// Shown as the tooltip of labelStatement and opened by labelStatement_Click.
        /// </summary>
        private const string PRIVACY_POLICY_LINK = "http://www.vendor.example/soft/policy.aspx";

        /// <summary>
        /// 10 * 1024 * 1024 * 5 = 52,428,800 bytes; CheckAttachment prints it as 52,428,800 / 1024
        /// / 1024 = 50. The limit applies to the file before compression, both in CheckAttachment
        /// and again in the worker.
        /// </summary>
        public const long MaxAttachmentSize = 10 * 1024 * 1024 * 5; //50Mb;

        /// <summary>
        /// Set on the UI thread when the user cancels and read by the worker and the completion
        /// handlers. It suppresses error messages and stops the pending send after compression.
        /// </summary>
        private bool cancelled = false;
        /// <summary>
        /// Non-null while a dialog is open; ShowForm returns at once if it is set, and clears it in
        /// a finally block even if ShowDialog throws.
        /// </summary>
        private static BugReportForm DisplayedForm;

        private BugReportUI bugReport;
        /// <summary>
        /// Owner used by ShowForm when the caller passes null.
        /// </summary>
        public static IWin32Window DefaultOwner { get; set; }

        private System.ComponentModel.IContainer components;
        private Button btnSend;
        private Label lblSending;
        private PictureBox pictureBox1;
        private Button btnSave;
        private SaveFileDialog saveFileDialog;
        private ProgressBar progressBarControl;
        private TextBox contactInfoTextEdit;
        private System.Windows.Forms.Timer timerProgressBar;
        private TextBox attachmentTextBox;
        private Button browseButton;
        private OpenFileDialog openFileDialog;
        private CheckBox screenshotCheckBox;
        private TextBox userMessageMemoEdit;
        private LinkLabel labelTechInformation;
        private LinkLabel labelStatement;
        private Panel panelHeader;
        private Label labelHeader2;
        private Label labelHeader;
        private Label labelLine;
        private LinkLabel mailLinkLabel;
        private Button btnDontSend;
        private ToolTip toolTip;
        private BackgroundWorker backgroundWorker;

        public BugReportForm()
        {
            InitializeComponent();
            // The tooltip lets the user see the policy link's target before clicking it.
            toolTip.SetToolTip(labelStatement, PRIVACY_POLICY_LINK);
        }

        /// <summary>
        /// Defaults to the shared logs directory so the attachment browser opens where log files
        /// are likely to be.
        /// </summary>
        public static string InitialBrowseDirectory { get; set; } = GetLogsDirectory();

        /// <summary>
        /// Runs on the UI thread, through Invoke in bugReport_SendReportFinished or directly after
        /// a failure in btnSend_Click or the worker. It undoes every lock set by btnSend_Click
        /// before reporting the result.
        /// </summary>
        private void OnSendReportFinished(Exception exception)
        {
            timerProgressBar.Stop();
            lblSending.Visible = false;
            progressBarControl.Visible = false;
            btnSend.Enabled = true;
            btnSave.Enabled = true;
            btnDontSend.Enabled = true;
            screenshotCheckBox.Enabled = true;
            browseButton.Enabled = true;
            userMessageMemoEdit.ReadOnly = false;
            contactInfoTextEdit.ReadOnly = false;
            attachmentTextBox.ReadOnly = false;

            if (exception == null)
            {
                MessageBox.Show(this, "Отчет был успешно отправлен.", "Отправка отчета", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult on a modal form closes it, so the Send/Cancel button does
                // not need resetting on success.
                DialogResult = DialogResult.OK;
                return;
            }

            if (exception is WebException)
            {
                // A cancel aborts the request, which surfaces as a WebException; the flag keeps
                // that expected error from being shown as a failure.
                if (!cancelled)
                    MessageBox.Show(this, string.Format("Не удалось отправить отчет.\n{0} (ошибка {1}).\n\nПроверьте наличие подключения и настройки интернет.",
                        exception.Message, (int)((WebException)exception).Status), "Отправка отчета", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show(this, string.Format("Не удалось отправить отчет.\n{0}\n\nПожалуйста, проинформируйте разработчиков о появлении данного сообщения.", exception.Message),
                    "Отправка отчета", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Clearing the tag switches the button back from Cancel mode, so the next click starts
            // a new send.
            btnSend.Tag = null;
            btnSend.Text = "Отправить";
        }

        /// <summary>
        /// Writes the report text to &lt;name&gt;.txt and the screenshot to &lt;name&gt;.png next
        /// to it, both from the chosen path with its extension stripped. For example, D:\r\bug.log
        /// gives D:\r\bug.txt and D:\r\bug.png. Returns false after showing an error if either
        /// write fails, so the caller keeps the dialog open.
        /// </summary>
        private bool SaveReport(string userDescription, string fileName)
        {
            bugReport.UserDescription = userDescription;
            // A null Message means the form was opened without an error, so a placeholder is used
            // as the report's message.
            if (bugReport.Message == null)
                bugReport.Message = "<Сообщение от пользователя>";
            string text = bugReport.GetTextForSave();

            string baseName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));

            try
            {
                // Text is written in Windows code page 1251, and an existing file is overwritten
                // (append is false).
                using (var reportStream = new StreamWriter(baseName + ".txt", false, Encoding.GetEncoding(1251)))
                {
                    reportStream.Write(text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Ошибка при сохранении файла '{0}.txt'. {1}", fileName, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            try
            {
                if (bugReport.Screenshot != null)
                {
                    using (var imageStream = File.OpenWrite(baseName + ".png"))
                    {
                        imageStream.Write(bugReport.Screenshot, 0, bugReport.Screenshot.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Ошибка при сохранении файла '{0}.png'. {1}", fileName, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The same button starts a send or, while its Tag is "Cancel", aborts the one in progress.
        /// Any exception thrown while starting is routed to OnSendReportFinished, so the controls
        /// are unlocked again.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToString(btnSend.Tag) == "Cancel")
                {
                    // Set before CancelSending, so any error raised by the abort is already
                    // treated as a user cancel.
                    cancelled = true;
                    bugReport.CancelSending();
                    timerProgressBar.Stop();
                }
                else
                {
                    // Validation happens before any control is locked, so a rejected file leaves
                    // the form editable.
                    if (!CheckAttachment())
                        return;

                    cancelled = false;
                    btnSend.Tag = "Cancel";
                    btnSend.Text = "Отмена";
                    btnSave.Enabled = false;
                    btnDontSend.Enabled = false;
                    screenshotCheckBox.Enabled = false;
                    browseButton.Enabled = false;
                    userMessageMemoEdit.ReadOnly = true;
                    contactInfoTextEdit.ReadOnly = true;
                    attachmentTextBox.ReadOnly = true;
                    lblSending.Visible = true;
                    progressBarControl.Visible = true;
                    timerProgressBar.Start();

                    // With an attachment, Send runs later from ProcessRunWorkerCompleted once
                    // compression has finished. Without one, it runs here at once.
                    if (GetAttachmentFileName().Length > 0)
                    {
                        lblSending.Text = "Сжатие файла...";
                        backgroundWorker.RunWorkerAsync(GetAttachmentFileName());
                    }
                    else
                        Send();
                }
            }
            catch (Exception ex)
            {
                OnSendReportFinished(ex);
            }
        }

        /// <summary>
        /// Strips surrounding quotes, as left by pasting a quoted path, then whitespace. For
        /// example, "C:\a.log" becomes C:\a.log. An empty result means no attachment.
        /// </summary>
        private string GetAttachmentFileName()
        {
            return attachmentTextBox.Text.Trim('"').Trim();
        }

        /// <summary>
        /// Returns true when there is no attachment. Otherwise it checks that the file exists and
        /// is at most MaxAttachmentSize, shows a warning and returns false on any failure,
        /// including an error reading the file length.
        /// </summary>
        private bool CheckAttachment()
        {
            string fileName = GetAttachmentFileName();
            if (fileName.Length > 0)
            {
                if (!File.Exists(fileName))
                {
                    MessageBox.Show(this, string.Format("Файл '{0}' не найден.", fileName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                try
                {
                    long length = new FileInfo(fileName).Length;
                    if (length > MaxAttachmentSize)
                    {
                        MessageBox.Show(this, string.Format("Файл слишком большой. Нельзя прикладывать файлы размером более {0} Мб.", MaxAttachmentSize / 1024 / 1024), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, string.Format("Не удалось открыть файл '{0}'. {1}", fileName, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs on a worker thread and must not touch controls. It compresses the whole file into
        /// memory and hands it to bugReport under the original name plus ".gz", for example app.log
        /// becomes app.log.gz.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string fileName = e.Argument as string;
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    //Проверяем размер перед сжатием
                    var length1 = new FileInfo(fileName).Length;
                    // The size is checked again because the file may have grown since
                    // CheckAttachment ran on the UI thread.
                    if (length1 > MaxAttachmentSize)
                        throw new TooBigFileException();

                    // FileShare.ReadWrite allows reading a file another process still has open for
                    // writing, such as a live log.
                    using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // leaveOpen is true so disposing the GZipStream, which writes the gzip
                            // trailer, does not close the MemoryStream before ToArray reads it.
                            using (GZipStream compressed = new GZipStream(ms, CompressionMode.Compress, true))
                            {
                                fs.CopyTo(compressed);
                            }
                            bugReport.SetAttachment(ms.ToArray(), Path.GetFileName(fileName) + ".gz");
                        }
                    }
                }
                catch
                {
                    // Clears any earlier attachment so a failed compression is never sent with
                    // stale data.
                    bugReport.SetAttachment(null, null);
                    if (cancelled)
                        throw new UserCancelException();
                    throw;
                }
            }
            backgroundWorker.ReportProgress(100);
        }

        /// <summary>
        /// Marshals to the UI thread when the event is raised elsewhere, because the handler
        /// updates controls. BeginInvoke queues the call without blocking.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<RunWorkerCompletedEventArgs>(ProcessRunWorkerCompleted), e);
                return;
            }
            ProcessRunWorkerCompleted(e);
        }

        /// <summary>
        /// Chooses what follows compression: a size warning, a silent reset after cancel, the
        /// generic failure path, or the actual send. The send runs only when neither the worker nor
        /// the user cancelled.
        /// </summary>
        private void ProcessRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (e.Error is TooBigFileException)
                {
                    ResetControls();
                    MessageBox.Show(this, "Размер приложенного файла после сжатия превысил 10 Мб. Невозможно отправить файл размером более 10 Мб.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (e.Error is UserCancelException)
                {
                    ResetControls();
                    return;
                }

                OnSendReportFinished(e.Error);
                return;
            }

            if ((!e.Cancelled) && !cancelled)
                Send();
            else
                ResetControls();
        }

        /// <summary>
        /// Copies the current inputs into bugReport just before sending, so edits made while
        /// compressing, which are blocked by read-only fields, cannot be lost. Completion arrives
        /// later through SendReportFinished.
        /// </summary>
        private void Send()
        {
            lblSending.Text = "Отправка отчета...";

            if (bugReport.Message == null)
                bugReport.Message = "<Сообщение от пользователя>";
            bugReport.UserDescription = userMessageMemoEdit.Text.Trim();
            bugReport.UserEmail = contactInfoTextEdit.Text.Trim();
            // The screenshot is dropped from bugReport itself when the box is unchecked.
            if (!screenshotCheckBox.Checked)
                bugReport.Screenshot = null;
            bugReport.SendReport(false);
        }

        /// <summary>
        /// Restores the editable state without any message; used after a cancel or an oversize
        /// attachment, where OnSendReportFinished's result dialogs are not wanted.
        /// </summary>
        private void ResetControls()
        {
            btnSend.Tag = null;
            btnSend.Text = "Отправить";
            userMessageMemoEdit.Enabled = true;
            contactInfoTextEdit.Enabled = true;
            btnSave.Enabled = true;
            btnDontSend.Enabled = true;
            screenshotCheckBox.Enabled = true;
            browseButton.Enabled = true;
            userMessageMemoEdit.ReadOnly = false;
            contactInfoTextEdit.ReadOnly = false;
            attachmentTextBox.ReadOnly = false;
            lblSending.Visible = false;
            progressBarControl.Visible = false;
            timerProgressBar.Stop();
        }

        /// <summary>
        /// Suggests a file name made from the executable name and a timestamp down to milliseconds,
        /// in the form app_dd.MM.yyyy_HH.mm.ss.fff. It then writes the report through SaveReport
        /// and closes the dialog only if both files were written.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                saveFileDialog.FileName = string.Format("{0}_{1:dd.MM.yyyy_HH.mm.ss.fff}", Path.GetFileNameWithoutExtension(Application.ExecutablePath), DateTime.Now);
                var result = saveFileDialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    string userDescription = userMessageMemoEdit.Text;
                    // The contact e-mail is folded into the description text because the saved
                    // file has no separate field for it.
                    if (contactInfoTextEdit.Text.Trim().Length > 0)
                        userDescription += "\r\n\r\nКонтактная информация: " + string.Format("{0}", contactInfoTextEdit.Text);

                    if (SaveReport(userDescription, saveFileDialog.FileName))
                        DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Не удалось сохранить отчет об ошибке.\r\n{0}\r\nПожалуйста, проинформируйте разработчиков о появлении данного сообщения.", ex.Message),
                    "Сохранение отчета", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Prepares a message in the user's mail client through MapiMailMessage instead of sending
        /// over HTTP. The screenshot goes through a temporary file, and the attachment is added
        /// only if it passes CheckAttachment.
        /// </summary>
        private void mailLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string message = bugReport.Message != null ? bugReport.Message : "<Сообщение от пользователя>";
                string userDescription = userMessageMemoEdit.Text;
                if (contactInfoTextEdit.Text.Trim().Length > 0)
                    userDescription += "\r\n\r\nКонтактная информация: " + string.Format("{0}", contactInfoTextEdit.Text);

                // Becomes true only after the temporary screenshot file has been written, so a
                // failed write is not attached.
                bool deleteScreenshotFile = false;
                string screenshotFileName = string.Format("{0}\\{1}_{2:dd.MM.yyyy_HH.mm.ss.ff}.png", Path.GetTempPath(),
                    Path.GetFileNameWithoutExtension(Application.ExecutablePath), DateTime.Now);
                if (bugReport.Screenshot != null && screenshotCheckBox.Checked)
                {
                    try
                    {
                        System.IO.File.WriteAllBytes(screenshotFileName, bugReport.Screenshot);
                        deleteScreenshotFile = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, string.Format("Ошибка при сохранении файла '{0}.png'. {1}", screenshotFileName, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // The recipient is cut from the link label's text using its LinkArea, so the area
                // must stay in step with the text if either changes.
                var toEmail = mailLinkLabel.Text.Substring(mailLinkLabel.LinkArea.Start, mailLinkLabel.LinkArea.Length);
                var subject = string.Format("{0}: {1}", Rallatro.Common.BugReport.GetApplicationTitle(), message);
                var body = bugReport.GetTextForSave();
                MapiMailMessage mailMessage = new MapiMailMessage(subject, body);
                mailMessage.Recipients.Add(toEmail);
                if (deleteScreenshotFile)
                    mailMessage.Files.Add(screenshotFileName);

                if (GetAttachmentFileName().Length > 0 && CheckAttachment())
                {
                    mailMessage.Files.Add(GetAttachmentFileName());
                }

                mailMessage.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Ошибка при отправке сообщения. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// With no parent or owner, CenterParent has nothing to center on, so the form is centered
        /// on the primary screen by hand and kept on top. For example, a 1920-pixel-wide screen and
        /// a 502-pixel-wide form give x = 960 - 251 = 709.
        /// </summary>
        private void BugReportForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.Parent == null && this.Owner == null)
                {
                    this.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - this.Size.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - this.Size.Height / 2);
                    this.TopMost = true;
                }

                // A null message means the form was opened only to contact the developers, so the
                // header and the dismiss button are retitled.
                if (bugReport.Message == null)
                {
                    labelHeader.Text = "Связь с разработчиками";
                    btnDontSend.Text = "Отмена";
                }

                // The contact e-mail is restored from the static value saved in OnClosed, so the
                // user types it only once per run.
                if (!string.IsNullOrEmpty(Rallatro.Common.BugReport.ContactInfo))
                    contactInfoTextEdit.Text = Rallatro.Common.BugReport.ContactInfo;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Ошибка при открытии формы отправки сообщения об ошибке. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Rallatro.Common.BugReport.ContactInfo = contactInfoTextEdit.Text.Trim();
        }

        /// <summary>
        /// The description box accepts Return as a newline, so Ctrl+Enter is used to send, and only
        /// while the send button is enabled. Escape cancels the dialog.
        /// </summary>
        private void tbUserDescription_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return && e.Control)
            {
                if (btnSend.Enabled)
                    btnSend.PerformClick();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Loops the bar for indeterminate progress, stepping every timer interval and wrapping to
        /// 0 at Maximum. With the ProgressBar defaults of Maximum 100 and Step 10, a cycle takes 11
        /// ticks at 200 ms.
        /// </summary>
        private void timerProgressBar_Tick(object sender, EventArgs e)
        {
            if (progressBarControl.Value == progressBarControl.Maximum)
                progressBarControl.Value = 0;
            else
                progressBarControl.PerformStep();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(InitialBrowseDirectory))
                openFileDialog.InitialDirectory = InitialBrowseDirectory;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                attachmentTextBox.Text = openFileDialog.FileName;
        }

        /// <summary>
        /// Builds the technical details from bugReport; the opened-forms and process sections are
        /// added only when that data is present.
        /// </summary>
        private void labelTechInformation_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (BugReportInfoForm infoForm = new BugReportInfoForm())
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append(bugReport.GetDetailsInfo());
                builder.AppendLine("---------------------- Загруженные сборки ----------------------");
                builder.AppendLine(bugReport.AssembliesInfo);
                builder.AppendLine();
                if (bugReport.OpenedFormsInfo != null)
                {
                    builder.AppendLine("------------------------- Открытые формы -----------------------");
                    builder.AppendLine(bugReport.OpenedFormsInfo);
                    builder.AppendLine();
                }
                if (bugReport.ProcessesInfo != null)
                {
                    builder.AppendLine("------------------------ Список процессов ----------------------");
                    builder.AppendLine(bugReport.ProcessesInfo);
                    builder.AppendLine();
                }
                builder.AppendLine("-------------------- Информация о OBTEMEX УЧЕТ --------------------");
                builder.AppendLine(Rallatro.Common.BugReport.RegistrationInfo);

                infoForm.Text = "Техническая информация об ошибке";
                infoForm.Information = builder.ToString();
                infoForm.ShowDialog(this);
            }
        }

        private void labelStatement_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the link with the shell's default handler; failure is reported instead of
                // thrown.
                System.Diagnostics.Process.Start(PRIVACY_POLICY_LINK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось открыть ссылку. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The static Show overloads funnel into Show(owner, message, details), which creates a
        /// form, runs ShowForm and disposes the form when the dialog closes.
        /// </summary>
        public static void Show(string message, Exception exception)
        {
            Show(null, message, exception);
        }

        public static void Show(IWin32Window owner, string message, Exception exception)
        {
            // The exception is turned into details text by the Dump extension.
            Show(owner, message, exception.Dump());
        }

        public static void Show(string message, string details)
        {
            Show(null, message, details);
        }

        public static void Show(IWin32Window owner, string message, string details)
        {
            using (BugReportForm form = new BugReportForm())
                form.ShowForm(owner, message, details);
        }

        /// <summary>
        /// Opens the form with no message or details, which BugReportForm_Load treats as the
        /// contact-the-developers mode.
        /// </summary>
        public void ShowForm(IWin32Window owner)
        {
            ShowForm(owner, null, null);
        }

        public void ShowForm(IWin32Window owner, string message, string details)
        {
            if (DisplayedForm != null)
                return;

            if (owner == null)
                owner = DefaultOwner;

            // An owner that is being disposed, or that belongs to another thread (InvokeRequired),
            // cannot own a modal dialog shown here, so the dialog is shown without an owner.
            if (owner is Control)
            {
                //Проверяем, что Control, которому надо передать управление пригоден для этого
                if ((owner as Control).Disposing || (owner as Control).IsDisposed || (owner as Control).InvokeRequired)
                    owner = null;
            }

            // The screenshot is taken before the dialog appears, so it shows the application's
            // state and not this form. A capture failure just leaves it null.
            byte[] screenshot = null;
            try
            {
                screenshot = Screenshot.Take("image/jpeg", 30);
            }
            catch
            { }

            bugReport = new BugReportUI(message, details, screenshot);
            // Subscribed before ShowDialog so completion of any send started from the dialog is
            // delivered. Dispose unsubscribes.
            bugReport.SendReportFinished += new Action<Exception>(bugReport_SendReportFinished);
            try
            {
                DisplayedForm = this;
                ShowDialog(owner);
            }
            finally
            {
                DisplayedForm = null;
            }
        }

        private void btnDontSend_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Forwards the send result to OnSendReportFinished on the UI thread using the blocking
        /// Invoke. Calls after disposal are skipped, and Invoke errors, such as the handle being
        /// gone, are swallowed.
        /// </summary>
        private void bugReport_SendReportFinished(Exception exc)
        {
            if (!Disposing && !IsDisposed)
                try
                {
                    this.Invoke(new Action<Exception>(OnSendReportFinished), exc);
                }
                catch
                { }
        }

        /// <summary>
        /// Returns the Logs folder under the shared application-data directory, typically
        /// C:\ProgramData\RALLATRO\Logs.
        /// </summary>
        public static string GetLogsDirectory()
        {
            string commonappdata = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            return Path.Combine(commonappdata, @"RALLATRO\Logs");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Detaching the worker handlers stops a late worker completion from calling back
                // into a disposed form.
                backgroundWorker.DoWork -= backgroundWorker_DoWork;
                backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;

                // bugReport is created per ShowForm and owned by this form, so it is disposed and
                // unhooked here and set to null.
                if (bugReport != null)
                {
                    bugReport.Dispose();
                    bugReport.SendReportFinished -= bugReport_SendReportFinished;
                    bugReport = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BugReportForm));
            this.btnSend = new System.Windows.Forms.Button();
            this.lblSending = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.progressBarControl = new System.Windows.Forms.ProgressBar();
            this.contactInfoTextEdit = new System.Windows.Forms.TextBox();
            this.timerProgressBar = new System.Windows.Forms.Timer();
            this.attachmentTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.screenshotCheckBox = new System.Windows.Forms.CheckBox();
            this.userMessageMemoEdit = new System.Windows.Forms.TextBox();
            this.labelTechInformation = new System.Windows.Forms.LinkLabel();
            this.labelStatement = new System.Windows.Forms.LinkLabel();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelHeader2 = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelLine = new System.Windows.Forms.Label();
            this.mailLinkLabel = new System.Windows.Forms.LinkLabel();
            this.btnDontSend = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            System.Windows.Forms.Label instructionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label contactInfoLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label textLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label attachmentLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            instructionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            instructionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            instructionLabel.Location = new System.Drawing.Point(12, 74);
            instructionLabel.Name = "lblInstruction";
            instructionLabel.Size = new System.Drawing.Size(462, 31);
            instructionLabel.TabIndex = 1;
            instructionLabel.Text = "Укажите действия, которые привели к ошибке и нажмите кнопку \"Отправить\",\r\nчтобы" +
    " передать сведения разработчикам OBTEMEX УЧЕТ.";
            instructionLabel.UseCompatibleTextRendering = true;
            // 
            // contactInfoLabel
            // 
            contactInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            contactInfoLabel.AutoSize = true;
            contactInfoLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            contactInfoLabel.Location = new System.Drawing.Point(12, 227);
            contactInfoLabel.Name = "contactInfoLabel";
            contactInfoLabel.Size = new System.Drawing.Size(105, 18);
            contactInfoLabel.TabIndex = 9;
            contactInfoLabel.Text = "Контактный e-mail:";
            contactInfoLabel.UseCompatibleTextRendering = true;
            // 
            // textLabel
            // 
            textLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            textLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            textLabel.Location = new System.Drawing.Point(12, 191);
            textLabel.Name = "textLabel";
            textLabel.Size = new System.Drawing.Size(462, 30);
            textLabel.TabIndex = 10;
            textLabel.Text = "Возможно, службе поддержки понадобятся дополнительные сведения.\r\nУкажите свой кон" +
    "тактный e-mail для связи.";
            textLabel.UseCompatibleTextRendering = true;
            // 
            // attachmentLabel
            // 
            attachmentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            attachmentLabel.AutoSize = true;
            attachmentLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            attachmentLabel.Location = new System.Drawing.Point(12, 253);
            attachmentLabel.Name = "attachmentLabel";
            attachmentLabel.Size = new System.Drawing.Size(97, 18);
            attachmentLabel.TabIndex = 12;
            attachmentLabel.Text = "Приложить файл:";
            attachmentLabel.UseCompatibleTextRendering = true;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSend.Location = new System.Drawing.Point(200, 374);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(83, 24);
            this.btnSend.TabIndex = 8;
            this.btnSend.Text = "Отправить";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblSending
            // 
            this.lblSending.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSending.AutoSize = true;
            this.lblSending.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSending.Location = new System.Drawing.Point(12, 379);
            this.lblSending.Name = "lblSending";
            this.lblSending.Size = new System.Drawing.Size(102, 18);
            this.lblSending.TabIndex = 4;
            this.lblSending.Text = "Отправка отчета...";
            this.lblSending.UseCompatibleTextRendering = true;
            this.lblSending.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(289, 374);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(83, 24);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.AddExtension = false;
            this.saveFileDialog.DefaultExt = "txt";
            this.saveFileDialog.Filter = "Текстовые файлы (*.txt)|*.txt";
            this.saveFileDialog.RestoreDirectory = true;
            // 
            // progressBarControl
            // 
            this.progressBarControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControl.Location = new System.Drawing.Point(124, 378);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Size = new System.Drawing.Size(63, 16);
            this.progressBarControl.TabIndex = 7;
            this.progressBarControl.Visible = false;
            // 
            // contactInfoTextEdit
            // 
            this.contactInfoTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactInfoTextEdit.Location = new System.Drawing.Point(155, 224);
            this.contactInfoTextEdit.Name = "contactInfoTextEdit";
            this.contactInfoTextEdit.Size = new System.Drawing.Size(319, 20);
            this.contactInfoTextEdit.TabIndex = 1;
            // 
            // timerProgressBar
            // 
            this.timerProgressBar.Interval = 200;
            this.timerProgressBar.Tick += new System.EventHandler(this.timerProgressBar_Tick);
            // 
            // attachmentTextBox
            // 
            this.attachmentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentTextBox.Location = new System.Drawing.Point(155, 250);
            this.attachmentTextBox.Name = "attachmentTextBox";
            this.attachmentTextBox.Size = new System.Drawing.Size(238, 20);
            this.attachmentTextBox.TabIndex = 2;
            // 
            // browseButton
            // 
            this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.browseButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.browseButton.Location = new System.Drawing.Point(399, 249);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(75, 23);
            this.browseButton.TabIndex = 3;
            this.browseButton.Text = "Обзор";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.AddExtension = false;
            this.openFileDialog.FileName = "*.*";
            this.openFileDialog.Filter = "Все файлы (*.*)|*.*";
            // 
            // screenshotCheckBox
            // 
            this.screenshotCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.screenshotCheckBox.AutoSize = true;
            this.screenshotCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.screenshotCheckBox.Checked = true;
            this.screenshotCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.screenshotCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.screenshotCheckBox.Location = new System.Drawing.Point(14, 277);
            this.screenshotCheckBox.Name = "screenshotCheckBox";
            this.screenshotCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.screenshotCheckBox.Size = new System.Drawing.Size(157, 19);
            this.screenshotCheckBox.TabIndex = 4;
            this.screenshotCheckBox.Text = "Приложить копию экрана";
            this.screenshotCheckBox.UseCompatibleTextRendering = true;
            this.screenshotCheckBox.UseVisualStyleBackColor = true;
            // 
            // userMessageMemoEdit
            // 
            this.userMessageMemoEdit.AcceptsReturn = true;
            this.userMessageMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.userMessageMemoEdit.Location = new System.Drawing.Point(12, 108);
            this.userMessageMemoEdit.Multiline = true;
            this.userMessageMemoEdit.Name = "userMessageMemoEdit";
            this.userMessageMemoEdit.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.userMessageMemoEdit.Size = new System.Drawing.Size(462, 80);
            this.userMessageMemoEdit.TabIndex = 0;
            this.userMessageMemoEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbUserDescription_KeyDown);
            // 
            // labelTechInformation
            // 
            this.labelTechInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTechInformation.AutoSize = true;
            this.labelTechInformation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelTechInformation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTechInformation.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelTechInformation.LinkColor = System.Drawing.SystemColors.Highlight;
            this.labelTechInformation.Location = new System.Drawing.Point(351, 279);
            this.labelTechInformation.Name = "labelTechInformation";
            this.labelTechInformation.Size = new System.Drawing.Size(123, 13);
            this.labelTechInformation.TabIndex = 5;
            this.labelTechInformation.TabStop = true;
            this.labelTechInformation.Text = "Технические сведения";
            this.labelTechInformation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTechInformation_Click);
            // 
            // labelStatement
            // 
            this.labelStatement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatement.AutoSize = true;
            this.labelStatement.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelStatement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelStatement.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelStatement.LinkColor = System.Drawing.SystemColors.Highlight;
            this.labelStatement.Location = new System.Drawing.Point(299, 301);
            this.labelStatement.Name = "labelStatement";
            this.labelStatement.Size = new System.Drawing.Size(175, 13);
            this.labelStatement.TabIndex = 6;
            this.labelStatement.TabStop = true;
            this.labelStatement.Text = "Политика концфиденциальности";
            this.labelStatement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelStatement_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.White;
            this.panelHeader.Controls.Add(this.labelHeader2);
            this.panelHeader.Controls.Add(this.labelHeader);
            this.panelHeader.Controls.Add(this.pictureBox1);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(486, 65);
            this.panelHeader.TabIndex = 14;
            // 
            // labelHeader2
            // 
            this.labelHeader2.Location = new System.Drawing.Point(62, 32);
            this.labelHeader2.Name = "labelHeader2";
            this.labelHeader2.Size = new System.Drawing.Size(412, 30);
            this.labelHeader2.TabIndex = 7;
            this.labelHeader2.Text = "Передайте сведения об ошибке разработчикам OBTEMEX УЧЕТ, чтобы ускорить решение проб" +
    "лемы.";
            this.labelHeader2.UseCompatibleTextRendering = true;
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new System.Drawing.Point(62, 9);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(268, 21);
            this.labelHeader.TabIndex = 6;
            this.labelHeader.Text = "Произошла непредвиденная ошибка.";
            this.labelHeader.UseCompatibleTextRendering = true;
            // 
            // labelLine
            // 
            this.labelLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLine.Location = new System.Drawing.Point(15, 362);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(459, 2);
            this.labelLine.TabIndex = 15;
            // 
            // mailLinkLabel
            // 
            this.mailLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mailLinkLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.mailLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(133, 22);
            this.mailLinkLabel.LinkColor = System.Drawing.SystemColors.Highlight;
            this.mailLinkLabel.Location = new System.Drawing.Point(15, 323);
            this.mailLinkLabel.Name = "mailLinkLabel";
            this.mailLinkLabel.Size = new System.Drawing.Size(459, 32);
            this.mailLinkLabel.TabIndex = 7;
            this.mailLinkLabel.TabStop = true;
            this.mailLinkLabel.Text = "Если по какой-либо причине в данный момент отправить отчет не удается, его можно " +
    "сохранить в файл и передать по электронной почте на support@vendor.example.";
            this.mailLinkLabel.UseCompatibleTextRendering = true;
            this.mailLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mailLinkLabel_LinkClicked);
            // 
            // btnDontSend
            // 
            this.btnDontSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDontSend.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnDontSend.Location = new System.Drawing.Point(378, 374);
            this.btnDontSend.Name = "btnDontSend";
            this.btnDontSend.Size = new System.Drawing.Size(96, 24);
            this.btnDontSend.TabIndex = 10;
            this.btnDontSend.Text = "Не отправлять";
            this.btnDontSend.Click += new System.EventHandler(this.btnDontSend_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // BugReportForm
            // 
            this.AcceptButton = this.btnSend;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(486, 410);
            this.ControlBox = false;
            this.Controls.Add(instructionLabel);
            this.Controls.Add(this.mailLinkLabel);
            this.Controls.Add(this.labelLine);
            this.Controls.Add(this.labelTechInformation);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.labelStatement);
            this.Controls.Add(this.screenshotCheckBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(attachmentLabel);
            this.Controls.Add(this.attachmentTextBox);
            this.Controls.Add(textLabel);
            this.Controls.Add(contactInfoLabel);
            this.Controls.Add(this.contactInfoTextEdit);
            this.Controls.Add(this.progressBarControl);
            this.Controls.Add(this.userMessageMemoEdit);
            this.Controls.Add(this.lblSending);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDontSend);
            this.Controls.Add(this.btnSend);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(502, 426);
            this.Name = "BugReportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OBTEMEX УЧЕТ - отправка отчета об ошибке";
            this.Load += new System.EventHandler(this.BugReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
