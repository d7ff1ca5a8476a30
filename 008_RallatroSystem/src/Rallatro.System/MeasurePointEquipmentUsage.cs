/*
 * Pairs a measure point with equipment, by id and by object.
 */
namespace Rallatro.Core
{
    public class MeasurePointEquipmentUsage
    {
        public MeasurePoint MeasurePoint { get; set; }
        public int EquipmentId { get; set; }
        public Equipment Equipment { get; set; }
    }
}
