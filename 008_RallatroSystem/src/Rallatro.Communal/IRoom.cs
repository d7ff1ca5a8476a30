namespace Rallatro.Communal
{
    /// <summary>
    /// Помещение.
    /// </summary>
    public interface IRoom
    {
        /// <summary>
        /// Идентификатор помещения.
        /// </summary>
        int Id { get; }
    }
}
