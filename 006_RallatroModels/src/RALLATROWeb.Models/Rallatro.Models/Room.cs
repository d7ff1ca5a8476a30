/*
 * Entity for the PersonalAccount table. It describes one room: its house, title, account number,
 * area, residents, per-service daily contract consumption and layout details. Several properties
 * are mapped to column names that differ from the property names. HouseTitle, Address and the
 * Has*System flags are NotMapped, so they are not stored and must be filled by whoever loads the
 * room. Data annotations enforce a non-empty Title of at most 50 characters, an account number of
 * at most 50 characters and a non-negative area.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Communal;

namespace Rallatro.Models
{
    /// <summary>
    /// Персональный счет
    /// </summary>
    [DocIgnore]
    [Table("PersonalAccount")]
    public class Room : IUniqueObject
    {
        /// <summary>
        /// Upper length limit that StringLength applies to PersonalAccountNumber during validation.
        /// </summary>
        public const int MaxPersonalAccountNumberLength = 50;
        /// <summary>
        /// Upper length limit that StringLength applies to Title during validation.
        /// </summary>
        public const int MaxTitleNumberLength = 50;

        /// <summary>
        /// Personal account identifier.
        /// </summary>
        [ReportFieldName("RoomId")]
        [Column("PersonalAccount_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Identifier of the <see cref="Node"/> that Personal account belongs to.
        /// </summary>
        [Column("NodeId")]
        [EntityId]
        public int HouseId { get; set; }
        
        /// <summary>
        /// Stored as a regular mapped column, because no Column attribute renames it.
        /// </summary>
        public NodeState State { get; set; }

        /// <summary>
        /// The title that is shown to user.
        /// </summary>
        [DisplayName("Наименование помещения")]
        [StringLength(MaxTitleNumberLength)]
        [Required(AllowEmptyStrings = false)]
        [ReportFieldName("Room")]
        [Column("PersonalAccount_NumberApartment")]
        public string Title { get; set; }

        /// <summary>
        /// Not persisted. It stays null unless the code that loads the room fills it in.
        /// </summary>
        [NotMapped]
        public string HouseTitle { get; set; }

        /// <summary>
        /// Defaults to an empty string, so a new room has a non-null account number even before one
        /// is assigned.
        /// </summary>
        [DisplayName("Номер лицевого счета")]
        [StringLength(MaxPersonalAccountNumberLength)]
        [ReportFieldName("Number")]
        [Column("PersonalAccount_Number")]
        public string PersonalAccountNumber { get; set; } = string.Empty;

        /// <summary>
        /// Stored as a byte, so the value can only range from 0 to 255.
        /// </summary>
        [DisplayName("Количество проживающих")]
        [Column("PersonalAccount_NumberResident")]
        public byte ResidentCount { get; set; }

        /// <summary>
        /// The Range attribute rejects negative values during validation, for example -1.5, while
        /// any value from 0 upward is accepted.
        /// </summary>
        [DisplayName("Площадь помещения")]
        [Range(0, float.MaxValue)]
        [ReportFieldName("AreaApartment")]
        [Column("PersonalAccount_AreaApartment")]
        public float Area { get; set; }

        /// <summary>
        /// Mapped to a column of the same name, unlike the renamed columns around it.
        /// </summary>
        public RoomType Type { get; set; }

        /// <summary>
        /// The property name differs from the stored column, IsRoomNormsUsed, so queries written in
        /// raw SQL must use the column name.
        /// </summary>
        [Column("IsRoomNormsUsed")]
        public bool IsNormsUsed { get; set; }

        /// <summary>
        /// Stored under its own property name, because no Column attribute renames it.
        /// </summary>
        public RoomContractConsumptionType ContractConsumptionType { get; set; }

        /// <summary>
        /// Not persisted. It is exposed to reports under the HouseAddress field name and must be
        /// supplied when the room is loaded.
        /// </summary>
        [DisplayName("Адрес объекта учета")]
        [ReportFieldName("HouseAddress")]
        [NotMapped]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets contract hot water consumption.
        /// </summary>
        [DisplayName("Суточное договорное потребление горячей воды для нежилого помещения (м3)")]
        public float ContractHotWater { get; set; }
        /// <summary>
        /// Gets or sets contract cold water consumption.
        /// </summary>
        [DisplayName("Суточное договорное потребление холодной воды для нежилого помещения (м3)")]
        public float ContractColdWater { get; set; }
        /// <summary>
        /// Gets or sets contract gas consumption.
        /// </summary>
        [DisplayName("Суточное договорное потребление газа для нежилого помещения (м3)")]
        public float ContractGas { get; set; }
        /// <summary>
        /// Gets or sets contract electricity consumption.
        /// </summary>
        [DisplayName("Суточное договорное потребление электричества для нежилого помещения (КВт*ч)")]
        public float ContractElectricity { get; set; }
        /// <summary>
        /// Gets or sets contract heat consumption.
        /// </summary>
        [DisplayName("Суточное договорное потребление тепла для нежилого помещения (ГКал)")]
        [ReportFieldName("ContractRoomHeat")]
        public float ContractHeat { get; set; }

        /// <summary>
        /// This flag and the six that follow are NotMapped, so they default to false unless the
        /// loader sets them from the room's measure points.
        /// </summary>
        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой Теплоснабжение")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasHeatSystem { get; set; }

        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой ГВС")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasHotWaterSystem { get; set; }

        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой ХВС")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasColdWaterSystem { get; set; }

        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой Газоснабжение")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasGasSystem { get; set; }

        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой Электроснабжение")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasElectricitySystem { get; set; }

        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой Пароснабжение")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasSteamSystem { get; set; }

        [DisplayName("Значение, определяющее, есть ли в помещении точки учета с системой Водоотведение")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool HasSewageSystem { get; set; }

        /// <summary>
        /// Stored as a byte, so the value can only range from 0 to 255.
        /// </summary>
        [DisplayName("Количество комнат в квартире")]
        public byte RoomCount { get; set; }

        /// <summary>
        /// Stored as a short rather than a byte, so negative floor numbers can be represented.
        /// </summary>
        [DisplayName("Номер этажа")]
        public short FloorNumber { get; set; }

        /// <summary>
        /// Stored as a byte, so the value can only range from 0 to 255.
        /// </summary>
        [DisplayName("Номер подъезда")]
        public byte EntranceNumber { get; set; }

        /// <summary>
        /// Идентификатор секции
        /// </summary>
        public int? SectionId { get; set; }

        /// <summary>
        /// Returns Title unchanged, which is null when Title has not been assigned, because Title
        /// has no default value.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
