/*
 * Dialog that edits the update service settings. It is built entirely in code. The caller must set
 * Settings before showing the dialog, because OnLoad copies each value into its control. OK checks
 * that a custom source is filled in when that option is chosen, then writes every value to the
 * service's key under HKEY_LOCAL_MACHINE. The dialog closes with OK only if that write succeeds;
 * on a failed write it shows the error and stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Rallatro.UpdateService;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Окно настроек службы обновления. Настройки записываются в раздел реестра службы (<see cref="Settings.RegistryKeyName"/>)
    /// и действуют со следующей проверки обновлений. Запись требует прав администратора.
    /// </summary>
    internal class SettingsForm : Form
    {
        /// <summary>
        /// Both radio buttons sit directly on the form, so WinForms makes them mutually exclusive.
        /// If SourceMode matches neither value, both start unchecked, and saving then records the
        /// servers mode.
        /// </summary>
        private readonly RadioButton serversRadioButton = new RadioButton { Text = "Серверы обновлений OBTEMEX УЧЕТ" };
        private readonly RadioButton customRadioButton = new RadioButton { Text = "Другой источник (папка или URL):" };
        private readonly TextBox customSourceTextBox = new TextBox();
        private readonly CheckBox autoUpdateCheckBox = new CheckBox { Text = "Обновлять автоматически" };
        private readonly CheckBox pluginsCheckBox = new CheckBox { Text = "Обновлять внешние модули" };
        private readonly CheckBox preReleasesCheckBox = new CheckBox { Text = "Устанавливать предварительные версии" };
        private readonly CheckBox backupFilesCheckBox = new CheckBox { Text = "Создавать резервную копию файлов перед обновлением" };
        private readonly CheckBox distributionCheckBox = new CheckBox { Text = "Раздавать обновления с этого компьютера" };
        private readonly CheckBox allowNonAdminsCheckBox = new CheckBox { Text = "Разрешить обновление пользователям без прав администратора" };
        private readonly CheckBox autoRebootCheckBox = new CheckBox { Text = "Перезагружать компьютер автоматически, если требуется" };
        private readonly CheckBox proxyCheckBox = new CheckBox { Text = "Прокси-сервер (адрес и порт):" };
        private readonly TextBox proxyHostTextBox = new TextBox();
        /// <summary>
        /// The range 0–65535 also limits what OnLoad can load: a stored ProxyPort outside it makes
        /// the Value assignment throw ArgumentOutOfRangeException.
        /// </summary>
        private readonly NumericUpDown proxyPortUpDown = new NumericUpDown { Minimum = 0, Maximum = ushort.MaxValue };
        private readonly CheckBox proxyBypassCheckBox = new CheckBox { Text = "Не использовать прокси-сервер для локальных адресов" };
        /// <summary>
        /// OK has no DialogResult, so clicking it does not close the dialog by itself. Only the
        /// click handler closes it, and only after a successful save.
        /// </summary>
        private readonly Button okButton = new Button { Text = "OK" };
        /// <summary>
        /// Cancel closes the dialog through its DialogResult alone, without a handler, so nothing
        /// is written.
        /// </summary>
        private readonly Button cancelButton = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };

        public SettingsForm()
        {
            Text = "Настройки обновления OBTEMEX УЧЕТ";
            ClientSize = new Size(460, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            serversRadioButton.SetBounds(12, 12, 436, 20);
            customRadioButton.SetBounds(12, 36, 436, 20);
            customSourceTextBox.SetBounds(30, 60, 418, 20);
            autoUpdateCheckBox.SetBounds(12, 95, 436, 20);
            pluginsCheckBox.SetBounds(12, 119, 436, 20);
            preReleasesCheckBox.SetBounds(12, 143, 436, 20);
            backupFilesCheckBox.SetBounds(12, 167, 436, 20);
            distributionCheckBox.SetBounds(12, 191, 436, 20);
            allowNonAdminsCheckBox.SetBounds(12, 215, 436, 20);
            autoRebootCheckBox.SetBounds(12, 239, 436, 20);
            proxyCheckBox.SetBounds(12, 274, 436, 20);
            proxyHostTextBox.SetBounds(30, 298, 330, 20);
            proxyPortUpDown.SetBounds(366, 298, 82, 20);
            proxyBypassCheckBox.SetBounds(30, 324, 418, 20);
            okButton.SetBounds(292, 365, 75, 23);
            cancelButton.SetBounds(373, 365, 75, 23);
            okButton.Click += okButton_Click;
            // These handlers keep the dependent fields enabled only while their option is on. For
            // example, unticking the proxy box disables the host, port and bypass fields together.
            customRadioButton.CheckedChanged += (sender, e) => customSourceTextBox.Enabled = customRadioButton.Checked;
            proxyCheckBox.CheckedChanged += (sender, e) =>
                proxyHostTextBox.Enabled = proxyPortUpDown.Enabled = proxyBypassCheckBox.Enabled = proxyCheckBox.Checked;
            // Enter runs the OK handler, including its validation, and Esc acts like Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[]
            {
                serversRadioButton, customRadioButton, customSourceTextBox, autoUpdateCheckBox, pluginsCheckBox,
                preReleasesCheckBox, backupFilesCheckBox, distributionCheckBox, allowNonAdminsCheckBox, autoRebootCheckBox,
                proxyCheckBox, proxyHostTextBox, proxyPortUpDown, proxyBypassCheckBox, okButton, cancelButton
            });
        }

        /// <summary>
        /// Настройки службы обновления, показанные в окне.
        /// </summary>
        public Settings Settings { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The radio buttons are set from the current SourceMode; checking one of them clears
            // the other automatically.
            serversRadioButton.Checked = Settings.SourceMode == UpdateSourceMode.RallatroServers;
            customRadioButton.Checked = Settings.SourceMode == UpdateSourceMode.Custom;
            customSourceTextBox.Text = Settings.CustomSource;
            // The Enabled state is set directly because CheckedChanged fires only on a change. An
            // option that stays unchecked would otherwise leave its fields enabled.
            customSourceTextBox.Enabled = customRadioButton.Checked;
            autoUpdateCheckBox.Checked = Settings.AutoUpdateEnabled;
            pluginsCheckBox.Checked = Settings.PluginsUpdateEnabled;
            preReleasesCheckBox.Checked = Settings.UsePreReleases;
            backupFilesCheckBox.Checked = Settings.EnableBackupFiles;
            distributionCheckBox.Checked = Settings.DistributionEnabled;
            allowNonAdminsCheckBox.Checked = Settings.AllowNonAdmins;
            autoRebootCheckBox.Checked = Settings.AutoRebootEnabled;
            proxyCheckBox.Checked = Settings.ProxyMode;
            proxyHostTextBox.Text = Settings.ProxyHost;
            proxyPortUpDown.Value = Settings.ProxyPort;
            proxyBypassCheckBox.Checked = Settings.ProxyBypassOnLocal;
            // The same applies here: if the proxy box was already unchecked, no event would
            // disable the host, port and bypass fields.
            proxyHostTextBox.Enabled = proxyPortUpDown.Enabled = proxyBypassCheckBox.Enabled = proxyCheckBox.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Whitespace alone does not count as a source, because the value is trimmed the same
            // way before it is saved.
            if (customRadioButton.Checked && customSourceTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Укажите источник обновлений.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // CreateSubKey opens the key or creates it. Writing under HKEY_LOCAL_MACHINE needs
                // administrator rights, and otherwise the exception is caught below.
                using (var key = Registry.LocalMachine.CreateSubKey(Settings.RegistryKeyName))
                {
                    // Integer values are stored as REG_DWORD and strings as REG_SZ; a port of 8080
                    // is stored as the DWORD 8080. The custom source and proxy host are written
                    // even when their option is off, so the text is kept for later.
                    key.SetValue("SourceMode", customRadioButton.Checked ? (int)UpdateSourceMode.Custom : (int)UpdateSourceMode.RallatroServers);
                    key.SetValue("CustomSource", customSourceTextBox.Text.Trim());
                    key.SetValue("AutoUpdateEnabled", autoUpdateCheckBox.Checked ? 1 : 0);
                    key.SetValue("PluginsUpdateEnabled", pluginsCheckBox.Checked ? 1 : 0);
                    key.SetValue("UsePreReleases", preReleasesCheckBox.Checked ? 1 : 0);
                    key.SetValue("EnableBackupFiles", backupFilesCheckBox.Checked ? 1 : 0);
                    key.SetValue("DistributionEnabled", distributionCheckBox.Checked ? 1 : 0);
                    key.SetValue("AllowNonAdmins", allowNonAdminsCheckBox.Checked ? 1 : 0);
                    key.SetValue("AutoRebootEnabled", autoRebootCheckBox.Checked ? 1 : 0);
                    key.SetValue("ProxyMode", proxyCheckBox.Checked ? 1 : 0);
                    key.SetValue("ProxyHost", proxyHostTextBox.Text.Trim());
                    key.SetValue("ProxyPort", (int)proxyPortUpDown.Value);
                    key.SetValue("ProxyBypassOnLocal", proxyBypassCheckBox.Checked ? 1 : 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось сохранить настройки обновления OBTEMEX УЧЕТ.\r\n\r\n" + ex.Message,
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }
    }
}
