namespace Rallatro.Core
{
    /// <summary>
    /// Объект учета.
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// Идентификатор объекта учета.
        /// </summary>
        int Id { get; }
    }
}
