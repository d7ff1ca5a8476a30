using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Divisions;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Группа учетных записей.
    /// </summary>
    [DocIgnore]
    public class AccountGroup : IDivisionMember, ITrustee, IUniqueObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        [Required, StringLength(100)]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Идентификатор доверенного объекта.
        /// </summary>
        public int TrusteeId { get; set; }

        /// <summary>
        /// Доступ ко всем диаграммам
        /// </summary>
        public bool AllowAllDiagrams { get; set; }

        /// <summary>
        /// Доступ ко всем отчетам
        /// </summary>
        public bool AllowAllReports { get; set; }

        /// <summary>
        /// Доступ ко всем узлам учета
        /// </summary>
        public bool AllowAllNodes { get; set; }

        /// <summary>
        /// Доступ ко всем панелям (дашбордам)
        /// </summary>
        public bool AllowAllDashboards { get; set; }

        /// <summary>
        /// Признак системной записи.
        /// </summary>
        public bool IsSystem { get; set; }

        /// <summary>
        /// DivisionId
        /// </summary>
        [EntityId]
        public int? DivisionId { get; set; }

        /// <summary>
        /// DomainName
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Title starts as an empty string, so a new group prints as empty text rather than null.
        /// The setter still accepts null, and then ToString returns null.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
