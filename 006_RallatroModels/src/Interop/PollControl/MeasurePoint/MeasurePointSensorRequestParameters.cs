using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры датчика измерительной точки.
    /// </summary>
    public class MeasurePointSensorRequestParameters
    {
        /// <summary>
        /// Настройки датчика.
        /// </summary>
        public Sensor Sensor { get; set; }
        /// <summary>
        /// Основное значение датчика.
        /// </summary>
        public double CurrentValue1 { get; set; }
        /// <summary>
        /// Дополнительное значение датчика.
        /// </summary>
        public double CurrentValue2 { get; set; }
    }
}
