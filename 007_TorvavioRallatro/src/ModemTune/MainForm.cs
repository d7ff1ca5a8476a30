/*
 * Main window of the modem setup tool. It owns one ComPort, which is shared by the command sender,
 * modem finder, modem tuner and USSD window. Finder and tuner run in the background and report
 * through completion events that set the current modem and clear the busy flag. Each handler
 * changes state and then calls UpdateControls, which derives every enabled state from busy,
 * monitoring and the found modem. At load the settings are read from an XML file next to the
 * executable, and a failure to read it closes the window.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Rallatro.Tools.ModemTune.Scheme;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Главное окно: поиск модема на порту, настройка диспетчерского модема и модема прибора учета,
	/// мониторинг сигнала и сот, USSD-запросы, протокол настройки.
	/// </summary>
	internal partial class MainForm : Form
	{
		/// <summary>
		/// First entry of the adapter list; it is a string, so the "as AdapterType" cast in
		/// tuneDeviceButton_Click yields null for it.
		/// </summary>
		private const string NoAdapter = "(без адаптера)";

		private readonly ComPort comPort = new ComPort();
		private readonly CommandSender commandSender;
		private readonly ModemFinder modemFinder;
		private readonly ModemTuner modemTuner;
		/// <summary>
		/// Created on the first USSD click and reused; a new search disposes it, so the next click
		/// creates a fresh one.
		/// </summary>
		private UssdRequestForm ussdRequestForm;
		/// <summary>
		/// Null until a search succeeds; UpdateControls keys most buttons on it.
		/// </summary>
		private Modem modem;
		/// <summary>
		/// True while the finder or tuner works; set by the button handlers and cleared only in the
		/// completion handlers.
		/// </summary>
		private bool busy;

		public MainForm()
		{
			InitializeComponent();

			// Created first because the finder and tuner constructors take it.
			commandSender = new CommandSender(comPort);

			modemFinder = new ModemFinder(this, comPort, commandSender);
			modemFinder.FindCompleted += new ModemFinder.FindCompletedEventHandler(modemFinder_FindCompleted);
			modemFinder.ChangedBaudRatePortParameters += new ModemFinder.ChangeBaudRatePortParametersEventHandler(portParameters_Changed);

			modemTuner = new ModemTuner(this, comPort, commandSender);
			modemTuner.TuneCompleted += new ModemTuner.TuneCompletedEventHandler(modemTuner_TuneCompleted);
			modemTuner.ChangedBaudRatePortParameters += new ModemTuner.ChangeBaudRatePortParametersEventHandler(portParameters_Changed);

			// The combo boxes hold enum values and Format only changes the shown text, so
			// SelectedItem stays a typed value that the click handlers cast directly.
			parityComboBox.Format += (sender, e) => e.Value = ComPortUtils.GetDescriptionForParity((Parity)e.ListItem);
			stopBitsComboBox.Format += (sender, e) => e.Value = ComPortUtils.GetDescriptionForStopBits((StopBits)e.ListItem);
			protocolComboBox.Format += (sender, e) => e.Value = GetProtocolDescription((GsmProtocolType)e.ListItem);

			cellMonitoringControl.Completed += new CellMonitoringControl.CellMonitoringCompletedEventHandler(cellMonitoringControl_Completed);
			cellMonitoringControl.SignalQualityReceived += new CellMonitoring.SignalQualityReceivedEventHandler(cellMonitoringControl_SignalQualityReceived);
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			// The logger is set up first so that every later message reaches the log box.
			Program.InitializeLogger(LogMessage);

			string name = Assembly.GetEntryAssembly().GetName().Name;
			// The settings file takes the entry assembly's name: an assembly named X reads X.xml
			// from the startup folder.
			string appConfigFile = Path.Combine(Application.StartupPath, name + ".xml");
			try
			{
				SettingsLoader.ReadFromXml(appConfigFile);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
			{
				// Only I/O, access and invalid-operation errors are caught here; the window shows
				// them and closes.
				MessageBox.Show(this, "Ошибка при чтении параметров приложения из файла \"" + name + ".xml\".\r\n\r\n" + Utils.ExceptionUtils.JoinMessages(ex),
					Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}

			// The first port is preselected; with no ports the port text is empty and the find
			// button stays disabled.
			portComboBox.Items.AddRange(SerialPort.GetPortNames());
			if (portComboBox.Items.Count > 0)
				portComboBox.SelectedIndex = 0;

			foreach (int baudRate in ComPort.SupportedBoudRates)
			{
				baudRateComboBox.Items.Add(baudRate);
				deviceBaudRateComboBox.Items.Add(baudRate);
			}
			foreach (int dataBits in ComPort.SupportedDataBits)
				dataBitsComboBox.Items.Add(dataBits);
			foreach (Parity parity in ComPort.SupportedParity)
				parityComboBox.Items.Add(parity);
			foreach (StopBits stopBits in ComPort.SupportedStopBits)
				stopBitsComboBox.Items.Add(stopBits);
			// Defaults are 9600, 8 data bits, no parity and one stop bit; SelectedItem finds the
			// boxed value in the list by equality.
			baudRateComboBox.SelectedItem = 9600;
			deviceBaudRateComboBox.SelectedItem = 9600;
			dataBitsComboBox.SelectedItem = 8;
			parityComboBox.SelectedItem = Parity.None;
			stopBitsComboBox.SelectedItem = StopBits.One;

			foreach (ModemType modemType in SettingsLoader.ModemTypes)
				modemTypeComboBox.Items.Add(modemType);
			foreach (DeviceType deviceType in SettingsLoader.DeviceTypes)
				deviceTypeComboBox.Items.Add(deviceType);
			if (deviceTypeComboBox.Items.Count > 0)
				deviceTypeComboBox.SelectedIndex = 0;
			foreach (GsmProtocolType protocolType in Enum.GetValues(typeof(GsmProtocolType)))
				protocolComboBox.Items.Add(protocolType);
			protocolComboBox.SelectedItem = GsmProtocolType.v32;

			// Called directly so the initial checkbox state is applied to the manual port
			// parameter boxes.
			autoDetectCheckBox_CheckedChanged(this, EventArgs.Empty);
			UpdateControls();
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Monitoring and background work are stopped before the port they use is closed.
			if (cellMonitoringControl.IsBusy)
				cellMonitoringControl.Stop();
			modemFinder.Abort();
			modemTuner.Abort();
			comPort.Close();
		}

		/// <summary> Показывает сообщение протокола в окне (из любого потока). </summary>
		private void LogMessage(string message)
		{
			// Messages that arrive after the window is disposed are dropped.
			if (IsDisposed)
				return;

			if (InvokeRequired)
			{
				// Calls from worker threads are posted to the UI thread with BeginInvoke, which
				// does not wait for the text to be appended.
				BeginInvoke(new AppLogger.LogMessageDelegate(LogMessage), message);
				return;
			}

			logTextBox.AppendText(string.Format("[{0:HH:mm:ss}] {1}\r\n", DateTime.Now, message));
		}

		private void UpdateControls()
		{
			bool found = modem != null;
			bool gsm = modem is GsmModem;
			bool monitoring = cellMonitoringControl.IsBusy;
			// Idle means no finder or tuner work and no monitoring.
			bool idle = !busy && !monitoring;

			portGroupBox.Enabled = idle;
			findButton.Enabled = idle && portComboBox.Text.Trim().Length > 0;
			abortButton.Enabled = busy;
			modemTypeComboBox.Enabled = found && !busy;
			// modem.Type is read only when found is true, because && stops at the first false
			// operand; tuning needs a chosen model.
			tuneDispatcherButton.Enabled = idle && found && modem.Type != null;
			protocolComboBox.Enabled = gsm;
			tuneDeviceButton.Enabled = idle && found && modem.Type != null && deviceTypeComboBox.SelectedItem != null;
			startMonitoringButton.Enabled = idle && gsm;
			stopMonitoringButton.Enabled = monitoring;
			ussdButton.Enabled = idle && gsm;
		}

		private void ShowPortParameters()
		{
			// Shows the port parameters the finder or tuner settled on, both in the combo boxes
			// and in the status line.
			baudRateComboBox.SelectedItem = comPort.BaudRate;
			dataBitsComboBox.SelectedItem = comPort.DataBits;
			parityComboBox.SelectedItem = comPort.Parity;
			stopBitsComboBox.SelectedItem = comPort.StopBits;
			statusLabel.Text = string.Format("Порт {0}: {1}, {2}, четность: {3}, стоповых бит: {4}", comPort.PortName, comPort.BaudRate, comPort.DataBits,
				ComPortUtils.GetDescriptionForParity(comPort.Parity), ComPortUtils.GetDescriptionForStopBits(comPort.StopBits));
		}

		private void ShowModemInfo()
		{
			ModemInfo info = modem == null ? null : modem.Info;
			if (info == null)
			{
				modemInfoTextBox.Text = "";
				return;
			}

			modemInfoTextBox.Text = string.Format(
				"Тип: {0}\r\nПроизводитель: {1}\r\nМодель: {2}\r\nВерсия: {3}\r\nIMEI: {4}\r\nОператор: {5}\r\nSIM-карта: {6}\r\nРегистрация в сети: {7}\r\nСигнал: {8}",
				modem is GsmModem ? "GSM модем" : "модем для телефонной линии", info.Manufacturer, info.Model, info.FirmwareVersion, info.Imei, info.Operator,
				info.SimCard, info.NetworkRegistration ? "есть" : "нет", info.Signal);
		}

		private static string GetProtocolDescription(GsmProtocolType protocolType)
		{
			switch (protocolType)
			{
				case GsmProtocolType.v32: return "V.32 (9600)";
				case GsmProtocolType.v110: return "V.110 (9600)";
				// Every value other than v32 and v110 is shown as automatic selection.
				default: return "Автовыбор";
			}
		}

		private void ShowError(string message)
		{
			MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void autoDetectCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			baudRateComboBox.Enabled = !autoDetectCheckBox.Checked;
			dataBitsComboBox.Enabled = !autoDetectCheckBox.Checked;
			parityComboBox.Enabled = !autoDetectCheckBox.Checked;
			stopBitsComboBox.Enabled = !autoDetectCheckBox.Checked;
		}

		private void portComboBox_TextChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void findButton_Click(object sender, EventArgs e)
		{
			if (ussdRequestForm != null)
			{
				ussdRequestForm.Dispose();
				ussdRequestForm = null;
			}

			// The old modem and its info are cleared before the search starts, so stale data is
			// not shown while the search runs.
			modem = null;
			ShowModemInfo();
			busy = true;
			UpdateControls();

			string portName = portComboBox.Text.Trim();
			// Auto-detect passes only the port name; otherwise the four manual values are cast
			// from the selected items, which hold int, Parity and StopBits values.
			if (autoDetectCheckBox.Checked)
				modemFinder.RunFind(portName);
			else
				modemFinder.RunFind(portName, (int)baudRateComboBox.SelectedItem, (Parity)parityComboBox.SelectedItem,
					(int)dataBitsComboBox.SelectedItem, (StopBits)stopBitsComboBox.SelectedItem);
		}

		private void modemFinder_FindCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// busy is cleared first, so the UpdateControls call on each branch re-enables the
			// controls.
			busy = false;

			if (e.Error != null)
			{
				AppLogger.LogError(e.Error.Message);
				UpdateControls();
				// A ModemTuneException message is shown as it is; any other error gets a generic
				// prefix.
				ShowError(e.Error is ModemTuneException ? e.Error.Message : "Ошибка при поиске модема.\r\n\r\n" + e.Error.Message);
				return;
			}
			if (e.Cancelled)
			{
				AppLogger.LogMessage("Поиск модема прерван.");
				UpdateControls();
				return;
			}

			// If a model is already selected it is applied at once; otherwise the tuning buttons
			// stay disabled until the user picks one.
			modem = (Modem)e.Result;
			ShowModemInfo();
			AppLogger.LogMessage("Модем найден. Выберите модель модема.");
			if (modemTypeComboBox.SelectedItem != null)
				modem.SetType((ModemType)modemTypeComboBox.SelectedItem);
			UpdateControls();
		}

		private void portParameters_Changed(object sender, EventArgs e)
		{
			ShowPortParameters();
		}

		private void abortButton_Click(object sender, EventArgs e)
		{
			// Both are asked to stop, and busy is left set here; the completion handlers clear it.
			AppLogger.LogMessage("Операция прерывается...");
			modemFinder.Abort();
			modemTuner.Abort();
		}

		private void modemTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (modem != null && modemTypeComboBox.SelectedItem != null)
			{
				modem.SetType((ModemType)modemTypeComboBox.SelectedItem);
				AppLogger.LogMessage("Модель модема: " + modem.Title);
				// Changing the model while monitoring runs refreshes the charts.
				if (cellMonitoringControl.IsBusy)
					cellMonitoringControl.UpdateCharts();
			}
			UpdateControls();
		}

		private void deviceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list is rebuilt with NoAdapter first and selected, so each device type starts
			// without an adapter.
			adapterComboBox.Items.Clear();
			adapterComboBox.Items.Add(NoAdapter);
			var deviceType = deviceTypeComboBox.SelectedItem as DeviceType;
			if (deviceType != null)
				foreach (AdapterType adapter in deviceType.Adapters)
					adapterComboBox.Items.Add(adapter);
			adapterComboBox.SelectedIndex = 0;
			UpdateControls();
		}

		private void tuneDispatcherButton_Click(object sender, EventArgs e)
		{
			busy = true;
			UpdateControls();

			// GSM models also get the protocol chosen in the combo box.
			if (modem.Type.IsGsmModem)
				modemTuner.RunTuneDispatcherModem(modem, (GsmProtocolType)protocolComboBox.SelectedItem);
			else
				modemTuner.RunTuneDispatcherModem(modem);
		}

		private void tuneDeviceButton_Click(object sender, EventArgs e)
		{
			busy = true;
			UpdateControls();

			// "as" gives null for the NoAdapter string, so tuning without an adapter passes null.
			var adapter = adapterComboBox.SelectedItem as AdapterType;
			modemTuner.RunTuneDeviceModem(modem, (DeviceType)deviceTypeComboBox.SelectedItem, (int)ringCountNumericUpDown.Value,
				(int)deviceBaudRateComboBox.SelectedItem, adapter);
		}

		private void modemTuner_TuneCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			busy = false;
			// busy is cleared before the message box appears, so the controls are usable again
			// while it is shown.
			UpdateControls();

			if (e.Error != null)
			{
				AppLogger.LogError(e.Error.Message);
				ShowError(e.Error.Message);
			}
			else if (e.Cancelled)
			{
				AppLogger.LogMessage("Настройка модема прервана.");
			}
			else
			{
				MessageBox.Show(this, "Настройка модема успешно завершена.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void startMonitoringButton_Click(object sender, EventArgs e)
		{
			AppLogger.LogMessage("Мониторинг сигнала запущен.");
			// The cast holds because UpdateControls enables this button only when the modem is a
			// GsmModem.
			cellMonitoringControl.Start((GsmModem)modem);
			UpdateControls();
		}

		private void stopMonitoringButton_Click(object sender, EventArgs e)
		{
			cellMonitoringControl.Stop();
			UpdateControls();
		}

		private void cellMonitoringControl_Completed(object sender, EventArgs e)
		{
			AppLogger.LogMessage("Мониторинг сигнала остановлен.");
			UpdateControls();
		}

		private void cellMonitoringControl_SignalQualityReceived(GsmSignal signal)
		{
			signalLabel.Text = "Сигнал: " + signal;
		}

		private void ussdButton_Click(object sender, EventArgs e)
		{
			if (ussdRequestForm == null)
				ussdRequestForm = new UssdRequestForm(commandSender, comPort);

			// The window is placed right below the USSD button in screen coordinates; Show(this)
			// makes it a non-modal window owned by this form.
			ussdRequestForm.Location = ussdButton.PointToScreen(new System.Drawing.Point(0, ussdButton.Height));
			ussdRequestForm.Show(this);
			ussdRequestForm.Activate();
		}
	}
}
