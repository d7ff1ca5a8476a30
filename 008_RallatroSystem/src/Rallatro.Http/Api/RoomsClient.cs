/*
 * Wraps the server's Communal/Rooms REST resource. Each method builds a route from the base Route
 * helper, appends the room id as a path segment or flags as query parameters, and returns the task
 * from the inherited JSON helper for its HTTP verb without awaiting it. Create and update send the
 * same request type. Update and delete address a room by id in the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Models;
using Rallatro.Models.Analysis;
using Rallatro.Models.Analysis.Nodes.ContractAnalysis;
using Rallatro.Models.Diagrams;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Клиент REST API для работы с помещениями.
    /// </summary>
    public class RoomsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public RoomsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает помещение.
        /// </summary>
        public Task<GetRoomResponseParameters> GetRoomAsync(int id, bool getMeasurePoints, bool getContractConsumption)
        {
            // Both flags are passed to AddParameter whatever their values, so id 5 with false and
            // true builds Communal/Rooms/5 with getMeasurePoints and getContractConsumption
            // attached.
            return GetJsonAsync<GetRoomResponseParameters>(Route("Communal/Rooms").AddRoute(id).AddParameter("getMeasurePoints", getMeasurePoints).AddParameter("getContractConsumption", getContractConsumption));
        }

        /// <summary>
        /// Получает список помещений.
        /// </summary>
        public Task<ICollection<Room>> GetRoomsAsync()
        {
            // Uses the same collection route as creation and differs only in using GET instead of
            // POST.
            return GetJsonAsync<ICollection<Room>>(Route("Communal/Rooms"));
        }

        /// <summary>
        /// Создает помещение.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateRoomAsync(Interop.Communal.SaveRoomRequestParameters request)
        {
            // Posts to the collection route with no id, unlike update, which puts the id in the
            // path.
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Communal/Rooms"), request);
        }

        /// <summary>
        /// Изменяет помещение.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateRoomAsync(int id, Interop.Communal.SaveRoomRequestParameters request)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Communal/Rooms").AddRoute(id), request);
        }

        /// <summary>
        /// Удаляет помещение.
        /// </summary>
        public Task DeleteRoomAsync(int id, bool force = false)
        {
            // force defaults to false, and AddParameter is called with it on every delete,
            // including when the caller omits it.
            return DeleteJsonAsync(Route("Communal/Rooms").AddRoute(id).AddParameter("force", force));
        }
    }
}
