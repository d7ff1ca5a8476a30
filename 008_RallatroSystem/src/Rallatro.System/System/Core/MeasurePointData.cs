using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Data;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Models.Data;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;

namespace Rallatro.Core
{
    /// <summary>
    /// Класс, предназначенный для работы точкой учета.
    /// </summary>
    public sealed class MeasurePointData : IMeasurePointData
    {
        /// <summary>
        /// The wrapped point supplies the client, id, resource kind and system type for every call.
        /// It is set once in the constructor and is never null.
        /// </summary>
        private MeasurePoint measurePoint;

        /// <summary>
        /// Событие, вызываемое при сохранении текущих фоновых данных точки учета на сервере.
        /// </summary>
        public static event EventHandler<MeasurePointConsumptionEventArgs> CurrentsSaved;

        /// <summary>
        /// Инициализирует экземпляр класса, предназначенного для работы точкой учета.
        /// </summary>
        /// <param name="measurePoint">Точка учета.</param>
        /// <exception cref="ArgumentNullException"><paramref name="measurePoint"/> имеет значение <see langword="null"/>.</exception>
        internal MeasurePointData(MeasurePoint measurePoint)
        {
            if (measurePoint == null)
                throw new ArgumentNullException(nameof(measurePoint));

            this.measurePoint = measurePoint;
        }

        /// <summary>
        /// Оформляет подписку на уведомления от сервера о сохранении текущих фоновых данных точки учета для указанного сеанса опроса.
        /// </summary>
        /// <param name="server">Экземпляр класса <see cref="RallatroServer"/>, представляющий сервер.</param>
        /// <param name="pollSessionId">Идентификатор сеанса опроса.</param>
        public static void SubscribeSaveCurrents(RallatroServer server, int pollSessionId = -1)
        {
            // The callback is the static CurrentDataReceived, so every subscription on the server
            // feeds the same static event.
            server.AddNotification(Operation.SAVE_CURRENT_DATA, Rallatro.Interop.EntityType.CurrentData, pollSessionId, CurrentDataReceived);
        }

        /// <summary>
        /// Отменяет подписку на уведомления от сервера о сохранении текущих фоновых данных точки учета.
        /// </summary>
        /// <param name="server">Экземпляр класса <see cref="RallatroServer"/>, представляющий сервер.</param>
        public static void UnsubscribeSaveCurrents(RallatroServer server)
        {
            // Removal is keyed by the callback alone, with no poll session id.
            server.RemoveNotification(CurrentDataReceived);
        }

        private static void CurrentDataReceived(string jsonData)
        {
            // Subscribers are checked first so that no JSON is deserialized while nobody is
            // listening.
            if (CurrentsSaved != null)
            {
                var data = jsonData.Deserialize<CurrentConsumptionDataRead>();
                MeasurePointConsumptionRecord currentObj;
                switch (data.Consumption.ResourceKind)
                {
                    case ResourceKind.Water:
                        currentObj = ConvertToWaterConsumptionRecord(data.Consumption);
                        break;
                    case ResourceKind.Gas:
                        currentObj = ConvertToGasConsumptionRecord(data.Consumption);
                        break;
                    case ResourceKind.Electricity:
                        // Electricity data from this notification always becomes a currents
                        // record, matching the Current branch in
                        // ConvertToConsumptionRecordCollection.
                        currentObj = ConvertToElectricCurrentsRecord(data.Consumption);
                        break;
                    default:
                        // An unknown resource kind throws from inside the notification callback.
                        throw new InvalidEnumArgumentException();
                }

                foreach (var param in data.Consumption.Values)
                {
                    // The reset flag is always false for consumption values; only totals keep
                    // IsReset from the server.
                    currentObj.SetValueEx(param.DataParameter, param.Value, param.IsBad, param.IsCalc, param.IsInterpolated, false);
                }

                // The event is static and shared by every instance, so the sender is null and the
                // point is identified only by MeasurePointId in the arguments.
                CurrentsSaved(null, new MeasurePointConsumptionEventArgs(data.MeasurePointId, currentObj));
            }
        }

        /// <summary>
        /// Экспортирует почасовые или получасовые данные по электрической мощности в формат XML 80020.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="electricDataKind">Вид данных по электроэнергии, который необходимо экспортировать.</param>
        /// <param name="averagingInterval">Интервал осреднения.</param>
        /// <returns>Массив, содержащий экспортированные данные по электрической мощности.</returns>
        /// <exception cref="InvalidOperationException">Точка учета не является точкой учета, принадлежащей системе Электроснабжение.</exception>
        /// <exception cref="ArgumentException"><paramref name="averagingInterval"/> не задан или задан неверно.</exception>
        public byte[] ExportElectricPowerToXml80020(DateTime startDate, DateTime endDate, ElectricDataKind electricDataKind, ElectricPowerAveraging averagingInterval)
        {
            // Only electricity points can be exported. The check runs before the dates and the
            // averaging interval, so a non-electric point fails first.
            if (measurePoint.SystemType != SystemType.Electricity)
                throw new InvalidOperationException("Экспорт данных в формате Xml80020 возможен только для систем электроснабжения.");

            // Equal start and end dates are allowed; only a start after the end is rejected.
            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            switch (averagingInterval)
            {
                case ElectricPowerAveraging.HalfHourly:
                case ElectricPowerAveraging.Hourly:
                    // DigitCount is 4 in both export methods, which build the same options, so a
                    // change to one should be made in the other.
                    var exportRequest = new ExportToXml80020RequestParameters()
                    {
                        MeasurePointIds = new int[] { measurePoint.Id },
                        Options = new Xml80020ExportOptions()
                        {
                            AveragingInterval = averagingInterval,
                            DigitCount = 4,
                            ElectricDataKind = electricDataKind
                        }
                    };
                    // GetAwaiter().GetResult() rethrows the original exception rather than an
                    // AggregateException.
                    var result = measurePoint.Client.ExportDataXml80020(startDate, endDate, exportRequest).GetAwaiter().GetResult();
                    return result;

                default:
                    throw new ArgumentException("Экспорт данных в формате Xml80020 возможен только для часового или получасового осреднения.");
            }
        }

        /// <summary>
        /// Экспортирует почасовые или получасовые данные по электрической мощности в формат XML 80020.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="electricDataKind">Вид данных по электроэнергии, который необходимо экспортировать.</param>
        /// <param name="averagingInterval">Интервал осреднения.</param>
        /// <returns><see cref="Task{TResult}"/>.</returns>
        /// <exception cref="InvalidOperationException">Точка учета не является точкой учета, принадлежащей системе Электроснабжение.</exception>
        /// <exception cref="ArgumentException"><paramref name="averagingInterval"/> не задан или задан неверно.</exception>
        public Task<byte[]> ExportElectricPowerToXml80020Async(DateTime startDate, DateTime endDate, ElectricDataKind electricDataKind, ElectricPowerAveraging averagingInterval)
        {
            // This method is not async, so validation errors throw directly from the call instead
            // of being stored in the returned task. The same holds for the other Task-returning
            // methods here that are not marked async, such as the Set, Save, Recalc and
            // interval-based delete methods.
            if (measurePoint.SystemType != SystemType.Electricity)
                throw new InvalidOperationException("Экспорт данных в формате Xml80020 возможен только для систем электроснабжения.");

            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            switch (averagingInterval)
            {
                case ElectricPowerAveraging.HalfHourly:
                case ElectricPowerAveraging.Hourly:
                var exportRequest = new ExportToXml80020RequestParameters
                {
                        MeasurePointIds = new int[] { measurePoint.Id },
                        Options = new Xml80020ExportOptions()
                        {
                            ElectricDataKind = electricDataKind,
                            AveragingInterval = averagingInterval,
                            DigitCount = 4
                        }
                    };

                    // The client's task is returned as is, so the export request is not awaited
                    // inside this method.
                    return measurePoint.Client.ExportDataXml80020(startDate, endDate, exportRequest);

                default:
                    throw new ArgumentException("Экспорт данных в формате Xml80020 возможен только для часового или получасового осреднения.");
            }
        }

        /// <summary>
        /// Возвращает данные о потреблении для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="opts">Параметры запроса потребления.</param>
        /// <returns>Экземпляр класса <see cref="MeasurePointConsumption"/>.</returns>
        /// <exception cref="InvalidEnumArgumentException">Тип данных задан неверно.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="opts"/> имеет значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="opts"/> не содержит ни одного типа данных.</exception>
        public MeasurePointConsumption GetConsumption(DateTime startDate, DateTime endDate, MeasurePointGetConsumptionOptions opts)
        {
            return GetConsumptionAsync(startDate, endDate, opts).GetAwaiter().GetResult();
        }


