/*
 * Sends an export request as a PUT to Data/Export/Xml80020, with the date interval in the query
 * string, and returns only the file bytes from the response.
 */
using Rallatro.Interop;
using System;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
    internal static class ExportExtensions
    {
        public async static Task<byte[]> ExportDataXml80020(this RestClient client, DateTime start, DateTime end, ExportToXml80020RequestParameters request)
        {
            var path = ApiRouteBuilder.CreateDefault("Data/Export/Xml80020")
               .AddDateInterval(start, end);

            // ConfigureAwait(false) means the code after the await does not need to resume on the
            // caller's synchronization context.
            var response = await client.PutAsync<ExportDataResponseParameters>(path.ToString(), request).ConfigureAwait(false);

            return response.FileData;
        }
    }
}
