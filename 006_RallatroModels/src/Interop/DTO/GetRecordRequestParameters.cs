using Rallatro.Models;

namespace Rallatro.Interop
{
    #region Чтение показаний прибора коммерческого учета

    /// <summary>
    /// Public field rather than property, so System.Text.Json binds it only when field
    /// serialization is enabled.
    /// </summary>
    public class GetRecordRequestParameters
    {
        /// <summary>
        /// Идентификатор показания (<see cref="Rallatro.Models.ElectricTrRecord"/> |
        /// <see cref="Rallatro.Models.ElectricPowerRecord"/> | <see cref="Rallatro.Models.FlowChannelRecord"/> | <see cref="Rallatro.Models.FlowRecord"/>)
        /// </summary>
        public int Id;
    }
    #endregion
}