        /// <summary>
        /// Возвращает данные о потреблении для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="dataType">Неделимый тип считываемых данных.</param>
        /// <returns>Коллекция записей.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dataType"/> имеет запрещенное значение.</exception>
        public MeasurePointConsumptionRecordCollection GetConsumption(DateTime startDate, DateTime endDate, DeviceDataType dataType)
        {
            return GetConsumptionAsync(startDate, endDate, dataType).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает данные о потреблении для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="dataType">Тип считываемых данных, должен быть задан один из перечисленных: Month, Day, Hour, Current.</param>
        /// <returns><see cref="Task{TResult}"/>.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dataType"/> имеет запрещенное значение.</exception>
        public async Task<MeasurePointConsumptionRecordCollection> GetConsumptionAsync(DateTime startDate, DateTime endDate, DeviceDataType dataType)
        {
            // Equal start and end dates are allowed; the range is passed to the server unchanged.
            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            // Only a single archive type is accepted. The equality tests reject combined flags
            // such as Hour|Day, so DeconstructFlags below yields exactly one value and the switch
            // picks the matching archive.
            if (dataType != DeviceDataType.Month && dataType != DeviceDataType.Day && dataType != DeviceDataType.Hour && dataType != DeviceDataType.Current)
                throw new ArgumentOutOfRangeException(nameof(dataType), dataType, "Тип данных задан неверно.");

            // Apart from the single data type, this overload fixes the request: no electric data
            // kind, calculated records included, the remaining options left null and no unit
            // overrides.
            var response = await new MeasurePointConsumptionClient(measurePoint.Client).PutGetConsumptionAsync(measurePoint.Id, startDate, endDate, dataType.DeconstructFlags(x => x != DeviceDataType.None), null, true, null, null, null, null, Enumerable.Empty<UnitOfMeasurementObject>()).ConfigureAwait(false);

            MeasurePointDataConsumptionRecord[] consumptionObjects;
            switch (dataType)
            {
                case DeviceDataType.Month:
                    consumptionObjects = response.MonthConsumption.ToArray();
                    break;
                case DeviceDataType.Day:
                    consumptionObjects = response.DayConsumption.ToArray();
                    break;
                case DeviceDataType.Hour:
                    consumptionObjects = response.HourConsumption.ToArray();
                    break;
                case DeviceDataType.Current:
                    consumptionObjects = response.CurrentConsumption.ToArray();
                    break;
                default:
                    throw new InvalidEnumArgumentException();
            }

            // The record classes follow the point's ResourceKind, not a kind stored on each server
            // record.
            var consumptionList = ConvertToConsumptionRecordCollection(consumptionObjects, dataType, measurePoint.ResourceKind);
            var collection = new MeasurePointConsumptionRecordCollection(dataType);
            collection.AddRange(consumptionList);
            return collection;
        }

        /// <summary>
        /// Возвращает данные о потреблении для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="options">Параметры запроса потребления.</param>
        /// <returns><see cref="Task{TResult}"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> имеет значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="options"/> не содержит ни одного типа данных.</exception>
        public async Task<MeasurePointConsumption> GetConsumptionAsync(DateTime startDate, DateTime endDate, MeasurePointGetConsumptionOptions options)
        {
            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // At least one flag is required. Several may be combined, and each archive the server
            // returns becomes its own collection in the result.
            if (options.DataTypesMask == DeviceDataType.None)
                throw new ArgumentException("Типы данных должны быть заданы.", nameof(options));

            // When no units are given, an empty sequence is sent rather than null.
            IEnumerable<UnitOfMeasurementObject> unitsOfMeasurementObjects = Enumerable.Empty<UnitOfMeasurementObject>();
            if (options.UnitsOfMeasurement != null)
            {
                unitsOfMeasurementObjects = SerializeUnitsOfMeasurement(options.UnitsOfMeasurement);
            }

            var result = await new MeasurePointConsumptionClient(measurePoint.Client).PutGetConsumptionAsync(
                measurePoint.Id,
                startDate, // дата начала выборки
                endDate, // дата окончания выборки
                options.DataTypesMask.DeconstructFlags(x => x != DeviceDataType.None), // типы данных, которые необходимо получить
                options.ElectricDataKind, // вид данных для ресурса Электроэнергия
                options.IncludeCalculatedRecords, // включить ли расчетные записи
                options.IncludeAbsentRecords, // включить ли пропущенные даты/интервалы
                options.WithSummary, // включить ли суммарное потребление за период
                options.ConsiderReportingDate, // включить ли отчетные месяц и дату
                options.DataUnitsRequestType,
                unitsOfMeasurementObjects).ConfigureAwait(false);


            var consumption = new MeasurePointConsumption() { PressureType = result.PressureType };

            // An archive is added only when the response contains it, so the result may hold fewer
            // collections than the flags requested.
            if (result.MonthConsumption != null)
            {
                consumption.AddInternal(CreateConsumptionRecordCollection(result.MonthConsumption.ToArray(), DeviceDataType.Month));
            }

            if (result.DayConsumption != null)
            {
                consumption.AddInternal(CreateConsumptionRecordCollection(result.DayConsumption.ToArray(), DeviceDataType.Day));
            }

            if (result.HourConsumption != null)
            {
                consumption.AddInternal(CreateConsumptionRecordCollection(result.HourConsumption.ToArray(), DeviceDataType.Hour));
            }

            if (result.CurrentConsumption != null)
            {
                consumption.AddInternal(CreateConsumptionRecordCollection(result.CurrentConsumption.ToArray(), DeviceDataType.Current));
            }

            // ToDictionary throws ArgumentException if the response lists the same category twice.
            // The dictionary is wrapped read-only before it is exposed.
            if (result.DataParametersUnit != null)
                consumption.DataParameterCategoryUnit = new ReadOnlyDictionary<DataParameterCategory, Unit>(result.DataParametersUnit.ToDictionary(key => key.DataParameterCategory, value => value.Unit));

            // Summary stays unset when the server returns none.
            if (result.Summary != null)
            {
                consumption.Summary = result.Summary;
            }

            return consumption;
        }

        /// <summary>
        /// Produces one object per entry, in enumeration order. An empty set gives an empty array,
        /// not null.
        /// </summary>
        private UnitOfMeasurementObject[] SerializeUnitsOfMeasurement(UnitsOfMeasurement unitsOfMeasurement)
        {
            var unitsOfMeasurementObjects = new List<UnitOfMeasurementObject>();
            foreach (var unit in unitsOfMeasurement)
            {
                var obj = new UnitOfMeasurementObject()
                {
                    Category = unit.Category,
                    Unit = unit.Unit
                };

                unitsOfMeasurementObjects.Add(obj);
            }

            return unitsOfMeasurementObjects.ToArray();
        }

        /// <summary>
        /// Converts one archive using the point's resource kind and wraps it in a collection tagged
        /// with that archive type.
        /// </summary>
        private MeasurePointConsumptionRecordCollection CreateConsumptionRecordCollection(MeasurePointDataConsumptionRecord[] recordList, DeviceDataType dataType)
        {
            var consumptionList = ConvertToConsumptionRecordCollection(recordList, dataType, measurePoint.ResourceKind);
            var collection = new MeasurePointConsumptionRecordCollection(dataType);
            collection.AddRange(consumptionList);
            return collection;
        }

        /// <summary>
        /// Возвращает информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка), а также данных по потреблению для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <returns>Объект, содержащий информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка) и данных по потреблению для текущей точки учета.</returns>
        /// <exception cref="ArgumentException">Переданная дата начала больше даты окончания.</exception>
        /// <exception cref="ContractException">Комбинация переданных параметров оказалась недопустимой.</exception>
        /// <exception cref="NotFoundException">Объект не был найден.</exception>
        /// <exception cref="DataMappingException">Не удалось отобразить данные в объект.</exception>
        /// <exception cref="EndpointNotFoundException">Установить соединение с сервером не удалось.</exception>
        /// <exception cref="ServerException">На сервере произошла непредвиденная ошибка.</exception>
        public MeasurePointTotalsRecordCollection GetTotals(DateTime startDate, DateTime endDate)
        {
            return GetTotalsAsync(startDate, endDate).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка), а также данных по потреблению для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <returns>Объект, содержащий информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка) и данных по потреблению для текущей точки учета.</returns>
        /// <exception cref="ArgumentException">Переданная дата начала больше даты окончания.</exception>
        /// <exception cref="ContractException">Комбинация переданных параметров оказалась недопустимой.</exception>
        /// <exception cref="NotFoundException">Объект не был найден.</exception>
        /// <exception cref="DataMappingException">Не удалось отобразить данные в объект.</exception>
        /// <exception cref="EndpointNotFoundException">Установить соединение с сервером не удалось.</exception>
        /// <exception cref="ServerException">На сервере произошла непредвиденная ошибка.</exception>
        public Task<MeasurePointTotalsRecordCollection> GetTotalsAsync(DateTime startDate, DateTime endDate)
        {
            // Reads real electric data with calculated records included. The other options keep
            // the defaults of MeasurePointGetTotalsOptions.
            return GetTotalsAsync(startDate, endDate, new MeasurePointGetTotalsOptions()
            {
                ElectricDataKind = ElectricDataKind.Real,
                IncludeCalculatedRecords = true
            });
        }

