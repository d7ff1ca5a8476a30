/*
 * Response payload that returns inspectors together with the suppliers they reference, as two
 * parallel arrays.
 */
using Rallatro.Models;

namespace Rallatro.Models.Interop.Inventory
{
    public class GetInspectorListResponseParameters
    {
        public Inspector[] Inspectors;
        public Supplier[] Suppliers;
    }
}
