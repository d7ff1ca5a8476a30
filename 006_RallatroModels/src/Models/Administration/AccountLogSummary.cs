namespace Rallatro.Models
{
    /// <summary>
    /// Дополнительная информация о количестве операций по учетной записи и приложению.
    /// </summary>
    public class AccountLogSummary
    {
        /// <summary>
        /// Идентификатор учетной записи.
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Логин учетной записи
        /// </summary>
        public string AccountLogin { get; set; }
        
        /// <summary>
        /// Отображаемое имя учетной записи
        /// </summary>
        public string AccountDisplayName { get; set; }

        /// <summary>
        /// Название приложения
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// Количество операций.
        /// </summary>
        public long Operations { get; set; }
    }
}
