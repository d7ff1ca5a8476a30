using System.Collections.Generic;
using System.Linq;
using Rallatro.Data;
using Rallatro.Http;
using Interop = Rallatro.Interop;
using Models = Rallatro.Models;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет подробную информацию о расходах по точке учета.
    /// </summary>
    /// <remarks>
    /// Данный класс предоставляет доступ к текущим, часовым, суточным и месячным записям, возвращая коллекции класса
    /// <see cref="Data.MeasurePointConsumptionRecordCollection"/>.
    /// </remarks>
    public class MeasurePointConsumption : IEnumerable<Data.MeasurePointConsumptionRecordCollection>
    {

        /// <summary>
        /// Получает месячную коллекцию.
        /// </summary>
        public Data.MeasurePointConsumptionRecordCollection Month
        {
            get
            {
                // Month, Day, Hour and Current each return null when no collection of that type
                // was added.
                return this.Get(DeviceDataType.Month);
            }
        }

        /// <summary>
        /// Получает суточную коллекцию.
        /// </summary>
        public Data.MeasurePointConsumptionRecordCollection Day
        {
            get
            {
                return this.Get(DeviceDataType.Day);
            }
        }

        /// <summary>
        /// Получает часовую коллекцию.
        /// </summary>
        public Data.MeasurePointConsumptionRecordCollection Hour
        {
            get
            {
                return this.Get(DeviceDataType.Hour);
            }
        }

        /// <summary>
        /// Получает текущую коллекцию.
        /// </summary>
        public Data.MeasurePointConsumptionRecordCollection Current
        {
            get
            {
                return this.Get(DeviceDataType.Current);
            }
        }

        /// <summary>
        /// Единицы измерения по категориям параметров.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyDictionary<DataParameterCategory, Unit> DataParameterCategoryUnit { get; internal set; }

        /// <summary>
        /// Тип давления.
        /// </summary>
        public PressureType PressureType { get; internal set; }

        /// <summary>
        /// Kept in the order of addition. Enumeration follows that order.
        /// </summary>
        private List<Data.MeasurePointConsumptionRecordCollection> consumptionList = new List<Data.MeasurePointConsumptionRecordCollection>();

        public Interop.ConsumptionSummaryResponse Summary { get; internal set; }

        #region Внутренние члены

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="MeasurePointConsumption"/>.
        /// </summary>
        internal MeasurePointConsumption()
        {
        }

        #endregion Внутренние члены

        #region Открытые методы

        /// <summary>
        /// Возвращает коллекцию записей по указанному типу архива.
        /// </summary>
        /// <param name="dataType">Тип данных.</param>
        /// <returns>Коллекция записей.</returns>
        public Data.MeasurePointConsumptionRecordCollection Get(Rallatro.Data.DeviceDataType dataType)
        {
            // Linear search. If two collections share a DataType, only the first added is ever
            // returned here, though enumeration yields both.
            return consumptionList.FirstOrDefault(x => x.DataType == dataType);
        }

        #endregion Открытые методы


        /// <summary>
        /// No check for duplicates or null. The caller is responsible for adding each data type
        /// once.
        /// </summary>
        internal void AddInternal(Rallatro.Data.MeasurePointConsumptionRecordCollection consumption)
        {
            consumptionList.Add(consumption);
        }

        #region IEnumerable<MeasurePointConsumptionRecordCollection>

        /// <summary>
        /// Обеспечивает перечисление элементов по циклу.
        /// </summary>
        /// <returns>Объект, реализующий интерфейс <see cref="IEnumerator{T}"/>.</returns>
        public IEnumerator<Data.MeasurePointConsumptionRecordCollection> GetEnumerator()
        {
            return consumptionList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return consumptionList.GetEnumerator();
        }

        #endregion IEnumerable<MeasurePointConsumptionRecordCollection>
    }


    /// <summary>
    /// Задает параметры получения данных о расходе.
    /// </summary>
    public class MeasurePointGetConsumptionOptions
    {
        /// <summary>
        /// Типы запрашиваемых данных расхода.
        /// </summary>
        public DeviceDataType DataTypesMask { get; set; }

        /// <summary>
        /// Включать отсутствующие записи.
        /// </summary>
        public bool IncludeAbsentRecords { get; set; }

        /// <summary>
        /// Включать вычисляемые записи.
        /// </summary>
        public bool IncludeCalculatedRecords { get; set; }
        /// <summary>
        /// Вид данных для электроэнергии.
        /// </summary>
        public ElectricDataKind ElectricDataKind { get; set; }
        public UnitsOfMeasurement UnitsOfMeasurement { get; set; }
        public Models.MeasurePointDataUnitsRequestType DataUnitsRequestType { get; set; }

        /// <summary>
        /// Возвращать итоговые данные.
        /// </summary>
        public bool WithSummary { get; set; }

        /// <summary>
        /// Учитывать отчётную дату.
        /// </summary>
        public bool ConsiderReportingDate { get; set; }

        /// <summary>
        /// Calculated records are included by default. Absent records, summary and reporting date
        /// default to false. UnitsOfMeasurement starts as a new object, never null.
        /// </summary>
        public MeasurePointGetConsumptionOptions()
        {
            IncludeCalculatedRecords = true;
            UnitsOfMeasurement = new UnitsOfMeasurement();
        }
    }
}