        /// <summary>
        /// Возвращает информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка), а также данных по потреблению или значений интеграторов для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="options">Параметры запроса интеграторов/потребления.</param>
        /// <returns>Объект, содержащий информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка) и данных по потреблению или значений интеграторов для текущей точки учета.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> имеет значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Переданная дата начала больше даты окончания.</exception>
        /// <exception cref="ContractException">Комбинация переданных параметров оказалась недопустимой.</exception>
        /// <exception cref="NotFoundException">Объект не был найден.</exception>
        /// <exception cref="DataMappingException">Не удалось отобразить данные в объект.</exception>
        /// <exception cref="EndpointNotFoundException">Установить соединение с сервером не удалось.</exception>
        /// <exception cref="ServerException">На сервере произошла непредвиденная ошибка.</exception>
        public MeasurePointTotalsRecordCollection GetTotals(DateTime startDate, DateTime endDate, MeasurePointGetTotalsOptions options)
        {
            return GetTotalsAsync(startDate, endDate, options).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка), а также данных по потреблению или значений интеграторов для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="options">Параметры запроса интеграторов/потребления.</param>
        /// <returns>Объект, содержащий информацию об отклонениях значений мгновенных параметров (напряжение, ток, электрическая нагрузка) и данных по потреблению или значений интеграторов для текущей точки учета.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="options"/> имеет значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Переданная дата начала больше даты окончания.</exception>
        /// <exception cref="ContractException">Комбинация переданных параметров оказалась недопустимой.</exception>
        /// <exception cref="NotFoundException">Объект не был найден.</exception>
        /// <exception cref="DataMappingException">Не удалось отобразить данные в объект.</exception>
        /// <exception cref="EndpointNotFoundException">Установить соединение с сервером не удалось.</exception>
        /// <exception cref="ServerException">На сервере произошла непредвиденная ошибка.</exception>
        public async Task<MeasurePointTotalsRecordCollection> GetTotalsAsync(DateTime startDate, DateTime endDate, MeasurePointGetTotalsOptions options)
        {
            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // формируем объект с настройками запроса
            var optionsSelect = new MeasurePointTotalsRequestSettings()
            {
                ElectricDataKind = options.ElectricDataKind, // вид данных электроэнергии
                IncludeCalculated = options.IncludeCalculatedRecords, // включить ли расчетные записи
                IncludeAbsentRecords = options.IncludeAbsentRecords, // включить отсутствующие записи
                Units = options.DataUnitsRequestType
            };

            // When no units are given, null is sent here.
            IEnumerable<UnitOfMeasurementObject> unitsOfMeasurementObjects = null;
            if (options.UnitsOfMeasurement != null)
            {
                unitsOfMeasurementObjects = SerializeUnitsOfMeasurement(options.UnitsOfMeasurement);
            }

            var result = await measurePoint.Client.GetMeasurePointTotals(measurePoint.Id.ToId(), startDate, endDate, optionsSelect, unitsOfMeasurementObjects).ConfigureAwait(false);

            var totalsList = ConvertToTotalsRecordCollection(result.Totals, measurePoint.ResourceKind);

            var collection = new MeasurePointTotalsRecordCollection();
            // Records that share a timestamp are collapsed into one. GroupBy keeps groups in order
            // of first appearance and First keeps the earliest record the server sent. For
            // example, timestamps 00:00, 00:00, 01:00 give two records, and the first 00:00 record
            // wins.
            collection.AddRange(totalsList.GroupBy(x => x.DateTime).Select(g => g.First()));

            if (result.DataParametersUnit != null)
                collection.DataParameterCategoryUnit = new ReadOnlyDictionary<DataParameterCategory, Unit>(result.DataParametersUnit.ToDictionary(key => key.DataParameterCategory, value => value.Unit));

            return collection;
        }

        /// <summary>
        /// Возвращает последнюю запись потребления для текущей точки учета.
        /// </summary>
        /// <param name="electricDataKind">Вид данных для ресурса Электроэнергия.</param>
        /// <returns><see cref="Task{TResult}"/></returns>
        public async Task<MeasurePointLastConsumptionRecord> GetLastConsumptionAsync(ElectricDataKind? electricDataKind)
        {
            var response = await new MeasurePointLastDataClient(measurePoint.Client).GetLastDataByIdAsync(measurePoint.Id, electricDataKind);
            MeasurePointLastConsumptionRecord result = null;
            // Only the first entry of LastData is read. Null is returned when the list is empty or
            // that entry has no consumption.
            if (response.LastData.Count > 0 && response.LastData.First().Consumption != null)
            {
                result = ConvertToMeasurePointLastConsumptionRecord(response.LastData.First());
            }

            return result;
        }

        /// <summary>
        /// Возвращает последнюю запись показаний интеграторов для текущей точки учета.
        /// </summary>
        /// <param name="electricDataKind">Вид данных для ресурса Электроэнергия.</param>
        /// <returns><see cref="Task{TResult}"/></returns>
        public async Task<MeasurePointLastTotalsRecord> GetLastTotalsAsync(ElectricDataKind? electricDataKind)
        {
            var response = await new MeasurePointLastDataClient(measurePoint.Client).GetLastDataByIdAsync(measurePoint.Id, electricDataKind);
            MeasurePointLastTotalsRecord result = null;
            // Only the first entry is read. Null is returned when the list is empty or that entry
            // has no totals.
            if (response.LastData.Count > 0 && response.LastData.First().Totals != null)
            {
                result = ConvertToMeasurePointLastTotalsRecord(response.LastData.First());
            }

            return result;
        }

        /// <summary>
        /// Возвращает последнюю запись потребления для текущей точки учета.
        /// </summary>
        /// <returns><see cref="Task{TResult}"/></returns>
        public Task<MeasurePointLastConsumptionRecord> GetLastConsumptionAsync()
        {
            return GetLastConsumptionAsync(null);
        }

        /// <summary>
        /// Возвращает последнюю запись показаний интеграторов для текущей точки учета.
        /// </summary>
        /// <returns><see cref="Task{TResult}"/></returns>
        public Task<MeasurePointLastTotalsRecord> GetLastTotalsAsync()
        {
            return GetLastTotalsAsync(null);
        }

