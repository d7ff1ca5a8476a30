/*
 * Three error counters for a port, held in PollPort.Errors; Reset sets all three back to zero.
 */
namespace Rallatro.Models
{
    public class PortErrorCount
    {
        public int BlockCount { get; set; }

        public int DisableCount { get; set; }

        public int RebootCount { get; set; }

        public void Reset()
        {
            BlockCount = 0;
            DisableCount = 0;
            RebootCount = 0;
        }
    }
}
