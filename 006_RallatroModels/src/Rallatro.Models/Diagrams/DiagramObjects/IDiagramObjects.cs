using Rallatro.Data;

namespace Rallatro.Models.Diagrams.DiagramObjects
{
    /// <summary>
    /// Объект мнемосхемы с идентификатором.
    /// </summary>
    public interface IDiagramObjectWithId
    {
        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        int Id { get; }
    }

    /// <summary>
    /// Объект мнемосхемы с внешним видом.
    /// </summary>
    public interface IDiagramObjectWithObjectAppearance
    {
        /// <summary>
        /// Внешний вид при отсутствии сигнализации.
        /// </summary>
        DiagramItemObjectAppearance Appearance { get; }
    }

    /// <summary>
    /// Объект мнемосхемы с условным форматированием.
    /// </summary>
    public interface IDiagramObjectWithConditionalFormatting
    {
        /// <summary>
        /// Условия форматирования.
        /// </summary>
        DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; }
    }

    /// <summary>
    /// Объект мнемосхемы, привязанный к сигнализации узла.
    /// </summary>
    public interface IDiagramObjectWithNodeSignal
    {
        /// <summary>
        /// Идентификатор сигнализации узла.
        /// </summary>
        int? NodeSignalId { get; }
    }

    /// <summary>
    /// Объект мнемосхемы, привязанный к точке учёта.
    /// </summary>
    public interface IDiagramObjectWithMeasurePointId
    {
        /// <summary>
        /// Идентификатор точки учёта.
        /// </summary>
        int? MeasurePointId { get; }
    }

    /// <summary>
    /// Объект мнемосхемы, показывающий параметр данных.
    /// </summary>
    public interface IDiagramObjectWithParameter
    {
        /// <summary>
        /// Параметр данных.
        /// </summary>
        DataParameter DataParameter { get; }
    }
}
