using System;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Data;

namespace Rallatro.Models.Data
{
    /// <summary>
    /// Excluded from the documentation generator. GeneralEventType is nullable, so a record without
    /// a general type holds null and not a default enum value. HeatLeadIn is likewise null when no
    /// value is recorded.
    /// </summary>
    [DocIgnore]
    public class MeasurePointDeviceErrorRecord
    {
        /// <summary>
        ///     Тип архива.
        /// </summary>
        public DeviceEventArchiveType ArchiveType { get; set; }

        /// <summary>
        ///     Номер канала.
        /// </summary>
        public int ChannelNumber { get; set; }

        /// <summary>
        ///     Дата/Время.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        ///     Код сообщения.
        /// </summary>
        public int EventCode { get; set; }

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Длительность.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        ///     Обобщенный тип события.
        /// </summary>
        public GeneralEventType? GeneralEventType { get; set; }

        /// <summary>
        ///     Степень важности.
        /// </summary>
        public DeviceEventImportance Importance { get; set; }

        /// <summary>
        ///     Блок нагрева (для моделей Магика Т, Э).
        /// </summary>
        public byte? HeatLeadIn { get; set; }
    }
}
