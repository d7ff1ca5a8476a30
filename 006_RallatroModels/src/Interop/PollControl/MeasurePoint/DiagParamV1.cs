using Rallatro.Core;
using Rallatro.Diag;

namespace Rallatro.Interop
{
    /// <summary>
    /// Пороговые значения для обнаружения инцидента.
    /// </summary>
    public class DiagParamV1
    {
        /// <summary>
        /// Тип инцидента.
        /// </summary>
        public IncidentType IncidentType { get; set; }
        /// <summary>
        /// Первое пороговое значение.
        /// </summary>
        public double Value1 { get; set; }
        /// <summary>
        /// Второе пороговое значение.
        /// </summary>
        public double Value2 { get; set; }
        /// <summary>
        /// Количество архивных записей для анализа.
        /// </summary>
        public int RecordCount { get; set; }
        /// <summary>
        /// Сезон.
        /// </summary>
        public Season Season { get; set; }

    }
}
