namespace Rallatro.Interop
{
    /// <summary>
    /// Связь шаблона отчета и измерительной точки.
    /// </summary>
    public class MeasurePointReport
    {
        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
        public int MeasurePointId { get; set; }
        /// <summary>
        /// Название измерительной точки.
        /// </summary>
        public string MeasurePointTitle { get; set; }
        /// <summary>
        /// Идентификатор отчета.
        /// </summary>
        public int? ReportId { get; set; }
        /// <summary>
        /// Название отчета.
        /// </summary>
        public string ReportTitle { get; set; }
        /// <summary>
        /// Идентификатор шаблона отчета.
        /// </summary>
        public int? ReportTemplateId { get; set; }
        /// <summary>
        /// Название шаблона отчета.
        /// </summary>
        public string ReportTemplateTitle { get; set; }
    }
}
