/*
 * Reads the access rights array from the Security/AccessRights route.
 */
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro.Http
{
    public static class SecurityExtensions
    {
        public static Task<AccessRightObject[]> GetAccessRightsAsync(this RestClient client)
        {
            ApiRouteBuilder builder = ApiRouteBuilder.CreateDefault("Security/AccessRights");
            return client.GetAsync<AccessRightObject[]>(builder.ToString());
        }
    }
}
