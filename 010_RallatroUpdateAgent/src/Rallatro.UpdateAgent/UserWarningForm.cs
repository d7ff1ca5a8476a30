/*
 * Modal dialog that shows one update warning before installation. Continue returns OK, and Cancel
 * or Esc returns Cancel. The caller sets Version, Message and HelpLink before showing it. The
 * "more details" link is shown only when HelpLink is not empty, and clicking it opens the link
 * through the shell.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Окно предупреждения перед установкой обновления: "Продолжить" (OK) или "Отмена" (Cancel).
    /// </summary>
    public class UserWarningForm : Form
    {
        private readonly Label versionLabel = new Label();
        private readonly TextBox messageTextBox = new TextBox();
        private readonly LinkLabel helpLinkLabel = new LinkLabel();
        private readonly Button continueButton = new Button();
        private readonly Button cancelButton = new Button();

        public UserWarningForm()
        {
            Text = "Предупреждение";
            ClientSize = new Size(460, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            versionLabel.SetBounds(12, 12, 436, 20);
            messageTextBox.SetBounds(12, 36, 436, 120);
            messageTextBox.Multiline = true;
            messageTextBox.ReadOnly = true;
            messageTextBox.ScrollBars = ScrollBars.Vertical;
            helpLinkLabel.SetBounds(12, 162, 436, 20);
            helpLinkLabel.Text = "Подробнее";
            helpLinkLabel.LinkClicked += helpLinkLabel_LinkClicked;
            continueButton.SetBounds(292, 195, 75, 23);
            continueButton.Text = "Продолжить";
            continueButton.DialogResult = DialogResult.OK;
            cancelButton.SetBounds(373, 195, 75, 23);
            cancelButton.Text = "Отмена";
            cancelButton.DialogResult = DialogResult.Cancel;
            AcceptButton = continueButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { versionLabel, messageTextBox, helpLinkLabel, continueButton, cancelButton });
        }

        /// <summary>
        /// Версия, к которой относится предупреждение.
        /// </summary>
        public string Version
        {
            // The raw version is kept in the label's Tag, so the getter returns exactly what was
            // set, not the longer label text.
            get { return (string)versionLabel.Tag; }
            set
            {
                versionLabel.Tag = value;
                versionLabel.Text = "Перед установкой версии " + value + " прочитайте предупреждение:";
            }
        }

        /// <summary>
        /// Текст предупреждения.
        /// </summary>
        public string Message
        {
            get { return messageTextBox.Text; }
            set { messageTextBox.Text = value; }
        }

        /// <summary>
        /// Ссылка на подробное описание; без нее ссылка не показывается.
        /// </summary>
        public string HelpLink { get; set; }

        /// <summary>
        /// Visibility is decided at load time, so HelpLink must be set before the dialog is shown;
        /// later changes do not show or hide the link.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            helpLinkLabel.Visible = !string.IsNullOrEmpty(HelpLink);
        }

        /// <summary>
        /// Any failure to open the link is reported in a message box, and the dialog stays open so
        /// the user can still choose.
        /// </summary>
        private void helpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(HelpLink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось открыть ссылку. " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
