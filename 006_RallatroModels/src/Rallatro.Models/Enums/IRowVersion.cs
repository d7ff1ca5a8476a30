namespace Rallatro.Models
{
    /// <summary>
    /// Сущность с версией строки для оптимистичной блокировки.
    /// </summary>
    public interface IRowVersion
    {
        /// <summary>
        /// Версия строки.
        /// </summary>
        byte[] EditVersion { get; set; }
    }
}
