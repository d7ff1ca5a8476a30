/*
 * Saves data for one measure point with a PUT to Data/MeasurePoints/{id}, passing ElectricDataKind
 * and OverwriteExisting as query parameters. A null body is rejected, and an optional timeout in
 * seconds is passed to the client as a TimeSpan.
 */
using Rallatro.Data;
using Rallatro.Interop;
using System;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
    public static class MeasurePointDataExtensions
    {
        static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Data/MeasurePoints");

        public static Task SaveMeasurePointData(this RestClient client, EntityIdentifier id, SaveDataSettings settings, SaveDataRequestParams requestParameters, int? timeout = null)
        {
            if (requestParameters is null) throw new System.ArgumentNullException(nameof(requestParameters));

            // No segment follows the id, unlike the Totals and Consumption saves that share this
            // base route.
            var path = BaseRoute
                .AddRoute<EntityIdentifier>(id)
                .AddParameter("ElectricDataKind", settings.ElectricDataKind)
                .AddParameter("OverwriteExisting", settings.OverwriteExisting);

            // Null timeout uses the PutAsync overload without a timeout argument; otherwise the
            // value is read as seconds.
            if (timeout.HasValue)
                return client.PutAsync(path.ToString(), requestParameters, TimeSpan.FromSeconds(timeout.Value));
            else
                return client.PutAsync(path.ToString(), requestParameters);
        }        
    }
}
