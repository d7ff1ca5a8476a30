/*
 * Holds the report request fields that generation and preview requests share: the target entities,
 * the data type and date range, report options, parameters and viewport settings.
 */
using System;
using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class BaseReportRequestParameters
    {
        /// <summary>
        /// Identifiers of the entities the report covers.
        /// </summary>
        public int[] EntityArrayId { get; set; }

        public DeviceDataType DeviceDataType { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public ReportOptions ReportOptions { get; set; }

        /// <summary>
        /// Параметрики отчёта
        /// </summary>
        public ReportParameter[] ReportParameters { get; set; }

        public Viewport Viewport { get; set; }
    }
}
