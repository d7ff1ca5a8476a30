/*
 * RestClient extensions that read, create, update and delete divisions, each building its route
 * under Core/Divisions with ApiRouteBuilder.CreateDefault. With DefaultVersion left at 0.1, id 5
 * gives api/v0.1/Core/Divisions/5.
 */
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http
{
    /// <summary>
    /// Методы расширения для <see cref="RestClient"/>, содержащие методы для работы с подразделениями.
    /// </summary>
    public static class DivisionExtensions
    {
        private const string DivisionBaseUri = "Core/Divisions";

        public static Task<Division> GetDivisionById(this RestClient client, int id)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault($"{DivisionBaseUri}/{id}");
            return client.GetAsync<Division>(apiRoute.ToString());
        }

        public static Task<Division[]> GetDivisions(this RestClient client)
            => client.GetAsync<Division[]>(ApiRouteBuilder.CreateDefault(DivisionBaseUri).ToString());

        public static Task<BaseSaveResponseParameters> CreateDivision(this RestClient client, Division division)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault(DivisionBaseUri);
            return client.PostAsync<BaseSaveResponseParameters>(apiRoute.ToString(), division);
        }

        /// <summary>
        /// The id in the route comes from division.Id, while the whole division is sent as the PUT
        /// body; CreateDivision posts to the bare collection route instead.
        /// </summary>
        public static Task<BaseSaveResponseParameters> UpdateDivision(this RestClient client, Division division)
        {
            var apiRoute = ApiRouteBuilder.CreateDefault($"{DivisionBaseUri}/{division.Id}");
            return client.PutAsync<BaseSaveResponseParameters>(apiRoute.ToString(), division);
        }

        /// <summary>
        /// force defaults to false and is passed to DeleteByIdAsync together with the base route
        /// and id.
        /// </summary>
        public static Task DeleteDivision(this RestClient client, int id, bool force = false)
            => client.DeleteByIdAsync(DivisionBaseUri, id, force);
    }
}
