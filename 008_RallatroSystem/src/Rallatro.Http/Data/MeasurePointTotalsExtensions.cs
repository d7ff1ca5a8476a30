/*
 * Reads, deletes and saves measure-point totals below Data/MeasurePoints/{id}/Totals. Every
 * request here is a PUT: the read carries its unit list as the body, and the delete and save carry
 * their data as the body. The delete and save accept an optional timeout in seconds and, when it
 * is given, turn it into a TimeSpan for the client.
 */
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
    public static class MeasurePointTotalsExtensions
    {
        /// <summary>
        /// Used by the delete and save methods; GetMeasurePointTotals builds its own path by
        /// interpolation instead.
        /// </summary>
        static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Data/MeasurePoints");

        public static Task<GetMeasurePointTotalsResponse> GetMeasurePointTotals(
            this RestClient client,
            EntityIdentifier id,
            DateTime start, 
            DateTime end, 
            MeasurePointTotalsRequestSettings settings, 
            IEnumerable<UnitOfMeasurementObject> units = null)
        {
            // The route ends in Totals/Get, and the read is sent as a PUT so the units collection
            // can travel as the body.
            var path = ApiRouteBuilder.CreateDefault($"Data/MeasurePoints/{id}/Totals/Get");
            // The date interval, then ElectricDataKind, IncludeCalculated, IncludeAbsentRecords
            // and Units from settings, go into the query string.
            path.AddDateInterval(start, end);
            path.AddParameter("ElectricDataKind", settings.ElectricDataKind);
            path.AddParameter("IncludeCalculated", settings.IncludeCalculated);
            path.AddParameter("IncludeAbsentRecords", settings.IncludeAbsentRecords);
            path.AddParameter("Units", settings.Units);

            // A null units argument becomes an empty sequence, so the body is an empty collection
            // rather than null.
            if (units == null)
            {
                units = Enumerable.Empty<UnitOfMeasurementObject>();
            }

            return client.PutAsync<GetMeasurePointTotalsResponse>(path.ToString(), units);
        }

        public static Task DeleteMeasurePointTotals(this RestClient client, EntityIdentifier id, DateIntervalObject[] dateIntervals, int? timeout = null)
        {
            // A null dateIntervals throws ArgumentNullException before any path is built or any
            // request is sent.
            if (dateIntervals is null) throw new System.ArgumentNullException(nameof(dateIntervals));

            var path = BaseRoute
                .AddRoute<EntityIdentifier>(id)
                .AddRoute("Totals")
                .AddRoute("Delete");

            // timeout is a count of seconds; for example, 120 becomes TimeSpan.FromSeconds(120),
            // which is two minutes. Null uses the PutAsync overload without a timeout argument.
            if (timeout.HasValue)
                return client.PutAsync(path.ToString(), dateIntervals, TimeSpan.FromSeconds(timeout.Value));
            else
                return client.PutAsync(path.ToString(), dateIntervals);
        }

        /// <summary>
        /// overwriteExisting goes into the query string and requestParameters is the body. A null
        /// body is rejected before the request is made.
        /// </summary>
        public static Task SaveMeasurePointTotals(this RestClient client, EntityIdentifier id, bool overwriteExisting, SaveTotalsRequestParameters requestParameters, int? timeout = null)
        {
            if (requestParameters is null) throw new System.ArgumentNullException(nameof(requestParameters));

            var path = BaseRoute
                .AddRoute<EntityIdentifier>(id)
                .AddRoute("Totals")
                .AddParameter("overwriteExisting", overwriteExisting);

            if (timeout.HasValue)
                return client.PutAsync(path.ToString(), requestParameters, TimeSpan.FromSeconds(timeout.Value));
            else
                return client.PutAsync(path.ToString(), requestParameters);
        }
    }
}
