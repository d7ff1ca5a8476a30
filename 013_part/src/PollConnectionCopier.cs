/*
 * Copies poll connections into a node on the target server and reports which new connection id
 * belongs to each source id. The source connections are rewritten to point at copied equipment and
 * appended after the node's current connections in one save. The list is then read back, and each
 * new connection is matched to its source by position.
 */
using Rallatro;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServerCopy
{
    /// <summary>
    /// Копирует подключения для опроса объекта учёта на целевой сервер и сопоставляет старые и новые идентификаторы подключений.
    /// </summary>
    internal class PollConnectionCopier
    {
        private readonly EquipmentClient _destEquipment;
        private readonly NodesClient _destNode;

        public PollConnectionCopier(RestClient dest)
        {
            _destEquipment = new EquipmentClient(dest);
            _destNode = new NodesClient(dest);
        }

        /// <summary>
        /// Добавляет подключения к подключениям целевого объекта учёта (оборудование подключений заменяется скопированным).
        /// </summary>
        /// <returns>Идентификаторы подключений: исходный - новый.</returns>
        public async Task<Dictionary<int, int>> CopyPollConnections(Node destNode,
            IEnumerable<PollConnection> copiedConnections,
            Dictionary<int, int> oldNewEquipmentRelations)
        {
            var oldNewPollRelations = new Dictionary<int, int>();
            // Materialized so the saved ids and the rewritten objects come from a single
            // enumeration; an empty list returns an empty map without any server call.
            var copied = copiedConnections.ToList();
            if (copied.Count == 0)
                return oldNewPollRelations;
            // The source ids are saved here because the loop below resets every Id to 0.
            var oldIds = copied.Select(x => x.Id).ToList();
            var existing = (await _destNode.GetNodeByIdAsync(destNode.Id, withConnectionPolls: true)).PollConnections ?? new PollConnection[0];
            foreach (var pc in copied)
            {
                Console.WriteLine($"Копируется подключение {pc}");
                // The id is reset and the embedded device object dropped, leaving only ids that
                // point at equipment on the target.
                pc.Id = 0;
                pc.CommDevice = null;
                // A comm device that was not copied becomes null: with the map {12→40}, device 12
                // becomes 40 and device 13 becomes null.
                pc.CommDeviceEquipmentId = pc.CommDeviceEquipmentId.HasValue && oldNewEquipmentRelations.TryGetValue(pc.CommDeviceEquipmentId.Value, out var commId) ? commId : (int?)null;
                // Equipment ids without a mapping are dropped: [12, 13] with {12→40} gives [40].
                pc.EquipmentIdList = (pc.EquipmentIdList ?? new int[0]).Where(oldNewEquipmentRelations.ContainsKey).Select(x => oldNewEquipmentRelations[x]).ToArray();
            }
            // The node's existing connections go first and the copies after them, in one call.
            await _destEquipment.SetNodeConnectionsAsync(destNode.Id, null, existing.Concat(copied).ToArray());
            var saved = (await _destNode.GetNodeByIdAsync(destNode.Id, withConnectionPolls: true)).PollConnections ?? new PollConnection[0];
            // The pairing takes saved items past the existing count in order: with 3 existing and
            // 2 copied, saved items 4 and 5 map to the two old ids.
            var added = saved.Skip(existing.Length).ToList();
            // Bounding by both counts keeps a shorter saved list from throwing; old ids without a
            // match are left out of the map.
            for (int i = 0; i < oldIds.Count && i < added.Count; i++)
                oldNewPollRelations[oldIds[i]] = added[i].Id;
            return oldNewPollRelations;
        }
    }
}
