namespace Rallatro.Networking.Transport
{
    /// <summary>
    /// Состояние соединения с сервером.
    /// </summary>
    internal enum ServerConnectionState
    {
        /// <summary>Соединение не установлено.</summary>
        NotConnected,

        /// <summary>Соединение установлено.</summary>
        Connected
    }
}
