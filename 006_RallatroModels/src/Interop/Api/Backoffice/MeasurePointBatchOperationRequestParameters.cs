using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Poll;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на групповую операцию с точками учета.
    /// </summary>
    public class MeasurePointBatchOperationRequestParameters
    {
        /// <summary>
        /// Список точек учета для групповой операции.
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] MeasurePoints { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Report templates to apply to every listed measure point. It has no initializer and no
        /// validation attributes, so it is null when the client leaves it out.
        /// </summary>
        public SetReportTemplateRequestParameters[] SetReportTemplates { get; set; }

        /// <summary>
        /// Параметры редактирования точки учета.
        /// </summary>
        public EditMeasurePointParametersBatchOperation SetParameters { get; set; }
        /// <summary>
        /// Параметры режима диагностики.
        /// </summary>
        public SetMeasurePointDiagBatchOperation SetDiag { get; set; }

        /// <summary>
        /// Id соединения с SignalR клиентом, который получает информацию о состоянии групповой операции
        /// </summary>
        public string ProgressConnectionId { get; set; }
    }
}
