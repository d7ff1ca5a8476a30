using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Реализует запись в журнале пользовательских сессий.
    /// </summary>
    [Table("UserSessionLog")]
    public class UserSessionLog
    {
        /// <summary>
        /// Идентификатор записи в журнале.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор учетной записи пользователя
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Логин пользователя
        /// </summary>
        public string AccountLogin { get; set; }

        /// <summary>
        /// Отображаемое имя пользователя
        /// </summary>
        public string AccountDisplayName { get; set; }

        /// <summary>
        /// IPадрес, с которого работает пользователь
        /// </summary>
        public string IPAddress { get; set; }
        
        /// <summary>
        /// Имя приложения
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// Дата и время начала пользовательской сессии.
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Дата и время окончания пользовательской сессии. NULL если сессия еще выполняется.
        /// </summary>
        public DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Код выхода из сессии.
        /// </summary>
        public byte ExitCode { get; set; }
    }
}
