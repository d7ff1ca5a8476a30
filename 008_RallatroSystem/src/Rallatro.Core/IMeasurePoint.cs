namespace Rallatro.Core
{
    /// <summary>
    /// Точка учета.
    /// </summary>
    public interface IMeasurePoint
    {
        /// <summary>
        /// Идентификатор точки учета.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Прибор учета точки учета.
        /// </summary>
        IEquipment Device { get; }

        /// <summary>
        /// Данные точки учета.
        /// </summary>
        IMeasurePointData Data { get; }
    }
}
