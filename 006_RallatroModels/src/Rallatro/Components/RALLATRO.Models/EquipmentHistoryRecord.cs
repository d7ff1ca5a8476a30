using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Запись истории изменений оборудования
    /// </summary>
    [DocIgnore]
    [Table("EquipmentHistory")]
    public class EquipmentHistoryRecord
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Текущий день
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Идентификатор дерева объектов, к которому принадлежит запись об изменении
        /// </summary>
        public int NodeId { get; set; }
        /// <summary>
        /// Идентификатор точки учета, к которой принадлежит запись об изменении
        /// </summary>
        public int? MeasurePointId { get; set; }
        /// <summary>
        /// Трубопровод, к которому принадлежит запись об изменении
        /// </summary>
        public WaterPipe Pipe { get; set; }
        /// <summary>
        /// Действие, выполненное с оборудованием
        /// </summary>
        public EquipmentHistoryAction Action { get; set; }
        /// <summary>
        /// Идентификатор модели оборудования
        /// </summary>
        public int EquipmentModelId { get; set; }
        /// <summary>
        /// Серийный номер оборудования
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
