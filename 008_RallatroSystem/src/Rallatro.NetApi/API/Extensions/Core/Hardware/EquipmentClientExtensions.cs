/*
 * Extension method that deletes a piece of equipment under the Core/Equipment route. The id and
 * the force flag are passed to the route builder and sent with the DELETE.
 */
using System.Threading.Tasks;
using Rallatro.Http.Core;

namespace Rallatro.Http.Core.Hardware
{
    public static class EquipmentExtensions
    {
        private static ApiRouteBuilder GetBaseRoute()
        {
            return ApiRouteBuilder.CreateDefault("Core/Equipment");
        }

        public static Task DeleteEquipment(this RestClient client, int id, bool force)
        {
            var route = GetBaseRoute().AddRoute(id).AddParameter("force", force);
            return client.DeleteAsync(route.ToString());
        }
    }
}
