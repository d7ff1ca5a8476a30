#nullable enable
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Poll;
using Rallatro.Utils;

namespace Rallatro.Interop {
    /// <summary>
    /// Источники ресурсов учётного узла.
    /// </summary>
    public class NodePowerSourceView {
        /// <summary>
        /// Each resource has its own nullable caption; null means no source is given for it.
        /// </summary>
        public string? Heat { get; set; }
        public string? HotWater { get; set; }
        public string? ColdWater { get; set; }
        public string? Steam { get; set; }
        public string? Electricity { get; set; }
        public string? Gas { get; set; }
    }

    /// <summary>
    /// Информация об узле учёта.
    /// </summary>
    public class NodeView : IUniqueObject {
        /// <summary>
        /// Title, Address, GeoLocation, Attributes and MeasurePoints start as null despite their
        /// non-nullable types, until a producer fills them.
        /// </summary>
        public int Id { get; set; }
        public NodeType Type { get; set; }
        public string Title { get; set; } = default!;
        public string Address { get; set; } = default!;
        public bool IsCommunalPollEnabled { get; set; }
        public string? Comment { get; set; }
        /// <summary>
        /// Номер узла (№ договора).
        /// </summary>
        public int Number { get; set; }
        public string? CustomerTitle { get; set; }
        public string? ResponsibleName { get; set; }
        public string? ResponsiblePhone { get; set; }
        public string? ServiceCompanyTitle { get; set; }
        /// <summary>
        /// Сезон.
        /// </summary>
        public Season Season { get; set; }
        /// <summary>
        /// Координаты узла учёта.
        /// </summary>
        public GeoLocation GeoLocation { get; set; } = default!;
        /// <summary>
        /// Количество присоединённых файлов лицензий.
        /// </summary>
        public int LicenseCount { get; set; }
        /// <summary>
        /// Количество присоединённых файлов.
        /// </summary>
        public int FileCount { get; set; }
        public EntityMetadata? Metadata { get; set; }
        /// <summary>
        /// Атрибуты учётного узла.
        /// </summary>
        [Required]
        public List<AttributeView> Attributes { get; set; } = default!;
        /// <summary>
        /// Required like Attributes, so validation rejects a node view without a measure point
        /// list.
        /// </summary>
        [Required]
        public List<MeasurePointView> MeasurePoints { get; set; } = default!;
        
        public NodePowerSourceView? PowerSources { get; set; }
        /// <summary>
        /// Текущее состояние узла учёта.
        /// </summary>
        public NodeState State { get; set; }
        public string? ServicemanName { get; set; }

        /// <summary>
        /// E.g. Title "Boiler room" and Address "Main St 1" give "Boiler room (Main St 1)".
        /// </summary>
        public override string ToString () => $"{Title} ({Address})";
    }

    /// <summary>
    /// Короткая информация об измерительной точке.
    /// </summary>
    public class MeasurePointView : IUniqueObject {
        /// <summary>
        /// Id comes from IUniqueObject. NodeId refers back to the owning NodeView.Id.
        /// </summary>
        public int Id { get; set; }
        public int OrderNumber { get; set; }
        /// <summary>
        /// Тип системы.
        /// </summary>
        public SystemType SystemType { get; set; }
        /// <summary>
        /// Состояние измерительной точки.
        /// </summary>
        public MeasurePointState State { get; set; }
        /// <summary>
        /// Краткое наименование.
        /// </summary>
        public string? Title { get; set; }
        /// <summary>
        /// Полное наименование.
        /// </summary>
        public string FullTitle { get; set; } = default!;
        /// <summary>
        /// Родительское наименование.
        /// </summary>
        public string? ParentTitle { get; set; }
        /// <summary>
        /// Тип подключения к устройству сбора данных.
        /// </summary>
        public CommunicationLink? Link { get; set; }
        /// <summary>
        /// DeviceId, CounterModel and CounterSerial are each nullable and may be absent
        /// independently.
        /// </summary>
        public int? DeviceId { get; set; }
        public string? CounterModel { get; set; }
        public string? CounterSerial { get; set; }
        /// <summary>
        /// Null when no last consumption record is known.
        /// </summary>
        public LastConsumptionView? LastConsumption { get; set; }
        /// <summary>
        /// Номер потребителя.
        /// </summary>
        public int Number { get; set; }
        public int NodeId { get; set; }
        public string Address { get; set; } = default!;
        /// <summary>
        /// Расчетчик.
        /// </summary>
        public string? SupplierTitle { get; set; }
        /// <summary>
        /// Идентификатор договора.
        /// </summary>
        public string? SupplierContractNumber { get; set; }
        /// <summary>
        /// Дата включения в работу.
        /// </summary>
        public System.DateTime? AdmissionDate { get; set; }
        /// <summary>
        /// Владелец.
        /// </summary>
        public string? CustomerTitle { get; set; }
        /// <summary>
        /// Описание.
        /// </summary>
        public string? Comment { get; set; }
        public EntityMetadata? Metadata { get; set; }
        /// <summary>
        /// Атрибуты измерительной точки.
        /// </summary>
        [Required]
        public List<AttributeView> Attributes { get; set; } = default!;
        /// <summary>
        /// Validation requires a value. The default! initializer only silences the nullability
        /// warning.
        /// </summary>
        [Required]
        public ServicingStatus ServicingStatus { get; set; } = default!;
        /// <summary>
        /// Коэффициент напряжения.
        /// </summary>
        public float? VoltageRatio { get; set; }
        /// <summary>
        /// Коэффициент тока.
        /// </summary>
        public float? CurrentRatio { get; set; }
        /// <summary>
        /// Признак, указывающий, что измерительная точка присоединена к двум каналам прибора учёта.
        /// </summary>
        public bool IsTwoChannels { get; set; }
        public string? PowerSource { get; set; }

        /// <summary>
        /// Returns FullTitle rather than the nullable Title, so the text is never built from a
        /// missing short name.
        /// </summary>
        public override string ToString () => FullTitle;
    }

    /// <summary>
    /// Описание атрибута.
    /// </summary>
    public class AttributeView {
        /// <summary>
        /// Both Code and Value may be null.
        /// </summary>
        public string? Code { get; set; }
        public string? Value { get; set; }
    }

    public class LastConsumptionView {
        public System.DateTime DateTime { get; set; }
        public DeviceDataType DataType { get; set; }
    }
}
