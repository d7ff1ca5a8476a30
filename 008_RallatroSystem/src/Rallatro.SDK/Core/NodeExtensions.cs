/*
 * Wraps the node endpoints under Core/Nodes as extensions on RestClient. The list, by-id and
 * by-number reads create an Api.NodesClient over the given client and translate NodeInfoFlags bits
 * into one boolean argument per optional section. The remaining calls build routes from BaseRoute
 * with ApiRouteBuilder and send them directly through RestClient. No state is kept between calls.
 */
using Rallatro;
using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Http.Core
{
	public static class NodeExtensions
	{
		/// <summary>
		/// CreateDefault is called again on every read, so each method starts its chain from its
		/// own call.
		/// </summary>
		static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Core/Nodes");

		#region PUT: Core/Nodes
		/// <summary>
		/// Seven flags are checked here: Systems, Serviceman, ServiceCompany, Signaling, Customer,
		/// Suppliers and Attributes. Bits such as Equipment or Rooms are ignored by the list
		/// request. For example, Systems | Attributes sets only withSystem and withAttributes.
		/// </summary>
		public static Task<GetNodeListResponseParameters> GetNodesList(
		  this RestClient client,
		  EntityIdentifier? nodeGroupId = null,
		  IEnumerable<int> id = null,
		  NodeInfoFlags flags = NodeInfoFlags.None)
		{
			// A new NodesClient wrapping the caller's RestClient is created on each call.
			var api = new Api.NodesClient(client);

			// A nodeGroupId holding an identifier whose Value is 5 is sent as 5, and a missing one
			// as null. A null id becomes an empty sequence.
			return api.PutGetNodesAsync(
				withSystem: flags.HasFlag(NodeInfoFlags.Systems),
				withServicemen: flags.HasFlag(NodeInfoFlags.Serviceman),
				withServiceCompanies: flags.HasFlag(NodeInfoFlags.ServiceCompany),
				withSignaling: flags.HasFlag(NodeInfoFlags.Signaling),
				withCustomer: flags.HasFlag(NodeInfoFlags.Customer),
				withSuppliers: flags.HasFlag(NodeInfoFlags.Suppliers),
				withAttributes: flags.HasFlag(NodeInfoFlags.Attributes),
				nodeGroupId: nodeGroupId.HasValue ? nodeGroupId.Value.Value : (int?)null,
				id: id ?? Enumerable.Empty<int>());
		}
		#endregion

		#region GET: Core/Nodes/{nodeid}
		/// <summary>
		/// Sixteen flags map one-to-one onto the generated client's parameters. Systems maps to
		/// withSystem, Serviceman to withSerivceman and PollConnections to withConnectionPolls, and
		/// NodeInfoFlags.None turns every section off.
		/// </summary>
		public static Task<GetNodeResponse> GetNodeById(this RestClient client, EntityIdentifier nodeId, NodeInfoFlags flags)
		{
			var api = new Api.NodesClient(client);

			return api.GetNodeByIdAsync(
				nodeId.Value,
				withSystem: flags.HasFlag(NodeInfoFlags.Systems),
				withCustomer: flags.HasFlag(NodeInfoFlags.Customer),
				withSerivceman: flags.HasFlag(NodeInfoFlags.Serviceman),
				withServiceCompany: flags.HasFlag(NodeInfoFlags.ServiceCompany),
				withNodeGroups: flags.HasFlag(NodeInfoFlags.NodeGroups),
				withBalanceFormulae: flags.HasFlag(NodeInfoFlags.BalanceFormulae),
				withDiagSettings: flags.HasFlag(NodeInfoFlags.DiagSettings),
				withReports: flags.HasFlag(NodeInfoFlags.Reports),
				withSuppliers: flags.HasFlag(NodeInfoFlags.Suppliers),
				withRooms: flags.HasFlag(NodeInfoFlags.Rooms),
				withSignaling: flags.HasFlag(NodeInfoFlags.Signaling),
				withContractTemperature: flags.HasFlag(NodeInfoFlags.ContractTemperature),
				withAttributes: flags.HasFlag(NodeInfoFlags.Attributes),
				withEquipment: flags.HasFlag(NodeInfoFlags.Equipment),
				withConnectionPolls: flags.HasFlag(NodeInfoFlags.PollConnections),
				withPowerSources: flags.HasFlag(NodeInfoFlags.PowerSources));
		}
		#endregion

		#region GET: Core/Nodes/Number/{node number}
		/// <summary>
		/// Uses the same flag-to-parameter mapping as GetNodeById. A change to either list has to
		/// be made in both for the two reads to return the same sections.
		/// </summary>
		public static Task<GetNodeResponse> GetNodeByNumber(this RestClient client, EntityIdentifier nodeNumber, NodeInfoFlags flags)
		{
			var api = new Api.NodesClient(client);

			return api.GetNodeByNumberAsync(
				nodeNumber.Value,
				withSystem: flags.HasFlag(NodeInfoFlags.Systems),
				withCustomer: flags.HasFlag(NodeInfoFlags.Customer),
				withSerivceman: flags.HasFlag(NodeInfoFlags.Serviceman),
				withServiceCompany: flags.HasFlag(NodeInfoFlags.ServiceCompany),
				withNodeGroups: flags.HasFlag(NodeInfoFlags.NodeGroups),
				withBalanceFormulae: flags.HasFlag(NodeInfoFlags.BalanceFormulae),
				withDiagSettings: flags.HasFlag(NodeInfoFlags.DiagSettings),
				withReports: flags.HasFlag(NodeInfoFlags.Reports),
				withSuppliers: flags.HasFlag(NodeInfoFlags.Suppliers),
				withRooms: flags.HasFlag(NodeInfoFlags.Rooms),
				withSignaling: flags.HasFlag(NodeInfoFlags.Signaling),
				withContractTemperature: flags.HasFlag(NodeInfoFlags.ContractTemperature),
				withAttributes: flags.HasFlag(NodeInfoFlags.Attributes),
				withEquipment: flags.HasFlag(NodeInfoFlags.Equipment),
				withConnectionPolls: flags.HasFlag(NodeInfoFlags.PollConnections),
				withPowerSources: flags.HasFlag(NodeInfoFlags.PowerSources));
		}
		#endregion

		#region GET: Core/Nodes/FormData
		/// <summary>
		/// Takes no node id and fetches form data from Core/Nodes/FormData.
		/// </summary>
		public static Task<GetNodePropertyFormDataResponseParameters> GetNewNodePropertyFormData(this RestClient client)
		{
			var path = BaseRoute
				.AddRoute("FormData");

			return client.GetAsync<GetNodePropertyFormDataResponseParameters>(path.ToString());
		}
		#endregion

		#region GET: Core/Nodes/FormData/{nodeId}
		public static Task<GetNodePropertyFormDataResponseParameters> GetExistingNodeViewPropertyFormData(this RestClient client, EntityIdentifier nodeId)
		{
			// The node id comes after FormData, giving Core/Nodes/FormData/{nodeId}.
			var path = BaseRoute
				.AddRoute("FormData")
				.AddRoute<EntityIdentifier>(nodeId);

			return client.GetAsync<GetNodePropertyFormDataResponseParameters>(path.ToString());
		}
		#endregion

		#region GET: Core/Nodes/FormData/{nodeId}/Edit
		public static Task<GetNodePropertyFormDataResponseParameters> GetExistingNodeEditPropertyFormData(this RestClient client, EntityIdentifier nodeId)
		{
			// Same as the view variant with an Edit segment after the id.
			var path = BaseRoute
				.AddRoute("FormData")
				.AddRoute<EntityIdentifier>(nodeId)
				.AddRoute("Edit");

			return client.GetAsync<GetNodePropertyFormDataResponseParameters>(path.ToString());
		}
		#endregion

		#region GET: Core/Nodes/{nodeid}/Seasons
		public static Task<NodeSeason[]> GetNodeSeasons(this RestClient client, EntityIdentifier nodeId)
		{
			// Builds Core/Nodes/{nodeId.Value}/Seasons.
			var path = BaseRoute
				.AddRoute<int>(nodeId.Value)
				.AddRoute("Seasons");

			return client.GetAsync<NodeSeason[]>(path.ToString());
		}
		#endregion

		#region PUT: Core/Nodes/{id}/Type/{type}
		public static Task ChangeNodeType(this RestClient client, EntityIdentifier id, NodeType type)
		{
			// The NodeType value becomes a path segment, so the whole change is carried in the URL
			// and the PUT body is null.
			var path = BaseRoute
				.AddRoute<int>(id.Value)
				.AddRoute("Type")
				.AddRoute(type);

			return client.PutAsync(path.ToString(), null);
		}
		#endregion

		#region POST: Core/Nodes/{id}/Groups/{action}
		public static Task SetNodeGroups(this RestClient client, EntityIdentifier nodeId, SetNodeGroupsAction action, IEnumerable<int> id)
		{
			// The action enum becomes a path segment and the ids are passed as the query parameter
			// named id, so the POST body is null. How the sequence is written into the query is
			// left to AddParameter.
			var route = BaseRoute
				.AddRoute(nodeId.Value)
				.AddRoute("Groups")
				.AddRoute(action)
				.AddParameter("id", id);

			return client.PostAsync(route.ToString(), null);
		}
		#endregion

		#region DELETE: Core/Nodes/{id}
		public static Task DeleteNode(this RestClient client, EntityIdentifier id, bool force, bool withEquipment, TimeSpan? timeout = null)
		{
			// Force and WithEquipment reach the server as query parameters, taken from the
			// properties of a DeleteNodeRequestParameters object.
			var route = BaseRoute
				.AddRoute(id.ToString())
				.AddPropertiesAsParameters(new DeleteNodeRequestParameters { Force = force, WithEquipment = withEquipment });

			// When no timeout is given, the client's own Timeout property is passed.
			return client.DeleteAsync(route.ToString(), timeout ?? client.Timeout);
		}
		#endregion
	}
}
