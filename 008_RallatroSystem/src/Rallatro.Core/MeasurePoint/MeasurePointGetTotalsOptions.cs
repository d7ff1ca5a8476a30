using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Core
{
    /// <summary>
    /// Параметры запроса к интервальному архиву для получения показаний
    /// </summary>
    public class MeasurePointGetTotalsOptions
    {
        /// <summary>
        /// Вид запрашиваемых данных по электроэнергии.
        /// </summary>
        public ElectricDataKind ElectricDataKind { get; set; } = ElectricDataKind.Active;

        /// <summary>
        /// Включать в выборку отсутствующие данные.
        /// </summary>
        public bool IncludeAbsentRecords { get; set; } = false;

        /// <summary>
        /// Включать в запрос расчетные интервалы.
        /// </summary>
        public bool IncludeCalculatedRecords { get; set; } = true;

        /// <summary>
        /// Единицы измерения запрашиваемых данных.
        /// </summary>
        /// <remarks>
        /// Параметр игнорируется для объекта учета с типом "Электрическая энергия".
        /// </remarks>
        public UnitsOfMeasurement UnitsOfMeasurement { get; set; }

        /// <summary>
        /// Единицы измерения значений полученных в ответ на запрос                  
        /// </summary>
        public MeasurePointDataUnitsRequestType DataUnitsRequestType { get; set; }
    }
}
