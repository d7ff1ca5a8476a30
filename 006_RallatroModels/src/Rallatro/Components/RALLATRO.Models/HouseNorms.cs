using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Нормативы расходов для дома
    /// </summary>
    [DocIgnore]
    public class HouseNorms
    {
        /// <summary>
        /// Норматив потребления холодной воды
        /// </summary>
        public float ColdWater { get; set; }
        /// <summary>
        /// Норматив потребления горячей воды (тепловая составляющая)
        /// </summary>
        public float HotWater { get; set; }
        /// <summary>
        /// Норматив потребления тепловой энергии
        /// </summary>
        public float Heat { get; set; }
        /// <summary>
        /// Норматив потребления электроэнергии
        /// </summary>
        public float Electricity { get; set; }
        /// <summary>
        /// Норматив потребления газа
        /// </summary>
        public float Gas { get; set; }
    }
}
