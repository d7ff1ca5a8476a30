/*
 * Reads and writes counter totals under Data/Counters/{id}/totals. The read adds start and end as
 * route segments; the write sends a PUT with a request body, which must not be null.
 */
using Rallatro;
using Rallatro.Interop;
using System;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
    public static class CounterTotalsExtensions
    {
        static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Data/Counters");

        /// <summary>
        /// Builds Data/Counters/{id.Value}/totals/{start}/{end}, with the dates in whatever form
        /// AddRoute gives DateTime.
        /// </summary>
        public static Task<GetCounterTotalsResponseParameters> GetCounterTotals(this RestClient client, EntityIdentifier id, DateTime start, DateTime end)
        {
            var path = BaseRoute
                .AddRoute(id.Value)
                .AddRoute("totals")
                .AddRoute(start)
                .AddRoute(end);

            return client.GetAsync<GetCounterTotalsResponseParameters>(path.ToString());
        }

        public static Task SetCounterTotals(this RestClient client, EntityIdentifier id, SetCounterTotalsRequestParameters requestParameters)
        {
            // A null requestParameters throws ArgumentNullException before any request is sent.
            if (requestParameters is null) throw new System.ArgumentNullException(nameof(requestParameters));

            var path = BaseRoute
                .AddRoute(id.Value)
                .AddRoute("totals");

            return client.PutAsync(path.ToString(), requestParameters);
        }
    }
}
