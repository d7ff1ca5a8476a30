/*
 * Copies equipment onto a node of the destination server and returns a map from source equipment
 * ids to destination ids. Each item is matched against existing destination equipment by model id
 * and serial number. A match is made shared if needed and attached to the node; otherwise a new
 * record is created from the source's fields. Both paths add an entry to the same map, which later
 * steps use to rewire references. A server error on one item is shown as a warning and the loop
 * moves on, leaving that item out of the map.
 */
using Rallatro;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServerCopy
{
    internal class EquipmentCopier
    {
        private readonly EquipmentClient _destEquipment;
        private readonly NodesClient _destNode;

        public EquipmentCopier(RestClient dest)
        {
            _destEquipment = new EquipmentClient(dest);
            _destNode = new NodesClient(dest);
        }

        public async Task<Dictionary<int, int>> CopyEquipment(Node destNode,
            GetEquipmentListResponseParameters existingEquipmentList,
            IEnumerable<Equipment> copyedEquipmentList,
            Dictionary<int, EquipmentModel> models)
        {
            Dictionary<int, int> oldNewEquipmentRelations = new Dictionary<int, int>();
            // Maps node id to the equipment ids already linked to it on the destination.
            // ProcessExistingEquipment adds to these lists, so later items in the same run see the
            // links it created.
            var nodeEquipmentReferences = existingEquipmentList.NodeEquipment.GroupBy(x => x.NodeId).ToDictionary(key => key.Key, value => value.Select(x => x.EquipmentId).ToList());

            foreach (var eq in copyedEquipmentList)
            {
                Console.WriteLine($"Копируется оборудование {eq}");
                try
                {
                    // If several destination records share the model and serial number, only the
                    // first is used.
                    var exEquipment = existingEquipmentList.List.FirstOrDefault(x => x.EquipmentModelId == eq.EquipmentModelId && x.SerialNumber == eq.SerialNumber);
                    if (exEquipment != null)
                    {
                        await ProcessExistingEquipment(destNode, oldNewEquipmentRelations, nodeEquipmentReferences, eq, exEquipment);
                        continue;
                    }
                    await CreateEquipment(destNode, oldNewEquipmentRelations, eq, models);
                }
                catch (RallatroServerException ex)
                {
                    ConsoleUtils.DisplayWarningMessage($"Ошибка копирования оборудования {eq}", ex);
                }
            }
            return oldNewEquipmentRelations;
        }

        private async Task CreateEquipment(Node destNode,
            Dictionary<int, int> oldNewEquipmentRelations,
            Equipment eq,
            Dictionary<int, EquipmentModel> models)
        {
            // Id is not copied; the destination assigns a new one, returned in res, and the owning
            // node is given by destNode.Id.
            var res = await _destEquipment.CreateEquipmentAsync(destNode.Id, new Equipment()
            {
                Comment = eq.Comment,
                EquipmentModelId = eq.EquipmentModelId,
                EquipmentModificationId = eq.EquipmentModificationId,
                IsShared = eq.IsShared,
                LastCalibrationDate = eq.LastCalibrationDate,
                Modem = eq.Modem,
                NetworkAddress = GetNetworkAddress(eq, models),
                Password = eq.Password,
                PollSettings = eq.PollSettings,
                ScheduledCalibrationDate = eq.ScheduledCalibrationDate,
                SealNumber = eq.SealNumber,
                SecondLevelPassword = eq.SecondLevelPassword,
                SerialNumber = eq.SerialNumber
            });
            // Add throws ArgumentException if the same source id is copied twice.
            oldNewEquipmentRelations.Add(eq.Id, res.Id);
        }

        private static string GetNetworkAddress(Equipment device, Dictionary<int, EquipmentModel> models)
        {
            // A non-empty address is kept. Otherwise the model's default address is used, or an
            // empty string if the model has no data interface or default. The model must be
            // present in models, since the indexer throws for a missing key.
            if (!string.IsNullOrEmpty(device.NetworkAddress))
                return device.NetworkAddress;
            return models[device.EquipmentModelId].DataInterface?.NetworkAddressDefault ?? "";
        }

        private async Task ProcessExistingEquipment(Node destNode,
            Dictionary<int, int> oldNewEquipmentRelations,
            Dictionary<int, List<int>> nodeEquipmentReferences,
            Equipment eq, Equipment exEquipment)
        {
            ConsoleUtils.DisplayWarningMessage($"Оборудование {eq} уже существует.");
            // The shared flag is saved on the destination before the node link is added.
            if (!exEquipment.IsShared)
            {
                ConsoleUtils.DisplayWarningMessage("Устанавливаем возможность установки на нескольких объектах.");
                exEquipment.IsShared = true;
                await _destEquipment.UpdateEquipmentAsync(exEquipment.Id, true, exEquipment);
            }
            if (!nodeEquipmentReferences.TryGetValue(destNode.Id, out var nodeEquipment))
            {
                nodeEquipment = new List<int>();
                nodeEquipmentReferences[destNode.Id] = nodeEquipment;
            }
            // A result of 0 means the id is not yet in the node's list. The update then sends the
            // whole list, old links plus this one, as the node's equipment.
            if (nodeEquipment.FirstOrDefault(x => x == exEquipment.Id) == 0)
            {
                ConsoleUtils.DisplayWarningMessage($"Добавляем привязку к новому объекту.");
                nodeEquipment.Add(exEquipment.Id);
                await _destNode.UpdateAsync(destNode.Id, null, new EditNodeRequestParameters()
                {
                    Node = destNode,
                    Equipment = new EditNodeEquipmentRequest()
                    {
                        Equipment = nodeEquipment.ToArray()
                    }
                });
            }
            oldNewEquipmentRelations.Add(eq.Id, exEquipment.Id);
        }
    }
}
