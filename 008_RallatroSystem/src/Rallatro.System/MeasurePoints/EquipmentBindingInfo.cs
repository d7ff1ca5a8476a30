/*
 * Holds the channel, cell and address objects of an equipment binding, each as a settable array.
 */
using Rallatro.Interop;

namespace Rallatro.Core.MeasurePoints
{
    internal class EquipmentBindingInfo
    {
        public DeviceChannelObject[] Channels { get; set; }
        public DeviceCellObject[] Cells { get; set; }
        public DeviceAddressObject[] Addresses { get; set; }
    }
}
