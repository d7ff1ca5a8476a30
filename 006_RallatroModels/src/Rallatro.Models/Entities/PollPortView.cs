using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Подсистема опроса
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    public class PollPortView : IUniqueObject
    {
        public int Id
        {
            get
            {
                // Read straight from Port, so Port must be set first or this throws
                // NullReferenceException. There is no setter.
                return Port.Id;
            }
        }

        /// <summary>
        /// Описание подсистемы опроса
        /// </summary>
        public PollPort Port
        {
            get;
            set;
        }

        /// <summary>
        /// Сеансы опроса по данной подсистеме
        /// </summary>
        public ICollection<PollSession> PollPortSessions
        {
            get;
            set;
        }

        /// <summary>
        /// Количество выполняющихся сеансов опроса по данной подсистеме
        /// </summary>
        public int PollSessionCount
        {
            // Stored separately, not computed from PollPortSessions.
            get;
            set;
        }

        /// <summary>
        /// Количество подключенных модемов
        /// </summary>
        public int ConnectedModemsCount
        {
            get;
            set;
        }

        /// <summary>
        /// Название группы
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string GroupTitle
        {
            // An empty string passes validation; null does not.
            get;
            set;
        }

        /// <summary>
        /// Статус подсистемы опроса: 
        /// "Обрабатывается" - выполняется хотя бы один сеанс опроса
        /// "Очередь" - не выполняется, но есть хотя бы один жданущий сеанс
        /// "Пусто" - не выполняется и нет ожидающих сеансов.
        /// </summary>
        public string PollSessionsStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Модемы подсистемы опроса: 
        /// Невозможно подключиться
        /// Работают
        /// Не работают
        /// </summary>
        public string OnlineModemsStatus
        {
            get;
            set;
        }
    }
}
