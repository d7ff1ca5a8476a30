/*
 * Wraps the inventory custom-attribute endpoints as RestClient extension methods. Each method
 * starts from a new base route and appends the attribute id where the call needs one. It then
 * passes the route string to the client's typed GET, POST, PUT or DELETE helper. The task is
 * returned without being awaited.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Inventory
{
    public static class CustomAttributeExtensions
    {
        /// <summary>
        /// Expression-bodied, so CreateDefault runs on every access instead of sharing one builder;
        /// segments added by one call are not kept for the next.
        /// </summary>
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Inventory/CustomAttributes");

        public static Task<CustomAttribute> GetCustomAttribute(this RestClient client, int id)
        {
            var builder = BaseRoute.AddRoute(id);
            return client.GetAsync<CustomAttribute>(builder.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateCustomAttribute(this RestClient client, CustomAttribute attribute)
        {
            // Rejects a null attribute before any request is built or sent.
            if (attribute == null)
                throw new ArgumentNullException(nameof(attribute));
            return client.PostAsync<BaseSaveResponseParameters>(BaseRoute.ToString(), attribute);
        }

        public static Task<BaseSaveResponseParameters> UpdateCustomAttribute(this RestClient client, CustomAttribute attribute, bool updateReportTemplates = true)
        {
            if (attribute == null)
                throw new ArgumentNullException(nameof(attribute));
            // The route id is taken from the attribute itself, so the body and the path name the
            // same record.
            var builder = BaseRoute.AddRoute(attribute.Id);
            // The return value is ignored, so this relies on AddParameter changing the builder in
            // place; the flag travels in the query string and defaults to true.
            builder.AddParameter("updateReportTemplates", updateReportTemplates);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), attribute);
        }

        public static Task DeleteCustomAttribute(this RestClient client, int id)
        {
            return client.DeleteAsync(BaseRoute.AddRoute(id).ToString());
        }
    }
}
