namespace Rallatro.Models.Messaging
{
    /// <summary>
    /// Данные, необходимые для регистрации service worker сообщений.
    /// </summary>
    public class SubscribeWebPushRequest
    {
        /// <summary>
        /// Точка завершения push подписки.
        /// </summary>
        public string Endpoint { get; set; }

        /// <summary>
        /// P256DH ключ.
        /// </summary>
        public string P256DH { get; set; }

        /// <summary>
        /// Auth.
        /// </summary>
        public string Auth { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so all three values are given here. None of them
        /// is checked for null or empty.
        /// </summary>
        public SubscribeWebPushRequest(string endpoint, string p256DH, string auth)
        {
            Endpoint = endpoint;
            P256DH = p256DH;
            Auth = auth;
        }
    }
}
