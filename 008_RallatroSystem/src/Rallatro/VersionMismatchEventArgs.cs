using System;

namespace Rallatro
{
    /// <summary>
    /// Содержит данные о событии, возникающем при несовпадении версии сервера и клиента.
    /// </summary>
    public class VersionMismatchEventArgs : EventArgs
    {
        /// <summary>
        /// Получает информацию о версии сервера.
        /// </summary>
        public VersionInformation ServerVersion { get; private set; }

        /// <summary>
        /// Получает информацию о версии клиента.
        /// </summary>
        public VersionInformation ClientVersion { get; private set; }

        /// <summary>
        /// Получает или задает значение, определяющее необходимо ли игнорировать несовпадение версий.
        /// </summary>
        public bool Ignore { get; set; }

        internal VersionMismatchEventArgs(VersionInformation serverVersion, VersionInformation clientVersion)
        {
            // Both versions are required, so handlers can read them without null checks. Ignore
            // starts false, and a handler must set it to true to skip the mismatch.
            if (serverVersion == null) { throw new ArgumentNullException("serverVersion"); }
            if (clientVersion == null) { throw new ArgumentNullException("clientVersion"); }

            ServerVersion = serverVersion;
            ClientVersion = clientVersion;
        }
    }
}
