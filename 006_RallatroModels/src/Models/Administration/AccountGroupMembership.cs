using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Связь учетной записи и группы учетных записей.
    /// </summary>
    [DocIgnore]
    public class AccountGroupMembership
    {
        /// <summary>
        /// Идентификатор учетной записи.
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Идентификатор группы учетных записей.
        /// </summary>
        public int AccountGroupId { get; set; }
    }
}
