using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит уставки параметров теплового контура потребителя тепловой энергии.
    /// </summary>
    [RallatroSerializable]
    public class ContractTemperatureObject
    {
        /// <summary>
        /// Минимальная температура, ºC
        /// </summary>
        public byte MinTemp;

        /// <summary>
        /// Максимальная температура, ºC
        /// </summary>
        public byte MaxTemp;

        /// <summary>
        /// Предаварийная условная температура подачи или температура воды в подающей трубе с требуемым отклонением, ºC
        /// </summary>
        public byte LowBreakTemp;
        
        /// <summary>
        /// Температура воды, с которой будет произведено отключение трубопровода, ºC
        /// </summary>
        public byte HighBreakTemp;

        /// <summary>
        /// Минимально допустимая температура атмосферного воздуха с учетом округления метеостанцией до целого значения, ºC
        /// </summary>
        public short MinOutdoorTemp;

        /// <summary>
        /// Температурный график отопления
        /// </summary>
        public ContractTemperatureRecordObject[] Values;

        /// <summary>
        /// Возвращает строковое представление объекта.
        /// </summary>
        /// <returns>Строковое представление объекта.</returns>
        public override string ToString()
        {
            // The maximum comes before the minimum, unlike the field order. For example, MaxTemp
            // 95, MinTemp 70 and MinOutdoorTemp -25 give "95/70 для tнв=-25".
            return string.Format("{0}/{1} для tнв={2}", this.MaxTemp, this.MinTemp, this.MinOutdoorTemp);
        }
    }
}
