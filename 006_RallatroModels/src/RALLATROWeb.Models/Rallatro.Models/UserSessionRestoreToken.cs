using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Реализует данные восстановления авторизации пользователя для системы X-Auth.
    /// </summary>
    [Table("UserSessionRestoreToken")]
    public class UserSessionRestoreToken : StoredUserSession
    {
        /// <summary>
        /// Uses a long key, while the inherited AccountId stays an int.
        /// </summary>
        public long Id { get; set; }
    }
}
