using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core.Hardware;
using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop
{
	/// <summary>
	/// Представляет привязку адреса прибора учета к параметру.
	/// </summary>
	[Table("DeviceAddress")]
	public class DeviceAddressObject
	{
        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
		public int MeasurePointId { get; set; }

		/// <summary>
        /// Тип данных прибора учета.
        /// </summary>
		public DeviceDataType DeviceDataType { get; set; }

		/// <summary>
        /// Параметр.
        /// </summary>
		[Column("DataParameterId")]
		public DataParameter Parameter { get; set; }

		/// <summary>
        /// Идентификатор прибора учета.
        /// </summary>
		public Nullable<int> EquipmentId { get; set; }

		/// <summary>
        /// Адрес на удаленном ресурсу. Должен быть уникален для пары <see cref="EquipmentId" /> и <see cref="DeviceDataType"/>.
        /// </summary>
		public Int32 Address { get; set; }

		/// <summary>
        /// Единица измерения параметра.
        /// </summary>
		[Column("UnitID", TypeName = "smallint")]
		public Unit Unit { get; set; }

		/// <summary>
        /// Глубина архива в записях.
        /// </summary>
		public Byte ArchiveDepth { get; set; }

		/// <summary>
        /// Значение умножителя (может быть бессмысленно для привязанных к регистрам таблиц).
        /// </summary>
		public Single Multiplier { get; set; }

		/// <summary>
        /// Тип данных регистра таблицы.
        /// </summary>
		public CellDataType DataType { get; set; }

        /// <summary>
        /// Идентификатор модели прибора учета.
        /// </summary>
		[NotMapped]
		public Nullable<int> EquipmentModelId { get; set; }
    }
}
