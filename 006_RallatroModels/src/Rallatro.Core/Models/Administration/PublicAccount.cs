using Rallatro.Divisions;
using Rallatro.Models.Annotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Общедоступные сведения об учетной записи.
    /// </summary>
    [DocIgnore]
    public class PublicAccount : IDivisionMember
    {
        /// <summary>
        /// Идентификатор учетной записи.
        /// </summary>
        [DisplayName("Идентификатор учетной записи")]
        public int Id { get; set; }
        /// <summary>
        /// Идентификатор доверенного объекта.
        /// </summary>
        public int TrusteeId { get; set; }
        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        [DisplayName("Отображаемое имя")]
        [Required]
        public string DisplayName { get; set; }
        /// <summary>
        /// Признак системной записи.
        /// </summary>
        [DisplayName("Системная")]
        public bool IsSystem { get; set; }
        /// <summary>
        /// Идентификатор подразделения.
        /// </summary>
        public int? DivisionId { get; set; }
        /// <summary>
        /// Описание.
        /// </summary>
        [DisplayName("Описание")]
        public string Description { get; set; } = string.Empty;
    }
}
