namespace Rallatro.Core
{
    /// <summary>
    /// Привязка точки учета к каналам, ячейкам памяти и адресам регистров устройства.
    /// </summary>
    public class MeasurePointDeviceBinding
    {
        public bool IsModified
        {
            get
            {
                // True if any of the three parts changed, including edits inside single cell or
                // address bindings.
                return Channels.IsModified || Cells.IsModified || Addresses.IsModified;
            }
        }

        /// <summary>
        /// Resets all three parts together, so IsModified reads false right afterwards.
        /// </summary>
        internal void SetUnmodified()
        {
            Channels.SetUnmodified();
            Cells.SetUnmodified();
            Addresses.SetUnmodified();
        }

        /// <summary>
        /// Привязка точки учета к каналам опроса.
        /// </summary>
        public MeasurePointChannelBinding Channels { get; } = new MeasurePointChannelBinding();

        /// <summary>
        /// Привязка точки учета к ячейкам памяти устройства.
        /// </summary>
        public MeasurePointCellBindingCollection Cells { get; } = new MeasurePointCellBindingCollection();

        /// <summary>
        /// Привязка точки учета к адресу ячейки памяти с которым взаимодействует ПО.
        /// </summary>
        public MeasurePointAddressBindingCollection Addresses { get; } = new MeasurePointAddressBindingCollection();

        /// <summary>
        /// Only code in this assembly can create a device binding. Its three parts are created once
        /// and cannot be replaced, so they are never null.
        /// </summary>
        internal MeasurePointDeviceBinding(){}
    }
}
