using System.ComponentModel;

namespace Rallatro.Diagrams
{
    /// <summary>
    /// Тип схемы пользователя.
    /// </summary>
    public enum DiagramType : byte
    {
        /// <summary>
        /// Устаревшая.
        /// </summary>
        [Description("Устаревшая")]
        Legacy = 0,

        /// <summary>
        /// Географическая.
        /// </summary>
        [Description("Географическая")]
        Geographic = 1,

        /// <summary>
        /// Векторная.
        /// </summary>
        [Description("Векторная")]
        Vector = 2
    }
}
