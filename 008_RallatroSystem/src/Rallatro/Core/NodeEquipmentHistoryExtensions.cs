using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Rallatro.Serialization;
using Rallatro.Http;

namespace Rallatro.Core
{
    /// <summary>
    /// Методы для получения и очистки истории оборудования объекта учета.
    /// </summary>
    public static class NodeEquipmentHistoryExtensions
    {
        #region Methods

        /// <summary>
        /// Возвращает историю использования оборудования объекта учета за указанный период.
        /// </summary>
        /// <param name="node">Данные объекта учета.</param>
        /// <param name="startDate">Дата начала периода.</param>
        /// <param name="endDate">Дата окончания периода.</param>
        /// <returns>Использованное оборудование объекта учета за указанный период.</returns>
        public static async Task<EquipmentHistoryEntry[]> GetEquipmentHistory(this Node node, DateTime startDate, DateTime endDate)
        {
            // The route targets this node's Id and carries the requested date interval.
            var apiRouteBuilder = ApiRouteBuilder
                .CreateDefault($"Core/EquipmentHistory/Node/{node.Id}", null)
                .AddDateInterval(startDate, endDate);

            var historyEntries = new List<EquipmentHistoryEntry>();
            var response = await node.Client.GetAsync<Models.EquipmentHistoryRecord[]>(apiRouteBuilder.ToString());

            // The equipment model list is requested only when at least one record came back, so an
            // empty history costs a single request.
            if (response.Length > 0)
            {
                // ToDictionary throws if two models share an Id.
                var equipmentHistoryModels = (await node.Server.Equipment.GetModelListAsync())
                    .ToDictionary(x => x.Id);

                foreach (var item in response)
                {
                    // A record whose model id is not in the list still produces an entry, with a
                    // null model.
                    if (!equipmentHistoryModels.TryGetValue(item.EquipmentModelId, out var equipmentModel))
                    {
                        equipmentModel = null;
                    }

                    var entry = new EquipmentHistoryEntry(item, equipmentModel);
                    historyEntries.Add(entry);
                }
            }

            // An empty history yields an empty array, not null.
            return historyEntries.ToArray();
        }

        /// <summary>
        /// Очищает историю оборудования объекта учета.
        /// </summary>
        /// <param name="node">Данные объекта учета.</param>
        public static Task ClearEquipmentHistory(this Node node)
        {
            var apiRouteBuilder = ApiRouteBuilder
                .CreateDefault($"Core/EquipmentHistory/Node/{node.Id}", null);
            return node.Client.DeleteAsync(apiRouteBuilder.ToString());
        }

        #endregion
    }
}
