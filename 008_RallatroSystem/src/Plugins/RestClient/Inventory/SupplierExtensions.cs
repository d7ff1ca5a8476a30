/*
 * Wraps the inventory supplier endpoints (list, get, create, update, delete) as RestClient
 * extensions. Each method builds a fresh route and returns the client's task directly.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Inventory
{
    public static class SupplierExtensions
    {
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Inventory/Suppliers");

        public static Task<Supplier[]> GetSuppliersList(this RestClient client)
        {
            // The base route alone returns every supplier as an array.
            return client.GetAsync<Supplier[]>(BaseRoute.ToString());
        }

        public static Task<Supplier> GetSupplier(this RestClient client, int id)
        {
            // The id is appended as a single path segment.
            var builder = BaseRoute.AddRoute(id);
            return client.GetAsync<Supplier>(builder.ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateSupplier(this RestClient client, Supplier supplier)
        {
            // Null suppliers are rejected before the request is created.
            if (supplier == null)
                throw new ArgumentNullException(nameof(supplier));
            return client.PostAsync<BaseSaveResponseParameters>(BaseRoute.ToString(), supplier);
        }

        public static Task<BaseSaveResponseParameters> UpdateSupplier(this RestClient client, Supplier supplier)
        {
            if (supplier == null)
                throw new ArgumentNullException(nameof(supplier));
            // Update takes the route id from supplier.Id rather than from a separate argument.
            var builder = BaseRoute.AddRoute(supplier.Id);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), supplier);
        }

        public static Task DeleteSupplier(this RestClient client, int id)
        {
            // Delete addresses the supplier by numeric id only.
            return client.DeleteAsync(BaseRoute.AddRoute(id).ToString());
        }
    }
}
