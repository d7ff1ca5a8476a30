using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на изменение датчиков измерительной точки.
    /// </summary>
    public class EditMeasurePointSensorsRequestParameters
    {
        /// <summary>
        /// Список датчиков для установки.
        /// </summary>
        [Required]
        public MeasurePointSensorRequestParameters[] InstallList { get; set; }
        /// <summary>
        /// Список датчиков для демонтажа.
        /// </summary>
        public MeasurePointSensorRequestParameters[] RemoveList { get; set; }
    }
}
