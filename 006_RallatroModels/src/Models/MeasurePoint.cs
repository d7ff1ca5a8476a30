using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using Rallatro.Poll;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Класс, описывающий точку учета
    /// </summary>
    /// <remarks>
    /// Точка учета - это место где производится учет потребления тепловой энергии, воды или электроэнергии. Точка учета
    /// может быть привязана непосредственно к Объекту учета, а может быть размещена внутри одного или
    /// нескольких помещений
    /// </remarks>
    [DocIgnore]
    public class MeasurePoint : IUniqueObject
    {
        /// <summary>
        /// Уникальный идентификатор точки учета
        /// </summary>
        [DisplayName("Уникальный идентификатор")]
        [ReportFieldName("MeasurePointId")]
        [Browsable(false)]
        public int Id { get; set; }

        /// <summary>
        /// Возвращает идентификатор точки учета
        /// </summary>
        public EntityIdentifier<MeasurePoint> GetId() => new EntityIdentifier<MeasurePoint>(Id);

        /// <summary>
        /// Наименование точки учета
        /// </summary>
        [DisplayName("Наименование")]
        [Browsable(true)]
        [ReportFieldName("MeasurePointTitle")]
        [Required]
        public string Title { get; set; }

        /// <summary>
        /// Наименование Объекта учета или Лицевого счета является родительскими элементами дерева точки учета
        /// </summary>
        [DisplayName("Наименование родительского Объекта учета или Лицевого счета")]
        [Browsable(true)]
        [ReportFieldName("NodeTitle")]
        public string ParentTitle { get; set; }

        /// <summary>
        /// Адрес, где размещен Объект учета либо Лицевой счет, к которому привязана Точка учета
        /// </summary>
        [DisplayName("Адрес Объекта учета либо Лицевого счета")]
        [Browsable(true)]
        [ReportFieldName("Address")]
        public string Address { get; set; }

        /// <summary>
        /// Тип точки учета
        /// </summary>
        [DisplayName("Тип точки учета")]
        [Browsable(false)]
        [ReportDesignerIgnore]
        [Column("MeasurePointType")]
        public MeasurePointType Type { get; set; }

        /// <summary>
        /// Порядковый номер точки учета в инженерной системе
        /// </summary>
        [DisplayName("Порядковый номер в инженерной системе")]
        [Browsable(false)]
        [ReportDesignerIgnore]
        public byte OrderNumber { get; set; }

        /// <summary>
        /// Тип системы теплопотребления (или источника)
        /// </summary>
        [DisplayName("Тип системы")]
        [Browsable(true)]
        [Column("SystemTypeId")]
        public SystemType SystemType { get; set; }

        /// <summary>
        /// Идентификатор Объекта учета, к которому относится Точка учета
        /// </summary>
        [DisplayName("Идентификатор Объекта учета")]
        [Browsable(false)]
        [ReportFieldName("NodeId")]
        public int NodeId { get; set; }

        /// <summary>
        /// Идентификатор Помещения, к которому относится Точка учета
        /// </summary>
        [DisplayName("Идентификатор Помещения")]
        [Browsable(false)]
        public int? RoomId { get; set; }

        /// <summary>
        /// Глобальный уникальный номер точки учета, используемый при импорте и экспорте данных между системами
        /// </summary>
        [DisplayName("Глобальный уникальный номер точки учета, используемый при импорте и экспорте данных между системами")]
        [Browsable(true)]
        [ReportFieldName("ServiceNumber")]
        public int ServiceNumber { get; set; }

        /// <summary>
        /// Определяет, является ли данная точка учета водонагревательной, обслуживающей двухтрубную систему ГВС
        /// </summary>
        [DisplayName("Признак двухтрубной системы ГВС")]
        [Browsable(true)]
        public bool IsDoublePipeHotWaterSystem => SystemType == SystemType.HotWater && IsTwoChannels;

        /// <summary>
        /// Возвращает признак использования двух каналов точки учета
        /// </summary>
		[DisplayName("Количество каналов точки учета")]
        [Browsable(true)]
        public bool IsTwoChannels { get; set; }

        /// <summary>
        /// Вид ресурса
        /// </summary>
        [DisplayName("Вид ресурса")]
        [Browsable(false)]
        public ResourceKind ResourceKind
        {
            // Checks run in order: electricity first, then cold water, then any other type. Only
            // SystemType.None yields ResourceKind.None.
            get
            {
                // Electricity is the only system type that maps to an electric resource.
                if (SystemType == SystemType.Electricity)
                {
                    return ResourceKind.Electricity;
                }
                else if (SystemType == SystemType.ColdWater)
                {
                    // Cold water maps to Water explicitly, ahead of the general branch below.
                    return ResourceKind.Water;
                }
                else if (SystemType != SystemType.None)
                {
                    // Every remaining non-None system type also counts as Water. For example,
                    // SystemType.HotWater yields ResourceKind.Water, so a new electric-like system
                    // type would fall here unless it is tested above.
                    return ResourceKind.Water;
                }
                else
                {
                    // Reached only for SystemType.None.
                    return ResourceKind.None;
                }
            }
        }

        /// <summary>
        /// Идентификатор устройства, к которому подключен первый канал счетчика
        /// </summary>
        [DisplayName("Идентификатор устройства")]
        [Browsable(false)]
        public int? DeviceId { get; set; }

        /// <summary>
        /// Идентификатор счетчика
        /// </summary>
        [DisplayName("Идентификатор счетчика")]
        [Browsable(false)]
        public int? CounterId { get; set; }

        /// <summary>
        /// Тип линии связи, используемый для опроса прибора, подключенного к первому каналу счетчика
        /// </summary>
        [DisplayName("Тип канала связи")]
        [Browsable(false)]
        [NotMapped]
        public CommunicationLink CommLinkType { get; set; }

        /// <summary>
        /// Параметры, которые выводятся в таблице функционала просмотра данных по-умолчанию
        /// </summary>
        [DisplayName("Список измеряемых параметров, отображаемых по умолчанию в таблицах и графиках")]
        [Browsable(false)]
        [ReportDesignerIgnore]
        public DataParameter[] SelectedParamsList { get; set; }

        /// <summary>
        /// Часовое договорное значение тепловой энергии (ГКал/ч)
        /// </summary>
        [DisplayName("Часовое договорное значение тепловой энергии (ГКал/ч)")]
        [Browsable(true)]
        [ReportFieldName("ContractHeat")]
        public float ContractHeat { get; set; }

        /// <summary>
        /// Часовое договорное значение расхода (т/ч или м3/ч)
        /// </summary>
        [DisplayName("Часовое договорное значение расхода (т/ч или м3/ч)")]
        [Browsable(true)]
        [ReportFieldName("ContractFlow")]
        public float ContractFlow { get; set; }

        /// <summary>
        /// Договорное давление в подающей магистрали (избыточное, кгс/см2)
        /// </summary>
        [DisplayName("Договорное давление в подающей магистрали (избыточное, кгс/см2)")]
        [Browsable(true)]
        [ReportFieldName("ContractPin")]
        public float ContractPin { get; set; }

        /// <summary>
        /// Договорное давление в отводящей магистрали (избыточное, кгс/см2)
        /// </summary>
        [DisplayName("Договорное давление в отводящей магистрали (избыточное, кгс/см2)")]
        [Browsable(true)]
        [ReportFieldName("ContractPout")]
        public float ContractPout { get; set; }

        /// <summary>
        /// Договорная температура в подающей магистрали   
        /// </summary>
        [DisplayName("Договорная температура в подающей магистрали")]
        [Browsable(true)]
        [ReportFieldName("ContractTin")]
        public float ContractTin { get; set; }

        /// <summary>
        /// Договорная температура в отводящей магистрали 
        /// </summary>
        [DisplayName("Договорная температура в отводящей магистрали")]
        [Browsable(true)]
        [ReportFieldName("ContractTout")]
        public float ContractTout { get; set; }

        /// <summary>
        /// Состояние точки учета
        /// </summary>
        [DisplayName("Состояние точки учета")]
        [Browsable(false)]
        [Column("MeasurePointState")]
        public MeasurePointState State { get; set; }

        /// <summary>
        /// Отображать рассчитанные данные
        /// </summary>
        [DisplayName("Отображать рассчитанные данные")]
        [Browsable(true)]
        public bool ShowCalculatedData { get; set; }

        /// <summary>
        /// Определяет, какие значения, считанные с прибора учета, будут отображены в формах и отчетах:
        /// только достоверные (<c>False</c>), или все, в том числе недостоверные значения (<c>True</c>)
        /// </summary>
        [DisplayName("Отображать недостоверные значения")]
        [Browsable(true)]
        public bool ShowBadValues { get; set; }
        
        /// <summary>
        /// Объект, содержащий дополнительные параметры расчета и хранения данных
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public MeasurePointCalcAndStorageObject CalcAndStorage { get; set; }

        /// <summary>
        /// Час сдачи расчетных суток
        /// </summary>
        [DisplayName("Расчетный час")]
        [Browsable(true)]
        [ReportFieldName("ReportingHour")]
        public byte ReportingHour { get; set; }

        /// <summary>
        /// Hidden from property editors and has no display name, so any UI listing it shows the
        /// member name.
        /// </summary>
        [Browsable(false)]
        public ReportingHourMode ReportingHourMode { get; set; }

        /// <summary>
        /// Browsable with a display name, but it has no ReportFieldName, unlike most browsable
        /// fields here.
        /// </summary>
        [DisplayName("Реверсивный поток")]
		[Browsable(true)]
        public bool IsReversibleFlow { get; set; }

        /// <summary>
        /// Определяет, является ли данная точка учета виртуальной (расчетной)
        /// </summary>
        [DisplayName("Расчетная точка")]
        [Browsable(true)]
        [ReportFieldName("IsVirtual")]
        public bool IsVirtual { get; set; }


        /// <summary>
        /// Значения пользовательских атрибутов точки учета
        /// </summary>
        [DisplayName("Пользовательские атрибуты точки учета")]
        [Browsable(false)]
        [NotMapped]
        public MeasurePointCustomAttribute[] Attributes { get; set; }

        /// <summary>
        /// Прибор и/или драйвер прибора, с которым связана точка учета
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public Equipment Device { get; set; }

        /// <summary>
        /// Свойства модели прибора учета, с которым связана точка учета
        /// </summary>
        [Browsable(false)]
        [NotMapped]
        public EquipmentModel DeviceEquipmentModel { get; set; }

        /// <summary>
        /// Типы данных, которые можно запланировать для чтения из устройства для данной точки учета без учета настроек вычислителя
        /// </summary>
        [Browsable(false)]
        public DeviceDataType [] DiagDataTypes { get; set; }

        /// <summary>
        /// Коэффициент трансформации по току
        /// </summary>
        [DisplayName("Коэффициент трансформации по току")]
        [ReportFieldName("CurrentTransformationCoeff")]
        [Range(0d, 40000d)]
        public float CurrentRatio { get; set; } = 1.0F;

        /// <summary>
        /// Коэффициент трансформации по напряжению
        /// </summary>
        [DisplayName("Коэффициент трансформации по напряжению")]
        [Browsable(true)]
        [ReportFieldName("VoltageTransformationCoeff")]
		[Range(0d, 11500d)]
        public float VoltageRatio { get; set; } = 1f;

        /// <summary>
        /// Расчетные сутки
        /// </summary>
		[DisplayName("Расчетные сутки")]
		[Browsable(true)]
		[ReportFieldName("ReportingDay")]
		public byte ReportingDay { get; set; } = 1;

        /// <summary>
        /// Дата, до которой точка учёта допущена в эксплуатацию
        /// </summary>
        [DisplayName("Дата, до которой точка учёта допущена в эксплуатацию")]
        [Browsable(true)]
        public DateTime? AdmissionDate { get; set; }

        /// <summary>
        /// Идентификатор статуса обслуживания
        /// </summary>
        [Range(0, int.MaxValue)]
        public int ServicingStatusId { get; set; }

		/// <summary>
		/// Список единиц измерения, доступных для работы внутри страниц с таблицей и графиком текущих значений точки учета
		/// </summary>
		[DisplayName("Список отображаемых в таблице и графиках единиц измерения")]
		[Browsable(false)]
		public Dictionary<DataParameterCategory, Unit> MeasuredParameterUnitCollection { get; set; }

        /// <summary>
        /// Идентификатор потребителя
        /// </summary>
        [DisplayName("Идентификатор потребителя")]
        [Browsable(false)]
        public int? CustomerId { get; set; }

        /// <summary>
        ///Полное наименование с включенным родительским элементом дерева точки учета
        /// </summary>
        public override string ToString() => FullTitle;

        /// <summary>
        /// Defaults to empty, and ToString returns it. Required with AllowEmptyStrings rejects only
        /// null, so an empty title passes validation. This class does not derive it from Title or
        /// ParentTitle, so it has to be updated whenever they change.
        /// </summary>
        [DisplayName("Полное наименование, включающее наименование Объекта учета или Лицевого счета")]
        [Browsable(true)]
        [ReportFieldName("FullTitle")]
        [Required(AllowEmptyStrings = true)]
        public string FullTitle { get; set; } = string.Empty;

        /// <summary>
        /// Комментарий
        /// </summary>
        [DisplayName("Комментарий")]
        [Browsable(true)]
        [ReportFieldName("Comment")]
        public string Comment { get; set; } = string.Empty;
    }

    /// <summary>
    /// Defaults are not all false. Missing totals and missing values are on by default; the
    /// estimate and heat calculation are off. Hourly mode is Sum, daily and monthly modes are
    /// ByTotals, and pressure is Absolute.
    /// </summary>
    public class MeasurePointCalcAndStorageObject
    {
        /// <summary>
        /// Определяет, включен ли расчет недостающих интеграторов по потреблению
        /// </summary>
        [DisplayName("Определяет, включен ли расчет недостающих интеграторов по потреблению")]
        public bool CalculateMissingTotals { get; set; } = true;

        /// <summary>
        /// Определяет, включен ли расчет недостающих интеграторов по текущим интеграторам
        /// </summary>
        [DisplayName("Определяет, включен ли расчет недостающих интеграторов по текущим интеграторам")]
        public bool CalculateMissingTotalsEstimate { get; set; } = false;

        /// <summary>
        /// Определяет, включен ли расчет недостающего часового потребления
        /// </summary>
        [DisplayName("Определяет, включен ли расчет недостающего часового потребления")]
        public MissingConsumptionCalculationMode CalculateMissingHourConsumption { get; set; } = MissingConsumptionCalculationMode.Sum;

        /// <summary>
        /// Определяет режим расчета недостающего суточного потребления
        /// </summary>
        [DisplayName("Определяет режим расчета недостающего суточного потребления")]
        public MissingConsumptionCalculationMode CalculateMissingDayConsumption { get; set; } = MissingConsumptionCalculationMode.ByTotals;

        /// <summary>
        /// Определяет режим расчета недостающего месячного потребления
        /// </summary>
        [DisplayName("Определяет режим расчета недостающего месячного потребления")]
        public MissingConsumptionCalculationMode CalculateMissingMonthConsumption { get; set; } = MissingConsumptionCalculationMode.ByTotals;

        /// <summary>
        /// Определяет, включен ли расчет недостающих значений во всех архивах
        /// </summary>
        [DisplayName("Определяет, включен ли расчет недостающих значений во всех архивах")]
        public bool CalculateMissingValues { get; set; } = true;

        /// <summary>
        /// Определяет, включен ли расчет недостающих значений тепла
        /// </summary>
        [DisplayName("Определяет, включен ли расчет недостающих значений тепла")]
        public bool CalculateMissingHeatValues { get; set; }

        /// <summary>
        /// Режим осреднения значений при расчете (температур и давлений)
        /// </summary>
        [DisplayName("Режим осреднения значений при расчете (температур и давлений)")]
        public ValueAveragingMode CalculatedValuesAveragingMode { get; set; }

        /// <summary>
        /// Тип давление в устройстве
        /// </summary>
        [DisplayName("Тип давление в устройстве")]
        public PressureType DevicePressureType { get; set; } = PressureType.Absolute;

        /// <summary>
        /// Использование расширенного алгоритма интерполяции интеграторов
        /// </summary>
        [DisplayName("Использование расширенного алгоритма интерполяции интеграторов")]
        public bool UseAdvancedTotalsInterpolation { get; set; }

		/// <summary>
		/// Takes part in IsEqual, like every other setting of this object.
		/// </summary>
		public MeasurePointDisplayPressureType DisplayPressureType { get; set; }

		/// <summary>
		/// RangeAttribute treats null as valid. Null therefore passes validation, and only a value
		/// that is actually set must lie between 1 and 50000.
		/// </summary>
		[Range(1, 50000)]
		[ReportIgnore] 
		public int? LastDataShelfLife { get; set; }
        /// <summary>
        /// Field-by-field comparison, not an Equals override, so ==, Equals and hashing still use
        /// reference identity. Every new property must be added to this comparison. A property left
        /// out would let two differing settings objects compare equal.
        /// </summary>
        public bool IsEqual(MeasurePointCalcAndStorageObject other)
        {
            // Null never counts as equal, even to an instance holding only default values.
            if (other == null)
            {
                return false;
            }

            // The nullable LastDataShelfLife compares null with null as equal and null with any
            // number as unequal.
            return CalculateMissingTotals == other.CalculateMissingTotals &&
                CalculateMissingTotalsEstimate == other.CalculateMissingTotalsEstimate &&
                CalculateMissingHourConsumption == other.CalculateMissingHourConsumption &&
                CalculateMissingDayConsumption == other.CalculateMissingDayConsumption &&
                CalculateMissingMonthConsumption == other.CalculateMissingMonthConsumption &&
                CalculateMissingValues == other.CalculateMissingValues &&
                CalculateMissingHeatValues == other.CalculateMissingHeatValues &&
                CalculatedValuesAveragingMode == other.CalculatedValuesAveragingMode &&
                DevicePressureType == other.DevicePressureType &&
                UseAdvancedTotalsInterpolation == other.UseAdvancedTotalsInterpolation &&
                DisplayPressureType == other.DisplayPressureType &&
				LastDataShelfLife == other.LastDataShelfLife;
		}
    }
}
