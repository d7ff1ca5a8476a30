using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса о сохранении значений интеграторов
    /// </summary>
    [RallatroSerializable]
    public class SaveTotalsDataRequestParams
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Записи об интеграторах
        /// </summary>
        public TotalsRecordObject[] Totals;

        /// <summary>
        /// Перезаписывать существующие записи в БД
        /// </summary>
        public bool OverwriteExisting;

        /// <summary>
        /// Тип данных по электроэнергии
        /// </summary>
        public ElectricDataKind ElectricDataKind;

        /// <summary>
        /// Единицы измерения величин
        /// </summary>
        public UnitOfMeasurementObject[] UnitsOfMeasurement;
    }
}
