/*
 * Sends a command to a ComPort and waits for the reply collected from the port's DataReceived
 * event. Create builds a sender and keeps it in the static Current. SendCommand clears the shared
 * buffer and writes the command, then waits while comPort_DataReceived appends each incoming chunk
 * and signals the event.
 */
using System;
using System.Threading;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Класс для выполнения команд
    /// </summary>
    class CommandSender
    {
        /// <summary>
        /// Таймаут на выполнение команды (чтение нового пакета)
        /// </summary>
        protected const int TIMEOUT = 3;

        /// <summary>
        /// Стандартный терминатор
        /// </summary>
        protected const string TERMINATOR = "\r\n";

        private ComPort comPort;

        public static CommandSender Current { get; private set; }

        AutoResetEvent dataReceivedEvent = new AutoResetEvent(false);

        byte[] buffer = new byte[] {  };

        /// <summary>
        /// Список возможных вариантов ответов
        /// </summary>
        protected static string[] modemAnswers = new string[] { "OK", "ERROR", "NO ANSWER", "NO CARRIER", "BUSY", "NO DIALTONE", "CONNECT", "VCON" };

        private CommandSender(ComPort comPort)
        {
            if (comPort == null)
                throw new ArgumentNullException("comPort");

            this.comPort = comPort;
            this.comPort.DataReceived += comPort_DataReceived;
        }

        public static CommandSender Create(ComPort comPort)
        {
            Current = new CommandSender(comPort);
            return Current;
        }

        public byte[] SendCommand(byte[] command, byte[] confirmationBytes, int answerSize)
        {
            buffer = new byte[] { };
            dataReceivedEvent.Reset();

            try
            {
                comPort.Write(command);
            }
            catch (TimeoutException ex)
            {
                throw new ExecuteCommandException(ex.Message, "");
            }

            // Each chunk restarts the 3-second wait, so the call gives up only after 3 seconds
            // with no new data, however long the reply takes overall.
            while (dataReceivedEvent.WaitOne(TIMEOUT * 1000)) // 3 секунды
            {
                if (buffer.Length == 0)
                    continue;

                // A first byte of 12 or 206 is taken as a device error.
                if ((buffer[0] == 12) || (buffer[0] == 206))
                    throw new ExecuteCommandException("Ошибка при выполнении команды.", "");

                // Success needs a first byte listed in confirmationBytes and at least answerSize
                // bytes in total. A shorter reply keeps the loop waiting for more chunks.
                if ((Array.IndexOf(confirmationBytes, buffer[0]) >= 0) &&
                    (buffer.Length >= answerSize)) // нужно получит АСК
                {
                    return buffer;
                }
            }
            throw new ExecuteCommandException(String.Format("Ошибка при выполнении команды. Вышло время ожидания({0} сек.).", TIMEOUT), "");
        }
       
        /// <summary>
        /// Событие которое вызывается при получении новых данных
        /// </summary>
        /// <param name="data">Данные поступившие из порта</param>
        void comPort_DataReceived(byte[] data)
        {
            // Copies the old contents and the new chunk into a fresh array, so a reply split over
            // several events is joined in arrival order.
            byte[] newBuffer = new byte[buffer.Length + data.Length];
            Array.Copy(buffer, newBuffer, buffer.Length);
            Array.Copy(data, 0, newBuffer, buffer.Length, data.Length);
            buffer = newBuffer;
            dataReceivedEvent.Set();
        }
    }
}
