using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    /// <summary>
    /// Запрос на изменение свойств точки учета.
    /// </summary>
    public class PatchMeasurePointRequest
    {
        /// <summary>
        /// Комментарий точки учета.
        /// </summary>
        [StringLength(1000)]
        public string Comment { get; set; } = string.Empty;
    }
}
