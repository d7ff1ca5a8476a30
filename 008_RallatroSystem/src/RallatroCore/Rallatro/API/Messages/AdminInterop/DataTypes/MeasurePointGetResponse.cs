/*
 * Response payload for one measure point: the point itself plus device channels, cells, address
 * map, poll connections, winter and summer diagnostics, contract loads, heat loss, sensors,
 * reports, counter equipment, default pressures, controllers, poll ports and the owning node.
 */
using System;
using Rallatro.Serialization;
using System.Data;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class MeasurePointGetResponse
    {
        public MeasurePointObject MeasurePoint;

        public DeviceChannelObject[] Channels;

        public DeviceCell[] Cells;

        public DeviceAddress[] AddressMap;

        public Int32? CounterId;

        public Boolean IsHeatingSeason;

        public PollConnectionParameters[] PollConnections;

        public DiagParam[] DiagWinterParams;

        public DiagParam[] DiagSummerParams;

        /// <summary>
        /// Poll tasks arrive as an untyped DataTable, unlike the typed arrays around it.
        /// </summary>
        public DataTable PollTaskTable;

        public MonthContractConsumptionObject[] ContractConsumption;

        public MonthContractConsumptionObject[] ContractConsumptionLimit;

        public HeatLossObject[] HeatLoss;

        public ReportTemplateObject[] ParameterReports;

        public SensorObject[] SensorList;

        public SensorModelObject[] SensorModelList;

        #region Отчеты и Объекты учета

        public MeasurePointReport[] MeasurePointReports;
        public ReportObject[] ReportList;
        
        #endregion

        #region Для работы со счетиком
        /// <summary>
        /// Equipment and EquipmentModels hold arrays, while CounterEquipment and
        /// CounterEquipmentModel each hold a single record.
        /// </summary>
        public NodeEquipmentObject[] Equipment;
        public EquipmentModelObject[] EquipmentModels;
        public NodeEquipmentObject CounterEquipment;
        public EquipmentModelObject CounterEquipmentModel;

        #endregion

        #region Давления по умолчанию

        /// <summary>
        /// Default pressures are stored as bytes, which limits them to the range 0 through 255.
        /// </summary>
        public byte DefaultSupplyPressure;

        public byte DefaultReturnPressure;
        #endregion

        public ControllerObject[] Controllers;

        public PollPortObject[] PollPorts;

        public NodeObject Node;
    }
}
