using Rallatro.Core;
using Rallatro.Models.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметр конфигурации прибора учёта
    /// </summary>
    [Table("DeviceConfig")]
    public class DeviceConfigParameterValue
    {
        /// <summary>
        /// Ограничение на длину параметра
        /// </summary>
        public const int ParamValue_Length = 50;

        /// <summary>
        /// Идентификатор оборудования
        /// </summary>
        public int EquipmentId { get; set; }

        /// <summary>
        /// Дата и время, на которые установлено значение параметра
        /// </summary>
        [Column("DateTime")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Идентификатор параметра конфигурации
        /// </summary>
        public int ParamId { get; set; }

        /// <summary>
        /// Значение параметра
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [StringLength(ParamValue_Length)]
        public string ParamValue { get; set; } = string.Empty;
    }
}
