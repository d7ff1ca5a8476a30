using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using MeasurePointReport = Rallatro.Interop.MeasurePointReport;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры новой точки учета по умолчанию.
    /// </summary>
    public class DefaultMeasurePointParameters
    {
        /// <summary>
        /// Отображаемые параметры системы учета.
        /// </summary>
        public IList<DataParameter> VisibleParams { get; set; }

        /// <summary>
        /// Параметры новой точки учета.
        /// </summary>
        public MeasurePointCalcAndStorageObject CalcAndStorage { get; set; }

        /// <summary>
        /// Отчеты точки учета по умолчанию
        /// </summary>
        public IList<MeasurePointReport> MeasurePointReports { get; set; }
    }

    /// <summary>
    /// Параметры ответа на запрос <see cref="Communal.GetFormDataRequest"/> формы параметров точки учета.
    /// </summary>
    public class DefaultMeasurePointParametersFormResponseParameters
    {
        /// <summary>
        /// Доступные шаблоны
        /// </summary>
        public ReportTemplate[] AvailableReportTemplates { get; set; }
        /// <summary>
        /// Короткий список отчетов (Id и Title)
        /// </summary>
        public Report[] ReportsWithAvailableReportTemplates { get; set; }
        /// <summary>
        /// Тарифные расписания
        /// </summary>
        public IList<TariffSchedule> TariffSchedules { get; set; }
    }

    /// <summary>
    /// Параметры точки учета по умолчанию для систем учета с двумя независимыми каналами учета (тепло и ГВС).
    /// </summary>
    public class TwoChannelsDefaultMeasurePointParameters : DefaultMeasurePointParameters
    {
        /// <summary>
        /// Список отображаемых параметров, если ресурс учитывается двумя независимыми каналами учета (для тепла и ГВС)
        /// </summary>
        public IList<DataParameter> TwoChannelsVisibleParams { get; set; }
    }

    /// <summary>
    /// Параметры точки учета по умолчанию для системы электроснабжения.
    /// </summary>
    public class ElectricityDefaultMeasurePointParameters : DefaultMeasurePointParameters
    {
        /// <summary>
        /// Идентификатор тарифного расписания по умолчанию
        /// </summary>
        /// <remarks>
        /// Недоступно в интерфейсе пользователя
        /// Может быть решено в будущем вопрос о предоставлении список отображения тарифных расписаний фирмам отличным от собственной
        /// Также не доступно в DTO
        /// </remarks>
        public int? TariffSCheduleId { get; set; }
    }

    /// <summary>
    /// Параметры новой точки учета, в зависимости от ресурса.
    /// </summary>
    public class SupplySystemsDefaultMeasurePointParameters
    {
        /// <summary>
        /// Параметры точки учета по умолчанию для системы теплоснабжения.
        /// </summary>
        public TwoChannelsDefaultMeasurePointParameters HeatParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для системы горячего водоснабжения.
        /// </summary>
        public TwoChannelsDefaultMeasurePointParameters HotWaterParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для открытой системы ХВС.
        /// </summary>
        public DefaultMeasurePointParameters ColdWaterParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для открытой системы ПАР.
        /// </summary>
        public DefaultMeasurePointParameters SteamParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для открытой системы ГАЗ.
        /// </summary>
        public DefaultMeasurePointParameters GasParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для системы ЭЛ.
        /// </summary>
        public ElectricityDefaultMeasurePointParameters ElectricityParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для открытой системы ВО.
        /// </summary>
        public DefaultMeasurePointParameters SewageParameters { get; set; }

        /// <summary>
        /// Параметры точки учета по умолчанию для системы контроля.
        /// </summary>
        public DefaultMeasurePointParameters ControlParameters { get; set; }

        /// <summary>
        /// Получить или установить параметры точки учета для указанного <see cref="SystemType"/>.
        /// </summary>
        /// <param name="systemType"></param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException"></exception>
        public DefaultMeasurePointParameters this[SystemType systemType]
        {
            // Returns the stored slot for a single system type, which may be null. Heat, HotWater
            // and Electricity return derived objects typed as DefaultMeasurePointParameters. Cast
            // them to read TwoChannelsVisibleParams or TariffSCheduleId.
            get
            {
                DefaultMeasurePointParameters parameters;

                switch (systemType)
                {
                    case SystemType.Heat: parameters = this.HeatParameters; break;
                    case SystemType.HotWater: parameters = this.HotWaterParameters; break;
                    case SystemType.ColdWater: parameters = this.ColdWaterParameters; break;
                    case SystemType.Steam: parameters = this.SteamParameters; break;
                    case SystemType.Gas: parameters = this.GasParameters; break;
                    case SystemType.Electricity: parameters = this.ElectricityParameters; break;
                    case SystemType.Sewage: parameters = this.SewageParameters; break;
                    case SystemType.Control: parameters = this.ControlParameters; break;
                    // Any value not listed above throws here, including SystemType.None, a
                    // combination of flags, and any other member. ArgumentOutOfRangeException
                    // derives from ArgumentException, which matches the documented exception.
                    default: throw new System.ArgumentOutOfRangeException(nameof(systemType), systemType, "Значение типа системы должно быть задано");
                }

                return parameters;
            }

            // Keep these cases the same as the getter and the properties above. Adding a system
            // type to only one of them makes reads and writes disagree.
            set
            {
                switch (systemType)
                {
                    // Heat and HotWater need a TwoChannelsDefaultMeasurePointParameters instance.
                    // A plain DefaultMeasurePointParameters throws InvalidCastException, and null
                    // passes the cast and clears the slot.
                    case SystemType.Heat: HeatParameters = (TwoChannelsDefaultMeasurePointParameters)value; break;
                    case SystemType.HotWater: HotWaterParameters = (TwoChannelsDefaultMeasurePointParameters)value; break;
                    case SystemType.ColdWater: ColdWaterParameters = value; break;
                    case SystemType.Steam: SteamParameters = value; break;
                    case SystemType.Gas: GasParameters = value; break;
                    // Electricity needs an ElectricityDefaultMeasurePointParameters instance, so
                    // the tariff schedule id is carried along. Any other type throws
                    // InvalidCastException.
                    case SystemType.Electricity: ElectricityParameters = (ElectricityDefaultMeasurePointParameters)value; break;
                    case SystemType.Sewage: SewageParameters = value; break;
                    case SystemType.Control: ControlParameters = value; break;
                    default: throw new System.ArgumentOutOfRangeException(nameof(systemType), systemType, "Значение типа системы должно быть задано");
                }
            }
        }
    }

    /// <summary>
    /// Параметры по умолчанию для точек учета, в зависимости от ресурса.
    /// </summary>
    public class SystemParametersDefaultMeasurePointParameters
    {
        /// <summary>
        /// Параметры системы учета
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public SupplySystemsDefaultMeasurePointParameters SupplySystemsDefaultMeasurePointParameters { get; set; }

        /// <summary>
        /// Параметры системы учета сериализованные в виде json строки.
        /// </summary>
        [JsonIgnore]
        public string? SupplySystemsDefaultMeasurePointParametersSerialized { get; set; }
    }
}
