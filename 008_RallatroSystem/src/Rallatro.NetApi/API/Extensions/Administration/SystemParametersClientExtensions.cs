/*
 * Extension methods on RestClient that read system parameter data from the server's
 * Admin/SystemParameters routes. Each method builds a route with ApiRouteBuilder.CreateDefault,
 * turns it into a string and issues a GET whose response becomes the typed task result. Nothing is
 * cached or shared between calls, so each call makes its own request.
 */
using System.Threading.Tasks;
using Rallatro.Http.Administration;
using Rallatro.Http;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Administration
{
    public static class SystemParametersExtensions
    {
        public static Task<DiagMeasurePointDefaultParams> GetMeasurePointDiagDefaults(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault("Admin/SystemParameters/MeasurePointDiagDefaults");
            return client.GetAsync<DiagMeasurePointDefaultParams>(route.ToString());
        }

        public static Task<SystemParametersDefaultDisplayUnits> GetDefaultDisplayUnits(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault("Admin/SystemParameters/DefaultDisplayUnits");
            return client.GetAsync<SystemParametersDefaultDisplayUnits>(route.ToString());
        }

        public static Task<SystemParametersContainer> GetSystemParameters(this RestClient client)
        {
            var route = ApiRouteBuilder.CreateDefault("Admin/SystemParameters");
            return client.GetAsync<SystemParametersContainer>(route.ToString());
        }
    }
}
