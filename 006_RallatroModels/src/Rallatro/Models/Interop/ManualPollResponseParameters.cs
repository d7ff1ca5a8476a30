/*
 * Manual poll reply that holds only a poll session identifier.
 */
namespace Rallatro.Interop
{
    public class ManualPollResponseParameters_v1
    {
        public int PollSessionId { get; set; }
    }
}
