using Rallatro.Data;

namespace Rallatro.Models
{
    /// <summary>
    /// Pairs a data parameter with the measure point its data come from. The source id is nullable.
    /// </summary>
    public class MeasurePointDataCopySettings
    {
        /// <summary>
        /// Параметр
        /// </summary>
        public DataParameter DataParameter { get; set; }
        /// <summary>
        /// Идентификатор существующей точки учета
        /// </summary>
        public int? SourceMeasurePointId { get; set; }
    }
}
