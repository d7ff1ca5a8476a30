/*
 * Response payload that carries a single inspector along with its supplier.
 */
using Rallatro.Models;

namespace Rallatro.Models.Interop.Inventory
{
    public class GetInspectorResponseParameters
    {
        public Inspector Inspector;
        public Supplier Supplier;
    }
}
