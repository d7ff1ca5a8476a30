using System;
using Rallatro.Interop;

namespace Rallatro.Poll
{
    /// <summary>
    /// Read-only request settings for the exchange layer. ResponseReadType decides which other
    /// values apply. The constructors expect a fixed length or a range of lengths. The factories
    /// cover send-only and last-byte-timeout reads.
    /// </summary>
    public class CommandSettings
    {
        /// <summary>
        /// Порядок чтения ответа
        /// </summary>
        public ResponseReadType ResponseReadType { get; private set; }

        /// <summary>
        /// Использовать коммуникационный протокол
        /// </summary>
        public bool UseCommLinkLayer { get; private set; }

        /// <summary>
        /// Минимальный ожидаемый размер ответа
        /// </summary>
        public int MinResponseLength { get; private set; }

        /// <summary>
        /// Максимальный ожидаемый размер ответа
        /// </summary>
        public int MaxResponseLength { get; private set; }

        /// <summary>
        /// Таймаут команды в мс.
        /// </summary>
        public int Timeout { get; private set; }

        /// <summary>
        /// Таймаут ожидания последнего байта ответа в мс.
        /// </summary>
        public int LastByteTimeout { get; private set; }

        /// <summary>
        /// Количество попыток
        /// </summary>
        public int MaxAttempts { get; private set; }

        public int RequestId { get; private set; }

        /// <summary>
        /// Настройки запроса, ожидающего ответа определённой длины.
        /// </summary>
        /// <param name="commandTitle">Отладочное имя, которое будетвидно в отладочном логе.</param>
        /// <param name="timeOut">Таймаут команды в мс.</param>
        /// <param name="responseLength">Размер ожидаемого ответа.</param>
        /// <param name="maxAttempts">Количество попыток.</param>
        public CommandSettings(string commandTitle, int timeOut, int responseLength, byte maxAttempts)
        {
            // Minimum and maximum get the same value, so only a response of exactly responseLength
            // bytes is expected; 12 gives the range 12..12. LastByteTimeout stays 0 here.
            Timeout = timeOut;
            MaxResponseLength = responseLength;
            MinResponseLength = responseLength;
            MaxAttempts = maxAttempts;
            UseCommLinkLayer = true;
            ResponseReadType = ResponseReadType.FixedLengthResponseBlock;
        }

        /// <summary>
        /// Настройки запроса, ожидающего ответа определённого диапазона длин.
        /// </summary>
        /// <param name="commandTitle">Отладочное имя, которое будетвидно в отладочном логе.</param>
        /// <param name="timeOut">Таймаут команды в мс.</param>
        /// <param name="minRespLen">Минимально ожидаемый размер ответа.</param>
        /// <param name="maxRespLen">Максимально ожидаемый размер ответа.</param>
        /// <param name="maxAttempts">Количество попыток.</param>
        public CommandSettings(string commandTitle, int timeOut, int minRespLen, int maxRespLen, byte maxAttempts)
        {
            // The range is taken as given. The order of minRespLen and maxRespLen is not checked.
            Timeout = timeOut;
            MaxResponseLength = maxRespLen;
            MinResponseLength = minRespLen;
            MaxAttempts = maxAttempts;
            UseCommLinkLayer = true;
            ResponseReadType = ResponseReadType.FixedLengthResponseBlock;
        }

        /// <summary>
        /// Только отправка. Для отправки без ожидания ответа.
        /// </summary>
        /// <param name="commandTitle">Отладочное имя, которое будетвидно в отладочном логе.</param>
        public static CommandSettings GetSendOnlySettings(string commandTitle)
        {
            // The object initializer runs after the constructor, so NoResponse replaces the
            // FixedLengthResponseBlock set there. Timeout and response length are 0, with one
            // attempt.
            return new CommandSettings(commandTitle, 0, 0, 1)
            {
                ResponseReadType = ResponseReadType.NoResponse
            };
        }

        /// <summary>
        /// Every property starts at its default. Both response lengths stay 0 and UseCommLinkLayer
        /// stays false unless the factory sets it.
        /// </summary>
        private CommandSettings()
        {
        }


