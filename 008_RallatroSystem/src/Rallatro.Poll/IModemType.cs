using Rallatro.Interop;

namespace Rallatro.Poll
{
    /// <summary>
    /// Тип модема.
    /// </summary>
    public interface IModemType
    {
        /// <summary>
        /// Наименование типа модема.
        /// </summary>
        string Title { get; }
    }
}
