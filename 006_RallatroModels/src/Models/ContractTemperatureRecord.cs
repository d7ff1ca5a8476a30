using Rallatro.Models.Annotations;
using System.ComponentModel;

namespace Rallatro.Models
{
    /// <summary>
    /// Описывает контрольную точку графика температур
    /// </summary>
    [DocIgnore]
    public class ContractTemperatureRecord
    {
        /// <summary>
        /// Upper limits for the point temperatures. This class never applies them to its own
        /// properties, so any range check is up to the caller.
        /// </summary>
        public const short MaxTOudoor = 19;
        public const int MaxT1 = 150;
        public const int MaxT2 = 90;

        /// <summary>
        /// Температура наружного воздуха, от -50 до +10C
        /// </summary>
        [DisplayName("Температура наружного воздуха, от -50 до +10C")]
        public short T_outdoor { get; set; }

        /// <summary>
        /// Температура теплоносителя в подающей магистрали (от 35 до 150C)
        /// </summary>
        [DisplayName("Температура теплоносителя в подающей магистрали (от 35 до 150C)")]
        public float T_in { get; set; }

        /// <summary>
        /// Температура теплоносителя в обратной магистрали (от 30 до 90C)
        /// </summary>
        [DisplayName("Температура теплоносителя в обратной магистрали (от 30 до 90C)")]
        public float T_out { get; set; }

        /// <summary>
        /// The parameterless constructor keeps the type creatable through new() and by serializers,
        /// since the other constructor would otherwise hide the default one.
        /// </summary>
        public ContractTemperatureRecord() { }

        /// <summary>
        /// Values are stored exactly as passed, with no clamping or validation against the limits
        /// above.
        /// </summary>
        public ContractTemperatureRecord(short t_outdoor, float tin, float tout)
        {
            T_outdoor = t_outdoor;
            T_in = tin;
            T_out = tout;
        }
    }
}
