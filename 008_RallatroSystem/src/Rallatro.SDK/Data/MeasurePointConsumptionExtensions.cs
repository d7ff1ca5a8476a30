/*
 * Saves consumption records for a measure point with a PUT, either to
 * Data/MeasurePoints/{id}/Consumption or to that path plus CurrentArchive. Both methods pass
 * ElectricDataKind and OverwriteExisting from settings as query parameters, and both reject a null
 * body. Both take an optional timeout in seconds.
 */
using Rallatro.Data;
using Rallatro.Interop;
using System;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
    public static class MeasurePointConsumptionExtensions
    {
        static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Data/MeasurePoints");

        public static Task SaveMeasurePointConsumption(this RestClient client, EntityIdentifier id, SaveDataSettings settings, SaveConsumptionRequestParameters requestParameters, int? timeout = null)
        {
            // requestParameters is checked before any path is built; settings is read without a
            // check.
            if (requestParameters is null) throw new System.ArgumentNullException(nameof(requestParameters));

            var path = BaseRoute
                .AddRoute<EntityIdentifier>(id)
                .AddRoute("Consumption")
                .AddParameter("ElectricDataKind", settings.ElectricDataKind)
                .AddParameter("OverwriteExisting", settings.OverwriteExisting);

            // For example, a timeout of 30 sends TimeSpan.FromSeconds(30). Null calls the PutAsync
            // overload without a timeout argument.
            if (timeout.HasValue)
                return client.PutAsync(path.ToString(), requestParameters, TimeSpan.FromSeconds(timeout.Value));
            else
                return client.PutAsync(path.ToString(), requestParameters);
        }

        /// <summary>
        /// Identical to SaveMeasurePointConsumption except for the extra CurrentArchive segment, so
        /// a change to the query parameters belongs in both.
        /// </summary>
        public static Task SaveMeasurePointCurrentArchive(this RestClient client, EntityIdentifier id, SaveDataSettings settings, SaveConsumptionRequestParameters requestParameters, int? timeout = null)
        {
            if (requestParameters is null) throw new System.ArgumentNullException(nameof(requestParameters));

            var path = BaseRoute
                .AddRoute<EntityIdentifier>(id)
                .AddRoute("Consumption")
                .AddRoute("CurrentArchive")
                .AddParameter("ElectricDataKind", settings.ElectricDataKind)
                .AddParameter("OverwriteExisting", settings.OverwriteExisting);

            if (timeout.HasValue)
                return client.PutAsync(path.ToString(), requestParameters, TimeSpan.FromSeconds(timeout.Value));
            else
                return client.PutAsync(path.ToString(), requestParameters);
        }
    }
}
