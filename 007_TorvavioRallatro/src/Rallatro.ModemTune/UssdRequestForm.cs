/*
 * Small borderless popup that takes USSD text, keeps a history of sent requests that Up and Down
 * walk through, and sends requests through UssdRequest. A busy indicator is shown from sending
 * until the command completes, and replies appear in message boxes on the UI thread. Send, Cancel
 * and losing focus all hide the form instead of closing it, so the history survives between
 * displays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Rallatro.Common;

namespace Rallatro.Tools.ModemTune
{
    internal partial class UssdRequestForm : Form
    {
        BusyIndicatorControl busyIndicator;

        /// <summary>
        /// Sent requests in order, without consecutive duplicates.
        /// </summary>
        private List<String> commandHistory = new List<String>();

        /// <summary>
        /// Cursor into commandHistory: -1 before the first send and Count after each send, so Up
        /// shows the newest entry.
        /// </summary>
        private int commandHistoryIndex = -1;  

        private UssdRequest ussdRequest;

        public UssdRequestForm(CommandSender commandSender, ComPort comPort)
        {
            // comPort is checked by the UssdRequest constructor.
            if (commandSender == null)
                throw new ArgumentNullException("commandSender");

            ussdRequest = new UssdRequest(commandSender, comPort);
            ussdRequest.SendUssdCompleted += new UssdRequest.SendUssdCompletedEventHandler(ussdRequest_SendUssdCompleted);
            ussdRequest.ResponseReceived += new UssdRequest.UssdResponseReceivedCallback(ussdRequest_OnResponseReceived);

            InitializeComponent();

            busyIndicator = new BusyIndicatorControl(this);
            busyIndicator.Message = "Отправляем USSD-запрос...";
            busyIndicator.ShowCancelButton = false;
            busyIndicator.ShowProgressBar = false;
        }

        private void sendCommandButton_Click(object sender, EventArgs e)
        {
            SendCommand();
            Hide();
        }

        private void commandTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendCommand();
                Hide();
            }

            if (e.KeyCode == Keys.Up)
            {
                // Example: history [a, b] with index 2 after a send; Up moves to 1 and shows b, Up
                // again moves to 0 and shows a, and further Up stays at 0.
                if (commandHistoryIndex > 0)
                    commandHistoryIndex --;

                // The range check skips display when the index is -1 or equal to Count, for
                // example before any send.
                if ((commandHistoryIndex >= 0) && (commandHistoryIndex < commandHistory.Count))
                {
                    commandTextBox.Text = commandHistory[commandHistoryIndex];
                    commandTextBox.SelectionStart = commandTextBox.Text.Length;
                }

                // Marks the key as handled so the text box does not also move the caret.
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Down)
            {
                // Down stops at the last entry; right after a send the index equals Count and Down
                // changes nothing.
                if (commandHistoryIndex < commandHistory.Count - 1)
                    commandHistoryIndex ++;

                if ((commandHistoryIndex >= 0) && (commandHistoryIndex < commandHistory.Count))
                {
                    commandTextBox.Text = commandHistory[commandHistoryIndex];
                    commandTextBox.SelectionStart = commandTextBox.Text.Length;
                }

                e.Handled = true;
            }
        }

        private void commandTextBox_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text disables sending.
            if (commandTextBox.Text.Trim() == "")
            {
                sendCommandButton.Enabled = false;
            }
            else
            {
                sendCommandButton.Enabled = true;
            }
        }

        private void SendCommand()
        {
            if (commandTextBox.Text == "")
                return;

            // The indicator stays visible until SendUssdCompleted hides it.
            busyIndicator.Show();

            String command = commandTextBox.Text.Trim();

            // Only a repeat of the newest entry is skipped; an older duplicate is added again.
            if (commandHistory.Count == 0 || commandHistory[commandHistory.Count - 1] != command)
            {
                commandHistory.Add(command);
            }
            // Set one past the last entry so that the next Up shows this command.
            commandHistoryIndex = commandHistory.Count;
            commandTextBox.Text = "";

            sendCommandButton.Enabled = false;

            ussdRequest.SendUssd(command);
        }

        private void ussdRequest_SendUssdCompleted(Object sender, RunWorkerCompletedEventArgs e)
        { 
            // BackgroundWorker raises completion on the thread that started it, here the UI thread
            // through SendUssd, so no Invoke is needed.
            busyIndicator.Hide();
        }

        private void ussdRequest_OnResponseReceived(UssdResponse response)
        {
            // Replies come from the port's DataReceived handler, possibly on another thread, so
            // the call re-enters itself through Invoke.
            if (!this.InvokeRequired)
            {
                AppLogger.LogMessage("Получен ответ на USSD-запрос: " + response.Message);

                MessageBox.Show(
                    this,
                    response.Message,
                    "Получен ответ на USSD-запрос",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
            }
            else
            {
                this.Invoke(
                    new UssdRequest.UssdResponseReceivedCallback(ussdRequest_OnResponseReceived),
                    new object[] { response }
                );
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Hide();
        }
        
        private void UssdRequestForm_Deactivate(object sender, EventArgs e)
        {
            // Losing focus hides the popup, the same as Cancel.
            Hide();
        }

        private void UssdRequestForm_Activated(object sender, EventArgs e)
        {
            commandTextBox.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detaches both handlers and disposes the request, which also unsubscribes it from the
            // port.
            if (ussdRequest != null)
            {
                ussdRequest.SendUssdCompleted -=new UssdRequest.SendUssdCompletedEventHandler(ussdRequest_SendUssdCompleted);
                ussdRequest.ResponseReceived -= new UssdRequest.UssdResponseReceivedCallback(ussdRequest_OnResponseReceived);
                ussdRequest.Dispose();
            }
            
            base.Dispose(disposing);
        }
    }
}
