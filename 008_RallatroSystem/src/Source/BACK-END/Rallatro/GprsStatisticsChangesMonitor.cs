/*
 * Subscribes on construction to server notifications about controllers going online or offline.
 * Each notification is applied to the matching entry of a watched list, and then Changed is
 * raised. Notifications for equipment not in the list, or arriving before SetWatchedList or after
 * Dispose, are ignored.
 */
using Rallatro.Interop;
using Rallatro.Interop.Core.Hardware;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Объект, отслеживающий изменения в GPRS-статистике контроллера.
    /// </summary>
    public class GprsStatisticsChangesMonitor : ServerObject, IDisposable
    {
        private Dictionary<int, CommDeviceStatistics> _deviceList;
        private NotificationEntry _notification;

        /// <summary>
        /// Событие, возникающее, когда контроллер выходит в online или из online.
        /// </summary>
        public event EventHandler<EntityEventArgs<EquipmentView>> Changed;

        public GprsStatisticsChangesMonitor(RallatroServer server)
            : base(server)
        {
            _notification = server.AddNotification<ModemOnlineNotifyParameters>(Operation.NotifyControllerIsOnlineChanged, ControllerIsOnlineChangedHandler);
        }

        /// <summary>
        /// Задает список контроллеров для отслеживания.
        /// </summary>
        public void SetWatchedList(IEnumerable<CommDeviceStatistics> watchedList)
        {
            // Replaces any previous list. ToDictionary throws if two entries share an equipment
            // Id.
            _deviceList = watchedList.ToDictionary(x => x.Equipment.Id);
        }

        public void Dispose()
        {
            try
            {
                if (_notification != null)
                {
                    Server.RemoveNotification(_notification);
                }
            }
            catch { }

            // Cleared even when unsubscribing failed, so any later notification returns early.
            _deviceList = null;
        }

        private void ControllerIsOnlineChangedHandler(ModemOnlineNotifyParameters notifyData)
        {
            if (_deviceList == null)
            {
                return;
            }

            if (!_deviceList.TryGetValue(notifyData.EquipmentId, out CommDeviceStatistics commDeviceStatistics))
            {
                return;
            }

            // The online flag is always updated. Session and statistics are replaced only when the
            // notification carries them; otherwise the previous values are kept.
            commDeviceStatistics.Equipment.CommDevice.IsOnline = notifyData.IsOnline;
            if (notifyData.LastSession != null)
            {
                commDeviceStatistics.LastGprsSession = EquipmentManager.CreateGprsControllerSessionFromInteropObject(notifyData.LastSession);
            }

            if (notifyData.Statistics != null)
            {
                commDeviceStatistics.Statistics = EquipmentManager.CreateGprsControllerStatisticsFromInteropObject(notifyData.Statistics);
            }

            // Raised after all updates, with the equipment Id and its view.
            Changed?.Invoke(this, new EntityEventArgs<EquipmentView>(commDeviceStatistics.Equipment.Id, commDeviceStatistics.Equipment));
        }
    }
}
