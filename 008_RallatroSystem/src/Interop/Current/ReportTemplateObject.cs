using System;
using Rallatro.Serialization;
using System.Data;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Core;
using Rallatro.Reports;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents the report information, that stored in database.
    /// </summary>
    [RallatroSerializable]
    public class ReportTemplateObject
    {
        /// <summary>
        /// Gets the report unique identifyer.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the report title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets type of the report.
        /// </summary>
        public ReportType ReportType { get; set; }

        /// <summary>
        /// Gets the report group identification number.
        /// </summary>
        public ReportEntity ReportEntity { get; set; }

        /// <summary>
        /// Gets or sets the readable report description.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets whether this report is is a default or a user report.
        /// </summary>
        public bool IsUser { get; set; }

        /// <summary>
        /// Gets the data sources, that can be allocated from the database.
        /// </summary>
        public Int32 DataSourceMask { get; set; }

        /// <summary>
        /// Data holds raw bytes, while DataSource holds a System.Data.DataSet.
        /// </summary>
        public byte[] Data { get; set; }
        public DataSet DataSource { get; set; }

        public String DataMember { get; set; }
        public String Version { get; set; }

        /// <summary>
        /// Each measure point count is a byte, so it ranges from 0 to 255.
        /// </summary>
        public byte MeasurePointCountHeat { get; set; }
        public byte MeasurePointCountHotWater { get; set; }
        public byte MeasurePointCountColdWater { get; set; }
        public byte MeasurePointCountSteam { get; set; }
        public byte MeasurePointCountGas { get; set; }
        public byte MeasurePointCountElectricity { get; set; }

        public Int32 BuildNumber { get; set; }

        /// <summary>
        /// IdList is an Int32 array and can be null.
        /// </summary>
        public Int32[] IdList { get; set; }

        public byte EstimationAlgorithm { get; set; }

        public Int16 DailyAverageCalculatingPeriod { get; set; }

        public DeviceModel DeviceModel { get; set; }
        
        /// <summary>
        /// Returns Title, so lists display the report title.
        /// </summary>
        public override System.String ToString()
        {
            return Title;
        }
    }
}
