namespace Rallatro.Tools.DatabaseRestore
{
    partial class MainForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                busyIndicator.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.databaseLabel = new System.Windows.Forms.Label();
            this.databaseTextBox = new System.Windows.Forms.TextBox();
            this.winAuthRadioButton = new System.Windows.Forms.RadioButton();
            this.sqlAuthRadioButton = new System.Windows.Forms.RadioButton();
            this.userLabel = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.backupGroupBox = new System.Windows.Forms.GroupBox();
            this.backupFileLabel = new System.Windows.Forms.Label();
            this.backupFileTextBox = new System.Windows.Forms.TextBox();
            this.browseButton = new System.Windows.Forms.Button();
            this.backupHintLabel = new System.Windows.Forms.Label();
            this.accessGroupBox = new System.Windows.Forms.GroupBox();
            this.accessModeLabel = new System.Windows.Forms.Label();
            this.accessModeComboBox = new System.Windows.Forms.ComboBox();
            this.serverLoginLabel = new System.Windows.Forms.Label();
            this.serverLoginTextBox = new System.Windows.Forms.TextBox();
            this.serverPasswordLabel = new System.Windows.Forms.Label();
            this.serverPasswordTextBox = new System.Windows.Forms.TextBox();
            this.updaterLoginLabel = new System.Windows.Forms.Label();
            this.updaterLoginTextBox = new System.Windows.Forms.TextBox();
            this.restoreButton = new System.Windows.Forms.Button();
            this.checkButton = new System.Windows.Forms.Button();
            this.startServerButton = new System.Windows.Forms.Button();
            this.logTextBox = new System.Windows.Forms.TextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.settingsPanel.SuspendLayout();
            this.connectionGroupBox.SuspendLayout();
            this.backupGroupBox.SuspendLayout();
            this.accessGroupBox.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsPanel
            // 
            this.settingsPanel.Controls.Add(this.startServerButton);
            this.settingsPanel.Controls.Add(this.checkButton);
            this.settingsPanel.Controls.Add(this.restoreButton);
            this.settingsPanel.Controls.Add(this.accessGroupBox);
            this.settingsPanel.Controls.Add(this.backupGroupBox);
            this.settingsPanel.Controls.Add(this.connectionGroupBox);
            this.settingsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.settingsPanel.Size = new System.Drawing.Size(640, 362);
            this.settingsPanel.Name = "settingsPanel";
            // 
            // connectionGroupBox
            // 
            this.connectionGroupBox.Controls.Add(this.passwordTextBox);
            this.connectionGroupBox.Controls.Add(this.passwordLabel);
            this.connectionGroupBox.Controls.Add(this.userTextBox);
            this.connectionGroupBox.Controls.Add(this.userLabel);
            this.connectionGroupBox.Controls.Add(this.sqlAuthRadioButton);
            this.connectionGroupBox.Controls.Add(this.winAuthRadioButton);
            this.connectionGroupBox.Controls.Add(this.databaseTextBox);
            this.connectionGroupBox.Controls.Add(this.databaseLabel);
            this.connectionGroupBox.Controls.Add(this.serverTextBox);
            this.connectionGroupBox.Controls.Add(this.serverLabel);
            this.connectionGroupBox.Location = new System.Drawing.Point(12, 8);
            this.connectionGroupBox.Size = new System.Drawing.Size(616, 132);
            this.connectionGroupBox.Text = "Подключение к SQL-серверу";
            this.connectionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionGroupBox.Name = "connectionGroupBox";
            // 
            // serverLabel
            // 
            this.serverLabel.Location = new System.Drawing.Point(12, 25);
            this.serverLabel.Size = new System.Drawing.Size(132, 13);
            this.serverLabel.Text = "SQL-сервер:";
            this.serverLabel.Name = "serverLabel";
            // 
            // serverTextBox
            // 
            this.serverTextBox.Location = new System.Drawing.Point(150, 22);
            this.serverTextBox.Size = new System.Drawing.Size(450, 20);
            this.serverTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.serverTextBox.Name = "serverTextBox";
            // 
            // databaseLabel
            // 
            this.databaseLabel.Location = new System.Drawing.Point(12, 51);
            this.databaseLabel.Size = new System.Drawing.Size(132, 13);
            this.databaseLabel.Text = "База данных:";
            this.databaseLabel.Name = "databaseLabel";
            // 
            // databaseTextBox
            // 
            this.databaseTextBox.Location = new System.Drawing.Point(150, 48);
            this.databaseTextBox.Size = new System.Drawing.Size(450, 20);
            this.databaseTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.databaseTextBox.Name = "databaseTextBox";
            // 
            // winAuthRadioButton
            // 
            this.winAuthRadioButton.Location = new System.Drawing.Point(12, 75);
            this.winAuthRadioButton.Size = new System.Drawing.Size(260, 17);
            this.winAuthRadioButton.Text = "Проверка подлинности Windows";
            this.winAuthRadioButton.Name = "winAuthRadioButton";
            this.winAuthRadioButton.CheckedChanged += new System.EventHandler(this.authRadioButton_CheckedChanged);
            // 
            // sqlAuthRadioButton
            // 
            this.sqlAuthRadioButton.Location = new System.Drawing.Point(300, 75);
            this.sqlAuthRadioButton.Size = new System.Drawing.Size(260, 17);
            this.sqlAuthRadioButton.Text = "Проверка подлинности SQL Server";
            this.sqlAuthRadioButton.Name = "sqlAuthRadioButton";
            this.sqlAuthRadioButton.CheckedChanged += new System.EventHandler(this.authRadioButton_CheckedChanged);
            // 
            // userLabel
            // 
            this.userLabel.Location = new System.Drawing.Point(12, 103);
            this.userLabel.Size = new System.Drawing.Size(132, 13);
            this.userLabel.Text = "Имя входа:";
            this.userLabel.Name = "userLabel";
            // 
            // userTextBox
            // 
            this.userTextBox.Location = new System.Drawing.Point(150, 100);
            this.userTextBox.Size = new System.Drawing.Size(170, 20);
            this.userTextBox.Enabled = false;
            this.userTextBox.Name = "userTextBox";
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(340, 103);
            this.passwordLabel.Size = new System.Drawing.Size(80, 13);
            this.passwordLabel.Text = "Пароль:";
            this.passwordLabel.Name = "passwordLabel";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(430, 100);
            this.passwordTextBox.Size = new System.Drawing.Size(170, 20);
            this.passwordTextBox.Enabled = false;
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.Name = "passwordTextBox";
            // 
            // backupGroupBox
            // 
            this.backupGroupBox.Controls.Add(this.backupHintLabel);
            this.backupGroupBox.Controls.Add(this.browseButton);
            this.backupGroupBox.Controls.Add(this.backupFileTextBox);
            this.backupGroupBox.Controls.Add(this.backupFileLabel);
            this.backupGroupBox.Location = new System.Drawing.Point(12, 146);
            this.backupGroupBox.Size = new System.Drawing.Size(616, 72);
            this.backupGroupBox.Text = "Резервная копия базы данных";
            this.backupGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.backupGroupBox.Name = "backupGroupBox";
            // 
            // backupFileLabel
            // 
            this.backupFileLabel.Location = new System.Drawing.Point(12, 25);
            this.backupFileLabel.Size = new System.Drawing.Size(132, 13);
            this.backupFileLabel.Text = "Файл (.bak):";
            this.backupFileLabel.Name = "backupFileLabel";
            // 
            // backupFileTextBox
            // 
            this.backupFileTextBox.Location = new System.Drawing.Point(150, 22);
            this.backupFileTextBox.Size = new System.Drawing.Size(414, 20);
            this.backupFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.backupFileTextBox.Name = "backupFileTextBox";
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(570, 20);
            this.browseButton.Size = new System.Drawing.Size(30, 23);
            this.browseButton.Text = "...";
            this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseButton.Name = "browseButton";
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            this.browseButton.UseVisualStyleBackColor = true;
            // 
            // backupHintLabel
            // 
            this.backupHintLabel.Location = new System.Drawing.Point(150, 48);
            this.backupHintLabel.Size = new System.Drawing.Size(450, 13);
            this.backupHintLabel.Text = "Путь к файлу на компьютере, где работает SQL-сервер.";
            this.backupHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.backupHintLabel.Name = "backupHintLabel";
            // 
            // accessGroupBox
            // 
            this.accessGroupBox.Controls.Add(this.updaterLoginTextBox);
            this.accessGroupBox.Controls.Add(this.updaterLoginLabel);
            this.accessGroupBox.Controls.Add(this.serverPasswordTextBox);
            this.accessGroupBox.Controls.Add(this.serverPasswordLabel);
            this.accessGroupBox.Controls.Add(this.serverLoginTextBox);
            this.accessGroupBox.Controls.Add(this.serverLoginLabel);
            this.accessGroupBox.Controls.Add(this.accessModeComboBox);
            this.accessGroupBox.Controls.Add(this.accessModeLabel);
            this.accessGroupBox.Location = new System.Drawing.Point(12, 224);
            this.accessGroupBox.Size = new System.Drawing.Size(616, 104);
            this.accessGroupBox.Text = "Доступ сервера ЛЭРС УЧЕТ к восстановленной базе данных";
            this.accessGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.accessGroupBox.Name = "accessGroupBox";
            // 
            // accessModeLabel
            // 
            this.accessModeLabel.Location = new System.Drawing.Point(12, 25);
            this.accessModeLabel.Size = new System.Drawing.Size(132, 13);
            this.accessModeLabel.Text = "Способ доступа:";
            this.accessModeLabel.Name = "accessModeLabel";
            // 
            // accessModeComboBox
            // 
            this.accessModeComboBox.Location = new System.Drawing.Point(150, 22);
            this.accessModeComboBox.Size = new System.Drawing.Size(450, 21);
            this.accessModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.accessModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.accessModeComboBox.FormattingEnabled = true;
            this.accessModeComboBox.Items.AddRange(new object[] {
            "Не настраивать доступ",
            "Сервер ЛЭРС УЧЕТ на этом компьютере (учетные записи служб)",
            "Сервер ЛЭРС УЧЕТ на другом компьютере (учетные записи Windows)",
            "Сервер ЛЭРС УЧЕТ подключается по имени входа SQL Server"});
            this.accessModeComboBox.Name = "accessModeComboBox";
            this.accessModeComboBox.SelectedIndexChanged += new System.EventHandler(this.accessModeComboBox_SelectedIndexChanged);
            // 
            // serverLoginLabel
            // 
            this.serverLoginLabel.Location = new System.Drawing.Point(12, 52);
            this.serverLoginLabel.Size = new System.Drawing.Size(132, 13);
            this.serverLoginLabel.Text = "Учетная запись сервера:";
            this.serverLoginLabel.Name = "serverLoginLabel";
            // 
            // serverLoginTextBox
            // 
            this.serverLoginTextBox.Location = new System.Drawing.Point(150, 49);
            this.serverLoginTextBox.Size = new System.Drawing.Size(250, 20);
            this.serverLoginTextBox.Name = "serverLoginTextBox";
            // 
            // serverPasswordLabel
            // 
            this.serverPasswordLabel.Location = new System.Drawing.Point(410, 52);
            this.serverPasswordLabel.Size = new System.Drawing.Size(60, 13);
            this.serverPasswordLabel.Text = "Пароль:";
            this.serverPasswordLabel.Name = "serverPasswordLabel";
            // 
            // serverPasswordTextBox
            // 
            this.serverPasswordTextBox.Location = new System.Drawing.Point(470, 49);
            this.serverPasswordTextBox.Size = new System.Drawing.Size(130, 20);
            this.serverPasswordTextBox.UseSystemPasswordChar = true;
            this.serverPasswordTextBox.Name = "serverPasswordTextBox";
            // 
            // updaterLoginLabel
            // 
            this.updaterLoginLabel.Location = new System.Drawing.Point(12, 78);
            this.updaterLoginLabel.Size = new System.Drawing.Size(132, 13);
            this.updaterLoginLabel.Text = "Служба обновления:";
            this.updaterLoginLabel.Name = "updaterLoginLabel";
            // 
            // updaterLoginTextBox
            // 
            this.updaterLoginTextBox.Location = new System.Drawing.Point(150, 75);
            this.updaterLoginTextBox.Size = new System.Drawing.Size(250, 20);
            this.updaterLoginTextBox.Name = "updaterLoginTextBox";
            // 
            // restoreButton
            // 
            this.restoreButton.Location = new System.Drawing.Point(12, 334);
            this.restoreButton.Size = new System.Drawing.Size(130, 23);
            this.restoreButton.Text = "Восстановить";
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            this.restoreButton.UseVisualStyleBackColor = true;
            // 
            // checkButton
            // 
            this.checkButton.Location = new System.Drawing.Point(148, 334);
            this.checkButton.Size = new System.Drawing.Size(130, 23);
            this.checkButton.Text = "Проверить базу";
            this.checkButton.Name = "checkButton";
            this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
            this.checkButton.UseVisualStyleBackColor = true;
            // 
            // startServerButton
            // 
            this.startServerButton.Location = new System.Drawing.Point(284, 334);
            this.startServerButton.Size = new System.Drawing.Size(130, 23);
            this.startServerButton.Text = "Запустить сервер";
            this.startServerButton.Name = "startServerButton";
            this.startServerButton.Click += new System.EventHandler(this.startServerButton_Click);
            this.startServerButton.UseVisualStyleBackColor = true;
            // 
            // logTextBox
            // 
            this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logTextBox.Multiline = true;
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.logTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.logTextBox.Name = "logTextBox";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Name = "statusStrip";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Резервные копии (*.bak)|*.bak|Все файлы (*.*)|*.*";
            this.openFileDialog.Title = "Файл резервной копии базы данных";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 600);
            this.Controls.Add(this.logTextBox);
            this.Controls.Add(this.settingsPanel);
            this.Controls.Add(this.statusStrip);
            this.MinimumSize = new System.Drawing.Size(656, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ЛЭРС УЧЕТ - Восстановление базы данных";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.accessGroupBox.ResumeLayout(false);
            this.accessGroupBox.PerformLayout();
            this.backupGroupBox.ResumeLayout(false);
            this.backupGroupBox.PerformLayout();
            this.connectionGroupBox.ResumeLayout(false);
            this.connectionGroupBox.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel settingsPanel;
        private System.Windows.Forms.GroupBox connectionGroupBox;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.TextBox serverTextBox;
        private System.Windows.Forms.Label databaseLabel;
        private System.Windows.Forms.TextBox databaseTextBox;
        private System.Windows.Forms.RadioButton winAuthRadioButton;
        private System.Windows.Forms.RadioButton sqlAuthRadioButton;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.TextBox userTextBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.GroupBox backupGroupBox;
        private System.Windows.Forms.Label backupFileLabel;
        private System.Windows.Forms.TextBox backupFileTextBox;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label backupHintLabel;
        private System.Windows.Forms.GroupBox accessGroupBox;
        private System.Windows.Forms.Label accessModeLabel;
        private System.Windows.Forms.ComboBox accessModeComboBox;
        private System.Windows.Forms.Label serverLoginLabel;
        private System.Windows.Forms.TextBox serverLoginTextBox;
        private System.Windows.Forms.Label serverPasswordLabel;
        private System.Windows.Forms.TextBox serverPasswordTextBox;
        private System.Windows.Forms.Label updaterLoginLabel;
        private System.Windows.Forms.TextBox updaterLoginTextBox;
        private System.Windows.Forms.Button restoreButton;
        private System.Windows.Forms.Button checkButton;
        private System.Windows.Forms.Button startServerButton;
        private System.Windows.Forms.TextBox logTextBox;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
