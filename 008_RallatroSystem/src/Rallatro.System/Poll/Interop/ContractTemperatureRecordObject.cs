using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит уставки параметров теплового контура.
    /// </summary>
    [RallatroSerializable]
    public class ContractTemperatureRecordObject
    {
        /// <summary>
        /// Температура атмосферного воздуха, ºC
        /// </summary>
        public short T_outdoor { get; set; }

        /// <summary>
        /// Температура воды в подающей трубе, ºC
        /// </summary>
        public float T_in { get; set; }

        /// <summary>
        /// Температура воды в обратной  трубе, ºC
        /// </summary>
        public float T_out { get; set; }
    }
}
