/*
 * Holds one measure point's number, full title and resource kind, together with consumption
 * collections for Current, Hour, Day and Month and a totals collection. The constructor creates
 * every collection empty, and each consumption collection is tagged with its matching
 * DeviceDataType. All collection properties therefore start non-null, though their public setters
 * can replace them.
 */
using Rallatro.Core;

namespace Rallatro.Data
{
    public class ImportDataPreview
    {
        public int MeasurePointNumber { get; set; }
        public string MeasurePointFullTitle { get; set; }

        public ResourceKind ResourceKind { get; set; }

        public MeasurePointConsumptionRecordCollection Hour { get;set; }
        public MeasurePointConsumptionRecordCollection Day { get; set; }
        public MeasurePointConsumptionRecordCollection Month { get; set; }
        public MeasurePointConsumptionRecordCollection Current { get; set; }

        public MeasurePointTotalsRecordCollection Totals { get; set; }

        public ImportDataPreview()
        {
            Current = new MeasurePointConsumptionRecordCollection(DeviceDataType.Current);
            Day = new MeasurePointConsumptionRecordCollection(DeviceDataType.Day);
            Hour = new MeasurePointConsumptionRecordCollection(DeviceDataType.Hour);
            Month = new MeasurePointConsumptionRecordCollection(DeviceDataType.Month);
            Totals = new MeasurePointTotalsRecordCollection();
        }
    }
}
