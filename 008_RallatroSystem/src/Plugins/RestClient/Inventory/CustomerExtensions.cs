/*
 * Exposes list, create, update and delete calls for inventory customers on RestClient, each
 * building its route from a new base builder and delegating to the client's HTTP helpers.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Inventory
{
    public static class CustomerExtensions
    {
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Inventory/Customers");

        public static Task<Customer[]> GetCustomersList(this RestClient client)
        {
            // The list uses the bare base route with no id or query parameters.
            return client.GetAsync<Customer[]>(BaseRoute.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateCustomer(this RestClient client, Customer customer)
        {
            // A null customer fails here with ArgumentNullException instead of producing a
            // request.
            if (customer == null)
                throw new ArgumentNullException(nameof(customer));
            return client.PostAsync<BaseSaveResponseParameters>(BaseRoute.ToString(), customer);
        }

        public static Task<BaseSaveResponseParameters> UpdateCustomer(this RestClient client, Customer customer)
        {
            if (customer == null)
                throw new ArgumentNullException(nameof(customer));
            // Update addresses the customer by its own Id, so a customer object without a valid Id
            // targets the wrong route.
            var builder = BaseRoute.AddRoute(customer.Id);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), customer);
        }

        public static Task DeleteCustomer(this RestClient client, int id)
        {
            return client.DeleteAsync(BaseRoute.AddRoute(id).ToString());
        }
    }
}
