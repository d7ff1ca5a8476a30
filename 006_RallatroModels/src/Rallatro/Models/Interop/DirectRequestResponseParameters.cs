namespace Rallatro.Interop
{
    /// <summary>
    /// Echoes PollSessionId, RequestId and the executed Request, so a reply can be matched to its
    /// DirectRequestParameters when one session runs several requests.
    /// </summary>
    public class DirectRequestResponseParameters
    {
        /// <summary>
        /// Результат выполнения запроса.
        /// </summary>
        public DirectRequestResult Result { get; set; }

        /// <summary>
        /// Идентификатор сессии опроса.
        /// </summary>
        public int PollSessionId { get; set; }

        /// <summary>
        /// Ответ.
        /// </summary>
        public byte[] Response { get; set; }

        /// <summary>
        /// Запрос, который был выполнен.
        /// </summary>
        public byte[] Request { get; set; }

        /// <summary>
        /// Идентификатор запроса при запуске нескольких запросов из одной сессии;
        /// </summary>
        public int RequestId { get; set; }
    }
}
