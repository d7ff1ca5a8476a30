/*
 * Monitor control state: whether it is active, and the current profile identifier.
 */
namespace Rallatro.Interop
{
    public class SummaryCurrentsMonitorControlResponseParameters
    {
        public bool IsActive { get; set; }
        public int CurrentProfileId { get; set; }
    }
}
