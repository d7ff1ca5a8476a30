/*
 * Copies measure points to a destination node, rebuilding each point's links to equipment and poll
 * connections through the id maps produced by earlier copy steps. For each point, the full record
 * is read from the source server and the supply and return channels are picked out. A new point is
 * then created on the destination, followed by its auto-poll schedules. A server error while
 * creating or scheduling one point is shown as a warning, and the next point is tried.
 */
using Rallatro;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServerCopy
{
    public class MeasurePointCopier
    {
        private readonly MeasurePointsClient _sourceMp;
        private readonly MeasurePointsClient _destMp;

        public MeasurePointCopier(RestClient source, RestClient dest)
        {
            _sourceMp = new MeasurePointsClient(source);
            _destMp = new MeasurePointsClient(dest);
        }

        public async Task CopyMeasurePoint(int nodeId, IEnumerable<MeasurePoint> mpList, Dictionary<int, int> oldNewEquipmentRelations, Dictionary<int, int> oldNewPollRelations)
        {
            foreach (var mp in mpList)
            {
                System.Console.WriteLine($"Копируется точка учёта {mp}");
                // This read is outside the try, so a server error here ends the whole loop instead
                // of skipping the point.
                var sourceMp = await _sourceMp.GetByIdAsync(mp.Id, true, true, true, false, true, false, true, false, false, false, false);
                // Supply is the channel on the flow pipe and return the one on the return pipe,
                // each limited to this point. Either may be null, including when the source
                // returns no channels.
                var supplyCN = sourceMp.Channels?.FirstOrDefault(x => x.Pipe == WaterPipe.Flow && x.MeasurePointId == mp.Id);
                var returnCN = sourceMp.Channels?.FirstOrDefault(x => x.Pipe == WaterPipe.Return && x.MeasurePointId == mp.Id);
                try
                {
                    await CreateNewMp(nodeId, oldNewEquipmentRelations, oldNewPollRelations, mp, sourceMp, supplyCN, returnCN);
                }
                catch (RallatroServerException ex)
                {
                    ConsoleUtils.DisplayWarningMessage($"Ошибка при копировании точки учёта {mp}", ex);
                }
            }
        }

        private async Task CreateNewMp(int nodeId,
            Dictionary<int, int> oldNewEquipmentRelations,
            Dictionary<int, int> oldNewPollRelations,
            MeasurePoint mp,
            GetMeasurePointResponseParameters sourceMp,
            DeviceChannelObject supplyCN,
            DeviceChannelObject returnCN)
        {
            // All listed fields are copied from the source point, but NodeId is set to the
            // destination node and ServicingStatusId is fixed to 1.
            var newMp = new MeasurePoint()
            {
                AdmissionDate = mp.AdmissionDate,
                CalcAndStorage = mp.CalcAndStorage,
                Comment = mp.Comment,
                ContractFlow = mp.ContractFlow,
                ContractHeat = mp.ContractHeat,
                ContractPin = mp.ContractPin,
                ContractPout = mp.ContractPout,
                ContractTin = mp.ContractTin,
                ContractTout = mp.ContractTout,
                CurrentRatio = mp.CurrentRatio,
                IsReversibleFlow = mp.IsReversibleFlow,
                IsTwoChannels = mp.IsTwoChannels,
                IsVirtual = mp.IsVirtual,
                MeasuredParameterUnitCollection = mp.MeasuredParameterUnitCollection,
                NodeId = nodeId,
                OrderNumber = mp.OrderNumber,
                ReportingDay = mp.ReportingDay,
                ReportingHour = mp.ReportingHour,
                ReportingHourMode = mp.ReportingHourMode,
                SelectedParamsList = mp.SelectedParamsList,
                ServicingStatusId = 1,
                ShowBadValues = mp.ShowBadValues,
                ShowCalculatedData = mp.ShowCalculatedData,
                SystemType = mp.SystemType,
                Title = mp.Title,
                Type = mp.Type,
                VoltageRatio = mp.VoltageRatio
            };
            DeviceMeasurePointLink linkedDevice = null;
            // The device is linked only if the source point had one and it appears in the
            // equipment map; otherwise the point is created without a device.
            if (sourceMp.MeasurePoint.DeviceId.HasValue && oldNewEquipmentRelations.TryGetValue(sourceMp.MeasurePoint.DeviceId.Value, out var newDeviceId))//Привязан счётчик
            {
                newMp.DeviceId = newDeviceId;
                linkedDevice = new DeviceMeasurePointLink()
                {
                    AddressMap = sourceMp.AddressMap?.Where(x => x.MeasurePointId == sourceMp.MeasurePoint.Id).ToArray() ?? new DeviceAddressObject[0],
                    Cells = sourceMp.Cells?.Where(x => x.MeasurePointId == sourceMp.MeasurePoint.Id).ToArray() ?? new DeviceCellObject[0],
                    DeviceId = newDeviceId,
                    SupplyChannelNumber = supplyCN?.ChannelNumber ?? 0,
                    ReturnChannelNumber = returnCN?.ChannelNumber ?? 0,
                    HeatLeadIn = supplyCN?.HeatLeadIn ?? returnCN?.HeatLeadIn ?? 0
                };
            }
            var res = await _destMp.CreateMeasurePointAsync(new EditMeasurePointRequestParameters()
            {
                Diag = sourceMp.DiagParameters,
                Device = linkedDevice,
                SetDevice = true,
                MeasurePoint = newMp
            });
            // The new id is needed for the auto-poll call below.
            var newMpId = res.Id;
            List<AutoPollParameters> autoPollParameters = new List<AutoPollParameters>();
            // Keeps only poll tasks whose connection belongs to the source device's poll settings.
            // With no device or no connections, the comparison to true fails and no task is kept.
            foreach (var sourcePollTask in sourceMp.PollTaskList.Where(x => sourceMp.MeasurePoint.Device?.PollSettings?.Connections?.Any(y => y.Id == x.PollConnectionId) == true))
            {
                // Tasks on connections that were not copied are dropped.
                if (oldNewPollRelations.TryGetValue(sourcePollTask.PollConnectionId, out int newPollConnectionId))
                {
                    // First requires the task to list this point and throws otherwise.
                    var sourceMpPollSettings = sourcePollTask.MeasurePoints.First(x => x.MeasurePointId == sourceMp.MeasurePoint.Id);
                    // A missing auto-poll start date is sent as DateTime.MinValue, and
                    // MaxGprsSessionCount reuses the task's MaxAttempts.
                    autoPollParameters.Add(new AutoPollParameters()
                    {
                        PollConnectionId = newPollConnectionId,
                        RequestedDataMask = sourceMpPollSettings.RequestedDataMask,
                        PerformTimeCorrection = sourceMpPollSettings.PerformTimeCorrection,
                        IsDefault = sourceMpPollSettings.IsDefault,
                        IsGprsControllerStartedTask = sourcePollTask.Type == Rallatro.Poll.PollTaskType.GprsControllerStarted,
                        TaskSchedule = new UpdatePollTaskScheduleRequestParameters()
                        {
                            MaxAttempts = sourcePollTask.MaxAttempts,
                            NextAttemptDelay = sourcePollTask.NextAttemptDelay,
                            Schedule = sourcePollTask.Schedule
                        },
                        StartAutoPollDate = sourceMpPollSettings.AutoPollStartDate ?? System.DateTime.MinValue,
                        MaxGprsSessionCount = sourcePollTask.MaxAttempts
                    });
                }
            }
            // Called even when no schedule was kept, so the backup poll setting is always sent.
            await _destMp.SetAutoPollAsync(newMpId, new SetMeasurePointAutoPollRequest()
            {
                Schedules = autoPollParameters.ToArray(),
                Backup = sourceMp.BackupPoll
            });
        }
    }
}
