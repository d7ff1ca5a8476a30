using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Diag;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Представляет записи журнала об отклонении от нормальной 
    /// работы для объекта
    /// </summary>
    [DocIgnore]
    [Table("ContingencyLog")]
    public class IncidentLog
    {
        /// <summary>
        /// Идентификатор записи о событии
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Идентификатор записи об отклонении
        /// </summary>
        [Column("ContingencyId")]
        public int IncidentId { get; set; }
        /// <summary>
        /// День события
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Сообщение о событии
        /// </summary>
        public string? Message { get; set; }
        /// <summary>
        /// Краткое сообщение о событии
        /// </summary>
        public string? ShortMessage { get; set; }

        /// <summary>
        /// Тип инцидента
        /// </summary>
        [NotMapped]
        public IncidentType IncidentType { get; set; }
    }
}
