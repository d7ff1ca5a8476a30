using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Core.Reporting;
using Rallatro.Common;
using Rallatro.Reports;

namespace Rallatro.Models
{
    /// <summary>
    /// Defines a report template.
    /// </summary>
    [Table("ReportTemplate")]
    public class ReportTemplate : IUniqueObject, IRowVersion
    {
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets value of <see cref="ReportType"/> that defines type of the relevant report.
        /// </summary>
        public ReportType ReportType { get; set; }

        /// <summary>
        /// Gets or sets value of <see cref="ReportEntity"/> that defines report entity.
        /// </summary>
        public ReportEntity ReportEntity { get; set; }

        /// <summary>
        /// Uses the same range test as Report.IsAct. Both depend on the enum order between
        /// RaisingOn and RepeatedPermitForNode, so change them together.
        /// </summary>
        public bool IsAct =>
            (ReportType == ReportType.Act ||
             (ReportType >= ReportType.RaisingOn && ReportType <= ReportType.RepeatedPermitForNode));

        /// <summary>
        /// Определяет возможность редактирования шаблона в интерактивном графическом редакторе
        /// </summary>
        public bool IsUser { get; set; }

        /// <summary>
        /// Gets or sets report title.
        /// </summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to an empty string rather than null, like Title.
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Defines the possible types of the data sources that might be assigned to the given report object.
        /// </summary>
        public DataSourceMask DataSourceMask { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Not mapped, so it is never persisted and is null on a loaded template unless set
        /// afterwards.
        /// </summary>
        [NotMapped]
        public byte[] DataSourceAsXml { get; set; }

        [NotMapped]
        public string DataMember { get; set; }

        /// <summary>
        /// Per-system measure point counts, each limited to 0-255 by the byte type.
        /// </summary>
        public byte MeasurePointCountHeat { get; set; }
        public byte MeasurePointCountHotWater { get; set; }
        public byte MeasurePointCountColdWater { get; set; }
        public byte MeasurePointCountSewage { get; set; }
        public byte MeasurePointCountSteam { get; set; }
        public byte MeasurePointCountGas { get; set; }
        public byte MeasurePointCountElectricity { get; set; }
        public byte MeasurePointCountControl { get; set; }

        /// <summary>
        /// Gets or sets value of <see cref="Int32"/> type that stores current report template build number.
        /// </summary>
        public int BuildNumber { get; set; }

        /// <summary>
        /// Gets or sets an array of identifiers of the report objects to include personal accounts from.
        /// </summary>
        [NotMapped]
        public int[] IdList { get; set; }

        /// <summary>
        /// Gets or sets identifier of <see cref="ConsumptionEstimationAlgorithm"/> to use to estimate room data.
        /// </summary>
        public ConsumptionEstimationAlgorithm EstimationAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets length of time in hours, which is used to calculate daily consumption average in estimation
        /// algorithm No 3.
        /// </summary>
        public short DailyAverageCalculatingPeriod { get; set; }

        /// <summary>
        /// Gets or sets the model of device the provided values should be formatted with.
        /// </summary>
        public DeviceModel DeviceModel { get; set; }

        /// <summary>
        /// Gets or sets the units of measurement the provided values should be formatted with.
        /// </summary>
        public ReportUnits ReportUnits { get; set; }

        /// <summary>
        /// Row version used for optimistic concurrency. The database changes it on every write, and
        /// saving an entity that carries a stale value is rejected.
        /// </summary>
        [Timestamp]
        public byte[] EditVersion { get; set; }

        /// <summary>
        /// Not stored, and separate from EditVersion, which is the concurrency token.
        /// </summary>
        [NotMapped]
        public string Version { get; set; }

        public ReportingEngine Engine { get; set; }

        /// <summary>
        /// Title defaults to an empty string, so this returns null only if Title is set to null
        /// explicitly.
        /// </summary>
        public override string ToString() { return Title; }
    }
}
