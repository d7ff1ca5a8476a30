namespace Rallatro.Poll
{
    /// <summary>
    /// Единица тарификации.
    /// </summary>
    public enum BillingModel : byte
    {
        /// <summary>
        /// За 1 секунду.
        /// </summary>
        PerSecond = 0,

        /// <summary>
        /// За 1 минуту.
        /// </summary>
        PerMinute = 1,
    }
}
