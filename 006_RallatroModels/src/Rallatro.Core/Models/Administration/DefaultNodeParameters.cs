using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Models;
using System.Text.Json.Serialization;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры новой точки поставки.
    /// </summary>
    public class DefaultNodeParameters
    {
        /// <summary>
        /// Тип отопительного сезона.
        /// </summary>
        public Season Season { get; set; } = Season.None;

        /// <summary>
        /// Отчеты точки поставки по умолчанию
        /// </summary>
        public ReportTemplateBinding[] Bindings { get; set; }
    }

    /// <summary>
    /// Параметры ответа на запрос DefaultParametersFormRequest.
    /// </summary>
    public class NodeDefaultParametersFormResponseParameters
    {

        /// <summary>
        /// Доступные шаблоны отчетов по умолчанию
        /// </summary>
        public ReportTemplate[] AvailableReportTemplates { get; set; }
        /// <summary>
        /// Короткий список отчетов (Id и Title)
        /// </summary>
        public Report[] ReportsWithAvailableReportTemplates { get; set; }
    }

    /// <summary>
    /// Pairs a report with the template used for it in the default parameters of a new delivery
    /// point.
    /// </summary>
    public class ReportTemplateBinding
    {
        public ReportTemplateBinding(int reportId, int reportTemplateId)
        {
            ReportId = reportId;
            ReportTemplateId = reportTemplateId;
        }

        /// <summary>
        /// Declaring the two-argument constructor removes the implicit parameterless one. This
        /// constructor keeps creation with no arguments working, and ReportId and ReportTemplateId
        /// are then 0.
        /// </summary>
        public ReportTemplateBinding() { }

        /// <summary>
        /// Идентификатор отчета.
        /// </summary>
        public int ReportId { get; set; }

        /// <summary>
        /// Идентификатор шаблона.
        /// </summary>
        public int ReportTemplateId { get; set; }
    }

    /// <summary>
    /// Параметры новой точки учета по умолчанию.
    /// </summary>
    public class SystemParametersDefaultNodeParameters
    {
        /// <summary>
        /// Параметры системы
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DefaultNodeParameters Parameters { get; set; }

        /// <summary>
        /// Параметры системы сериализрованные в json строку
        /// </summary>
        [JsonIgnore]
        public string? ParametersSerialized { get; set; }
    }
}
