using Rallatro.Data;
using Rallatro.Models;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Запись об истории изменений в составе измерительной системы.
    /// </summary>
    public class EquipmentHistoryEntry
    {
        /// <summary>
        /// All properties except Model read through to this record on every access, so they reflect
        /// its current values.
        /// </summary>
        private EquipmentHistoryRecord baseModel;

        /// <summary>
        /// Дата и время изменения в составе.
        /// </summary>
        public DateTime DateTime => baseModel.DateTime;

        /// <summary>
        /// Модель устройства.
        /// </summary>
        public EquipmentModel Model { get; private set; }

        /// <summary>
        /// Регистрационный номер прибора.
        /// </summary>
        public string SerialNumber => baseModel.SerialNumber;

        /// <summary>
        /// Уникальный идентификатор точки измерений.
        /// </summary>
        public int? MeasurePointId => baseModel.MeasurePointId;

        /// <summary>
        /// Вид изменения.
        /// </summary>
        public EquipmentHistoryAction Action => baseModel.Action;

        /// <summary>
        /// Трубопровод, в котором установлено устройство.
        /// </summary>
        public WaterPipe Pipe => baseModel.Pipe;

        /// <summary>
        /// Neither argument is checked for null. A null record makes every delegating property
        /// throw NullReferenceException on access.
        /// </summary>
        internal EquipmentHistoryEntry(EquipmentHistoryRecord model, EquipmentModel equipmentModel)
        {
            baseModel = model;
            Model = equipmentModel;
        }
    }
}
