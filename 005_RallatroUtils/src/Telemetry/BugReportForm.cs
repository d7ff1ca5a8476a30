/*
 * A modal Windows Forms dialog that collects a user's description, contact e-mail, an optional
 * attached file and an optional screenshot, then sends them as a bug report through BugReportUI,
 * saves them to files, or opens them in a mail message. The static Show methods create a form, and
 * ShowForm takes a screenshot, builds the BugReportUI and blocks in ShowDialog. Sending either
 * compresses the attachment on a BackgroundWorker and continues in the completion handler, or
 * sends at once. Success arrives through the SendBugreportComlete event, which is marshalled to
 * OnSendReportFinished. The Send button doubles as a Cancel button, tracked through its Tag and
 * the shared cancelled flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rallatro.Telemetry;
using Rallatro.Utils;

namespace Rallatro.Common
{
	public class BugReportForm : Form
	{
		/// <summary>
		/// Marker thrown by backgroundWorker_DoWork when the file has grown past MaxAttachmentSize,
		/// so ProcessRunWorkerCompleted can reset the controls and warn instead of reporting a send
		/// failure.
		/// </summary>
		private class TooBigFileException : Exception
		{
			public TooBigFileException()
			{
			}
		}

		private const string PRIVACY_POLICY_LINK = "http://www.vendor.example/soft/privacy-policy.php";

		/// <summary>
		/// 52428800 bytes is 50 × 1024 × 1024, so CheckAttachment's message shows 52428800 / 1024 /
		/// 1024 = 50. Both checks compare the uncompressed file length, and a file exactly this
		/// size passes.
		/// </summary>
		public const long MaxAttachmentSize = 52428800L;

		/// <summary>
		/// Set when Send is clicked in Cancel mode. The worker's catch block,
		/// ProcessRunWorkerCompleted and OnSendReportFinished read it, because cancelling does not
		/// stop the worker or the network task.
		/// </summary>
		private bool cancelled;

		/// <summary>
		/// Non-null while a dialog is open, so ShowForm returns at once for any further call until
		/// the finally block clears it.
		/// </summary>
		private static BugReportForm DisplayedForm;

		/// <summary>
		/// Created for each ShowForm call and dropped when the dialog closes. Handlers that read it
		/// assume the form was opened through ShowForm.
		/// </summary>
		private BugReportUI bugReport;

		private IContainer components;

		private Button btnSend;

		private Label lblSending;

		private PictureBox bugreportImageBox;

		private Button btnSave;

		private SaveFileDialog saveFileDialog;

		private ProgressBar progressBarControl;

		private TextBox contactInfoTextEdit;

		private Timer timerProgressBar;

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

		public static IWin32Window DefaultOwner { get; set; }

		public static TelemetryClient TelemetryClient { get; set; }

		public static string InitialBrowseDirectory { get; set; }

		static BugReportForm()
		{
			// Points the attachment browse dialog at the shared logs folder by default.
			InitialBrowseDirectory = GetLogsDirectory();
		}

		public BugReportForm()
		{
			InitializeComponent();
			toolTip.SetToolTip(labelStatement, PRIVACY_POLICY_LINK);
		}

		/// <summary>
		/// Ends a send attempt by unlocking every input. A null exception means success: it shows a
		/// message and sets DialogResult to OK, which closes the modal dialog. A WebException is
		/// shown with its numeric Status unless the user cancelled. Any other exception gets a
		/// generic message.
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
				MessageBox.Show(this, "Отчет был успешно отправлен.", "Отправка отчета", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				base.DialogResult = DialogResult.OK;
				return;
			}
			if (exception is System.Net.WebException)
			{
				if (!cancelled)
				{
					MessageBox.Show(this, $"Не удалось отправить отчет.\n{exception.Message} (ошибка {(int)(exception as System.Net.WebException).Status}).\n\nПроверьте наличие подключения и настройки интернет.", "Отправка отчета", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show(this, $"Не удалось отправить отчет.\n{exception.Message}\n\nПожалуйста, проинформируйте разработчиков о появлении данного сообщения.", "Отправка отчета", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			// Leaves Cancel mode so the next click starts a new send; the success path skips this
			// because the dialog is closing.
			btnSend.Tag = null;
			btnSend.Text = "Отправить";
		}

		/// <summary>
		/// Writes the report text and the screenshot beside the chosen name, with its extension
		/// replaced. For example "D:\r\rep.txt" gives D:\r\rep.txt and D:\r\rep.png. A failure on
		/// the text file stops before the image is written.
		/// </summary>
		private bool SaveReport(string userDescription, string fileName)
		{
			// Copies the current text fields in first so that ToString includes them.
			SaveUserDetails();
			string value = bugReport.ToString();
			string path = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
			try
			{
				// Code page 1251 is the Windows Cyrillic encoding, matching the Russian report
				// text.
				using (StreamWriter streamWriter = new StreamWriter(path + ".txt", append: false, Encoding.GetEncoding(1251)))
				{
					streamWriter.Write(value);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, $"Ошибка при сохранении файла '{fileName}.txt'. {ex.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			try
			{
				if (bugReport.Screenshot != null)
				{
					using FileStream fileStream = File.OpenWrite(path + ".png");
					fileStream.Write(bugReport.Screenshot, 0, bugReport.Screenshot.Length);
				}
			}
			catch (Exception ex2)
			{
				MessageBox.Show(this, $"Ошибка при сохранении файла '{fileName}.png'. {ex2.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

		private void BugReportForm_Load(object sender, EventArgs e)
		{
			try
			{
				// An unowned dialog is centred on the primary screen and kept on top. For example,
				// a 500×400 form on a 1920×1080 screen is placed at (710, 340).
				if (base.Parent == null && base.Owner == null)
				{
					base.Location = new Point(Screen.PrimaryScreen.Bounds.Width / 2 - base.Size.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - base.Size.Height / 2);
					base.TopMost = true;
				}
				// A null Message means the user opened the form to write in, not from an error, so
				// the header and the dismiss button are relabelled.
				if (bugReport.Message == null)
				{
					labelHeader.Text = "Связь с разработчиками";
					btnDontSend.Text = "Отмена";
				}
				if (!string.IsNullOrEmpty(BugReport.ContactInfo))
				{
					contactInfoTextEdit.Text = BugReport.ContactInfo;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Ошибка при открытии формы отправки сообщения об ошибке. " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private async void btnSend_Click(object sender, EventArgs e)
		{
			try
			{
				// Cancelling only raises the flag and stops the animation. The running compression
				// or send finishes on its own, and its completion path checks cancelled.
				if (btnSend.Tag as string == "Cancel")
				{
					cancelled = true;
					timerProgressBar.Stop();
					return;
				}
				// Validates the attachment before any control is locked, so a bad path leaves the
				// form usable.
				if (!CheckAttachment())
				{
					return;
				}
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
				// With an attachment, sending resumes in ProcessRunWorkerCompleted after
				// compression; without one, it goes straight to SendAsync.
				if (GetAttachmentFileName().Length != 0)
				{
					lblSending.Text = "Сжатие файла...";
					backgroundWorker.RunWorkerAsync(GetAttachmentFileName());
				}
				else
				{
					await SendAsync();
				}
			}
			catch (Exception exception)
			{
				// Catches failures from SendAsync and from starting the worker, and routes them
				// through the same reset and message path.
				OnSendReportFinished(exception);
			}
		}

		private string GetAttachmentFileName()
		{
			// Strips wrapping quotes and then spaces, so a pasted "C:\a b.log" with quotes becomes
			// C:\a b.log.
			return attachmentTextBox.Text.Trim('"').Trim();
		}

		private bool CheckAttachment()
		{
			string attachmentFileName = GetAttachmentFileName();
			// An empty path means no attachment and always passes.
			if (attachmentFileName.Length != 0)
			{
				if (!File.Exists(attachmentFileName))
				{
					MessageBox.Show(this, $"Файл '{attachmentFileName}' не найден.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				try
				{
					if (new FileInfo(attachmentFileName).Length > MaxAttachmentSize)
					{
						MessageBox.Show(this, $"Файл слишком большой. Нельзя прикладывать файлы размером более {MaxAttachmentSize / 1024 / 1024} Мб.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, $"Не удалось открыть файл '{attachmentFileName}'. {ex.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Runs on a worker thread. The size is checked again because the file may have changed
		/// since CheckAttachment ran.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string text = e.Argument as string;
			if (!string.IsNullOrEmpty(text))
			{
				try
				{
					if (new FileInfo(text).Length > MaxAttachmentSize)
					{
						throw new TooBigFileException();
					}
					// FileShare.ReadWrite lets files that another process still has open for
					// writing, such as active logs, be read.
					using (FileStream stream = new FileStream(text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						using MemoryStream memoryStream = new MemoryStream();
						// leaveOpen keeps memoryStream usable after the gzip stream is disposed.
						// That disposal flushes the last compressed block, so ToArray must come
						// after it.
						using (System.IO.Compression.GZipStream dest = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Compress, leaveOpen: true))
						{
							stream.CopyTo(dest);
						}
						// The attached name gets ".gz" appended, so "app.log" is sent as
						// "app.log.gz".
						bugReport.SetAttachment(memoryStream.ToArray(), Path.GetFileName(text) + ".gz");
					}
				}
				catch
				{
					// Clears any partial attachment. A failure caused by cancelling is turned into
					// OperationCanceledException so the completion handler resets silently;
					// anything else surfaces in e.Error.
					bugReport.SetAttachment(null, null);
					if (cancelled)
					{
						throw new OperationCanceledException();
					}
					throw;
				}
			}
			backgroundWorker.ReportProgress(100);
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (InvokeRequired)
			{
				// Moves completion handling onto the UI thread when it is raised elsewhere, since
				// it touches controls.
				this.BeginInvoke(new Action<RunWorkerCompletedEventArgs>(ProcessRunWorkerCompleted), e);
			}
			else
			{
				ProcessRunWorkerCompleted(e);
			}
		}

		/// <summary>
		/// Decides what follows compression: a too-big file resets and warns, a cancelled run
		/// resets silently, other errors go to OnSendReportFinished, and a clean run that was not
		/// cancelled starts the send.
		/// </summary>
		private async void ProcessRunWorkerCompleted(RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				if (e.Error is TooBigFileException)
				{
					ResetControls();
					MessageBox.Show(this, "Размер приложенного файла после сжатия превысил 10 Мб. Невозможно отправить файл размером более 10 Мб.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else if (e.Error is OperationCanceledException)
				{
					ResetControls();
				}
				else
				{
					OnSendReportFinished(e.Error);
				}
			}
			else if (!e.Cancelled && !cancelled)
			{
				try
				{
					await SendAsync();
				}
				catch (Exception exception)
				{
					OnSendReportFinished(exception);
				}
			}
			else
			{
				ResetControls();
			}
		}

		/// <summary>
		/// Copies the user fields into the report before sending. An unchecked screenshot box
		/// clears the report's screenshot, so later saving or mailing from this form has none.
		/// </summary>
		private Task SendAsync()
		{
			lblSending.Text = "Отправка отчета...";
			SaveUserDetails();
			if (!screenshotCheckBox.Checked)
			{
				bugReport.Screenshot = null;
			}
			return bugReport.SendReportAsync();
		}

		/// <summary>
		/// Returns the form to idle without any message, as after a cancel or an oversized file.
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

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// Suggests a file name made of the executable name and the current time, down to
				// milliseconds.
				saveFileDialog.FileName = $"{Path.GetFileNameWithoutExtension(Application.ExecutablePath)}_{DateTime.Now:dd.MM.yyyy_HH.mm.ss.fff}";
				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					string text = userMessageMemoEdit.Text;
					if (contactInfoTextEdit.Text.Trim().Length != 0)
					{
						text += $"\r\n\r\nКонтактная информация: {contactInfoTextEdit.Text}";
					}
					if (SaveReport(text, saveFileDialog.FileName))
					{
						// Closes the dialog only when both files were written.
						base.DialogResult = DialogResult.OK;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, $"Не удалось сохранить отчет об ошибке.\r\n{ex.Message}\r\nПожалуйста, проинформируйте разработчиков о появлении данного сообщения.", "Сохранение отчета", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void mailLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				SaveUserDetails();
				bool flag = false;
				string tempFileName = $"{Path.GetTempPath()}\\{Path.GetFileNameWithoutExtension(Application.ExecutablePath)}_{DateTime.Now:dd.MM.yyyy_HH.mm.ss.ff}.png";
				// The screenshot is written to a temporary PNG only when one exists and the box is
				// checked, because the mail attachment must be a file.
				if (bugReport.Screenshot != null && screenshotCheckBox.Checked)
				{
					try
					{
						File.WriteAllBytes(tempFileName, bugReport.Screenshot);
						flag = true;
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, $"Ошибка при сохранении файла '{tempFileName}.png'. {ex.Message}", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				// The recipient is the part of the label text covered by its LinkArea, so editing
				// the label text must keep that range in step.
				string recipAddress = mailLinkLabel.Text.Substring(mailLinkLabel.LinkArea.Start, mailLinkLabel.LinkArea.Length);
				string subject = $"{bugReport.ApplicationTitle}: {bugReport.Message}";
				string noteText = bugReport.ToString();
				MapiMailMessage mapiMailMessage = new MapiMailMessage(subject, noteText);
				mapiMailMessage.Recipients.Add(recipAddress);
				if (flag)
				{
					mapiMailMessage.Files.Add(tempFileName);
				}
				// An attachment that fails CheckAttachment is shown as an error and left out, but
				// the mail still opens.
				if (GetAttachmentFileName().Length != 0 && CheckAttachment())
				{
					mapiMailMessage.Files.Add(GetAttachmentFileName());
				}
				mapiMailMessage.ShowDialog();
			}
			catch (Exception ex2)
			{
				MessageBox.Show(this, "Ошибка при отправке сообщения. " + ex2.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Keeps the trimmed contact so that the next form's Load can prefill it.
			BugReport.ContactInfo = contactInfoTextEdit.Text.Trim();
		}

		private void tbUserDescription_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes as cancelled; Ctrl+Enter triggers Send, or Cancel while sending. Other
			// keys return unhandled, so plain Enter still adds a line in the multiline box.
			if (e.KeyCode == Keys.Escape)
			{
				base.DialogResult = DialogResult.Cancel;
			}
			else if (e.KeyCode == Keys.Return && e.Control)
			{
				if (btnSend.Enabled)
				{
					btnSend.PerformClick();
				}
			}
			else
			{
				return;
			}
			e.Handled = true;
		}

		private void timerProgressBar_Tick(object sender, EventArgs e)
		{
			// Loops the bar as a busy animation. With the default Maximum of 100 and Step of 10,
			// it steps 0, 10, …, 100 and then resets, which is 11 ticks, or about 2.2 s at 200 ms.
			if (progressBarControl.Value == progressBarControl.Maximum)
			{
				progressBarControl.Value = 0;
			}
			else
			{
				progressBarControl.PerformStep();
			}
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(InitialBrowseDirectory))
			{
				openFileDialog.InitialDirectory = InitialBrowseDirectory;
			}
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				attachmentTextBox.Text = openFileDialog.FileName;
			}
		}

		private void labelTechInformation_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SaveUserDetails();
			using BugReportInfoForm bugReportInfoForm = new BugReportInfoForm();
			bugReportInfoForm.Text = "Техническая информация об ошибке";
			bugReportInfoForm.Information = bugReport.ToString();
			bugReportInfoForm.ShowDialog(this);
		}

		private void labelStatement_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Process.Start(PRIVACY_POLICY_LINK);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Не удалось открыть ссылку. " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		public static void Show(string message, Exception exception)
		{
			Show(null, message, exception);
		}

		/// <summary>
		/// The form is disposed as soon as the dialog closes.
		/// </summary>
		public static void Show(IWin32Window owner, string message, Exception exception)
		{
			using BugReportForm bugReportForm = new BugReportForm();
			bugReportForm.ShowForm(owner, message, exception, TelemetryClient);
		}

		/// <summary>
		/// Falls back to DefaultOwner and drops an owner that is disposing, disposed or on another
		/// thread, so the dialog then opens unowned and centred by Load.
		/// </summary>
		private void ShowForm(IWin32Window owner, string message, Exception exception, TelemetryClient telemetry)
		{
			if (DisplayedForm != null)
			{
				return;
			}
			if (owner == null)
			{
				owner = DefaultOwner;
			}
			if (owner is Control control && (control.Disposing || control.IsDisposed || control.InvokeRequired))
			{
				owner = null;
			}
			byte[] screenshot = null;
			try
			{
				// A JPEG screenshot is taken with quality 30. Any failure is ignored, and the
				// report then has no screenshot.
				screenshot = Screenshot.Take("image/jpeg", 30L);
			}
			catch
			{
			}
			bugReport = new BugReportUI(telemetry, message, exception, screenshot);
			bugReport.SendBugreportComlete += BugReport_SendBugreportComlete;
			try
			{
				DisplayedForm = this;
				ShowDialog(owner);
			}
			finally
			{
				DisplayedForm = null;
				if (bugReport != null)
				{
					bugReport.SendBugreportComlete -= BugReport_SendBugreportComlete;
					bugReport = null;
				}
			}
		}

		/// <summary>
		/// May be raised off the UI thread, so it uses Invoke to run OnSendReportFinished(null). It
		/// does nothing on a disposing form and ignores any exception from Invoke.
		/// </summary>
		private void BugReport_SendBugreportComlete(object sender, EventArgs e)
		{
			if (!base.Disposing && !base.IsDisposed)
			{
				try
				{
					Invoke(new Action<Exception>(OnSendReportFinished), (Exception)null);
				}
				catch
				{
				}
			}
		}

		public void ShowForm(IWin32Window owner)
		{
			// Opens the form for a user-written message, with an empty message and a placeholder
			// exception instead of a real error.
			ShowForm(owner, string.Empty, new Exception("<Сообщение от пользователя>"), TelemetryClient);
		}

		private void btnDontSend_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void SaveUserDetails()
		{
			// Gives user-initiated reports a placeholder Message. Every save, send, mail or view
			// calls this first so that the report reflects the current fields.
			if (bugReport.Message == null)
			{
				bugReport.Message = "<Сообщение от пользователя>";
			}
			bugReport.UserDescription = userMessageMemoEdit.Text.Trim();
			bugReport.UserEmail = contactInfoTextEdit.Text.Trim();
		}

		public static string GetLogsDirectory()
		{
			// Resolves under CommonApplicationData, for example C:\ProgramData\RALLATRO\Logs on a
			// typical Windows install.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RALLATRO\\Logs");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Unhooks the worker so that a late completion cannot reach a disposed form; a
				// report still held is disposed here.
				backgroundWorker.DoWork -= backgroundWorker_DoWork;
				backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;
				if (bugReport != null)
				{
					bugReport.Dispose();
					bugReport = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires every event handler used above. ControlBox is false, so
		/// there are no title-bar buttons, and the dialog is closed through its own buttons or
		/// Escape in the description box.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label lblInstruction = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Rallatro.Common.BugReportForm));
			this.btnSend = new System.Windows.Forms.Button();
			this.lblSending = new System.Windows.Forms.Label();
			this.bugreportImageBox = new System.Windows.Forms.PictureBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.progressBarControl = new System.Windows.Forms.ProgressBar();
			this.contactInfoTextEdit = new System.Windows.Forms.TextBox();
			this.timerProgressBar = new System.Windows.Forms.Timer(this.components);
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
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this.bugreportImageBox)).BeginInit();
			this.panelHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblInstruction
			// 
			lblInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			lblInstruction.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			lblInstruction.Location = new System.Drawing.Point(12, 74);
			lblInstruction.Name = "lblInstruction";
			lblInstruction.Size = new System.Drawing.Size(462, 31);
			lblInstruction.TabIndex = 1;
			lblInstruction.Text = "Укажите действия, которые привели к ошибке и нажмите кнопку \"Отправить\",\r\nчтобы п" +
    "ередать сведения разработчикам АльфаМетр.";
			lblInstruction.UseCompatibleTextRendering = true;
			// 
			// label2
			// 
			label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			label2.Location = new System.Drawing.Point(12, 191);
			label2.Name = "textLabel";
			label2.Size = new System.Drawing.Size(462, 30);
			label2.TabIndex = 10;
			label2.Text = "Возможно, службе поддержки понадобятся дополнительные сведения.\r\nУкажите свой конт" +
    "актный e-mail для связи.";
			label2.UseCompatibleTextRendering = true;
			// 
			// label3
			// 
			label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			label3.AutoSize = true;
			label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			label3.Location = new System.Drawing.Point(12, 227);
			label3.Name = "contactInfoLabel";
			label3.Size = new System.Drawing.Size(105, 18);
			label3.TabIndex = 9;
			label3.Text = "Контактный e-mail:";
			label3.UseCompatibleTextRendering = true;
			// 
			// label4
			// 
			label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			label4.Location = new System.Drawing.Point(12, 253);
			label4.Name = "attachmentLabel";
			label4.Size = new System.Drawing.Size(97, 18);
			label4.TabIndex = 12;
			label4.Text = "Приложить файл:";
			label4.UseCompatibleTextRendering = true;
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
			this.btnSend.Click += new System.EventHandler(btnSend_Click);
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
			// bugreportImageBox
			// 
			this.bugreportImageBox.BackColor = System.Drawing.Color.Transparent;
			this.bugreportImageBox.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("bugreportImageBox.Image")));
			this.bugreportImageBox.Location = new System.Drawing.Point(8, 9);
			this.bugreportImageBox.Name = "bugreportImageBox";
			this.bugreportImageBox.Size = new System.Drawing.Size(48, 48);
			this.bugreportImageBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.bugreportImageBox.TabIndex = 5;
			this.bugreportImageBox.TabStop = false;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(289, 374);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(83, 24);
			this.btnSave.TabIndex = 9;
			this.btnSave.Text = "Сохранить";
			this.btnSave.Click += new System.EventHandler(btnSave_Click);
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
			this.timerProgressBar.Tick += new System.EventHandler(timerProgressBar_Tick);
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
			this.browseButton.Click += new System.EventHandler(browseButton_Click);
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
			this.userMessageMemoEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(tbUserDescription_KeyDown);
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
			this.labelTechInformation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(labelTechInformation_Click);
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
			this.labelStatement.Text = "\u041fолитика концфиденциальности";
			this.labelStatement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(labelStatement_Click);
			// 
			// panelHeader
			// 
			this.panelHeader.BackColor = System.Drawing.Color.White;
			this.panelHeader.Controls.Add(this.labelHeader2);
			this.panelHeader.Controls.Add(this.labelHeader);
			this.panelHeader.Controls.Add(this.bugreportImageBox);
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
			this.labelHeader2.Text = "Передайте сведения об ошибке разработчикам АльфаМетр, чтобы ускорить решение пробл" +
    "емы.";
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
			this.mailLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(133, 15);
			this.mailLinkLabel.LinkColor = System.Drawing.SystemColors.Highlight;
			this.mailLinkLabel.Location = new System.Drawing.Point(15, 323);
			this.mailLinkLabel.Name = "mailLinkLabel";
			this.mailLinkLabel.Size = new System.Drawing.Size(459, 32);
			this.mailLinkLabel.TabIndex = 7;
			this.mailLinkLabel.TabStop = true;
			this.mailLinkLabel.Text = "Если по какой-либо причине в данный момент отправить отчет не удается, его можно " +
    "сохранить в файл и передать по электронной почте на help@vn.example.";
			this.mailLinkLabel.UseCompatibleTextRendering = true;
			this.mailLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(mailLinkLabel_LinkClicked);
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
			this.btnDontSend.Click += new System.EventHandler(btnDontSend_Click);
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker_DoWork);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
			// 
			// BugReportForm
			// 
			this.AcceptButton = this.btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(486, 410);
			this.ControlBox = false;
			this.Controls.Add(lblInstruction);
			this.Controls.Add(this.mailLinkLabel);
			this.Controls.Add(this.labelLine);
			this.Controls.Add(this.labelTechInformation);
			this.Controls.Add(this.panelHeader);
			this.Controls.Add(this.labelStatement);
			this.Controls.Add(this.screenshotCheckBox);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(label4);
			this.Controls.Add(this.attachmentTextBox);
			this.Controls.Add(label2);
			this.Controls.Add(label3);
			this.Controls.Add(this.contactInfoTextEdit);
			this.Controls.Add(this.progressBarControl);
			this.Controls.Add(this.userMessageMemoEdit);
			this.Controls.Add(this.lblSending);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnDontSend);
			this.Controls.Add(this.btnSend);
			this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(502, 426);
			this.Name = "BugReportForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "АльфаМетр - отправка отчета об ошибке";
			this.Load += new System.EventHandler(BugReportForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.bugreportImageBox)).EndInit();
			this.panelHeader.ResumeLayout(false);
			this.panelHeader.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
