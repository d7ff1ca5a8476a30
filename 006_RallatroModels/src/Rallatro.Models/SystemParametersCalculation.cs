namespace Rallatro.Models
{
    /// <summary>
    /// Параметры расчета
    /// </summary>
    public class SystemParametersCalculation
    {
        /// <summary>
        /// Значение по умолчанию давления в подающем трубопроводе, кгс/см2
        /// </summary>
        public byte DefaultSupplyPressure { get; set; }
        /// <summary>
        /// Значение по умолчанию давления в обратном трубопроводе, кгс/см2
        /// </summary>
        public byte DefaultReturnPressure { get; set; }
        /// <summary>
        /// Значение по умолчанию температуры холодной воды в летний сезон, градусов Цельсия
        /// </summary>
        public float DefaultColdWaterSummerTemp { get; set; }
        /// <summary>
        /// Значение по умолчанию температуры холодной воды в зимний сезон, градусов Цельсия
        /// </summary>
        public float DefaultColdWaterWinterTemp { get; set; }
        /// <summary>
        /// Вид отображения значений давления
        /// </summary>
        public Rallatro.Common.PressureDisplayType PressureDisplayType { get; set; }
        /// <summary>
        /// Минимальная температура наружного воздуха
        /// </summary>
        public float DefaultMinOutdoorTemp { get; set; }
    }
}
