/*
 * Reads, creates, updates and deletes territories under Core/Territories. Ids are interpolated
 * into the path, and delete goes through DeleteByIdAsync.
 */
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http
{
    public static class TerritoryExtensions
    {
        public static Task<Territory> GetTerritoryById(this RestClient client, int id)
        {
            var builder = ApiRouteBuilder.CreateDefault($"Core/Territories/{id}");
            return client.GetAsync<Territory>(builder.ToString());
        }

        public static Task DeleteTerritory(this RestClient client, int territoryId)
        {
            // DeleteByIdAsync appends the id and force=false.
            return client.DeleteByIdAsync("Core/Territories", territoryId);
        }

        public static Task<BaseSaveResponseParameters> CreateTerritory(this RestClient client, Territory territory)
        {
            // There is no null check on territory before posting.
            var builder = ApiRouteBuilder.CreateDefault("Core/Territories");
            return client.PostAsync<BaseSaveResponseParameters>(builder.ToString(), territory);
        }

        public static Task<BaseSaveResponseParameters> UpdateTerritory(this RestClient client,
            Territory territory)
        {
            // territory.Id is read for the path, so a null territory throws NullReferenceException
            // before the request.
            var builder = ApiRouteBuilder.CreateDefault($"Core/Territories/{territory.Id}");
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), territory);
        }
    }
}
