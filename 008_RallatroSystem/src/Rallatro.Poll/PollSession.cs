using System;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Poll
{
    /// <summary>
    /// Сеанс опроса: связь сервера опроса с прибором учета через порт опроса.
    /// </summary>
    public sealed class PollSession : ServerUniqueObject
    {
        internal Models.PollSession Model { get; }

        /// <summary>
        /// Возвращает порт опроса сеанса или null, если он не загружен.
        /// </summary>
        public PollPort PollPort { get; }

        /// <summary>
        /// Возвращает объект учета, который опрашивался, или null.
        /// </summary>
        public Node Node { get; }

        /// <summary>
        /// Возвращает коммуникационное оборудование сеанса или null.
        /// </summary>
        public Equipment CommEquipment { get; }

        /// <summary>
        /// Возвращает дату и время начала сеанса.
        /// </summary>
        public DateTime StartDateTime => Model.StartDateTime;

        /// <summary>
        /// Возвращает дату и время окончания сеанса или null, если сеанс еще идет.
        /// </summary>
        public DateTime? EndDateTime => Model.EndDateTime;

        /// <summary>
        /// Возвращает результат сеанса или null, если сеанс еще идет.
        /// </summary>
        public PollError? ResultCode => Model.ResultCode;

        internal PollSession(Models.PollSession model, PollPort pollPort, Node node, Equipment commEquipment, RallatroServer server)
            : base((model ?? throw new ArgumentNullException(nameof(model))).Id, server)
        {
            Model = model;
            PollPort = pollPort;
            Node = node;
            CommEquipment = commEquipment;
        }

        /// <summary>
        /// Возвращает строковое представление сеанса опроса.
        /// </summary>
        public override string ToString() => Model.ToString();
    }
}
