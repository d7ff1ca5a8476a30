namespace Rallatro.Interop
{
    /// <summary>
    /// Raw bytes sent to a device inside an existing poll session. The timeouts are in
    /// milliseconds. No member is validated here, so zero or negative lengths, timeouts and attempt
    /// counts pass unchecked. RequestId is echoed back in DirectRequestResponseParameters to tell
    /// apart several requests from one session.
    /// </summary>
    public class DirectRequestParameters
    {
        /// <summary>
        /// Идентификатор сессии опроса.
        /// </summary>
        public int PollSessionId { get; set; }

        /// <summary>
        /// Запрос.
        /// </summary>
        public byte[] Request { get; set; }

        /// <summary>
        /// Признак необходимости возврата результата обработки запроса.
        /// </summary>
        public ResponseReadType ResponseReadType { get; set; }

        /// <summary>
        /// Признак необходимости разбора ответа с помощью компонента,
        /// обрабатывающего канальный уровень коммуникационного соединения.
        /// </summary>
        public bool UseCommLinkLayer { get; set; }

        /// <summary>
        /// Минимальная длина ответа
        /// </summary>
        public int MinResponseLength { get; set; }

        /// <summary>
        /// Максимальная длина ответа
        /// </summary>
        public int MaxResponseLength { get; set; }

        /// <summary>
        /// Таймаут выполнения запроса в миллисекундах
        /// </summary>
        public int CommandTimeout { get; set; }

        /// <summary>
        /// Таймаут ожидания приема последнего байта ответа в миллисекундах
        /// </summary>
        public int LastByteTimeout { get; set; }

        /// <summary>
        /// Максимальное количество попыток
        /// </summary>
        public int MaxAttempts { get; set; }

        /// <summary>
        /// Идентификатор запроса при запуске нескольких запросов из одной сессии;
        /// </summary>
        public int RequestId { get; set; }
    }
}
