namespace Rallatro.Models.Messaging
{
    /// <summary>
    /// Ключ, необходимый для отправки сообщения Web push.
    /// </summary>
    public class VapidKeyResponse
    {
        /// <summary>
        /// Vapid ключ.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Stores the key as given and does not reject null.
        /// </summary>
        public VapidKeyResponse(string key)
        {
            Key = key;
        }
    }
}
