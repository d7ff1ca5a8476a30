using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос данных для формы свойств измерительной точки.
    /// </summary>
    public class GetMeasurePointPropertyFormDataResponseParameters
    {
        /// <summary>
        /// Доступные шаблоны отчетов для измерительной точки.
        /// </summary>
        public ReportTemplate[] AvailableReportTemplates { get; set; }

        /// <summary>
        /// Отчеты по шаблону <c>AvailableReportTemplates</c>.
        /// </summary>
        public Report[] ReportsWithAvailableReportTemplates { get; set; }
        
        /// <summary>
        /// Значение давления по умолчанию для подающего трубопровода.
        /// </summary>
        public Byte DefaultSupplyPressure { get; set; }
        /// <summary>
        /// Значение давления по умолчанию для обратного трубопровода.
        /// </summary>
        public Byte DefaultReturnPressure { get; set; }
    }
}
