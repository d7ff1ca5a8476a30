/*
 * Tenant office reply holding rooms in a public array field.
 */
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class TenantOfficeGetResponseParameters
    {
        public Room[] Rooms;
    }
}
