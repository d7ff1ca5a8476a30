namespace Rallatro.UpdateService.Distribution
{
    /// <summary>
    /// Диапазон файла.
    /// </summary>
    internal class FileRange
    {
        /// <summary>
        /// Позиция начала.
        /// </summary>
        public long? Start { get; set; }

        /// <summary>
        /// Позиция конца.
        /// </summary>
        public long? End { get; set; }

        ///<inheritdoc/>
        public override string ToString()
        {
            // Either bound may be null and then prints as empty. Start 100 with End null gives
            // "100-"; Start 0 with End 499 gives "0-499".
            return string.Format("{0}-{1}", Start, End);
        }
    }
}
