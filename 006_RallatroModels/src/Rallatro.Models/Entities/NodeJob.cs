using Rallatro.Core;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Запись в журнале работ
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("NodeJob")]
    public class NodeJob : IUniqueObject
    {
        /// <summary>
        /// Идентификатор работы на объекте учета
        /// </summary>
        [DisplayName("ID работы на объекте учета")]
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор объекта учета
        /// </summary>
        [DisplayName("ID объекта учета")]
        [Annotations.EntityId]
        public int NodeId
        {
            // Not nullable, so a job always belongs to a node, while the measure point below is
            // optional.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета 
        /// </summary>
        [DisplayName("ID точки учета")]
        [Annotations.EntityId]
        public int? MeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор учетной записи создателя
        /// </summary>
        [DisplayName("ID учетной записи создателя")]
        [Annotations.EntityId]
        public int? CreatorAccountId
        {
            // Account ids are optional but the names below are required, so a job keeps readable
            // creator and performer names without an account link.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор учетной записи исполнителя
        /// </summary>
        [DisplayName("ID учетной записи исполнителя")]
        [Annotations.EntityId]
        public int? PerformerAccountId
        {
            get;
            set;
        }

        /// <summary>
        /// Дата начала
        /// </summary>
        [DisplayName("Дата начала")]
        public DateTime StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Планируемая дата окончания
        /// </summary>
        [DisplayName("Планируемая дата окончания")]
        public DateTime ScheduledEndDate
        {
            get;
            set;
        }

        /// <summary>
        /// Фактическая дата окончания
        /// </summary>
        [DisplayName("Фактическая дата окончания")]
        public DateTime? FactEndDate
        {
            // Null while no actual end is recorded.
            get;
            set;
        }

        /// <summary>
        /// Описание
        /// </summary>
        [DisplayName("Описание")]
        [Required(AllowEmptyStrings = true)]
        public string Description
        {
            // Null fails validation but an empty string passes, because AllowEmptyStrings is true.
            get;
            set;
        }

        /// <summary>
        /// Наименование работы на объекте учета
        /// </summary>
        [DisplayName("Наименование")]
        [Required]
        public string Title
        {
            // Plain Required rejects null, empty and whitespace-only titles; the two names below
            // follow the same rule.
            get;
            set;
        }

        /// <summary>
        /// Имя создателя работы
        /// </summary>
        [DisplayName("Создатель работы")]
        [Required]
        public string CreatorName
        {
            get;
            set;
        }

        /// <summary>
        /// Имя исполнителя работы
        /// </summary>
        [DisplayName("Исполнитель работы")]
        [Required]
        public string PerformerName
        {
            get;
            set;
        }

        /// <summary>
        /// Состояние работы
        /// </summary>
        [DisplayName("Состояние работы")]
        public NodeJobState State
        {
            get;
            set;
        }

        /// <summary>
        /// Код завершения работы
        /// </summary>
        [DisplayName("Код завершения работы")]
        [Annotations.EntityId]
        public int? ResolutionId
        {
            get;
            set;
        }

        /// <summary>
        /// Тип работы
        /// </summary>
        [DisplayName("Тип работы")]
        [Annotations.EntityId]
        public int Type
        {
            // The id of a job type record, not an enum; NodeJobType treats ids 1 to 99 as system
            // types.
            get;
            set;
        }

        /// <summary>
        /// Defaults to an empty string, which validation accepts, so a new job passes without a
        /// work order number.
        /// </summary>
        [DisplayName("Номер наряда на работу")]
        [Required(AllowEmptyStrings = true)]
        public string WorkOrderNumber { get; set; } = string.Empty;

        [Annotations.EntityId]
        public int? IncidentId
        {
            get;
            set;
        }
    }
}
