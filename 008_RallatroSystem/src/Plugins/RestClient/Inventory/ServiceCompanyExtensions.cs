/*
 * Maps the inventory service-company endpoints onto RestClient extension methods. Reads return
 * ServiceCompany objects or arrays directly. Writes return the server's save response. Every
 * method builds its path from a new base route.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Inventory
{
    public static class ServiceCompanyExtensions
    {
        /// <summary>
        /// Recomputed on each access, so AddRoute calls in one method never alter the route another
        /// method sees.
        /// </summary>
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Inventory/ServiceCompanies");

        public static Task<ServiceCompany[]> GetServiceCompaniesList(this RestClient client)
        {
            return client.GetAsync<ServiceCompany[]>(BaseRoute.ToString());
        }

        public static Task<ServiceCompany> GetServiceCompany(this RestClient client, int id)
        {
            // Single reads append the numeric id, for example 7 gives a path ending in
            // ServiceCompanies/7.
            var builder = BaseRoute.AddRoute(id);
            return client.GetAsync<ServiceCompany>(builder.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateServiceCompany(this RestClient client, ServiceCompany serviceCompany)
        {
            // Create and update refuse a null company before any network call.
            if (serviceCompany == null)
                throw new ArgumentNullException(nameof(serviceCompany));
            return client.PostAsync<BaseSaveResponseParameters>(BaseRoute.ToString(), serviceCompany);
        }

        public static Task<BaseSaveResponseParameters> UpdateServiceCompany(this RestClient client, ServiceCompany serviceCompany)
        {
            if (serviceCompany == null)
                throw new ArgumentNullException(nameof(serviceCompany));
            // The company's own Id selects the record to replace.
            var builder = BaseRoute.AddRoute(serviceCompany.Id);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), serviceCompany);
        }

        public static Task DeleteServiceCompany(this RestClient client, int id)
        {
            // Delete sends only the id in the path; no body or query parameter is added.
            return client.DeleteAsync(BaseRoute.AddRoute(id).ToString());
        }
    }
}
