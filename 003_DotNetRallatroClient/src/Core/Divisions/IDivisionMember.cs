namespace Rallatro.Divisions
{
    /// <summary>
    /// Представляет объект, принадлежащий отделению.
    /// </summary>
    public interface IDivisionMember
    {
        /// <summary>
        /// Отделение.
        /// </summary>
        int? DivisionId { get; }
    }
}
