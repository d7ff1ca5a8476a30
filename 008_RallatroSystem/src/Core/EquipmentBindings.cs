/*
 * Groups the channel, cell and address arrays that Equipment exposes as Bindings; RefreshAsync
 * copies them only when bindings are requested.
 */
namespace Rallatro.Core
{
    public sealed class EquipmentBindings
    {
        public DeviceChannel[] Channels { get; private set; }

        public DeviceCell[] Cells { get; private set; }

        public DeviceAddress[] AddressMap { get; private set; }

        /// <summary>
        /// Arrays are kept by reference as passed, with no null checks.
        /// </summary>
        internal EquipmentBindings(DeviceChannel[] channelBind, DeviceCell[] cellBind, DeviceAddress[] addressBind)
        {
            Channels = channelBind;
            Cells = cellBind;
            AddressMap = addressBind;
        }
    }
}
