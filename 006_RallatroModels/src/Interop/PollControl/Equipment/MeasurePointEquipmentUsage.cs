namespace Rallatro.Interop
{
    /// <summary>
    /// Связь измерительных точек и оборудования.
    /// </summary>
    public class MeasurePointEquipmentUsage
    {
        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Идентификатор оборудования.
        /// </summary>
        public int EquipmentId { get; set; }
    }
}
