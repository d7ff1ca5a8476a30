/*
 * Serializable request that describes a report to generate. It holds the report type and entity,
 * optional template, entity and report ids, entity and measure point id arrays, the data type and
 * date range, and page-fitting options.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Data;
using Rallatro.Reports;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GenerateReportRequestParameters
    {
        public ReportType ReportType;
        public ReportEntity ReportEntity;

        public ActType ActType;
        public Int32? ReportTemplateId;
        public Int32? EntityId;
        public Int32? ReportId;
        public Int32[] EntityArrayId;

        public DeviceDataType DeviceDataType;

        public DateTime StartDate;
        public DateTime EndDate;

        /// <summary>
        /// By default the report fits one page wide with a scale factor of 1.0, so it is not
        /// scaled.
        /// </summary>
        public Int32 AutoFitToPagesWidth = 1;
        public float ScaleFactor = 1.0f;
        public Boolean AutoFit;
        public Boolean CreateRegister;
        public Int32[] MeasurePointArrayId;
        public Int32? BalanceGroupId;
    }
}
