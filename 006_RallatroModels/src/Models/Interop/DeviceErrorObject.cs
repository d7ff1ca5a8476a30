using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop {
    /// <summary>
    /// Информация об ошибке учетного устройства.
    /// </summary>
    public class DeviceErrorObject {
        /// <summary>
        /// Тип данных ошибки.
        /// </summary>
        public DeviceDataType DataType { get; set; }
        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
        [EntityId]
        public int MeasurePointId { get; set; }
        /// <summary>
        /// Тип архива событий счётчика.
        /// </summary>
        public DeviceEventArchiveType ArchiveType { get; set; }
        /// <summary>
        /// Номер канала учётного прибора, к которому относится данное событие.
        /// </summary>
        public int ChannelNumber { get; set; }
        /// <summary>
        /// Дата и время регистрации в учётном приборе события.
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Код события.
        /// </summary>
        public int EventCode { get; set; }
        /// <summary>
        /// Описание ошибки.
        /// </summary>
        [Required]
        public string ErrorDescription { get; set; }
        /// <summary>
        /// Продолжительность события в минутах, если событие является продолжительным.
        /// </summary>
        public int? Duration { get; set; }
        /// <summary>
        /// Класс важности.
        /// </summary>
        public DeviceEventImportance? Importance { get; set; }
    }
}
