using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса данных измерительной точки.
    /// </summary>
    public class GetMeasurePointRequestParameters
    {
        /// <summary>
        /// На сервере необходимо запросить <c>MeasurePointDiagParameters</c>.
        /// </summary>
        public Boolean GetDiagParams { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>PollTaskList</c> и <c>BackupPoll</c>.
        /// </summary>
        public Boolean GetAutoPollTask { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>Channels</c>, <c>Connections</c>, <c>Cells</c>, <c>ParameterArchives</c> и <c>AddressMap</c>.
        /// </summary>
        public Boolean GetDevice { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>Channels</c>, <c>Connections</c>и <c>Cells</c>. При отсутствии <c>GetDevice</c> <c>ParameterArchives</c> и <c>AddressMap</c> получены не будут.
        /// </summary>
        public Boolean GetDeviceReduced { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>AddressMap</c> и <c>ModbusBinding</c>.
        /// </summary>
        public Boolean GetDeviceBinding { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>HeatLoss</c>, <c>DefaultPlumbModel</c>, <c>DefaultPlumbNumber</c>, <c>DefaultPlumbNumber1</c>, <c>DefaultPlumbNumber2</c>, <c>DefaultPlumbNumber3</c> и <c>DefaultPlumbNumber4</c>.
        /// </summary>
        public Boolean GetHeatLoss { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>SensorList</c>.
        /// </summary>
        public Boolean GetSensor { get; set; }
        /// <summary>
        /// На сервере необходимо запросить для ответа свойство <c>Reports</c>.
        /// </summary>
        public Boolean GetReports { get; set; }
        /// <summary>
        /// На сервере необходимо запросить <c>Counter</c> и <c>CounterModel</c>.
        /// </summary>
        public Boolean GetCounter { get; set; }
        /// <summary>
        /// На сервере необходимо запросить свойствo <c>Attributes</c>.
        ///</summary>
        public Boolean GetAttributes { get; set; }
        /// <summary>
        /// На сервере необходимо запросить свойство <c>Customer</c>.
        /// </summary>
        public Boolean GetCustomer { get; set; }
    }
}
