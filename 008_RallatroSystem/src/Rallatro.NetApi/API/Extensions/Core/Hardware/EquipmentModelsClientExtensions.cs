/*
 * Extension methods for equipment models under Core/EquipmentModels. The GET writes the id
 * straight into the path, and the delete hands the identifier's Value to DeleteByIdAsync.
 */
using System.Threading.Tasks;
using Rallatro.Models;

namespace Rallatro.Http.Core.Hardware
{
    public static class EquipmentModelExtensions
    {
        public static Task<EquipmentModel> GetEquipmentModelById(this RestClient client, int id)
        {
            var route = ApiRouteBuilder.CreateDefault($"Core/EquipmentModels/{id}");
            return client.GetAsync<EquipmentModel>(route.ToString());
        }

        public static Task DeleteEquipmentModel(this RestClient client, EntityIdentifier id)
        {
            return client.DeleteByIdAsync("Core/EquipmentModels", id.Value);
        }
    }
}
