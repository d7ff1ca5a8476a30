/*
 * Pairs a measure point id and a flags byte with one electric power record.
 */
namespace Rallatro.Interop;

public class MeasurePointPowerDataObject
{
    public int MeasurePointId { get; set; }
    public byte Flags { get; set; }
    public ElectricPowerRecordObject? Data { get; set; }
}
