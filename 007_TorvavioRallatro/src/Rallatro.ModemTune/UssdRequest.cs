/*
 * Sends a USSD request as an AT+CUSD command on a background worker and, separately, assembles the
 * network's reply from the port's DataReceived event. SendUssdCompleted only means the command was
 * sent; the reply itself is delivered later through ResponseReceived. Incoming data is buffered
 * until UssdResponse.Parse finds a complete +CUSD line, and then the buffer is cleared.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Tools.ModemTune
{
    /// <summary>
    /// Отправляет USSD-запросы через модем и принимает ответы на них.
    /// </summary>
    class UssdRequest : IDisposable
    {
        private CommandSender commandSender;

        /// <summary>
        /// Text of the latest request, read by the worker thread and overwritten by each SendUssd.
        /// </summary>
        private String request;

        private BackgroundWorker sendUssdWorker;

        private ComPort comPort;

        /// <summary>
        /// Collects port data across DataReceived calls until a complete +CUSD line parses; it
        /// starts as null, which string concatenation treats as empty.
        /// </summary>
        private String buffer;

        /// <summary>
        /// Событие, возникающее по завершении отправки USSD-запроса.
        /// </summary>
        internal event SendUssdCompletedEventHandler SendUssdCompleted;
        /// <summary>
        /// Делегат метода, осуществляющего обработку события, возникающего по завершении отправки USSD-запроса.
        /// </summary>
        internal delegate void SendUssdCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);

        public UssdRequest(CommandSender commandSender, ComPort comPort)
        {
            if (commandSender == null)
                throw new ArgumentNullException("commandSender");
            if (comPort == null)
                throw new ArgumentNullException("comPort");

            this.commandSender = commandSender;

            this.comPort = comPort;

            sendUssdWorker = new BackgroundWorker();
            sendUssdWorker.DoWork += new DoWorkEventHandler(sendUssdWorker_DoWork);
            sendUssdWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(sendUssdWorker_RunWorkerCompleted);

            // Replies arrive through this subscription independently of the worker; Dispose
            // removes it.
            this.comPort.DataReceived += new ComPort.DataReceivedEventHandler(comPort_DataReceived);
        }

        private void SendCMGFCommand()
        {
            try
            {
                commandSender.SendCommand("AT+CMGF=0");
            }
            catch ( ExecuteCommandException e )
            {
                AppLogger.LogError(e.Message);
            }
        }

        public void SendUssd(String request)
        {
            if (String.IsNullOrEmpty(request))
            {
                throw new ArgumentException("Не задан текст USSD-запроса", "ussdRequest");
            }

            this.request = request;

            // Throws InvalidOperationException if the previous request's worker is still running.
            sendUssdWorker.RunWorkerAsync();
        }

        private void sendUssdWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Quotes and line breaks are removed so the text stays inside the quoted AT+CUSD
                // argument and the command stays on one line; example: ab"c followed by CR becomes
                // abc.
                String safeRequest = request.Replace("\"", "").Replace("\r", "").Replace("\n", "");

                // In AT+CUSD=1,"...",15 the 1 turns on result reporting and 15 is the data coding
                // scheme; the reply is not read here but comes through comPort_DataReceived.
                commandSender.SendCommand(
                    String.Format("AT+CUSD=1,\"{0}\",15", safeRequest), 
                    10000
                );
            }
            catch (ExecuteCommandException exc)
            {
                // Command failures are only logged, so SendUssdCompleted then reports a normal
                // completion.
                AppLogger.LogError(exc.Message);
            }
        }

        private void sendUssdWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (this.SendUssdCompleted != null)
                this.SendUssdCompleted(sender, e);
        }

        public delegate void UssdResponseReceivedCallback(UssdResponse response);

        public event UssdResponseReceivedCallback ResponseReceived;

        private void comPort_DataReceived(String data)
        {
            buffer += data;
            
            // Parse returns null until a matching line is present, so partial chunks simply keep
            // accumulating.
            UssdResponse response = UssdResponse.Parse( buffer );

            if (response == null)
            {
                return;
            }

            // The whole buffer is cleared after a match, including anything received after the
            // matched line.
            buffer = "";

            // Replies with status 0 are consumed here but not passed on.
            if (response.Status == UssdStatus.NoInteractionWithSubscriber)
            { 
                return;
            }

            if (this.ResponseReceived != null)
            {
                this.ResponseReceived(response);
            }
        }

        public void Dispose()
        {
            if (comPort != null)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in the constructor.
                comPort.DataReceived -= new ComPort.DataReceivedEventHandler(comPort_DataReceived);
            }
        }

    }
}
