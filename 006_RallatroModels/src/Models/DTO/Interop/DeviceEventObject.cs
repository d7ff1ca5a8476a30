using System;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Interop
{
    /// <summary>
    /// HeatLeadInNum and ChannelNum are numbered from 1. A value of 0 is just the default when a
    /// field is left unset.
    /// </summary>
    public class DeviceEventObject
    {
        public const int EventDescLength = 200;
        /// <summary>
        /// Номер оборудования
        /// </summary>
        public int EquipmentId { get; set; }
        /// <summary>
        /// Дата события
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Тип события из архива
        /// </summary>
        public DeviceEventArchiveType ArchiveType { get; set; }
        /// <summary>
        /// Код события
        /// </summary>
        public int EventCode { get; set; }
        /// <summary>
        /// Описание события
        /// </summary>
        public string EventDesc { get; set; }
        /// <summary>
        /// Поступление (true) или завершение (false) события.
        /// </summary>
        public bool? IsStart { get; set; }
        /// <summary>
        /// Длительность в секундах
        /// </summary>
        public int? Duration { get; set; }
        /// <summary>
        /// Номер ввода в котором произошло событие. Нумерация вводов с 1.
        /// </summary>
        public byte HeatLeadInNum { get; set; }
        /// <summary>
        /// Номер канала накопителя в котором произошло событие. Нумерация с 1.
        /// </summary>
        public short ChannelNum { get; set; }
        /// <summary>
        /// Важность
        /// </summary>
        public DeviceEventImportance? Importance { get; set; }
    }
}
