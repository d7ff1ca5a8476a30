using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Incident = Rallatro.Models.Incident;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос ИС.
    /// </summary>
    public class IncidentGetResponseParameters
    {
        /// <summary>
        /// Искомый ИС.
        /// </summary>
        public Incident Incident { get; set; }

        /// <summary>
        /// Записи в журнале для этого ИС.
        /// </summary>
        public IncidentLog[] Log { get; set; }
    }

    /// <summary>
    /// Параметры запроса на создание нового ИС.
    /// </summary>
    public class CreateIncidentRequestParameters
    {
        /// <summary>
        /// Тип ИС.
        /// </summary>
        public IncidentType IncidentType { get; set; }
        /// <summary>
        /// Важность ИС.
        /// </summary>
        public IncidentImportance Importance { get; set; }
        /// <summary>
        /// Описание причины и выявления ИС.
        /// </summary>
        [Required]
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// Дата начала ИС (по умолчанию текущее).
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Краткое описание ИС.
        /// </summary>
        public string ShortDescription { get; set; }
        /// <summary>
        /// Идентификатор объекта УУ, к которому относится ИС.
        /// </summary>
        [EntityId]
        public int NodeId { get; set; }
        /// <summary>
        /// Идентификатор точки учета, к которой относится ИС.
        /// </summary>
        [EntityId]
        public int? MeasurePointId { get; set; }
        /// <summary>
        /// Идентификатор оборудования, к которому относится ИС.
        /// </summary>
        [EntityId]
        public int? EquipmentId { get; set; }
    }

    /// <summary>
    /// Суммарные записи из журналов диагностики.
    /// </summary>
    public class IncidentSummaryRecord
    {
        /// <summary>
        /// All four properties are set only through the constructor below. The class has no
        /// parameterless constructor.
        /// </summary>
        public int MeasurePointId { get; set; }

        public DateTime DateTime { get; set; }

        public DeviceDataType DataType { get; set; }

        /// <summary>
        /// No check is made on summary, so null is stored as given.
        /// </summary>
        public string Summary { get; set; }

        /// <param name="measurePointId">Идентификатор точки учета.</param>
        /// <param name="dateTime">Дата записи.</param>
        /// <param name="dataType">Тип данных, из которого требуется взять данные для ИС.</param>
        /// <param name="summary">Сводка.</param>
        public IncidentSummaryRecord(int measurePointId, DateTime dateTime, DeviceDataType dataType, string summary)
        {
            // Each argument is copied straight into the property with the same name. A
            // deserializer has to bind through this constructor by matching parameter names to
            // properties. Renaming a parameter without renaming its property breaks that match.
            MeasurePointId = measurePointId;
            DateTime = dateTime;
            DataType = dataType;
            Summary = summary;
        }
    }

}
