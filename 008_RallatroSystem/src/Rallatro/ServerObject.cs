using System;
using Rallatro.Http;

namespace Rallatro
{
    /// <summary>
    /// Предоставляет общую схему для объектов, ассоциированных с сервером.
    /// </summary>
    public class ServerObject
    {
        /// <summary>
        /// Получает или задает сервер, к которому относится данный объект.
        /// </summary>
        public RallatroServer Server { get; private set; }

        /// <summary>
        /// Read from Server on every access, so it always uses the server's current RestClient.
        /// </summary>
        internal RestClient Client => Server.RestClient;

        /// <summary>
        /// Инициализирует новый экземпляр класса RALLATRO.ServerObject для указанного сервера.
        /// </summary>
        /// <param name="server">Сервер, к которому относится данный объект.</param>
        protected internal ServerObject(RallatroServer server)
        {
            // The server is fixed at construction and required; it cannot change later.
            Server = server ?? throw new ArgumentNullException("server");
        }

        /// <summary>
        /// Проверяет, принадлежит ли объект данному серверу.
        /// </summary>
        /// <param name="server">Сервер, с которым проверяется принадлежность объекта.</param>
        /// <returns>
        /// true - объект принадлежит серверу, иначе - false.
        /// </returns>
        internal bool BelongsTo(RallatroServer server)
        {
            if (server == null) { throw new ArgumentNullException("server"); }

            // Reference comparison: two server objects for the same address count as different.
            // The casts bypass any overloaded == on RallatroServer.
            return (object)Server == (object)server;
        }
    }
}
