using Rallatro.Core;
using Rallatro.Divisions;
using Rallatro.Models.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Класс, описывающий Объект учета
    /// </summary>
    [DocIgnore]
    public class Node : IDivisionMember, IUniqueObject
    {
        /// <summary>
        /// Уникальный идентификатор объекта учета
        /// </summary>
        [DisplayName("Идентификатор объекта учета")]
        [Browsable(false)]
        [ReportFieldName("NodeId")]
        public int Id { get; set; }

        /// <summary>
        /// Возвращает идентификатор объекта учета
        /// </summary>
        public EntityIdentifier<Node> GetEntityId() => new EntityIdentifier<Node>(Id);
        
        /// <summary>
        /// Идентификатор подразделения, в котором содержится объект учета
        /// </summary>
        [Browsable(false)]
        public int? DivisionId { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [DisplayName("Наименование")]
        [ReportFieldName("NodeTitle")]
        [Browsable(true)]
        [Required]
        public string Title { get; set; }

        /// <summary>
        /// Номер объекта учета
        /// </summary>
        [DisplayName("Номер объекта учета")]
        [Browsable(true)]
        public int Number { get; set; }

        /// <summary>
        /// Адрес объекта учета
        /// </summary>
        [DisplayName("Адрес объекта учета")]
        [ReportFieldName("NodeAddress")]
        [Browsable(true)]
        [Required(AllowEmptyStrings = true)]
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// Идентификатор здания в ФИАС
        /// </summary>
        public Guid? FiasId { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>
        [DisplayName("Комментарий")]
        [Browsable(true)]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Ответственное лицо
        /// </summary>
        [DisplayName("Ответственное лицо")]
        [Browsable(true)]
        public string ResponsibleName { get; set; } = string.Empty;

        /// <summary>
        /// Телефон ответственного лица
        /// </summary>
        [DisplayName("Телефон ответственного лица")]
        [Browsable(true)]
        public string ResponsiblePhone { get; set; } = string.Empty;

        /// <summary>
        /// Идентификатор потребителя, которому принадлежит объект учета
        /// </summary>
        [DisplayName("Идентификатор потребителя")]
        [Browsable(false)]
        public int? CustomerId { get; set; }

        /// <summary>
        /// Идентификатор обслуживающего инженера
        /// </summary>
        [DisplayName("Идентификатор обслуживающего инженера")]
        [Browsable(false)]
        public int? ServicemanId { get; set; }

        /// <summary>
        /// Идентификатор обслуживающей организации
        /// </summary>
        [DisplayName("Идентификатор обслуживающей организации")]
        [Browsable(false)]
        public int? ServiceCompanyId { get; set; }

        /// <summary>
        /// Состояние объекта учета
        /// </summary>
        [DisplayName("Состояние объекта")]
        [Browsable(false)]
        public NodeState State { get; set; }

        /// <summary>
        /// Идентификатор территории, на которой находится объект учета
        /// </summary>
        [DisplayName("Идентификатор территории, на которой находится объект учёта")]
        [Browsable(false)]
        [EntityId]
        public int TerritoryId { get; set; }

        /// <summary>
        /// Тип объекта учета
        /// </summary>
        [DisplayName("Тип объекта учета")]
        [Browsable(false)]
        public NodeType Type { get; set; }

        /// <summary>
        /// Признак включения поквартирного опроса
        /// </summary>
        [DisplayName("Признак включения поквартирного опроса")]
        [Browsable(true)]
        public bool IsCommunalPollEnabled { get; set; }

        /// <summary>
        /// Температура холодной воды летнего режима работы (°C)
        /// </summary>
        [DisplayName("Температура холодной воды летнего режима работы")]
        [Browsable(true)]
        public float ColdWaterSummerTemp { get; set; }

        /// <summary>
        /// Температура холодной воды зимнего режима работы (°C)
        /// </summary>
        [DisplayName("Температура холодной воды зимнего режима работы")]
        [Browsable(true)]
        public float ColdWaterWinterTemp { get; set; }

        /// <summary>
        /// Определяет, включен ли отопительный сезон на этом объекте учета
        /// </summary>
        [DisplayName("Определяет, включен ли отопительный сезон на этом объекте учета")]
        [Browsable(true)]
        [NotMapped]
        public bool IsHeatingSeason { get; set; }

        /// <summary>
        /// Географическое месторасположение объекта учета
        /// </summary>
        [Browsable(false)]
        public GeoLocation GeoLocation { get; set; }

        /// <summary>
        /// Нормативные характеристики жилого дома
        /// </summary>
        [Browsable(false)]
        public HouseNorms Norms { get; set; } 

        /// <summary>
        /// Значения пользовательских атрибутов объекта учета
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public NodeCustomAttribute[] Attributes { get; set; } 

        /// <summary>
        /// Источники теплоснабжения
        /// </summary>
        public ICollection<NodePowerSource> PowerSources { get; set; }

        /// <summary>
        /// No initializer, so this stays null until set. HolidaySettings.GetDefault gives Saturday
        /// and Sunday with the holiday calendar on. Code that reads Holidays or UseHolidayCalendar
        /// through this property must handle null.
        /// </summary>
        public HolidaySettings HolidaySettings { get; set; }

        /// <summary>
        /// Определяет, следует ли считать данный объект учета котельной
        /// </summary>
        public bool UseHeatSourceParameters { get; set; }

        /// <summary>
        /// Описание объекта учета
        /// </summary>
        public override string ToString() => (!string.IsNullOrEmpty(Address)) ? $"{Title} ({Address})" : Title;

        /// <summary>
        /// Количество используемых в объекте учета лицензий
        /// </summary>
        [DisplayName("Количество используемых в объекте учета лицензий")]
        [Browsable(true)]
        [Range(1, byte.MaxValue - 1)]
        public byte LicenseCount { get; set; } = 1;
    }
}
