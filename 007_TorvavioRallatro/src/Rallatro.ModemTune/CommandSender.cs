namespace Rallatro.Tools.ModemTune {
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// Представляет класс для посылки различных команд через COM-порт.
    /// </summary>
    internal class CommandSender {
        /// <summary>
        /// The timeout in milliseconds used by the overloads that take none.
        /// </summary>
        protected const int DEFALUT_TIMEOUT = 3000;
        public const string TERMINATOR = "\r\n";

        /// <summary>
        /// Матрица результирующих кодов.
        /// </summary>
        static string[] ModemResultCodes = new string[] {
            "OK", 
            "ERROR",
            "NO ANSWER",
            "NO CARRIER",
            "BUSY",
            "NO DIALTONE",
            "CONNECT",
            "VCON",
            "COMMAND NOT SUPPORT"
        };

        private ComPort comPort;
        /// <summary>
        /// This event is set by the port handler. Each WaitOne consumes one Set, so several chunks
        /// arriving between waits count as one wake-up.
        /// </summary>
        private AutoResetEvent dataReceivedEvent = new AutoResetEvent(false);
        /// <summary>
        /// The port event thread and SendCommandInternal share this buffer. Every synchronous send
        /// empties it first.
        /// </summary>
        private string buffer = "";

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CommandSender"/>.
        /// </summary>
        /// <param name="comPort">Электронный порт.</param>
        public CommandSender( ComPort comPort ) {
            if( comPort == null )
                throw new ArgumentNullException( "comPort" );

            this.comPort = comPort;
            // The subscription stays for the object's lifetime. Replies to async sends collect
            // here until the next synchronous send clears them.
            this.comPort.DataReceived += new ComPort.DataReceivedEventHandler( comPort_DataReceived );
        }

        /// <summary>
        /// Посылает команду в COM-порт.
        /// </summary>
        /// <param name="command">Текст команды.</param>
        /// <returns>Ответ от модема.</returns>
        public string SendCommand( string command ) {
            return this.SendCommandInternal( command, DEFALUT_TIMEOUT, TERMINATOR );
        }

        /// <summary>
        /// Посылает команду в COM-порт.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="millisecondsTimeout">Время ожидания ответа от модема.</param>
        /// <returns>Ответ от модема.</returns>
        public string SendCommand( string command, int millisecondsTimeout ) {
            return this.SendCommandInternal( command, millisecondsTimeout, TERMINATOR );
        }

        /// <summary>
        /// Посылает команду в COM-порт.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="terminator">Символ конца стркои.</param>
        /// <returns>Ответ от модема.</returns>
        public string SendCommand( string command, string terminator ) {
            return this.SendCommandInternal( command, DEFALUT_TIMEOUT, terminator );
        }

        /// <summary>
        /// Посылает команду в COM-порт.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="millisecondsTimeout">Время ожидания ответа от модема.</param>
        /// <param name="terminator">Символ конца строки.</param>
        /// <returns>Ответ от модема.</returns>
        public string SendCommand( string command, int millisecondsTimeout, string terminator ) {
            return this.SendCommandInternal( command, millisecondsTimeout, terminator );
        }

        /// <summary>
        /// Отправляет строку в порт принудительно.
        /// </summary>
        /// <param name="command">Отправка команды.</param>
        /// <param name="millisecondsTimeout">Время ожидания.</param>
        /// <param name="terminator">Окончание строки.</param>
        /// <returns>Результат операции.</returns>
        private string SendCommandInternal( string command, int millisecondsTimeout, string terminator ) {
            // A null or empty command or terminator is rejected, and the timeout must be positive.
            if( string.IsNullOrEmpty( command ) )
                throw new NullReferenceException( "command" );
            if( millisecondsTimeout <= 0 )
                throw new ArgumentOutOfRangeException( "millisecondsTimeout", "Время ожидания должно быть больше 0." );
            if( string.IsNullOrEmpty( terminator ) )
                throw new NullReferenceException( "terminator" );

            // Emptied before the open-port check, so earlier replies are dropped even when the
            // send fails.
            this.buffer = "";

            if( !this.comPort.IsOpen )
                throw new ExecuteCommandException( "Порт закрыт." );

            try {
                // Only a write timeout becomes ExecuteCommandException. Other exceptions pass
                // through.
                this.comPort.Write( command + terminator );
            }
            catch( TimeoutException e ) {
                throw new ExecuteCommandException( e.Message );
            }

            AppLogger.LogMessage( string.Format( "  >>  {0}", command ) );

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Waits in 400 ms slices. The loop stops after a silent slice once data has arrived,
            // or as soon as a result code appears. The total wait can exceed the timeout by one or
            // two slices.
            while( stopwatch.ElapsedMilliseconds < millisecondsTimeout ) {
                bool isMessageReceived = this.dataReceivedEvent.WaitOne( 400 );

                // Случай, когда после нажатия Enter в порт передается эхо, но 
                // не передается окончание строки, и в сумме получаем 
                // <команда>\r с задержкой, что приводит к преждевременному завершению
                // метода и ошибке распознавания ответа модема.
                if( isMessageReceived &&
                    this.buffer.Length > 0 &&
                    CommandResponseParser.ContainsResultCode( buffer, command ) ) {

                    // This strips the length of command plus terminator from the start, capped at
                    // the buffer length. It then waits one more slice for the real reply.
                    this.buffer = this.buffer.Substring( Math.Min( ( command + terminator ).Length, this.buffer.Length ) );
                    isMessageReceived = this.dataReceivedEvent.WaitOne( 400 );
                }

                if( ( !isMessageReceived && this.buffer.Length > 0 ) || IsContainResultCode() )
                    break;
            }

            if( this.buffer.Length == 0 )
                throw new ExecuteCommandException( string.Format( "Вышло время ожидания ответа на команду ({0} мс.).", millisecondsTimeout ) );

            // Only ERROR throws, with the reply attached. Other result codes such as BUSY or NO
            // CARRIER are returned as ordinary text.
            if( CommandResponseParser.ContainsResultCode( this.buffer, "ERROR" ) )
                throw new ExecuteCommandException( "Ошибка при выполнении команды.", this.buffer );

            return this.buffer;
        }

        private bool IsContainResultCode() {
            foreach( string resultCode in ModemResultCodes )
                if( CommandResponseParser.ContainsResultCode( this.buffer, resultCode ) )
                    return true;

            return false;
        }

        /// <summary>
        /// Посылает команду в COM-порт асинхронно.
        /// </summary>
        /// <param name="command">Текст команды.</param>
        public void SendCommandAsync( string command ) {
            // Does not wait, does not clear the buffer and does not check that the port is open.
            this.SendCommandAsyncInternal( command, TERMINATOR );
        }

        /// <summary>
        /// Отправляет строку в порт асинхронно.
        /// </summary>
        /// <param name="command">Отправка команды.</param>
        /// <param name="terminator">Окончание строки.</param>
        private void SendCommandAsyncInternal( string command, string terminator ) {
            if( string.IsNullOrEmpty( command ) )
                throw new NullReferenceException( "command" );
            if( string.IsNullOrEmpty( terminator ) )
                throw new NullReferenceException( "terminator" );

            try {
                this.comPort.Write( command + terminator );
            }
            catch( TimeoutException e ) {
                throw new ExecuteCommandException( e.Message );
            }

            AppLogger.LogMessage( string.Format( "  >>  {0}", command ) );
        }

        /// <summary>
        /// Событие получения данных от компорта.
        /// </summary>
        /// <param name="data">Данные.</param>
        private void comPort_DataReceived( string data ) {
            // Runs on the port's event thread. Set wakes a waiting SendCommandInternal.
            this.buffer += data;
            this.dataReceivedEvent.Set();
        }
    }
}
