namespace Rallatro.Interop
{
    /// <summary>
    /// Returns a count only, not the parameters themselves.
    /// </summary>
    public class ReadMissingDataResponseParameters
    {
        /// <summary>
        /// Количество прочитанных параметров.
        /// </summary>
        public int Count { get; set; }
    }
}
