namespace Rallatro.Core
{
    /// <summary>
    /// Объект, для которого на сервере фиксируются нештатные ситуации.
    /// </summary>
    public interface IIncidentContainer
    {
        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        int Id { get; }
    }
}
