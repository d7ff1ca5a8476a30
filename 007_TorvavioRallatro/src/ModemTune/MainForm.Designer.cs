namespace Rallatro.Tools.ModemTune
{
	partial class MainForm
	{
		/// <summary>
		/// Контейнер компонентов формы.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освобождает используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				modemFinder.Dispose();
				modemTuner.Dispose();
				comPort.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.portLabel = new System.Windows.Forms.Label();
			this.portComboBox = new System.Windows.Forms.ComboBox();
			this.autoDetectCheckBox = new System.Windows.Forms.CheckBox();
			this.baudRateLabel = new System.Windows.Forms.Label();
			this.baudRateComboBox = new System.Windows.Forms.ComboBox();
			this.dataBitsLabel = new System.Windows.Forms.Label();
			this.dataBitsComboBox = new System.Windows.Forms.ComboBox();
			this.parityLabel = new System.Windows.Forms.Label();
			this.parityComboBox = new System.Windows.Forms.ComboBox();
			this.stopBitsLabel = new System.Windows.Forms.Label();
			this.stopBitsComboBox = new System.Windows.Forms.ComboBox();
			this.findButton = new System.Windows.Forms.Button();
			this.abortButton = new System.Windows.Forms.Button();
			this.modemTypeLabel = new System.Windows.Forms.Label();
			this.modemTypeComboBox = new System.Windows.Forms.ComboBox();
			this.modemInfoTextBox = new System.Windows.Forms.TextBox();
			this.ussdButton = new System.Windows.Forms.Button();
			this.dispatcherLabel = new System.Windows.Forms.Label();
			this.protocolLabel = new System.Windows.Forms.Label();
			this.protocolComboBox = new System.Windows.Forms.ComboBox();
			this.tuneDispatcherButton = new System.Windows.Forms.Button();
			this.deviceTypeLabel = new System.Windows.Forms.Label();
			this.deviceTypeComboBox = new System.Windows.Forms.ComboBox();
			this.deviceBaudRateLabel = new System.Windows.Forms.Label();
			this.deviceBaudRateComboBox = new System.Windows.Forms.ComboBox();
			this.adapterLabel = new System.Windows.Forms.Label();
			this.adapterComboBox = new System.Windows.Forms.ComboBox();
			this.ringCountLabel = new System.Windows.Forms.Label();
			this.ringCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.tuneDeviceButton = new System.Windows.Forms.Button();
			this.cellMonitoringControl = new Rallatro.Tools.ModemTune.CellMonitoringControl();
			this.startMonitoringButton = new System.Windows.Forms.Button();
			this.stopMonitoringButton = new System.Windows.Forms.Button();
			this.signalLabel = new System.Windows.Forms.Label();
			this.portGroupBox = new System.Windows.Forms.GroupBox();
			this.modemGroupBox = new System.Windows.Forms.GroupBox();
			this.dispatcherTabPage = new System.Windows.Forms.TabPage();
			this.deviceTabPage = new System.Windows.Forms.TabPage();
			this.monitoringTabPage = new System.Windows.Forms.TabPage();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.logTextBox = new System.Windows.Forms.TextBox();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.portGroupBox.SuspendLayout();
			this.modemGroupBox.SuspendLayout();
			this.dispatcherTabPage.SuspendLayout();
			this.deviceTabPage.SuspendLayout();
			this.monitoringTabPage.SuspendLayout();
			this.tabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ringCountNumericUpDown)).BeginInit();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// portLabel
			// 
			this.portLabel.AutoSize = true;
			this.portLabel.Location = new System.Drawing.Point(10, 25);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(60, 13);
			this.portLabel.TabIndex = 0;
			this.portLabel.Text = "COM-порт:";
			// 
			// portComboBox
			// 
			this.portComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.portComboBox.FormattingEnabled = true;
			this.portComboBox.Location = new System.Drawing.Point(120, 22);
			this.portComboBox.Name = "portComboBox";
			this.portComboBox.Size = new System.Drawing.Size(200, 21);
			this.portComboBox.TabIndex = 1;
			this.portComboBox.TextChanged += new System.EventHandler(this.portComboBox_TextChanged);
			// 
			// autoDetectCheckBox
			// 
			this.autoDetectCheckBox.AutoSize = true;
			this.autoDetectCheckBox.Checked = true;
			this.autoDetectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoDetectCheckBox.Location = new System.Drawing.Point(13, 50);
			this.autoDetectCheckBox.Name = "autoDetectCheckBox";
			this.autoDetectCheckBox.Size = new System.Drawing.Size(250, 17);
			this.autoDetectCheckBox.TabIndex = 2;
			this.autoDetectCheckBox.Text = "Автоопределение параметров порта";
			this.autoDetectCheckBox.UseVisualStyleBackColor = true;
			this.autoDetectCheckBox.CheckedChanged += new System.EventHandler(this.autoDetectCheckBox_CheckedChanged);
			// 
			// baudRateLabel
			// 
			this.baudRateLabel.AutoSize = true;
			this.baudRateLabel.Location = new System.Drawing.Point(10, 79);
			this.baudRateLabel.Name = "baudRateLabel";
			this.baudRateLabel.Size = new System.Drawing.Size(60, 13);
			this.baudRateLabel.TabIndex = 3;
			this.baudRateLabel.Text = "Скорость:";
			// 
			// baudRateComboBox
			// 
			this.baudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.baudRateComboBox.FormattingEnabled = true;
			this.baudRateComboBox.Location = new System.Drawing.Point(120, 76);
			this.baudRateComboBox.Name = "baudRateComboBox";
			this.baudRateComboBox.Size = new System.Drawing.Size(90, 21);
			this.baudRateComboBox.TabIndex = 4;
			// 
			// dataBitsLabel
			// 
			this.dataBitsLabel.AutoSize = true;
			this.dataBitsLabel.Location = new System.Drawing.Point(10, 106);
			this.dataBitsLabel.Name = "dataBitsLabel";
			this.dataBitsLabel.Size = new System.Drawing.Size(60, 13);
			this.dataBitsLabel.TabIndex = 5;
			this.dataBitsLabel.Text = "Бит данных:";
			// 
			// dataBitsComboBox
			// 
			this.dataBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dataBitsComboBox.FormattingEnabled = true;
			this.dataBitsComboBox.Location = new System.Drawing.Point(120, 103);
			this.dataBitsComboBox.Name = "dataBitsComboBox";
			this.dataBitsComboBox.Size = new System.Drawing.Size(90, 21);
			this.dataBitsComboBox.TabIndex = 6;
			// 
			// parityLabel
			// 
			this.parityLabel.AutoSize = true;
			this.parityLabel.Location = new System.Drawing.Point(10, 133);
			this.parityLabel.Name = "parityLabel";
			this.parityLabel.Size = new System.Drawing.Size(60, 13);
			this.parityLabel.TabIndex = 7;
			this.parityLabel.Text = "Четность:";
			// 
			// parityComboBox
			// 
			this.parityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.parityComboBox.FormattingEnabled = true;
			this.parityComboBox.Location = new System.Drawing.Point(120, 130);
			this.parityComboBox.Name = "parityComboBox";
			this.parityComboBox.Size = new System.Drawing.Size(90, 21);
			this.parityComboBox.TabIndex = 8;
			// 
			// stopBitsLabel
			// 
			this.stopBitsLabel.AutoSize = true;
			this.stopBitsLabel.Location = new System.Drawing.Point(10, 160);
			this.stopBitsLabel.Name = "stopBitsLabel";
			this.stopBitsLabel.Size = new System.Drawing.Size(60, 13);
			this.stopBitsLabel.TabIndex = 9;
			this.stopBitsLabel.Text = "Стоповые биты:";
			// 
			// stopBitsComboBox
			// 
			this.stopBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stopBitsComboBox.FormattingEnabled = true;
			this.stopBitsComboBox.Location = new System.Drawing.Point(120, 157);
			this.stopBitsComboBox.Name = "stopBitsComboBox";
			this.stopBitsComboBox.Size = new System.Drawing.Size(90, 21);
			this.stopBitsComboBox.TabIndex = 10;
			// 
			// findButton
			// 
			this.findButton.Location = new System.Drawing.Point(220, 75);
			this.findButton.Name = "findButton";
			this.findButton.Size = new System.Drawing.Size(100, 50);
			this.findButton.TabIndex = 11;
			this.findButton.Text = "Найти модем";
			this.findButton.UseVisualStyleBackColor = true;
			this.findButton.Click += new System.EventHandler(this.findButton_Click);
			// 
			// abortButton
			// 
			this.abortButton.Location = new System.Drawing.Point(220, 130);
			this.abortButton.Name = "abortButton";
			this.abortButton.Size = new System.Drawing.Size(100, 48);
			this.abortButton.TabIndex = 12;
			this.abortButton.Text = "Прервать";
			this.abortButton.UseVisualStyleBackColor = true;
			this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
			// 
			// modemTypeLabel
			// 
			this.modemTypeLabel.AutoSize = true;
			this.modemTypeLabel.Location = new System.Drawing.Point(10, 25);
			this.modemTypeLabel.Name = "modemTypeLabel";
			this.modemTypeLabel.Size = new System.Drawing.Size(60, 13);
			this.modemTypeLabel.TabIndex = 13;
			this.modemTypeLabel.Text = "Модель модема:";
			// 
			// modemTypeComboBox
			// 
			this.modemTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.modemTypeComboBox.FormattingEnabled = true;
			this.modemTypeComboBox.Location = new System.Drawing.Point(120, 22);
			this.modemTypeComboBox.Name = "modemTypeComboBox";
			this.modemTypeComboBox.Size = new System.Drawing.Size(200, 21);
			this.modemTypeComboBox.TabIndex = 14;
			this.modemTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.modemTypeComboBox_SelectedIndexChanged);
			// 
			// modemInfoTextBox
			// 
			this.modemInfoTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.modemInfoTextBox.Multiline = true;
			this.modemInfoTextBox.ReadOnly = true;
			this.modemInfoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.modemInfoTextBox.Location = new System.Drawing.Point(13, 52);
			this.modemInfoTextBox.Name = "modemInfoTextBox";
			this.modemInfoTextBox.Size = new System.Drawing.Size(307, 140);
			this.modemInfoTextBox.TabIndex = 15;
			// 
			// ussdButton
			// 
			this.ussdButton.Location = new System.Drawing.Point(13, 198);
			this.ussdButton.Name = "ussdButton";
			this.ussdButton.Size = new System.Drawing.Size(150, 23);
			this.ussdButton.TabIndex = 16;
			this.ussdButton.Text = "USSD-запрос...";
			this.ussdButton.UseVisualStyleBackColor = true;
			this.ussdButton.Click += new System.EventHandler(this.ussdButton_Click);
			// 
			// dispatcherLabel
			// 
			this.dispatcherLabel.Location = new System.Drawing.Point(10, 12);
			this.dispatcherLabel.Name = "dispatcherLabel";
			this.dispatcherLabel.Size = new System.Drawing.Size(500, 45);
			this.dispatcherLabel.TabIndex = 17;
			this.dispatcherLabel.Text = "Настройка модема, через который ЛЭРС УЧЕТ дозванивается до приборов учета:\r\nпроверка SIM-карты и регистрации в сети, заводские настройки, строка инициализации,\r\nскорость порта 9600, 8 бит данных, без четности, 1 стоповый бит.";
			// 
			// protocolLabel
			// 
			this.protocolLabel.AutoSize = true;
			this.protocolLabel.Location = new System.Drawing.Point(10, 70);
			this.protocolLabel.Name = "protocolLabel";
			this.protocolLabel.Size = new System.Drawing.Size(100, 13);
			this.protocolLabel.TabIndex = 18;
			this.protocolLabel.Text = "Протокол GSM (AT+CBST):";
			// 
			// protocolComboBox
			// 
			this.protocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.protocolComboBox.FormattingEnabled = true;
			this.protocolComboBox.Location = new System.Drawing.Point(170, 67);
			this.protocolComboBox.Name = "protocolComboBox";
			this.protocolComboBox.Size = new System.Drawing.Size(120, 21);
			this.protocolComboBox.TabIndex = 19;
			// 
			// tuneDispatcherButton
			// 
			this.tuneDispatcherButton.Location = new System.Drawing.Point(10, 100);
			this.tuneDispatcherButton.Name = "tuneDispatcherButton";
			this.tuneDispatcherButton.Size = new System.Drawing.Size(200, 30);
			this.tuneDispatcherButton.TabIndex = 20;
			this.tuneDispatcherButton.Text = "Настроить диспетчерский модем";
			this.tuneDispatcherButton.UseVisualStyleBackColor = true;
			this.tuneDispatcherButton.Click += new System.EventHandler(this.tuneDispatcherButton_Click);
			// 
			// deviceTypeLabel
			// 
			this.deviceTypeLabel.AutoSize = true;
			this.deviceTypeLabel.Location = new System.Drawing.Point(10, 15);
			this.deviceTypeLabel.Name = "deviceTypeLabel";
			this.deviceTypeLabel.Size = new System.Drawing.Size(100, 13);
			this.deviceTypeLabel.TabIndex = 21;
			this.deviceTypeLabel.Text = "Прибор учета:";
			// 
			// deviceTypeComboBox
			// 
			this.deviceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.deviceTypeComboBox.FormattingEnabled = true;
			this.deviceTypeComboBox.Location = new System.Drawing.Point(170, 12);
			this.deviceTypeComboBox.Name = "deviceTypeComboBox";
			this.deviceTypeComboBox.Size = new System.Drawing.Size(200, 21);
			this.deviceTypeComboBox.TabIndex = 22;
			this.deviceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.deviceTypeComboBox_SelectedIndexChanged);
			// 
			// deviceBaudRateLabel
			// 
			this.deviceBaudRateLabel.AutoSize = true;
			this.deviceBaudRateLabel.Location = new System.Drawing.Point(10, 42);
			this.deviceBaudRateLabel.Name = "deviceBaudRateLabel";
			this.deviceBaudRateLabel.Size = new System.Drawing.Size(100, 13);
			this.deviceBaudRateLabel.TabIndex = 23;
			this.deviceBaudRateLabel.Text = "Скорость прибора:";
			// 
			// deviceBaudRateComboBox
			// 
			this.deviceBaudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.deviceBaudRateComboBox.FormattingEnabled = true;
			this.deviceBaudRateComboBox.Location = new System.Drawing.Point(170, 39);
			this.deviceBaudRateComboBox.Name = "deviceBaudRateComboBox";
			this.deviceBaudRateComboBox.Size = new System.Drawing.Size(100, 21);
			this.deviceBaudRateComboBox.TabIndex = 24;
			// 
			// adapterLabel
			// 
			this.adapterLabel.AutoSize = true;
			this.adapterLabel.Location = new System.Drawing.Point(10, 69);
			this.adapterLabel.Name = "adapterLabel";
			this.adapterLabel.Size = new System.Drawing.Size(100, 13);
			this.adapterLabel.TabIndex = 25;
			this.adapterLabel.Text = "Адаптер:";
			// 
			// adapterComboBox
			// 
			this.adapterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.adapterComboBox.FormattingEnabled = true;
			this.adapterComboBox.Location = new System.Drawing.Point(170, 66);
			this.adapterComboBox.Name = "adapterComboBox";
			this.adapterComboBox.Size = new System.Drawing.Size(200, 21);
			this.adapterComboBox.TabIndex = 26;
			// 
			// ringCountLabel
			// 
			this.ringCountLabel.AutoSize = true;
			this.ringCountLabel.Location = new System.Drawing.Point(10, 96);
			this.ringCountLabel.Name = "ringCountLabel";
			this.ringCountLabel.Size = new System.Drawing.Size(100, 13);
			this.ringCountLabel.TabIndex = 27;
			this.ringCountLabel.Text = "Звонков до ответа:";
			// 
			// ringCountNumericUpDown
			// 
			this.ringCountNumericUpDown.Location = new System.Drawing.Point(170, 94);
			this.ringCountNumericUpDown.Name = "ringCountNumericUpDown";
			this.ringCountNumericUpDown.Size = new System.Drawing.Size(60, 20);
			this.ringCountNumericUpDown.TabIndex = 28;
			this.ringCountNumericUpDown.Maximum = new decimal(new int[] { 20, 0, 0, 0});
			this.ringCountNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0});
			// 
			// tuneDeviceButton
			// 
			this.tuneDeviceButton.Location = new System.Drawing.Point(10, 130);
			this.tuneDeviceButton.Name = "tuneDeviceButton";
			this.tuneDeviceButton.Size = new System.Drawing.Size(200, 30);
			this.tuneDeviceButton.TabIndex = 29;
			this.tuneDeviceButton.Text = "Настроить модем прибора";
			this.tuneDeviceButton.UseVisualStyleBackColor = true;
			this.tuneDeviceButton.Click += new System.EventHandler(this.tuneDeviceButton_Click);
			// 
			// cellMonitoringControl
			// 
			this.cellMonitoringControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cellMonitoringControl.Location = new System.Drawing.Point(3, 36);
			this.cellMonitoringControl.Name = "cellMonitoringControl";
			this.cellMonitoringControl.Size = new System.Drawing.Size(520, 320);
			this.cellMonitoringControl.TabIndex = 30;
			// 
			// startMonitoringButton
			// 
			this.startMonitoringButton.Location = new System.Drawing.Point(6, 6);
			this.startMonitoringButton.Name = "startMonitoringButton";
			this.startMonitoringButton.Size = new System.Drawing.Size(120, 23);
			this.startMonitoringButton.TabIndex = 31;
			this.startMonitoringButton.Text = "Запустить";
			this.startMonitoringButton.UseVisualStyleBackColor = true;
			this.startMonitoringButton.Click += new System.EventHandler(this.startMonitoringButton_Click);
			// 
			// stopMonitoringButton
			// 
			this.stopMonitoringButton.Location = new System.Drawing.Point(132, 6);
			this.stopMonitoringButton.Name = "stopMonitoringButton";
			this.stopMonitoringButton.Size = new System.Drawing.Size(120, 23);
			this.stopMonitoringButton.TabIndex = 32;
			this.stopMonitoringButton.Text = "Остановить";
			this.stopMonitoringButton.UseVisualStyleBackColor = true;
			this.stopMonitoringButton.Click += new System.EventHandler(this.stopMonitoringButton_Click);
			// 
			// signalLabel
			// 
			this.signalLabel.AutoSize = true;
			this.signalLabel.Location = new System.Drawing.Point(270, 11);
			this.signalLabel.Name = "signalLabel";
			this.signalLabel.Size = new System.Drawing.Size(100, 13);
			this.signalLabel.TabIndex = 33;
			this.signalLabel.Text = "Сигнал:";
			// 
			// portGroupBox
			// 
			this.portGroupBox.Controls.Add(this.portLabel);
			this.portGroupBox.Controls.Add(this.portComboBox);
			this.portGroupBox.Controls.Add(this.autoDetectCheckBox);
			this.portGroupBox.Controls.Add(this.baudRateLabel);
			this.portGroupBox.Controls.Add(this.baudRateComboBox);
			this.portGroupBox.Controls.Add(this.dataBitsLabel);
			this.portGroupBox.Controls.Add(this.dataBitsComboBox);
			this.portGroupBox.Controls.Add(this.parityLabel);
			this.portGroupBox.Controls.Add(this.parityComboBox);
			this.portGroupBox.Controls.Add(this.stopBitsLabel);
			this.portGroupBox.Controls.Add(this.stopBitsComboBox);
			this.portGroupBox.Controls.Add(this.findButton);
			this.portGroupBox.Controls.Add(this.abortButton);
			this.portGroupBox.Location = new System.Drawing.Point(12, 12);
			this.portGroupBox.Name = "portGroupBox";
			this.portGroupBox.Size = new System.Drawing.Size(330, 190);
			this.portGroupBox.TabIndex = 34;
			this.portGroupBox.Text = "Порт";
			// 
			// modemGroupBox
			// 
			this.modemGroupBox.Controls.Add(this.modemTypeLabel);
			this.modemGroupBox.Controls.Add(this.modemTypeComboBox);
			this.modemGroupBox.Controls.Add(this.modemInfoTextBox);
			this.modemGroupBox.Controls.Add(this.ussdButton);
			this.modemGroupBox.Location = new System.Drawing.Point(12, 208);
			this.modemGroupBox.Name = "modemGroupBox";
			this.modemGroupBox.Size = new System.Drawing.Size(330, 232);
			this.modemGroupBox.TabIndex = 35;
			this.modemGroupBox.Text = "Модем";
			// 
			// dispatcherTabPage
			// 
			this.dispatcherTabPage.Controls.Add(this.dispatcherLabel);
			this.dispatcherTabPage.Controls.Add(this.protocolLabel);
			this.dispatcherTabPage.Controls.Add(this.protocolComboBox);
			this.dispatcherTabPage.Controls.Add(this.tuneDispatcherButton);
			this.dispatcherTabPage.UseVisualStyleBackColor = true;
			this.dispatcherTabPage.Location = new System.Drawing.Point(4, 22);
			this.dispatcherTabPage.Name = "dispatcherTabPage";
			this.dispatcherTabPage.Size = new System.Drawing.Size(526, 402);
			this.dispatcherTabPage.TabIndex = 36;
			this.dispatcherTabPage.Text = "Диспетчерский модем";
			// 
			// deviceTabPage
			// 
			this.deviceTabPage.Controls.Add(this.deviceTypeLabel);
			this.deviceTabPage.Controls.Add(this.deviceTypeComboBox);
			this.deviceTabPage.Controls.Add(this.deviceBaudRateLabel);
			this.deviceTabPage.Controls.Add(this.deviceBaudRateComboBox);
			this.deviceTabPage.Controls.Add(this.adapterLabel);
			this.deviceTabPage.Controls.Add(this.adapterComboBox);
			this.deviceTabPage.Controls.Add(this.ringCountLabel);
			this.deviceTabPage.Controls.Add(this.ringCountNumericUpDown);
			this.deviceTabPage.Controls.Add(this.tuneDeviceButton);
			this.deviceTabPage.UseVisualStyleBackColor = true;
			this.deviceTabPage.Location = new System.Drawing.Point(4, 22);
			this.deviceTabPage.Name = "deviceTabPage";
			this.deviceTabPage.Size = new System.Drawing.Size(526, 402);
			this.deviceTabPage.TabIndex = 37;
			this.deviceTabPage.Text = "Модем прибора учета";
			// 
			// monitoringTabPage
			// 
			this.monitoringTabPage.Controls.Add(this.cellMonitoringControl);
			this.monitoringTabPage.Controls.Add(this.startMonitoringButton);
			this.monitoringTabPage.Controls.Add(this.stopMonitoringButton);
			this.monitoringTabPage.Controls.Add(this.signalLabel);
			this.monitoringTabPage.UseVisualStyleBackColor = true;
			this.monitoringTabPage.Location = new System.Drawing.Point(4, 22);
			this.monitoringTabPage.Name = "monitoringTabPage";
			this.monitoringTabPage.Size = new System.Drawing.Size(526, 402);
			this.monitoringTabPage.TabIndex = 38;
			this.monitoringTabPage.Text = "Мониторинг сигнала";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.dispatcherTabPage);
			this.tabControl.Controls.Add(this.deviceTabPage);
			this.tabControl.Controls.Add(this.monitoringTabPage);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.tabControl.Location = new System.Drawing.Point(350, 12);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(534, 428);
			this.tabControl.TabIndex = 39;
			// 
			// logTextBox
			// 
			this.logTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.logTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.logTextBox.Multiline = true;
			this.logTextBox.ReadOnly = true;
			this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.logTextBox.WordWrap = false;
			this.logTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.logTextBox.Location = new System.Drawing.Point(12, 446);
			this.logTextBox.Name = "logTextBox";
			this.logTextBox.Size = new System.Drawing.Size(872, 180);
			this.logTextBox.TabIndex = 40;
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 634);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(896, 22);
			this.statusStrip.TabIndex = 41;
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(140, 17);
			this.statusLabel.Text = "Модем не найден";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(896, 656);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.logTextBox);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.modemGroupBox);
			this.Controls.Add(this.portGroupBox);
			this.MinimumSize = new System.Drawing.Size(912, 600);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройка модемов";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.tabControl.ResumeLayout(false);
			this.monitoringTabPage.ResumeLayout(false);
			this.monitoringTabPage.PerformLayout();
			this.deviceTabPage.ResumeLayout(false);
			this.deviceTabPage.PerformLayout();
			this.dispatcherTabPage.ResumeLayout(false);
			this.dispatcherTabPage.PerformLayout();
			this.modemGroupBox.ResumeLayout(false);
			this.modemGroupBox.PerformLayout();
			this.portGroupBox.ResumeLayout(false);
			this.portGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ringCountNumericUpDown)).EndInit();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.ComboBox portComboBox;
		private System.Windows.Forms.CheckBox autoDetectCheckBox;
		private System.Windows.Forms.Label baudRateLabel;
		private System.Windows.Forms.ComboBox baudRateComboBox;
		private System.Windows.Forms.Label dataBitsLabel;
		private System.Windows.Forms.ComboBox dataBitsComboBox;
		private System.Windows.Forms.Label parityLabel;
		private System.Windows.Forms.ComboBox parityComboBox;
		private System.Windows.Forms.Label stopBitsLabel;
		private System.Windows.Forms.ComboBox stopBitsComboBox;
		private System.Windows.Forms.Button findButton;
		private System.Windows.Forms.Button abortButton;
		private System.Windows.Forms.Label modemTypeLabel;
		private System.Windows.Forms.ComboBox modemTypeComboBox;
		private System.Windows.Forms.TextBox modemInfoTextBox;
		private System.Windows.Forms.Button ussdButton;
		private System.Windows.Forms.Label dispatcherLabel;
		private System.Windows.Forms.Label protocolLabel;
		private System.Windows.Forms.ComboBox protocolComboBox;
		private System.Windows.Forms.Button tuneDispatcherButton;
		private System.Windows.Forms.Label deviceTypeLabel;
		private System.Windows.Forms.ComboBox deviceTypeComboBox;
		private System.Windows.Forms.Label deviceBaudRateLabel;
		private System.Windows.Forms.ComboBox deviceBaudRateComboBox;
		private System.Windows.Forms.Label adapterLabel;
		private System.Windows.Forms.ComboBox adapterComboBox;
		private System.Windows.Forms.Label ringCountLabel;
		private System.Windows.Forms.NumericUpDown ringCountNumericUpDown;
		private System.Windows.Forms.Button tuneDeviceButton;
		private Rallatro.Tools.ModemTune.CellMonitoringControl cellMonitoringControl;
		private System.Windows.Forms.Button startMonitoringButton;
		private System.Windows.Forms.Button stopMonitoringButton;
		private System.Windows.Forms.Label signalLabel;
		private System.Windows.Forms.GroupBox portGroupBox;
		private System.Windows.Forms.GroupBox modemGroupBox;
		private System.Windows.Forms.TabPage dispatcherTabPage;
		private System.Windows.Forms.TabPage deviceTabPage;
		private System.Windows.Forms.TabPage monitoringTabPage;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TextBox logTextBox;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statusLabel;
	}
}
