using System;
using Rallatro.Core;
using Data = Rallatro.Data;
using Rallatro.Reports;

namespace Rallatro.Interop
{
    /// <summary>
    /// Подготовленные отчёты, облегчённая модель для отображения в клиентах
    /// Используется для быстрого отображения отчётов в гриде подготовки и просмотра отчётов 
    /// </summary>
    public class PreparedReportObject: IUniqueObject
    {
        public int Id { get; set; }
        /// <summary>
        /// The nullable ids are null when not set; nothing here ties NodeId or MeasurePointId to
        /// ReportEntity.
        /// </summary>
        public int? ReportId { get; set; }
        public string ReportTitle { get; set; }
        public string TemplateTitle { get; set; }
        public ReportType ReportType { get; set; }
        public ReportEntity ReportEntity { get; set; }
        public int? NodeId { get; set; }
        public int? MeasurePointId { get; set; }
        public Data.DeviceDataType DataType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int? GenerateTaskId { get; set; }
        public int? AccountId { get; set; }
        public Models.File File { get; set; }
        /// <summary>
        /// ApproverId and ApproveDate are independent nullables; nothing here keeps them set
        /// together.
        /// </summary>
        public int? ApproverId { get; set; }
        public DateTime? ApproveDate { get; set;  }
    }
}
