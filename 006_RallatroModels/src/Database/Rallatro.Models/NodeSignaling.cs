using Rallatro.Core;
using Rallatro.Diag;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Информация об обслуживающей организации для узла учета
    /// </summary>
    [Table("NodeSupplier")]
    public class NodeSupplier
    {
        /// <summary>
        /// Идентификатор узла учета
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// Разновидность информационной системы
        /// </summary>
        public SystemType SystemType { get; set; }

        /// <summary>
        /// Идентификатор обслуживающей организаии
        /// </summary>
        public int? SupplierId { get; set; }

        /// <summary>
        /// Номер договора
        /// </summary>
        public string? ContractNumber { get; set; }

        /// <summary>
        /// Дата договора
        /// </summary>
        public DateTime? ContractDate { get; set; }

        /// <summary>
        /// Идентификатор инспектора обслуживающей организации
        /// </summary>
        public int? InspectorId { get; set; }
    }
}
