/*
 * Reports one time difference for equipment and its measure point ids.
 */
namespace Rallatro.Interop;

public class NotifyTimeDifferenceParameters
{
    public int EquipmentId;

    public int[] MeasurePointIds;
    public int TimeDifference;
}
