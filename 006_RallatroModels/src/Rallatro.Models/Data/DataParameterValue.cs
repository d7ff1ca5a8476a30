using Rallatro.Core;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Data
{
    /// <summary>
    /// Значение параметра данных
    /// </summary>
    public class DataParameterValue
    {
        /// <summary>
        /// Параметр данных
        /// </summary>
        public DataParameter DataParameter { get; set; }
        /// <summary>
        /// Значение параметра данных
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// Признак плохого значения
        /// </summary>
        public bool IsBad { get; set; }
        /// <summary>
        /// Признак если значение рассчитано
        /// </summary>
        public bool IsCalc { get; set; }
        /// <summary>
        /// Признак если значение интерполировано
        /// </summary>
        public bool IsInterpolated { get; set; }
        /// <summary>
        /// Признак если значение является сбросом
        /// </summary>
        public bool IsReset { get; set; }
    }
}
