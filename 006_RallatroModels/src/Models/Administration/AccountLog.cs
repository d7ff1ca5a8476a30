using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Запись системного журнала системы связанная с учетной записью
    /// </summary>
    public class AccountLog
    {
        /// <summary>
        /// Дата выполнения</para>
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Идентификатор учетной записи пользователя системы</para>
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Приложение</para>
        /// </summary>
        public string Application { get; set; }
        
        /// <summary>
        /// Логин</para>
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Отображаемое имя</para>
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Категория события</para>
        /// </summary>
        public Importance Importance { get; set; }

        /// <summary>
        /// Сообщение</para>
        /// </summary>
        public string Message { get; set; }

    }
}
