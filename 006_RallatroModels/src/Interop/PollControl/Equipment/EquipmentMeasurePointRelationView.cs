namespace Rallatro.Interop
{
    /// <summary>
    /// Представление отношения токи учета к оборудованию.
    /// </summary>
    public class EquipmentMeasurePointRelationView
    {
        /// <summary>
        /// Идентификатор оборудования.
        /// </summary>
        public int EquipmentId { get; set; }

        /// <summary>
        /// Идентификатор точки учета.
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Название точки учета.
        /// </summary>
        public string Title { get; set; }
    }
}
