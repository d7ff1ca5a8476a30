namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Аргументы события приема сообщения.
    /// </summary>
    class MessageReceivedEventArgs
    {
        /// <summary>
        /// Сообщение в бинарном представлении.
        /// </summary>
        public byte[] MessageData { get; private set; }

        /// <summary>
        /// Stores the array reference as given, so all handlers of one event share the same array.
        /// </summary>
        public MessageReceivedEventArgs(byte[] messageData)
        {
            MessageData = messageData;
        }
    }
}
