/*
 * Retry policy that defaults to one attempt with a 60-second delay.
 */
namespace Rallatro.Interop
{
    public class RetrySettings
    {
        public int MaxAttempts { get; set; } = 1;
        public int AttemptDelaySeconds { get; set; } = 60;
    }
}
