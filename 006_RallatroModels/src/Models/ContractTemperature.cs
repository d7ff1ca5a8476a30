using Rallatro.Analysis;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using Rallatro.Utils;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Контрольный график
    /// </summary>
    [DocIgnore]
    public class ContractTemperature
    {
        /// <summary>
        /// Минимальная температура подающей магистрали (°C)
        /// </summary>
        [Range(20, 150)]
        public byte MinTemp { get; set; } = 70;

        /// <summary>
        /// Максимальная температура подающей магистрали (°C)
        /// </summary>
        [Range(45, 150)]
        public byte MaxTemp { get; set; } = 130;

        /// <summary>
        /// Температура наружного воздуха, при которой подающая магистраль имеет минимальную температуру (°C)
        /// </summary>
        public short MinOutdoorTemp { get; set; } = -31;

        /// <summary>
        /// (ТКО) Температура теплоносителя в подающем трубопроводе при которой происходит разрыв графика в сторону высоких температур
        /// </summary>
        public byte LowBreakTemp { get; set; }

        /// <summary>
        /// (ТКО) Температура теплоносителя в подающем трубопроводе при которой происходит разрыв графика в сторону низких температур
        /// </summary>
        public byte HighBreakTemp { get; set; }

        /// <summary>
        /// Значения кривой графика
        /// </summary>
        public ContractTemperatureRecord[] Values { get; set; }

        /// <summary>
        /// Тип анализа
        /// </summary>
        public TemperatureComplianceAnalysisType AnalysisType { get; set; }

        /// <summary>
        /// With the defaults this reads "130 / 70 для tнв = -31" followed by the Celsius unit's
        /// description. MaxTemp is printed first and MinTemp second, so swapping them changes the
        /// displayed schedule.
        /// </summary>
        public override string ToString() => $"{MaxTemp} / {MinTemp} для tнв = {MinOutdoorTemp}{Unit.CelsiusDegree.GetDescription()}";
    }
}
