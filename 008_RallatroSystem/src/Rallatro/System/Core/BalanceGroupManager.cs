/*
 * Gives access to a server's balance groups: it creates new unsaved groups, reports whether the
 * user may edit them, and rebuilds the full group list from a single response. Loading first turns
 * every measure point in the response into a MeasurePoint with its servicing status. It then
 * builds each group from Id lookups. Nested groups are linked only after all groups exist, because
 * a group can refer to any other group in the same list.
 */
namespace Rallatro.Core
{
    using Administration;
    using Analysis;
    using System.Collections.Generic;
    using System.Linq;
    using Interop;
    using Http.Core;
    using System.Threading.Tasks;

    /// <summary>
    /// Предоставляет доступ к балансовым группам.
    /// </summary>
    public class BalanceGroupManager : ServerObject
    {
        public bool IsEditAllowed => Server.IsPermissionGranted(AccessRight.EditBalanceGroup);

        #region Constructors

        internal BalanceGroupManager(RallatroServer server) : base(server)
        {
        }

        #endregion

        #region Methods

        public BalanceGroup NewBalanceGroup(string title)
        {
            return new BalanceGroup(title, Server);
        }

        public async Task<BalanceGroup[]> GetListAsync()
        {
            var response = await Client.GetBalanceGroups().ConfigureAwait(false);
            return await BalanceGroupListFromResponse(response);
        }

        private async Task<BalanceGroup[]> BalanceGroupListFromResponse(GetBalanceGroupListResponseParameters response)
        {
            BalanceGroup[] result = new BalanceGroup[response.BalanceGroups.Length];
            // Servicing statuses are fetched once and matched to each measure point by Id; a point
            // whose status Id has no match gets null.
            var servicingStatuses = await Server.ServicingStatus.GetListAsync();

            // dictionary of MP by Id
            var measurePointsById = new Dictionary<int, MeasurePoint>();

            foreach (var mp in response.MeasurePointList)
            {
                var servicingStatus = servicingStatuses.FirstOrDefault(x => x.Id == mp.ServicingStatusId);
                var item = Server.MeasurePoints.CreateMeasurePointFromInteropObject(mp, servicingStatus);

                // Dictionary.Add throws if two measure points in the response share an Id.
                measurePointsById.Add(item.Id, item);
            }

            for (int i = 0; i < response.BalanceGroups.Length; i++)
            {
                var headMpList = new List<MeasurePoint>();
                foreach (int mpId in response.BalanceGroups[i].HeadMeasurePoints)
                {
                    // The indexer throws KeyNotFoundException if a group refers to a measure point
                    // that is missing from the response's point list.
                    headMpList.Add(measurePointsById[mpId]);
                }

                var childMpList = new List<MeasurePoint>();
                foreach (int mpId in response.BalanceGroups[i].ChildMeasurePoints)
                {
                    childMpList.Add(measurePointsById[mpId]);
                }

                result[i] = new BalanceGroup(
                    response.BalanceGroups[i].Id,
                    response.BalanceGroups[i].Title,
                    headMpList.ToArray(),
                    childMpList.ToArray(),
                    Server);
            }

            FillNestedGroupsFromResponse(response, result);
            return result;
        }

        private static void FillNestedGroupsFromResponse(GetBalanceGroupListResponseParameters response, BalanceGroup[] result)
        {
            foreach (var balanceGroup in result)
            {
                // Each group in result was built from response.BalanceGroups, so the lookup by Id
                // finds its entry. Join keeps the order of result and drops nested Ids that have
                // no matching group. AddRange goes through Add, so each nested group passes
                // CheckItemBeforeAdd and marks the collection modified.
                var nestedGroupIds = response.BalanceGroups.FirstOrDefault(x => x.Id == balanceGroup.Id).NestedGroups;

                balanceGroup.NestedGroups.AddRange(result.Join(nestedGroupIds, r => r.Id, ng => ng, (r, ng) => r));
            }
        }

        #endregion
    }
}