        /// <summary>
        /// Возвращает данные по интегрированной мощности для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="dataKind">Вид данных по электроэнергии, значение по умолчанию - <see cref="ElectricDataKind.Real"/>.</param>
        /// <param name="averagingInterval">Интервал осреднения.</param>
        /// <returns>Коллекция записей.</returns>
        public MeasurePointElectricPowerRecordCollection GetElectricPower(DateTime startDate, DateTime endDate, ElectricDataKind dataKind = ElectricDataKind.Real, ElectricPowerAveraging averagingInterval = ElectricPowerAveraging.Default)
        {
            return GetElectricPowerAsync(startDate, endDate, dataKind, averagingInterval).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает данные по интегрированной мощности для текущей точки учета.
        /// </summary>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <param name="dataKind">Вид данных по электроэнергии, значение по умолчанию - <see cref="ElectricDataKind.Real"/>.</param>
        /// <param name="averagingInterval">Интервал осреднения.</param>
        /// <returns>Коллекция записей.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dataKind"/> задан неверно.</exception>
        public async Task<MeasurePointElectricPowerRecordCollection> GetElectricPowerAsync(DateTime startDate, DateTime endDate, ElectricDataKind dataKind = ElectricDataKind.Real, ElectricPowerAveraging averagingInterval = ElectricPowerAveraging.Default)
        {
            if (measurePoint.SystemType != SystemType.Electricity)
                throw new InvalidOperationException("Получить электрическую мощность можно только для точки учета с системой Электроснабжение.");

            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            // Only Raw and Real are accepted; any other kind throws before a request is made.
            if (dataKind != ElectricDataKind.Raw && dataKind != ElectricDataKind.Real)
                throw new ArgumentOutOfRangeException(nameof(dataKind), dataKind, "Вид данных электроэнергии задан неверно.");

            // Month and Default are accepted here, while the XML 80020 export accepts only
            // HalfHourly and Hourly.
            if (averagingInterval != ElectricPowerAveraging.Default &&
                averagingInterval != ElectricPowerAveraging.HalfHourly && averagingInterval != ElectricPowerAveraging.Hourly && averagingInterval != ElectricPowerAveraging.Month)
                throw new ArgumentOutOfRangeException(nameof(averagingInterval), averagingInterval, "Интервал осреднения задан неверно.");

            var response = await new MeasurePointElectricPowerClient(measurePoint.Client).GetElectricPowerAsync(measurePoint.Id, startDate, endDate, dataKind, averagingInterval).ConfigureAwait(false);

            var collection = new MeasurePointElectricPowerRecordCollection();

            foreach (var obj in response)
            {
                collection.Add(CreateElectricPowerRecord(obj));
            }

            return collection;
        }

        /// <summary>
        /// Добавляет или заменяет данные по электрической мощности.
        /// </summary>
        /// <param name="electricPower">Данные, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения электроэнергии.</param>
        /// <returns><see cref="Task{TResult}"/></returns>
        /// <exception cref="ArgumentNullException"><paramref name="electricPower"/> или <paramref name="options"/> имеют значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Коллекция с данными пуста.</exception>
        public Task SetElectricPowerAsync(MeasurePointElectricPowerRecordCollection electricPower, MeasurePointSetConsumptionOptions options)
        {
            if (electricPower == null)
                throw new ArgumentNullException(nameof(electricPower));

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // An empty collection is rejected before any request is made.
            if (electricPower.Count == 0)
                throw new ArgumentException("Коллекция записей с данными не может быть пустой.", nameof(electricPower));

            // Saves use twice the server's default request timeout; a default of 30 becomes 60.
            // The other save, delete and recalculation calls below double it the same way.
            return measurePoint.Client.SaveElectricPower(measurePoint.Id.ToId(), SerializePower(electricPower), options.OverwriteExistingRecords, measurePoint.Server.DefaultRequestTimeout * 2);
        }

        private static List<ElectricPowerRecordObject> SerializePower(MeasurePointElectricPowerRecordCollection electricPower)
        {
            var objectList = new List<ElectricPowerRecordObject>();
            foreach (var record in electricPower)
            {
                objectList.Add(new ElectricPowerRecordObject()
                {
                    DateTime = record.DateTime,
                    Interval = record.Interval,
                    BadValues = record.BadValues,
                    Pp = record.Pp,
                    Pn = record.Pn,
                    Qp = record.Qp,
                    Qn = record.Qn
                });
            }

            return objectList;
        }

        /// <summary>
        /// Добавляет или заменяет данные из коллекции.
        /// </summary>
        /// <param name="totals">Данные, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения интеграторов.</param>
        /// <exception cref="ArgumentNullException"><paramref name="totals"/> или <paramref name="options"/> имеют значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Коллекция с данными пуста.</exception>
        public void SetTotals(MeasurePointTotalsRecordCollection totals, MeasurePointSetTotalsOptions options)
        {
            SetTotalsAsync(totals, options).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Добавляет или заменяет данные из коллекции.
        /// </summary>
        /// <param name="totals">Данные, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения интеграторов.</param>
        /// <returns><see cref="Task{TResult}"/></returns>
        /// <exception cref="ArgumentNullException"><paramref name="totals"/> или <paramref name="options"/> имеют значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Коллекция с данными пуста или коллекция содержит запись с неправильным видом ресурса.</exception>
        public Task SetTotalsAsync(MeasurePointTotalsRecordCollection totals, MeasurePointSetTotalsOptions options)
        {
            if (totals == null)
                throw new ArgumentNullException(nameof(totals));

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            if (totals.Count == 0)
                throw new ArgumentException("Коллекция записей с данными не может быть пустой.", nameof(totals));

            foreach (var totalsobj in totals)
            {
                // Every record must have the point's resource kind. Serialization stamps the
                // point's kind on each record, so this check is what keeps mismatched records out.
                if (totalsobj.ResourceKind != measurePoint.ResourceKind)
                    throw new ArgumentException("Коллекция записей с данными содержит запись с неправильным видом ресурса.", nameof(totals));
            }

            var @params = new SaveTotalsRequestParameters()
            {
                TotalsRecordObjects = SerializeTotals(totals),
                UnitsOfMeasurement = options.UnitsOfMeasurement != null ? SerializeUnitsOfMeasurement(options.UnitsOfMeasurement) : null
            };

            return measurePoint.Client.SaveMeasurePointTotals(measurePoint.Id.ToId(), options.OverwriteExistingRecords, @params, measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Удаляет данные интеграторов.
        /// </summary>
        /// <param name="interval">Интервал дат.</param>
        public void DeleteTotals(DateTimeInterval interval)
        {
            // .Wait() reports failures wrapped in AggregateException. This call goes through
            // SyncHelper.UnwrapAggregate, while the GetAwaiter().GetResult() wrappers rethrow the
            // inner exception themselves.
            SyncHelper.UnwrapAggregate(() => DeleteTotalsAsync(interval).Wait());
        }

        /// <summary>
        /// Удаляет данные интеграторов.
        /// </summary>
        /// <param name="dateTimes">Даты удаления.</param>
        public void DeleteTotals(IEnumerable<DateTime> dateTimes)
        {
            SyncHelper.UnwrapAggregate(() => DeleteTotalsAsync(dateTimes).Wait());
        }

        /// <summary>
        /// Удаляет данные интеграторов.
        /// </summary>
        /// <param name="intervals">Интервалы дат удаления.</param>
        public void DeleteTotals(IEnumerable<DateTimeInterval> intervals)
        {
            SyncHelper.UnwrapAggregate(() => DeleteTotalsAsync(intervals).Wait());
        }

        /// <summary>
        /// Удаляет данные интеграторов.
        /// </summary>
        /// <param name="interval">Интервал дат.</param>
        public Task DeleteTotalsAsync(DateTimeInterval interval)
        {
            if (interval == null)
                throw new ArgumentNullException(nameof(interval));

            return DeleteTotalsAsync(new DateTimeInterval[] { interval });
        }

        /// <summary>
        /// Удаляет данные интеграторов.
        /// </summary>
        /// <param name="dateTimes">Даты удаления.</param>
        public Task DeleteTotalsAsync(IEnumerable<DateTime> dateTimes)
        {
            if (dateTimes == null)
                throw new ArgumentNullException(nameof(dateTimes));

            // The sequence is enumerated twice: once here and once by the loop below.
            if (!dateTimes.Any())
                ThrowHelper.ThrowEmptyValueException(nameof(dateTimes));

            var list = new List<DateTimeInterval>();
            foreach (var dt in dateTimes)
            {
                // Each date becomes a zero-length interval [dt, dt], so three dates give three
                // intervals whose bounds are equal.
                list.Add(new DateTimeInterval(dt, dt));
            }

            return DeleteTotalsAsync(list);
        }

        /// <summary>
        /// Удаляет данные интеграторов.
        /// </summary>
        /// <param name="intervals">Интервалы дат удаления.</param>
        public Task DeleteTotalsAsync(IEnumerable<DateTimeInterval> intervals)
        {
            if (intervals == null)
                throw new ArgumentNullException(nameof(intervals));

            CheckIntervalsArgument(intervals);

            return measurePoint.Client.DeleteMeasurePointTotals(measurePoint.Id.ToId(), SerializeDateTimeIntervals(intervals), measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Удаляет данные по электрической мощности.
        /// </summary>
        /// <param name="interval">Интервал дат.</param>
        public void DeleteElectricPower(DateTimeInterval interval)
        {
            SyncHelper.UnwrapAggregate(() => DeleteElectricPowerAsync(interval).Wait());
        }

        /// <summary>
        /// Удаляет данные по электрической мощности.
        /// </summary>
        /// <param name="dateTimes">Даты удаления.</param>
        public void DeleteElectricPower(IEnumerable<DateTime> dateTimes)
        {
            SyncHelper.UnwrapAggregate(() => DeleteElectricPowerAsync(dateTimes).Wait());
        }

        /// <summary>
        /// Удаляет данные по электрической мощности.
        /// </summary>
        /// <param name="intervals">Интервалы дат удаления.</param>
        public void DeleteElectricPower(IEnumerable<DateTimeInterval> intervals)
        {
            SyncHelper.UnwrapAggregate(() => DeleteElectricPowerAsync(intervals).Wait());
        }

        /// <summary>
        /// Удаляет данные по электрической мощности.
        /// </summary>
        /// <param name="interval">Интервал дат.</param>
        public Task DeleteElectricPowerAsync(DateTimeInterval interval)
        {
            if (interval == null)
                throw new ArgumentNullException(nameof(interval));

            return DeleteElectricPowerAsync(new DateTimeInterval[] { interval });
        }

        /// <summary>
        /// Удаляет данные по электрической мощности.
        /// </summary>
        /// <param name="dateTimes">Даты удаления.</param>
        public Task DeleteElectricPowerAsync(IEnumerable<DateTime> dateTimes)
        {
            if (dateTimes == null)
                throw new ArgumentNullException(nameof(dateTimes));

            if (!dateTimes.Any())
                ThrowHelper.ThrowEmptyValueException(nameof(dateTimes));

            var list = new List<DateTimeInterval>();
            foreach (var dt in dateTimes)
            {
                list.Add(new DateTimeInterval(dt, dt));
            }

            return DeleteElectricPowerAsync(list);
        }

        /// <summary>
        /// Удаляет данные по электрической мощности.
        /// </summary>
        /// <param name="intervals">Интервалы дат удаления.</param>
        public Task DeleteElectricPowerAsync(IEnumerable<DateTimeInterval> intervals)
        {
            if (intervals == null)
                throw new ArgumentNullException(nameof(intervals));

            CheckIntervalsArgument(intervals);

            return measurePoint.Client.DeleteMeasurePointElectricPower(measurePoint.Id.ToId(), SerializeDateTimeIntervals(intervals), measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Добавляет или заменяет данные из коллекции.
        /// </summary>
        /// <param name="consumption">Данные, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения потребления.</param>
        public void SetConsumption(MeasurePointConsumptionRecordCollection consumption, MeasurePointSetConsumptionOptions options)
        {
            SetConsumptionAsync(consumption, options).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Добавляет или заменяет данные из коллекции.
        /// </summary>
        /// <param name="consumption">Данные, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения потребления.</param>
        /// <returns><see cref="Task{TResult}"/></returns>
        /// <exception cref="ArgumentNullException"><paramref name="consumption"/> или <paramref name="options"/> имеют значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Коллекция с данными пуста или коллекция содержит запись с неправильным видом ресурса.</exception>
        public Task SetConsumptionAsync(MeasurePointConsumptionRecordCollection consumption, MeasurePointSetConsumptionOptions options)
        {
            if (consumption == null)
                throw new ArgumentNullException(nameof(consumption));

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // Only single archive types pass, since each test is an equality; combined flags are
            // rejected.
            if (consumption.DataType != DeviceDataType.Current && consumption.DataType != DeviceDataType.Hour && consumption.DataType != DeviceDataType.Day && consumption.DataType != DeviceDataType.Month)
                throw new ArgumentException("Тип данных должен иметь значения Current, Hour, Day или Month.", "consumption.dataType");

            // Only Raw and Real are accepted for saving, the same two kinds accepted when reading
            // electric power.
            if (options.ElectricDataKind != ElectricDataKind.Raw && options.ElectricDataKind != ElectricDataKind.Real)
                throw new ArgumentException("Вид данных по электроэнергии задан неверно.", nameof(options));

            // Only Gauge and Absolute pressure are accepted.
            if (options.PressureType != PressureType.Gauge && options.PressureType != PressureType.Absolute)
                throw new ArgumentException("Тип давления задан неверно.", nameof(options));

            if (consumption.Count == 0)
                throw new ArgumentException("Коллекция записей с данными не может быть пустой.", nameof(consumption));

            foreach (var consumptionObj in consumption)
            {
                if (consumptionObj.ResourceKind != measurePoint.ResourceKind)
                    throw new ArgumentException("Коллекция записей с данными содержит запись с неправильным видом ресурса.", nameof(consumption));
            }

            var settings = new SaveDataSettings()
            {
                ElectricDataKind = options.ElectricDataKind,
                OverwriteExisting = options.OverwriteExistingRecords
            };

            var @params = new SaveConsumptionRequestParameters()
            {
                Data = new SaveConsumptionParameters()
                {
                    Consumption = SerializeConsumptionRecordList(consumption, consumption.DataType),
                    DataType = consumption.DataType,
                    PressureType = options.PressureType,
                },
                UnitsOfMeasurement = options.UnitsOfMeasurement != null ? SerializeUnitsOfMeasurement(options.UnitsOfMeasurement) : null
            };

            return measurePoint.Client.SaveMeasurePointConsumption(measurePoint.Id.ToId(), settings, @params, measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Сохранить текущий срез (такой вид текущего архива, которое можно увидеть через канал связи или непосредственный опрос ПУ).
        /// </summary>
        /// <param name="currentConsumptionList">Коллекция данных для записи в текущий архив.</param>
        /// <param name="options">Параметры сохранения текущего архива.</param>
        public Task SaveCurrentArchive(ICollection<MeasurePointConsumptionRecord> currentConsumptionList, MeasurePointSetConsumptionOptions options)
        {
            if (currentConsumptionList == null)
                throw new ArgumentNullException(nameof(currentConsumptionList));

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            if (options.ElectricDataKind != ElectricDataKind.Raw && options.ElectricDataKind != ElectricDataKind.Real)
                throw new ArgumentException("Вид данных по электроэнергии задан неверно.", nameof(options));

            if (options.PressureType != PressureType.Gauge && options.PressureType != PressureType.Absolute)
                throw new ArgumentException("Тип давления задан неверно.", nameof(options));

            if (currentConsumptionList.Count() == 0)
                throw new ArgumentException("Коллекция записей с данными не может быть пустой.", nameof(currentConsumptionList));

            foreach (var currentConsumptionObj in currentConsumptionList)
            {
                if (currentConsumptionObj.ResourceKind != measurePoint.ResourceKind)
                    throw new ArgumentException("Коллекция записей с данными содержит запись с неправильным видом ресурса.", nameof(currentConsumptionList));
            }

            var settings = new SaveDataSettings()
            {
                ElectricDataKind = options.ElectricDataKind,
                OverwriteExisting = options.OverwriteExistingRecords
            };

            // The archive type is always Current here, whatever archive the records came from.
            var @params = new SaveConsumptionRequestParameters()
            {
                Data = new SaveConsumptionParameters()
                {
                    Consumption = SerializeConsumptionRecordList(currentConsumptionList, DeviceDataType.Current),
                    PressureType = options.PressureType,
                    DataType = DeviceDataType.Current
                },
                UnitsOfMeasurement = options.UnitsOfMeasurement != null ? SerializeUnitsOfMeasurement(options.UnitsOfMeasurement) : null
            };

            return measurePoint.Client.SaveMeasurePointCurrentArchive(measurePoint.Id.ToId(), settings, @params, measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Инициирует процесс пересчета данных на сервере.
        /// </summary>
        /// <param name="startDate">Дата начала интервала, за который необходимо произвести пересчет данных.</param>
        /// <param name="endDate">Дата конца интервала, за который необходимо произвести пересчет данных.</param>
        public Task RecalcDataAsync(DateTime startDate, DateTime endDate)
        {
            // The deleted state is checked before the dates, so a deleted point fails even for a
            // valid range.
            measurePoint.EnsureNotDeleted();

            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            return measurePoint.Client.RecalcDataMeasurePointData(measurePoint.Id.ToId(), startDate, endDate, measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Удаляет данные с потреблением.
        /// </summary>
        /// <param name="interval">Интервал дат.</param>
        /// <param name="dataType">Неделимый тип данных, который необходимо удалить; должен быть одним из DeviceDataType: Hour, Day, Month, Current.</param>
        public void DeleteConsumption(DateTimeInterval interval, DeviceDataType dataType)
        {
            SyncHelper.UnwrapAggregate(() => DeleteConsumptionAsync(interval, dataType).Wait());
        }

        /// <summary>
        /// Удаляет данные с потреблением.
        /// </summary>
        /// <param name="dateTimes">Даты удаления.</param>
        /// <param name="dataType">Неделимый тип данных, который необходимо удалить; должен быть одним из DeviceDataType: Hour, Day, Month, Current.</param>
        public void DeleteConsumption(IEnumerable<DateTime> dateTimes, DeviceDataType dataType)
        {
            SyncHelper.UnwrapAggregate(() => DeleteConsumptionAsync(dateTimes, dataType).Wait());
        }

        /// <summary>
        /// Удаляет данные с потреблением.
        /// </summary>
        /// <param name="intervals">Интервалы дат удаления.</param>
        /// <param name="dataType">Неделимый тип данных, который необходимо удалить; должен быть одним из DeviceDataType: Hour, Day, Month, Current.</param>
        public void DeleteConsumption(IEnumerable<DateTimeInterval> intervals, DeviceDataType dataType)
        {
            SyncHelper.UnwrapAggregate(() => DeleteConsumptionAsync(intervals, dataType).Wait());
        }

        /// <summary>
        /// Удаляет данные с потреблением.
        /// </summary>
        /// <param name="interval">Интервал дат.</param>
        /// <param name="dataType">Неделимый тип данных, который необходимо удалить; должен быть одним из DeviceDataType: Hour, Day, Month, Current.</param>
        public Task DeleteConsumptionAsync(DateTimeInterval interval, DeviceDataType dataType)
        {
            if (interval == null)
                throw new ArgumentNullException(nameof(interval));

            return DeleteConsumptionAsync(new DateTimeInterval[] { interval }, dataType);
        }

        /// <summary>
        /// Удаляет данные с потреблением.
        /// </summary>
        /// <param name="dateTimes">Даты удаления.</param>
        /// <param name="dataType">Неделимый тип данных, который необходимо удалить; должен быть одним из DeviceDataType: Hour, Day, Month, Current.</param>
        public Task DeleteConsumptionAsync(IEnumerable<DateTime> dateTimes, DeviceDataType dataType)
        {
            if (dateTimes == null)
                throw new ArgumentNullException(nameof(dateTimes));

            if (!dateTimes.Any())
                ThrowHelper.ThrowEmptyValueException(nameof(dateTimes));

            var list = new List<DateTimeInterval>();
            foreach (var dt in dateTimes)
            {
                list.Add(new DateTimeInterval(dt, dt));
            }

            return DeleteConsumptionAsync(list, dataType);
        }

        /// <summary>
        /// Удаляет данные с потреблением.
        /// </summary>
        /// <param name="intervals">Интервалы дат удаления.</param>
        /// <param name="dataType">Неделимый тип данных, который необходимо удалить; должен быть одним из DeviceDataType: Hour, Day, Month, Current.</param>
        public async Task DeleteConsumptionAsync(IEnumerable<DateTimeInterval> intervals, DeviceDataType dataType)
        {
            // Because this method is async, argument errors here surface through the returned
            // task. The overloads that forward to it are not async, so their own null and empty
            // checks throw at the call.
            if (intervals == null)
                throw new ArgumentNullException(nameof(intervals));

            CheckIntervalsArgument(intervals);

            if (dataType != DeviceDataType.Current && dataType != DeviceDataType.Hour && dataType != DeviceDataType.Day && dataType != DeviceDataType.Month)
                ThrowHelper.ThrowInvalidDataTypeException(dataType, nameof(dataType));

            // The doubled timeout is set on the client returned by CreateCopy rather than on
            // measurePoint.Client itself. The copy is disposed once the request completes or
            // fails.
            using (var restCopy = measurePoint.Client.CreateCopy())
            {
                // DefaultRequestTimeout is read as seconds here, so a default of 30 gives a
                // 60-second limit for the delete.
                restCopy.Timeout = TimeSpan.FromSeconds(measurePoint.Server.DefaultRequestTimeout * 2);
                await new MeasurePointConsumptionClient(restCopy).PutDeleteConsumptionAsync(measurePoint.Id, dataType, SerializeDateTimeIntervals(intervals)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Добавляет или заменяет данные из коллекций.
        /// </summary>
        /// <param name="consumption">Записи потребления, которые необходимо сохранить.</param>
        /// <param name="totals">Записи интеграторов, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения данных.</param>
        public void SetData(MeasurePointConsumptionRecordCollection consumption, MeasurePointTotalsRecordCollection totals, MeasurePointSetConsumptionOptions options)
        {
            SetDataAsync(consumption, totals, options).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Добавляет или заменяет данные из коллекций.
        /// </summary>
        /// <param name="consumption">Записи потребления, которые необходимо сохранить.</param>
        /// <param name="totals">Записи интеграторов, которые необходимо сохранить.</param>
        /// <param name="options">Параметры сохранения данных.</param>
        /// <returns><see cref="Task{TResult}"/></returns>
        /// <exception cref="ArgumentNullException"><paramref name="consumption"/>, <paramref name="totals"/> или <paramref name="options"/> имеют значение <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Коллекция с данными пуста или коллекция содержит запись с неправильным видом ресурса.</exception>
        public Task SetDataAsync(MeasurePointConsumptionRecordCollection consumption, MeasurePointTotalsRecordCollection totals, MeasurePointSetConsumptionOptions options)
        {
            if (consumption == null)
                throw new ArgumentNullException(nameof(consumption));

            if (options == null)
                throw new ArgumentNullException(nameof(options));

            if (consumption.DataType != DeviceDataType.Current && consumption.DataType != DeviceDataType.Hour && consumption.DataType != DeviceDataType.Day && consumption.DataType != DeviceDataType.Month)
                throw new ArgumentException("Тип данных должен иметь значения Current, Hour, Day или Month.", "DataType");

            if (options.ElectricDataKind != ElectricDataKind.Raw && options.ElectricDataKind != ElectricDataKind.Real)
                throw new ArgumentException("Вид данных по электроэнергии задан неверно.", nameof(options));

            if (options.PressureType != PressureType.Gauge && options.PressureType != PressureType.Absolute)
                throw new ArgumentException("Тип давления задан неверно.", nameof(options));

            if (totals == null)
                throw new ArgumentNullException(nameof(totals));

            // Either collection may be empty, but not both. An empty consumption collection is
            // still sent with its DataType.
            if (consumption.Count == 0 && totals.Count == 0)
                throw new ArgumentException("Хотя бы одна коллекция записей не должна быть пустой.", "consumption/totals");

            // The resource kind is checked only after the emptiness test, so an empty consumption
            // collection skips this loop.
            foreach (var consumptionObj in consumption)
            {
                if (consumptionObj.ResourceKind != measurePoint.ResourceKind)
                    throw new ArgumentException("Коллекция записей с потреблением содержит запись с неправильным видом ресурса.", nameof(consumption));
            }

            foreach (var totalsObj in totals)
            {
                if (totalsObj.ResourceKind != measurePoint.ResourceKind)
                    throw new ArgumentException("Коллекция записей с интеграторами содержит запись с неправильным видом ресурса.", nameof(totals));
            }

            var settings = new SaveDataSettings()
            {
                ElectricDataKind = options.ElectricDataKind,
                OverwriteExisting = options.OverwriteExistingRecords
            };

            var @params = new SaveDataRequestParams()
            {
                Consumption = new SaveConsumptionParameters()
                {
                    Consumption = SerializeConsumptionRecordList(consumption, consumption.DataType),
                    DataType = consumption.DataType,
                    PressureType = options.PressureType,
                },
                Totals = SerializeTotals(totals),
                UnitsOfMeasurement = options.UnitsOfMeasurement != null ? SerializeUnitsOfMeasurement(options.UnitsOfMeasurement) : null
            };

            return measurePoint.Client.SaveMeasurePointData(measurePoint.Id.ToId(), settings, @params, measurePoint.Server.DefaultRequestTimeout * 2);
        }

        /// <summary>
        /// Возвращает последнюю запись информации о данных потребления для текущей точки учета.
        /// </summary>
        /// <returns><see cref="Task{TResult}"/></returns>
        public Task<MeasurePointConsumptionDataInfo> GetConsumptionDataInfoAsync()
        {
            return new MeasurePointLastDataClient(measurePoint.Client).GetLastConsumptionInfoAsync(measurePoint.Id);
        }

        #region Private
        /// <summary>
        /// Checks every interval before anything is sent, so one bad interval rejects the whole
        /// request.
        /// </summary>
        private static void CheckIntervalsArgument(IEnumerable<DateTimeInterval> intervals)
        {
            foreach (var interval in intervals)
            {
                // default(DateTime) counts as an unset bound, so an interval with either end at
                // DateTime.MinValue is rejected. An empty interval sequence passes this method
                // without error.
                if (interval.StartDateTime == default(DateTime) || interval.EndDateTime == default(DateTime))
                    throw new ArgumentException("Даты начала и окончания интервала должны быть заданы.", nameof(intervals));

                // Equal start and end are allowed, which is how the single dates from the
                // IEnumerable<DateTime> overloads are expressed.
                if (interval.StartDateTime > interval.EndDateTime)
                    ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(interval.StartDateTime, interval.EndDateTime);
            }
        }

        private DateIntervalObject[] SerializeDateTimeIntervals(IEnumerable<DateTimeInterval> intervals)
        {
            // Interval order is kept, with one object per interval.
            return intervals.Select(x => new DateIntervalObject(x.StartDateTime, x.EndDateTime)).ToArray();
        }

        /// <summary>
        /// Values are filtered through DataParameterDescriptor, so only parameters stored for the
        /// point's resource kind are sent. IsCalc and IsInterpolated are not sent, and Attributes
        /// always goes out as an empty array.
        /// </summary>
        private MeasurePointDataConsumptionRecord[] SerializeConsumptionRecordList(ICollection<MeasurePointConsumptionRecord> consumptionList, DeviceDataType deviceDataType)
        {
            if (consumptionList == null)
                throw new ArgumentNullException(nameof(consumptionList));

            var objList = new List<MeasurePointDataConsumptionRecord>();
            foreach (var item in consumptionList)
            {
                // ResourceKind is stamped from the measure point, not from the item. Callers check
                // every item's kind against the point before serializing.
                var obj = new MeasurePointDataConsumptionRecord
                {
                    DateTime = item.DateTime,
                    Attributes = new ConsumptionRecordAttributes[] { },
                    ResourceKind = measurePoint.ResourceKind,
                    Values = item.Where(x => DataParameterDescriptor.Get(x.Key).IsStored(measurePoint.ResourceKind))
                                 .Select(x => new DataParameterValue { DataParameter = x.Key, Value = x.Value.Value, IsBad = x.Value.IsBad }).ToList()
                };

                objList.Add(obj);
            }

            return objList.ToArray();
        }

        private MeasurePointDataTotalsRecord[] SerializeTotals(MeasurePointTotalsRecordCollection totals)
        {
            var recordList = new List<MeasurePointDataTotalsRecord>();
            foreach (var item in totals)
            {
                var record = new MeasurePointDataTotalsRecord
                {
                    DateTime = item.DateTime,
                    Attributes = item.Attributes.DeconstructFlags((TotalsRecordAttributes x) =>
                    {
                        // None is excluded, so a record without attributes sends an empty array
                        // and a combined value sends one entry per set flag.
                        return x != TotalsRecordAttributes.None;
                    }).ToArray(),
                    ResourceKind = measurePoint.ResourceKind,
                    Values = item.Where(x =>
                            {
                                var attr = DataParameterDescriptor.Get(x.Key);
                                // Totals send only parameters that are both stored for the
                                // resource kind and additive; other values in a totals record are
                                // dropped.
                                return attr.IsStored(measurePoint.ResourceKind) && attr.IsAdditive;
                            })
                            .Select(x => new DataParameterValue { DataParameter = x.Key, Value = x.Value.Value, IsBad = x.Value.IsBad }).ToList()
                };

                recordList.Add(record);
            }

            return recordList.ToArray();
        }

        /// <summary>
        /// Adds an empty placeholder record, flagged IsEmpty, for every missing slot from startDate
        /// up to and including endDate.
        /// </summary>
        private void GenerateAbsentConsumptionRecords(List<MeasurePointConsumptionRecord> consumption, DeviceDataType dataType, DeviceDataType dataTypeMask, DateTime startDate, DateTime endDate)
        {
            // Gaps are filled only when the mask contains Hour, Day or Month. This return also
            // means CalcNextDateTime never reaches its throwing branch for Current data when
            // called from the loop below.
            if (!dataTypeMask.HasFlag(DeviceDataType.Hour) && !dataTypeMask.HasFlag(DeviceDataType.Day) && !dataTypeMask.HasFlag(DeviceDataType.Month))
                return;

            var date = startDate;
            // The first slot is aligned down to the start of its period so generated timestamps
            // fall on period boundaries. For example, a start at 14:25 on the 17th becomes 00:00
            // on the 1st for Month, 00:00 on the 17th for Day and 14:00 for Hour. Current keeps
            // the start unchanged.
            if (dataType == DeviceDataType.Month)
                date = new DateTime(startDate.Year, startDate.Month, 1);
            else if (dataType == DeviceDataType.Day)
                date = startDate.Date;
            else if (dataType == DeviceDataType.Hour)
                date = new DateTime(startDate.Year, startDate.Month, startDate.Day, startDate.Hour, 0, 0);
            else if (dataType == DeviceDataType.Current)
                date = startDate;

            // The set holds the timestamps already present, so only missing slots get
            // placeholders. Added timestamps go into the set as well. Records are appended, so the
            // list is not in time order afterwards.
            HashSet<DateTime> hs = new HashSet<DateTime>(consumption.Select(x => x.DateTime));
            // For Current data the step size comes from the mask, with hour taking precedence over
            // day and day over month. A Current series with Hour|Month in the mask is therefore
            // filled hourly. If dataType is none of the four types, the first step throws.
            for (; date <= endDate; date = CalcNextDateTime(date, dataType, dataTypeMask))
            {
                if (!hs.Contains(date))
                {
                    var obj = NewConsumptionRecord(date);
                    obj.IsEmpty = true;
                    consumption.Add(obj);
                    hs.Add(date);
                }
            }
        }

        private void GenerateAbsentTotalsRecords(List<MeasurePointTotalsRecord> totalsList, DateTime startDate, DateTime endDate)
        {
            // Totals gaps are filled day by day, from midnight of the start day up to and
            // including the end day. The do/while checks at least one day even when the start day
            // is after the end day. Placeholders are appended at the end of the list.
            var date = startDate.Date;
            HashSet<DateTime> hs = new HashSet<DateTime>(totalsList.Select(x => x.DateTime));
            do
            {
                if (!hs.Contains(date))
                {
                    var obj = NewTotalsRecord(date);
                    obj.IsEmpty = true;
                    totalsList.Add(obj);
                }

                date = date.AddDays(1);
            } while (date <= endDate.Date);
        }

        /// <summary>
        /// Returns the slot after currentDate: one hour, day or month later for those archives.
        /// Current data steps by the finest periodic type in the mask and throws when the mask
        /// holds none of them.
        /// </summary>
        private static DateTime CalcNextDateTime(DateTime currentDate, DeviceDataType dataType, DeviceDataType dataTypeMask)
        {
            switch (dataType)
            {
                case DeviceDataType.Current:
                    if (dataTypeMask.HasFlag(DeviceDataType.Hour))
                        return currentDate.AddHours(1);
                    else if (dataTypeMask.HasFlag(DeviceDataType.Day))
                        return currentDate.AddDays(1);
                    else if (dataTypeMask.HasFlag(DeviceDataType.Month))
                        return currentDate.AddMonths(1);
                    else
                        throw new ArgumentOutOfRangeException(nameof(dataTypeMask), dataTypeMask, "Для текущих данных не может быть вычислена следующая метка времени.");
                case DeviceDataType.Hour:
                    return currentDate.AddHours(1);
                case DeviceDataType.Day:
                    return currentDate.AddDays(1);
                case DeviceDataType.Month:
                    // AddMonths clamps to the last day of a shorter month. Stepping from day 31
                    // gives day 30 in a 30-day month, and every later step keeps day 30.
                    // Month-aligned starts at day 1 never hit this.
                    return currentDate.AddMonths(1);
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataType), dataType, "Тип данных не поддерживается.");
            }
        }

        /// <summary>
        /// Создает новый пустой экземпляр класса, производного от <see cref="MeasurePointConsumptionRecord"/>.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        /// <returns>Новая запись данных потребления соответствующего ресурса.</returns>
        public MeasurePointConsumptionRecord NewConsumptionRecord(DateTime dateTime)
        {
            // The record class follows SystemType, whereas the conversions use ResourceKind.
            // Anything other than Electricity or Gas gets a water record.
            if (measurePoint.SystemType == SystemType.Electricity)
            {
                return new MeasurePointConsumptionRecordElectricity(dateTime);
            }
            else if (measurePoint.SystemType == SystemType.Gas)
            {
                return new MeasurePointConsumptionRecordGas(dateTime);
            }
            else
            { // Вода
                return new MeasurePointConsumptionRecordWater(dateTime);
            }
        }

        /// <summary>
        /// Создает новый пустой экземпляр класса, производного от <see cref="MeasurePointTotalsRecord"/>.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        /// <returns>Новая запись показаний интеграторов соответствующего ресурса.</returns>
        public MeasurePointTotalsRecord NewTotalsRecord(DateTime dateTime)
        {
            // As in NewConsumptionRecord, anything other than Electricity or Gas gets a water
            // totals record.
            if (measurePoint.SystemType == SystemType.Electricity)
            {
                return new MeasurePointTotalsRecordElectricity(dateTime);
            }
            else if (measurePoint.SystemType == SystemType.Gas)
            {
                return new MeasurePointTotalsRecordGas(dateTime);
            }
            else
            { // Вода
                return new MeasurePointTotalsRecordWater(dateTime);
            }
        }

        #region Конвертация в объекты
        internal static MeasurePointLastConsumptionRecord ConvertToMeasurePointLastConsumptionRecord(MeasurePointLastData obj)
        {
            var record = new MeasurePointLastConsumptionRecord(obj.Consumption.DateTime, obj.MeasurePointId, obj.Consumption.DataType, obj.ResourceKind);
            foreach (var pv in obj.Consumption.Values)
            {
                // Interpolated and reset flags are forced to false for the last consumption
                // record.
                record.SetValueEx(pv.DataParameter, pv.Value, pv.IsBad, pv.IsCalc, false, false);
            }

            return record;
        }

        internal static MeasurePointLastTotalsRecord ConvertToMeasurePointLastTotalsRecord(MeasurePointLastData obj)
        {
            // Returns null rather than throwing when the entry carries no totals.
            if (obj.Totals == null)
                return null;

            var lastTotalsObj = new MeasurePointLastTotalsRecord(obj.Totals.DateTime, obj.MeasurePointId);
            foreach (var param in obj.Totals.Values)
            {
                lastTotalsObj.SetValueEx(param.DataParameter, param.Value, param.IsBad, param.IsCalc, false, false);
            }

            return lastTotalsObj;
        }

        internal static List<MeasurePointConsumptionRecord> ConvertToConsumptionRecordCollection(ICollection<MeasurePointDataConsumptionRecord> recordList, DeviceDataType dataType, ResourceKind resourceKind)
        {
            if (recordList == null)
                throw new ArgumentNullException(nameof(recordList));

            // Capacity is taken from the input count. The output keeps input order, with one
            // record per input record.
            var requiredRecordList = new List<MeasurePointConsumptionRecord>(recordList.Count);
            foreach (var record in recordList)
            {
                MeasurePointConsumptionRecord currentRecord;
                // The record class follows the resourceKind argument, not a kind stored on each
                // record.
                switch (resourceKind)
                {
                    case ResourceKind.Water:
                        currentRecord = ConvertToWaterConsumptionRecord(record);
                        break;
                    case ResourceKind.Gas:
                        currentRecord = ConvertToGasConsumptionRecord(record);
                        break;
                    case ResourceKind.Electricity:
                        // Only electricity splits by data type: Current records become currents
                        // records and every other archive becomes a consumption record. Water and
                        // gas use one record class for all archives.
                        if (dataType == DeviceDataType.Current)
                            currentRecord = ConvertToElectricCurrentsRecord(record);
                        else
                            currentRecord = ConvertToElectricConsumptionRecord(record);
                        break;
                    default:
                        throw new InvalidEnumArgumentException();
                }

                // Values are set after the record class is chosen, carrying over the bad,
                // calculated and interpolated flags from the server.
                foreach (var param in record.Values)
                {
                    currentRecord.SetValueEx(param.DataParameter, param.Value, param.IsBad, param.IsCalc, param.IsInterpolated, false);
                }

                requiredRecordList.Add(currentRecord);
            }

            return requiredRecordList;
        }

        private static MeasurePointConsumptionRecordWater ConvertToWaterConsumptionRecord(MeasurePointDataConsumptionRecord obj)
        {
            return new MeasurePointConsumptionRecordWater(obj.DateTime) { Attributes = obj.Attributes.ConstructFlags() };
        }

        private static MeasurePointConsumptionRecordGas ConvertToGasConsumptionRecord(MeasurePointDataConsumptionRecord obj)
        {
            return new MeasurePointConsumptionRecordGas(obj.DateTime) { Attributes = obj.Attributes.ConstructFlags() };
        }

        private static MeasurePointConsumptionRecordElectricity ConvertToElectricConsumptionRecord(MeasurePointDataConsumptionRecord obj)
        {
            return new MeasurePointConsumptionRecordElectricity(obj.DateTime) { Attributes = obj.Attributes.ConstructFlags() };
        }

        private static MeasurePointCurrentRecordElectricity ConvertToElectricCurrentsRecord(MeasurePointDataConsumptionRecord obj)
        {
            return new MeasurePointCurrentRecordElectricity(obj.DateTime) { Attributes = obj.Attributes.ConstructFlags() };
        }

        internal static List<MeasurePointTotalsRecord> ConvertToTotalsRecordCollection(List<MeasurePointDataTotalsRecord> recordList, ResourceKind resourceKind)
        {
            if (recordList == null)
                throw new ArgumentNullException(nameof(recordList));

            var requiredRecordList = new List<MeasurePointTotalsRecord>();
            foreach (var record in recordList)
            {
                MeasurePointTotalsRecord currentRecord;

                switch (resourceKind)
                {
                    case ResourceKind.Water:
                        currentRecord = new MeasurePointTotalsRecordWater(record.DateTime);
                        break;
                    case ResourceKind.Gas:
                        currentRecord = new MeasurePointTotalsRecordGas(record.DateTime);
                        break;
                    case ResourceKind.Electricity:
                        currentRecord = new MeasurePointTotalsRecordElectricity(record.DateTime);
                        break;
                    default:
                        throw new InvalidEnumArgumentException();
                }

                foreach (var param in record.Values)
                {
                    // Totals are the only records here that keep the reset flag from the server.
                    currentRecord.SetValueEx(param.DataParameter, param.Value, param.IsBad, param.IsCalc, param.IsInterpolated, param.IsReset);
                }

                currentRecord.Attributes = record.Attributes.ConstructFlags();

                requiredRecordList.Add(currentRecord);
            }

            return requiredRecordList;
        }

        private static MeasurePointElectricPowerRecord CreateElectricPowerRecord(ElectricPowerRecordObject obj)
        {
            var record = new MeasurePointElectricPowerRecord(obj.DateTime);
            // Interval is copied as is; the values below are added only when present.
            record.Interval = obj.Interval;

            // Only values present in the response are set. Each value's bad flag comes from its
            // own bit in BadValues, and the calculated, interpolated and reset flags are false.
            if (obj.Pp.HasValue)
                record.SetValueEx(DataParameter.PowerProfile_Pp, obj.Pp.Value, obj.BadValues.HasFlag(ElectricPowerRecordValues.Pp), false, false, false);

            if (obj.Pn.HasValue)
                record.SetValueEx(DataParameter.PowerProfile_Pn, obj.Pn.Value, obj.BadValues.HasFlag(ElectricPowerRecordValues.Pn), false, false, false);

            if (obj.Qp.HasValue)
                record.SetValueEx(DataParameter.PowerProfile_Qp, obj.Qp.Value, obj.BadValues.HasFlag(ElectricPowerRecordValues.Qp), false, false, false);

            if (obj.Qn.HasValue)
                record.SetValueEx(DataParameter.PowerProfile_Qn, obj.Qn.Value, obj.BadValues.HasFlag(ElectricPowerRecordValues.Qn), false, false, false);

            return record;
        }
        #endregion

        /// <summary>
        /// Получает ошибки показаний ПУ по точке учета для указанных видов архива за указанный период времени.
        /// </summary>
        /// <param name="dataTypes">Типы архивов, которые необходимо искать.</param>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <returns>Объект, содержащий ошибки показаний.</returns>
        public MeasurePointDeviceErrors GetDeviceErrors(DeviceDataType dataTypes, DateTime startDate, DateTime endDate)
        {
            // .Result wraps failures in AggregateException in the same way as .Wait(), and the
            // call goes through SyncHelper.UnwrapAggregate like the delete wrappers.
            return SyncHelper.UnwrapAggregate(() => GetDeviceErrorsAsync(dataTypes, startDate, endDate).Result);
        }

        /// <summary>
        /// Получает ошибки показаний ПУ по точке учета для указанных видов архива за указанный период времени.
        /// </summary>
        /// <param name="dataTypes">Типы архивов, которые необходимо искать.</param>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <returns><see cref="Task{TResult}"/>.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dataTypes"/> имеет запрещенное значение.</exception>
        /// <exception cref="ArgumentException">Переданная дата начала больше даты окончания.</exception>
        /// <exception cref="ContractException">Комбинация переданных параметров оказалась недопустимой.</exception>
        /// <exception cref="NotFoundException">Объект не был найден.</exception>
        /// <exception cref="DataMappingException">Не удалось отобразить данные в объект.</exception>
        /// <exception cref="EndpointNotFoundException">Установить соединение с сервером не удалось.</exception>
        /// <exception cref="PermissionException">У пользователя недостаточно прав для выполнения требуемой операции.</exception>
        /// <exception cref="UnauthorizedException">Пользователь не авторизован на сервере.</exception>
        /// <exception cref="ServerException">На сервере произошла непредвиденная ошибка.</exception>
        public async Task<MeasurePointDeviceErrors> GetDeviceErrorsAsync(DeviceDataType dataTypes, DateTime startDate, DateTime endDate)
        {
            if (dataTypes == DeviceDataType.None)
                throw new ArgumentOutOfRangeException(nameof(dataTypes), dataTypes, "Типы данных должны быть заданы.");

            // Any bit outside Hour, Day and Month is rejected, so Hour|Day passes while
            // Hour|Current or Current alone throws. None is caught separately above, because this
            // mask test by itself would let it through.
            if ((dataTypes & ~(DeviceDataType.Hour | DeviceDataType.Day | DeviceDataType.Month)) != 0)
                throw new ArgumentOutOfRangeException(nameof(dataTypes), dataTypes, "Типы данных заданы неверно.");

            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            var response = await new MeasurePointDeviceErrorsClient(measurePoint.Client).GetMeasurePointErrorsAsync(measurePoint.Id, startDate, endDate, dataTypes.DeconstructFlags(x => x != DeviceDataType.None)).ConfigureAwait(false);

            Rallatro.Models.Data.MeasurePointDeviceErrorRecord[] monthRecords = null;
            Rallatro.Models.Data.MeasurePointDeviceErrorRecord[] dayRecords = null;
            Rallatro.Models.Data.MeasurePointDeviceErrorRecord[] hourRecords = null;

            if (response.MonthArchive != null)
            {
                monthRecords = MeasurePointDeviceErrorRecordArray(response.MonthArchive);
            }

            if (response.DayArchive != null)
            {
                dayRecords = MeasurePointDeviceErrorRecordArray(response.DayArchive);
            }

            if (response.HourArchive != null)
            {
                hourRecords = MeasurePointDeviceErrorRecordArray(response.HourArchive);
            }

            // Archives absent from the response stay null in the result rather than becoming empty
            // arrays.
            return new MeasurePointDeviceErrors(monthRecords, dayRecords, hourRecords);

        }

        private Rallatro.Models.Data.MeasurePointDeviceErrorRecord[] MeasurePointDeviceErrorRecordArray(Models.Data.MeasurePointDeviceErrorRecord[] objArray)
        {
            if (objArray == null)
                throw new ArgumentNullException(nameof(objArray));

            var rv = new Rallatro.Models.Data.MeasurePointDeviceErrorRecord[objArray.Length];
            for (int i = 0; i < objArray.Length; i++)
            {
                // A missing GeneralEventType becomes the default value of its type. The other
                // fields are copied unchanged, and the result keeps the length and order of the
                // input.
                rv[i] = new Rallatro.Models.Data.MeasurePointDeviceErrorRecord {
                    ArchiveType = objArray[i].ArchiveType,
                    ChannelNumber = objArray[i].ChannelNumber,
                    DateTime = objArray[i].DateTime,
                    EventCode = objArray[i].EventCode,
                    Description = objArray[i].Description,
                    Duration = objArray[i].Duration,
                    GeneralEventType = objArray[i].GeneralEventType.GetValueOrDefault()
                    };
            }

            return rv;
        }

        /// <summary>
        /// Получает коды статуса для указанных архивов, каналов или точек учета.. 
        /// </summary>
        /// <param name="dataTypes">Неделимый тип искомых архивов.</param>
        /// <param name="startDate">Дата начала выборки.</param>
        /// <param name="endDate">Дата окончания выборки.</param>
        /// <returns><see cref="Task{TResult}"/>.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dataTypes"/> имеет запрещенное значение.</exception>
        /// <exception cref="ArgumentException">Переданная дата начала больше даты окончания.</exception>
        /// <exception cref="ContractException">Комбинация переданных параметров оказалась недопустимой.</exception>
        /// <exception cref="NotFoundException">Объект не был найден.</exception>
        /// <exception cref="DataMappingException">Не удалось отобразить данные в объект.</exception>
        /// <exception cref="EndpointNotFoundException">Установить соединение с сервером не удалось.</exception>
        /// <exception cref="PermissionException">У пользователя недостаточно прав для выполнения требуемой операции.</exception>
        /// <exception cref="UnauthorizedException">Пользователь не авторизован на сервере.</exception>
        /// <exception cref="ServerException">На сервере произошла непредвиденная ошибка.</exception>
        public async Task<MeasurePointDataStatus> GetDataStatusAsync(DeviceDataType dataTypes, DateTime startDate, DateTime endDate)
        {
            if (dataTypes == DeviceDataType.None)
                throw new ArgumentOutOfRangeException(nameof(dataTypes), dataTypes, "Типы данных должны быть заданы.");

            // This is the same mask rule as for device errors: only combinations of Hour, Day and
            // Month pass, and None is rejected separately.
            if ((dataTypes & ~(DeviceDataType.Hour | DeviceDataType.Day | DeviceDataType.Month)) != 0)
                throw new ArgumentOutOfRangeException(nameof(dataTypes), dataTypes, "Типы данных заданы неверно.");

            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            // The mask goes to this client whole, while the device error request splits it into
            // single flags with DeconstructFlags.
            var response = await new DataStatusClient(measurePoint.Client).GetByMeasurePointAsync(measurePoint.Id, startDate, endDate, dataTypes).ConfigureAwait(false);

            MeasurePointDataStatusRecord[] monthRecords = null;
            MeasurePointDataStatusRecord[] dayRecords = null;
            MeasurePointDataStatusRecord[] hourRecords = null;

            if (response.MonthDataStatus != null)
            {
                monthRecords = ConvertToMeasurePointDataStatusRecordArray(response.MonthDataStatus);
            }

            if (response.DayDataStatus != null)
            {
                dayRecords = ConvertToMeasurePointDataStatusRecordArray(response.DayDataStatus);
            }

            if (response.HourDataStatus != null)
            {
                hourRecords = ConvertToMeasurePointDataStatusRecordArray(response.HourDataStatus);
            }

            // As with device errors, archives absent from the response stay null.
            return new MeasurePointDataStatus(monthRecords, dayRecords, hourRecords);
        }

        /// <summary>
        /// Callers only pass arrays they have already checked for null.
        /// </summary>
        private MeasurePointDataStatusRecord[] ConvertToMeasurePointDataStatusRecordArray(DataStatusPeriodRecord[] objArray)
        {
            if (objArray == null)
                throw new ArgumentNullException(nameof(objArray));

            var rv = new MeasurePointDataStatusRecord[objArray.Length];
            for (int i = 0; i < objArray.Length; i++)
            {
                // One status record per input record, in the same order.
                rv[i] = new MeasurePointDataStatusRecord(
                    objArray[i].DataType,
                    objArray[i].StartDate,
                    objArray[i].EndDate,
                    objArray[i].DataStatus);
            }

            return rv;
        }
        #endregion
    }
}
