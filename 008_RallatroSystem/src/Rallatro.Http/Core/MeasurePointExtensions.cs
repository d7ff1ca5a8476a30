/*
 * Wraps the measure-point endpoints under Core/MeasurePoints as extension methods on RestClient.
 * Most methods start from BaseRoute, chain path segments and query parameters onto it with
 * ApiRouteBuilder, and pass the resulting string to the client's GetAsync, PostAsync or PutAsync.
 * The list query is the exception: it goes through the generated Api.MeasurePointsClient, which
 * receives the flags already split into separate booleans. The only state the methods share is the
 * client they are called on.
 */
using Rallatro.Core;
using Rallatro.Interop;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Http.Core
{
    public static class MeasurePointExtensions
    {
        /// <summary>
        /// An expression-bodied property, so CreateDefault runs again on every read instead of
        /// once. Each method below begins its chain from its own call.
        /// </summary>
        static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Core/MeasurePoints");

        #region PUT: Core/MeasurePoints
        /// <summary>
        /// Only the Equipment, Attributes and Customer bits of flags are checked here; any other
        /// bits have no effect on this request. For example, flags = Equipment | Customer sends
        /// withEquipment true, withAttributes false and withCustomer true. withLastInterval is
        /// always passed as null.
        /// </summary>
        public static Task<GetMeasurePointListResponseParameters> GetMeasurePointsList(
            this RestClient client,
            IEnumerable<int> id = null,
            MeasurePointInfoFlags flags = MeasurePointInfoFlags.None,
            MeasurePointType? type = null,
            int? nodeGroupId = null)
        {
            var api = new Api.MeasurePointsClient(client);
            
            // A null id is replaced with an empty sequence, so the generated client always
            // receives a sequence and never null.
            return api.PutGetMeasurePointsAsync(
                withEquipment: flags.HasFlag(MeasurePointInfoFlags.Equipment),
                withAttributes: flags.HasFlag(MeasurePointInfoFlags.Attributes),
                withCustomer: flags.HasFlag(MeasurePointInfoFlags.Customer),
                withLastInterval: null,
                type: type,
                nodeGroupId: nodeGroupId,
                id: id ?? Enumerable.Empty<int>());
        }
        #endregion

        #region POST: Core/MeasurePoints/{measurePointId}/AutoPoll
        /// <summary>
        /// Builds Core/MeasurePoints/{measurePointId.Value}/AutoPoll and posts request as the body.
        /// </summary>
        public static Task SetMeasurePointAutoPoll(this RestClient client, EntityIdentifier measurePointId, SetMeasurePointAutoPollRequest request)
        {
            var path = BaseRoute.AddRoute<int>(measurePointId.Value).AddRoute("AutoPoll");
            return client.PostAsync(path.ToString(), request);
        }
        #endregion

        #region POST: Core/MeasurePoints/{measurePointId}/Move/{nodeId}?newTitle={newTitle}
        public static Task MoveMeasurePoint(
            this RestClient client,
            EntityIdentifier measurePointId, 
            EntityIdentifier nodeId, 
            string newTitle)
        {
            // The two ids are path segments and newTitle goes into the query string. The POST body
            // is null because the whole request is carried in the URL.
            var path = BaseRoute
                .AddRoute<int>(measurePointId.Value)
                .AddRoute("Move")
                .AddRoute<int>(nodeId.Value)
                .AddParameter("newTitle", newTitle);

            return client.PostAsync(path.ToString(), null);
        }
        #endregion

        #region GET: Core/MeasurePoints/{id}
        public static Task<GetMeasurePointResponseParameters> GetMeasurePointById(
            this RestClient client, 
            EntityIdentifier id, 
            GetMeasurePointRequestParameters request)
        {
            // Each property of request becomes a query parameter after the id segment.
            var path = BaseRoute
                .AddRoute<int>(id.Value)
                .AddPropertiesAsParameters(request);

            return client.GetAsync<GetMeasurePointResponseParameters>(path.ToString());
        }
        #endregion

        #region GET: Core/MeasurePoints/Number/{number}
        public static Task<GetMeasurePointResponseParameters> GetMeasurePointByNumber(
            this RestClient client,
            EntityIdentifier number,
            GetMeasurePointRequestParameters request)
        {
            // The Number segment comes before the value, which keeps this route apart from the
            // by-id route Core/MeasurePoints/{id}.
            var path = BaseRoute
                .AddRoute("Number")
                .AddRoute(number.Value)
                .AddPropertiesAsParameters(request);

            return client.GetAsync<GetMeasurePointResponseParameters>(path.ToString());
        }
        #endregion

        #region POST: Core/MeasurePoints
        public static Task<SaveMeasurePointResponseParameters> CreateMeasurePoint(
            this RestClient client, 
            EditMeasurePointRequestParameters request)
        {
            // Creation posts to the bare base route; the new point's data travels only in the
            // request body.
            var path = BaseRoute;

            return client.PostAsync<SaveMeasurePointResponseParameters>(path.ToString(), request);
        }
        #endregion

        #region PUT: Core/MeasurePoints/{id}
        public static Task<SaveMeasurePointResponseParameters> EditMeasurePoint(
            this RestClient client,
            EntityIdentifier id,
            EditMeasurePointRequestParameters request)
        {
            // The id becomes the only path segment, and the same request type as
            // CreateMeasurePoint is sent with PUT.
            var path = BaseRoute
                .AddRoute(id.Value);

            return client.PutAsync<SaveMeasurePointResponseParameters>(path.ToString(), request);
        }
        #endregion
    }
}
