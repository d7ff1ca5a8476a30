using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// Связывает датчик с точкой учета.
    /// </summary>
    internal class MeasurePointSensor
    {
        /// <summary>
        /// Возвращает точку учета, к которой привязан этот датчик.
        /// </summary>
        public MeasurePoint MeasurePoint { get; private set; }

        /// <summary>
        /// Возвращает датчик, привязанный к точке учета.
        /// </summary>
        public Sensor Sensor { get; private set; }

        /// <summary>
        /// Both references are stored as given, without null checks.
        /// </summary>
        public MeasurePointSensor(MeasurePoint measurePoint, Sensor sensor)
        {
            Sensor = sensor;
            MeasurePoint = measurePoint;
        }
    }
}
