using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Учетная запись обслуживающей компании.
    /// </summary>
    public class AccountServiceCompany
    {
        /// <summary>
        /// Идентификатор учетной записи.
        /// </summary>
        [Key]
        public int AccountId { get; set; }
        /// <summary>
        /// Идентификатор обслуживающей компании.
        /// </summary>
        public int ServiceCompanyId { get; set; }
    }
}
