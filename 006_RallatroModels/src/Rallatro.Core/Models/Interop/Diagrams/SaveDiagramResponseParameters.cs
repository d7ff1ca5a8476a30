using Rallatro.Diagrams;

namespace Rallatro.Interop.Diagrams
{
    /// <summary>
    /// Параметры ответа на запрос SaveDiagramContent.
    /// </summary>
    public class SaveDiagramContentResponseParameters : BaseSaveResponseParameters
    {
        /// <summary>
        /// Тип сохраненной диаграммы
        /// </summary>
        public DiagramType Type { get; set; }
    }

    /// <summary>
    /// Параметры ответа на запрос SaveDiagram.
    /// </summary>
    public class SaveDiagramResponseParameters : BaseSaveResponseParameters
    {
        /// <summary>
        /// Тип сохраненной диаграммы
        /// </summary>
        public DiagramType Type { get; set; }
    }
}
