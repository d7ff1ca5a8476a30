namespace Rallatro.Common
{
    /// <summary>
    /// Режим запуска опроса.
    /// </summary>
    public enum PollManualStartMode
    {
        Normal = 0,
        /// <summary>
        /// Force takes the implicit value 1.
        /// </summary>
        Force
    }
}
