using Rallatro.Poll;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет коллекцию подключений уст-ва опроса для опроса
    /// объекта учета.
    /// </summary>
    /// <remarks>
    /// Для сохранения новых объектов и обновления на сервере список объектов
    /// необходимо сохранить <see cref="Node">объекта учета</see>, к которому
    /// осуществляется опрос.
    /// </remarks>
    public class PollConnectionCollection : IEnumerable<PollConnection>
    {
        #region Public members

        /// <summary>
        /// Возвращает количество подключений.
        /// </summary>
        public int Count
        {
            get
            {
                return connectionList.Count;
            }
        }

        /// <summary>
        /// Raised after every change made through Add, Remove or Clear.
        /// </summary>
        internal event EventHandler Changed;

        #endregion

        #region Private data members

        private readonly Node host;

        private List<PollConnection> connectionList =
            new List<PollConnection>();

        #endregion

        #region Constructors

        internal PollConnectionCollection(Node hostNode)
        {
            if (hostNode == null) throw new ArgumentNullException("hostNode");

            host = hostNode;
        }

        internal PollConnectionCollection(IEnumerable<PollConnection> connections, Node hostNode)
            : this(hostNode)
        {
            // The initial connections are added without raising Changed. A null sequence throws
            // ArgumentNullException.
            connectionList.AddRange(connections);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Создает новое подключение уст-ва опроса для опроса объекта учета.
        /// </summary>
        /// <param name="linkType">Тип канала связи.</param>
        /// <param name="title">Название.</param>
        /// <returns>Созданный объект <see cref="PollConnection"/>.</returns>
        public PollConnection CreateNew(CommunicationLink linkType, string title)
        {
            // The new connection is not added to this collection. Pass it to Add for that.
            return new PollConnection(linkType, title, host.Server);
        }

        /// <summary>
        /// Добавляет подключение уст-ва опроса для опроса объекта учета.
        /// </summary>
        /// <para name="connection">Объект <see cref="PollConnection"/>.</para>
        public void Add(PollConnection connection)
        {
            // The value is taken as it is, and each call raises Changed.
            connectionList.Add(connection);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Удаляет подключение уст-ва опроса для опроса объекта учета.
        /// </summary>
        /// <para name="connection">Объект подключения <see cref="PollConnection"/>.</para>
        public bool Remove(PollConnection connection)
        {
            var result = connectionList.Remove(connection);
            // Changed is raised only when something was removed.
            if (result)
                Changed?.Invoke(this, EventArgs.Empty);
            return result;
        }

        /// <summary>
        /// Удаляет все подключения уст-в для опроса объекта учета.
        /// </summary>
        public void Clear()
        {
            // Raises Changed even when the list was already empty.
            connectionList.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region IEnumerable implementation

        /// <summary>
        /// Возвращает перечислитель, выполняющий итерации по коллекции
        /// подключений уст-в для опроса.
        /// </summary>
        public IEnumerator<PollConnection> GetEnumerator()
        {
            return connectionList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return connectionList.GetEnumerator();
        }

        #endregion
    }
}
