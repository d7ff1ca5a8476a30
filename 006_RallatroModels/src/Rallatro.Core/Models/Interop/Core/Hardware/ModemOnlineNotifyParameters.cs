/*
 * Notification payload saying whether the equipment with EquipmentId is online, with its last
 * modem session and statistics.
 */
using Rallatro.Models;

namespace Rallatro.Interop.Core.Hardware
{
    public class ModemOnlineNotifyParameters
    {
        public int EquipmentId { get; set; }

        public bool IsOnline { get; set; }

        public GprsModemSession LastSession { get; set; }

        public GprsControllerStatisticsObject Statistics { get; set; }
    }
}
