/*
 * Wraps two PUT endpoints under Data/MeasurePoints/{id}/Consumption, both built with the base
 * Route and PutJsonAsync helpers and holding no state of their own. Reading sends every filter in
 * a JSON body, while deletion puts the data type in the route and sends only the intervals as the
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Models;
using Rallatro.Models.Analysis;
using Rallatro.Models.Analysis.Nodes.ContractAnalysis;
using Rallatro.Models.Diagrams;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Клиент REST API для работы с потреблением точек учета.
    /// </summary>
    public class MeasurePointConsumptionClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public MeasurePointConsumptionClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает потребление точки учета за период.
        /// </summary>
        public Task<GetMeasurePointConsumptionResponse> PutGetConsumptionAsync(int measurePointId, DateTime startDate, DateTime endDate, IEnumerable<DeviceDataType> dataTypes, ElectricDataKind? electricDataKind, bool? includeCalculatedRecords, bool? includeAbsentRecords, bool? withSummary, bool? considerReportingDate, MeasurePointDataUnitsRequestType? dataUnitsRequestType, IEnumerable<UnitOfMeasurementObject> unitsOfMeasurement)
        {
            // Options travel in the body, not the query string, and the anonymous object's
            // property names determine the JSON field names, so renaming one changes what the
            // server receives. Null sequences stay null because of ?.ToArray(); non-null ones are
            // copied into arrays before sending.
            return PutJsonAsync<GetMeasurePointConsumptionResponse>(Route("Data/MeasurePoints").AddRoute(measurePointId).AddRoute("Consumption").AddRoute("Get"), new { StartDate = startDate, EndDate = endDate, DataTypes = dataTypes?.ToArray(), ElectricDataKind = electricDataKind, IncludeCalculatedRecords = includeCalculatedRecords, IncludeAbsentRecords = includeAbsentRecords, WithSummary = withSummary, ConsiderReportingDate = considerReportingDate, DataUnitsRequestType = dataUnitsRequestType, UnitsOfMeasurement = unitsOfMeasurement?.ToArray() });
        }

        /// <summary>
        /// Удаляет потребление точки учета за интервалы.
        /// </summary>
        public Task PutDeleteConsumptionAsync(int measurePointId, DeviceDataType dataType, IEnumerable<DateIntervalObject> intervals)
        {
            // The data type is a route segment, so each call deletes one type; a null intervals
            // sequence goes out as a null body, not an empty array.
            return PutJsonAsync(Route("Data/MeasurePoints").AddRoute(measurePointId).AddRoute("Consumption").AddRoute("Delete").AddRoute(dataType), intervals?.ToArray());
        }
    }
}