        /// <summary>
        /// Настройки прямого запроса, ожидающего indefinite length ответ.
        /// Прямой запрос отправляет команду напрямую контроллеру, подразумевая, что она будет прочитана им,
        /// не проходя через всю цепочку системы. Например при обращении к контроллеру через USB отладчик, устройство
        /// сразу возвращает его ответ.<br/>
        /// В текущей реализации CommController, ожидание проходит разная длительность таймаутов, на первый приём тратится timeout мс, на ожидание каждого следующего байта lastByteTimeout мс.
        /// Если время ожидания первого байта, или между двумя последними байтами было больше установленных таймаутов, считается что устройство не отвечает, начинается новая попытка запроса.
        /// Длина запроса не фиксирована.<br/>
        /// ВНИМАНИЕ. Метод работает только на текущей версии CommController.
        /// </summary>
        /// <param name="timeout">Таймаут ожидания первого байта</param>
        /// <param name="lastByteTimeout">Таймаут ожидания каждого следующего байта</param>
        /// <param name="maxAttempts">Количество попыток повторить команду. Если указать 0 или 1, команда будет выполнена только 1 раз.</param>
        public static CommandSettings CreateCommControllerDirectRequest(int timeout, int lastByteTimeout, int maxAttempts)
        {
            // A direct request always bypasses the communication link layer, so useCommLink is
            // passed as false.
            return CreateLastByteTimeoutRequest(timeout, lastByteTimeout, maxAttempts, false);
        }

        /// <summary>
        /// Настройки прямого запроса, ожидающего indefinite length ответ.
        /// Прямой запрос отправляет команду напрямую контроллеру, подразумевая, что она будет прочитана им,
        /// не проходя через всю цепочку системы. Например при обращении к контроллеру через USB отладчик, устройство
        /// сразу возвращает его ответ.<br/>
        /// В текущей реализации CommController, ожидание проходит разная длительность таймаутов, на первый приём тратится timeout мс, на ожидание каждого следующего байта lastByteTimeout мс.
        /// Если время ожидания первого байта, или между двумя последними байтами было больше установленных таймаутов, считается что устройство не отвечает, начинается новая попытка запроса.
        /// Длина запроса не фиксирована.<br/>
        /// ВНИМАНИЕ. Метод работает только на текущей версии CommController.
        /// </summary>
        /// <param name="timeout">Таймаут ожидания первого байта</param>
        /// <param name="lastByteTimeout">Таймаут ожидания каждого следующего байта</param>
        /// <param name="maxAttempts">Количество попыток повторить команду. Если указать 0 или 1, команда будет выполнена только 1 раз.</param>
        /// <param name="useCommLink">Использовать коммуникационный протокол</param>
        public static CommandSettings CreateLastByteTimeoutRequest(int timeout, int lastByteTimeout, int maxAttempts, bool useCommLink)
        {
            // No response length is set here. The end of the response is found only through
            // LastByteTimeout. maxAttempts is stored as given, including 0.
            return new CommandSettings
            {
                UseCommLinkLayer = useCommLink,
                MaxAttempts = maxAttempts,
                Timeout = timeout,
                LastByteTimeout = lastByteTimeout,
                ResponseReadType = ResponseReadType.LastByteTimeout
            };
        }

    }

    /// <summary>
    /// Данные запроса и ответа
    /// </summary>
    public class DeviceDataEventArgs : EventArgs
    {
        /// <summary>
        /// Данные запроса
        /// </summary>
        public byte[] Request { get; private set; }

        /// <summary>
        /// Данные ответа
        /// </summary>
        public byte[] Response { get; private set; }

        /// <summary>
        /// ID запроса. В случае "эмуляции связи с прибором" значение свойства фиксировано и равно 1,
        /// т.к. весь обмен пакетами с прибором выполняется только в ответ на такие команды (запросы) от системных приложений.
        /// </summary>
        public int RequestId { get; private set; }

        /// <summary>
        /// The arrays are stored by reference. Changes made to them by the caller afterwards are
        /// visible through these properties.
        /// </summary>
        internal DeviceDataEventArgs(byte[] request, byte[] response, int requestId)
        {
            Request = request;
            Response = response;
            RequestId = requestId;
        }
    }
}
