using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры ответа на запрос данных измерительной точки.
    /// </summary>
    public class GetMeasurePointResponseParameters
    {
        /// <summary>
        /// Измерительная точка.
        /// </summary>
        public MeasurePoint MeasurePoint { get; set; }
        /// <summary>
        /// Информация о вводах и каналах прибора учета.
        /// </summary>
        public DeviceChannelObject[] Channels { get; set; }
        /// <summary>
        /// Данные о привязке измерительной точки к прибору учета (регистры таблиц сохранения).
        /// </summary>
        public DeviceCellObject[] Cells { get; set; }
        /// <summary>
        /// Данные о привязке измерительной точки к прибору учета (сетевые адреса).
        /// </summary>
        public DeviceAddressObject[] AddressMap { get; set; }

        /// <summary>
        /// Привязка регистровой модели и сигнализации к модбас.
        /// </summary>
        public ModbusBinding ModbusBinding { get; set; }
        /// <summary>
        /// <c>true</c> если последнее изменение состояния коммерческого учета - "Учет по догрвоору", иначе <c>false</c>.
        /// </summary>
        public Boolean IsHeatingSeason { get; set; }
        /// <summary>
        /// Пороговые значения для обнаружения инцидентов.
        /// </summary>
        public MeasurePointDiagParameters DiagParameters { get; set; }
        /// <summary>
        /// Расписания опроса измерительной точки.
        /// </summary>
        public PollTask[] PollTaskList { get; set; }
        /// <summary>
        /// Запасной опроса измерительной точки.
        /// </summary>
        public BackupPollSettings BackupPoll { get; set; }
        /// <summary>
        /// Контрактная норма потребления и утечек.
        /// </summary>
        public HeatLoss[] HeatLoss { get; set; }
        /// <summary>
        /// Список доступных шаблонов отчетов.
        /// </summary>
        public ReportTemplate[] AvailableReportTemplates { get; set; }
        /// <summary>
        /// Список настроек датчиков.
        /// </summary>
        public Sensor[] SensorList { get; set; }
        /// <summary>
        /// Привязки отчетов.
        /// </summary>
        public MeasurePointReport[] Reports { get; set; }
        /// <summary>
        /// Отчеты для шаблонов отчетов измерительной точки.
        /// </summary>
        public Report[] ReportsWithAvailableReportTemplates { get; set; }
        /// <summary>
        /// Список оборудования, связанного с родительским узлом учета измерительной точки.
        /// </summary>
        public GetEquipmentListResponseParameters NodeEquipment { get; set; }
        /// <summary>
        /// Счетчик, к которому привязана измерительная.
        /// </summary>
        public Equipment Counter { get; set; }
        /// <summary>
        /// Модель счетчика, к которому привязана измерительная.
        /// </summary>
        public EquipmentModel CounterModel { get; set; }
        /// <summary>
        /// Давление по умолчанию в подающем трубопроводе.
        /// </summary>
        public Byte DefaultSupplyPressure { get; set; }
        /// <summary>
        /// Давление по умолчанию в обратном трубопроводе.
        /// </summary>
        public Byte DefaultReturnPressure { get; set; }
        /// <summary>
        /// Порты опроса.
        /// </summary>
        public PollPort[] PollPorts { get; set; }
        /// <summary>
        /// Родительский узел учета.
        /// </summary>
        public Node Node { get; set; }
        /// <summary>
        /// Атрибуты.
        /// </summary>
        public MeasurePointCustomAttribute[] Attributes { get; set; }
        /// <summary>
        /// Связи дата-параметр.
        /// </summary>
        public MeasurePointDataCopySettings[] DataCopySettings { get; set; }
        /// <summary>
        /// Выражения.
        /// </summary>
        public ParameterExpression[] Expressions { get; set; }
        /// <summary>
        /// Заказчик.
        /// </summary>
        public Customer Customer { get; set; }
    }
}
