using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Data;

namespace Rallatro.Interop
{
    /// <summary>
    /// Представляет тепловой ввод прибора учета, к которому привязана измерительной точка.
    /// </summary>
    public class DeviceChannelObject
    {
        /// <summary>
        /// Идентификатор прибора учета.
        /// </summary>
        public int EquipmentId { get; set; }

        /// <summary>
        /// Номер ввода. От 0, если канал один, до 3, если каналов четыре.
        /// </summary>
        public Byte HeatLeadIn { get; set; }

        /// <summary>
        /// Номер теплоканала.
        /// </summary>
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Признак обратного трубопровода.
        /// </summary>
        public WaterPipe Pipe { get; set; }

        /// <summary>
        /// Признак подающего трубопровода.
        /// </summary>
        [NotMapped]
        public bool IsSupply => Pipe == WaterPipe.Flow;

        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Название измерительной точки.
        /// </summary>
        [NotMapped]
        public string MeasurePointTitle { get; set; }
    }
}
