using System.ComponentModel.DataAnnotations;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Interop;
using Rallatro.Utils;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры диагностики: Отображение координат
    /// </summary>
    public class DiagramPositionParameters
    {
        /// <summary>
        /// Значение зума
        /// </summary>
        public double ZoomLevel { get; set; }
        /// <summary>
        /// Широта
        /// </summary>
        public double Latitude { get; set; }
        /// <summary>
        /// Долгота
        /// </summary>
        public double Longitude { get; set; }
        /// <summary>
        /// Сохраняет состояние
        /// </summary>
        public bool SaveExtent { get; set; }
    }

    /// <summary>
    /// Size of the diagram substrate. No unit and no range are enforced here, so zero or negative
    /// values pass through unchanged.
    /// </summary>
    public class DiagramSubstrateSize
    {
        /// <summary>
        /// Ширина
        /// </summary>
        public float Width { get; set; }
        /// <summary>
        /// Высота
        /// </summary>
        public float Height { get; set; }
    }

    /// <summary>
    /// The same type holds both the day and the hour substitution settings in
    /// ExploitationModeDiagParameters. A fresh instance is disabled with DayCount 3, and both
    /// settings keep that count until it is set.
    /// </summary>
    public class ConstantSubstitutionDiag
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;
        /// <summary>
        /// Количество дней
        /// </summary>
        public uint DayCount { get; set; } = 3;
    }

    /// <summary>
    /// Параметры диагностики контрактных нагрузок
    /// </summary>
    public class ContractLoadDiagParameters
    {
        /// <summary>
        /// Диагностика контрактных нагрузок.
        /// </summary>
        public bool? ContractLoadDiag { get; set; } = false;
        /// <summary>
        /// Диагностика лимитных нагрузок
        /// </summary>
        public bool? LimitLoadDiag { get; set; } = false;
    }

    /// <summary>
    /// Параметры Диагностика параметров работы прибора
    /// </summary>
    public class DeviceDiagParameters
    {
        /// <summary>
        /// Диагностика статуса опроса
        /// </summary>
        public DiagParametersWithThreshold PollStatusDiag { get; set; }
        /// <summary>
        /// Диагностика сверки времени
        /// </summary>
        public DiagParametersWithThreshold TimeDifferenceDiag { get; set; }
        /// <summary>
        /// Диагностика базы данных
        /// </summary>
        public bool? DeviceDataBaseDiag { get; set; } = false;
        /// <summary>
        /// Диагностика уровня паразаряда батареи
        /// </summary>
        public bool? LowBatteryDiag { get; set; } = false;
        /// <summary>
        ///Диагностика аппаратных ошибок
        /// </summary>
        public bool? HardwareErrorDiag { get; set; } = false;
    }

    /// <summary>
    /// Параметры диагностики
    /// </summary>
    public class DiagParametersWithThreshold
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Пороговое значение
        /// </summary>
        public uint Threshold { get; set; }
    }

    /// <summary>
    /// Параметры диагностики эксплуатационных режимов
    /// </summary>
    public class ExploitationModeDiagParameters
    {
        /// <summary>
        /// Обратное направление воды
        /// </summary>
        public bool? NegativeDMDiag { get;set; } = false;

        /// <summary>
        /// Обратное направление пара
        /// </summary>
        public bool? NegativeMDiag { get;set; } = false;

        /// <summary>
        /// Отрицательный перепад температур
        /// </summary>
        public bool? NegativeTempDeltaDiag { get;set; } = false;

        /// <summary>
        /// Наличие недостоверных значений
        /// </summary>
        public bool? BadValuesDiag { get;set; } = false;

        /// <summary>
        /// Наработка прибора
        /// </summary>
        public WorkTimeDiagParameters WorkTimeDiag { get; set; }

        /// <summary>
        /// Контроль баланса масс
        /// </summary>
        public MassBalanceDiagParameters MassBalanceDiag {get;set;}

        /// <summary>
        /// Неисправность счетчика воды
        /// </summary>
        public FlowMeterMalfunctionDiagParameters FlowMeterMalfunctionDiag { get; set; }

        /// <summary>
        /// Суточных значений
        /// </summary>
        public ConstantSubstitutionDiag DaySubstitutionConstantDiag { get; set; }

        /// <summary>
        /// Часовых значений
        /// </summary>
        public ConstantSubstitutionDiag HourSubstitutionConstantDiag { get; set; }

        /// <summary>
        /// Потреб. реактивной энергии превышен
        /// </summary>
        public DiagParametersWithThreshold ReactivePowerExceedDiag { get; set; }

        /// <summary>
        /// Превышен часовой небаланс
        /// </summary>
        public HourImbalanceDiagParameters HourImbalanceOverrunDiag { get; set; }
    }

    /// <summary>
    /// Параметры диагностики наличия неисправности счетчика воды
    /// </summary>
    public class FlowMeterMalfunctionDiagParameters
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; }

        /// <summary>
        /// Пороговое значение температуры
        /// </summary>
        public uint TempThreshold { get; set; }

        /// <summary>
        /// Пороговое значение дельта температуры
        /// </summary>
        public uint DeltaTempThreshold { get; set; }
      
        /// <summary>
        /// Диагностируемые архивы
        /// </summary>
        public DeviceDataType[] DataTypes  { get; set; }
    }
    /// <summary>
    /// Коды ошибок
    /// </summary>
    public class HardwareErrorDiagCodes
    {
        /// <summary>
        /// Коды диагностики для предупреждений
        /// </summary>
        public int[] Warnings { get; set; }
        /// <summary>
        /// Коды диагностики для ошибок
        /// </summary>
        public int[] Errors { get; set; }
    }

    /// <summary>
    /// Параметры диагностики превышения часового небаланса
    /// </summary>

    public class HourImbalanceDiagParameters
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Часовой небаланс, мкуб/час
        /// </summary>
        public uint Threshold { get; set; } = 2;

        /// <summary>
        /// Проверяется за последние дни, шт
        /// </summary>
        public uint DaysCount { get; set; } = 7;
    }

    /// <summary>
    /// Параметры диагностики утечек
    /// </summary>
    public class LeaksDiagParameters
    {
        /// <summary>
        /// Ночная утечка
        /// </summary>
        public DiagParametersWithThreshold NightLeakDiag { get; set; }

        /// <summary>
        /// Слив воды
        /// </summary>
        public WaterDischargeDiagParameters WaterDischarge { get; set; }

    }

    /// <summary>
    /// Параметры диагностики контроля баланса масс
    /// </summary>
    public class MassBalanceDiagParameters
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Сообщения записываются при превышении небалансом значения, %
        /// </summary>
        public float WarnValue { get; set; } = 2.0f;

        /// <summary>
        /// Аварии записываются при превышении небалансом значения, %
        /// </summary>
        public float ErrorValue { get; set; } = 3.0f;
    }
    /// <summary>
    /// Параметры диагностик точек учета
    /// </summary>
    public class MeasurePointDiagParameters
    {
        /// <summary>
        /// Параметры диагностик для систем без сезонов
        /// </summary>
        public SeasonLessSystemDiagParameters SeasonLessDiagParameters { get; set; }

        /// <summary>
        /// Параметры диагностик для систем с сезонами
        /// </summary>
        public MultiSeasonSystemDiagParameters MultiSeasonDiagParameters { get; set; }
    }

    /// <summary>
    /// Параметры диагностик точек учета
    /// </summary>
    public class MeasurePointSeasonDiagParameters
    {
        /// <summary>
        /// Every section of a new instance is created here, so top-level members are never null
        /// until a caller assigns null. The user parameter list starts empty, not null.
        /// </summary>
        public UserDiagParam[] UserDiagParameters { get; set; } = new UserDiagParam[0];
        /// <summary>
        /// Created with its own defaults, so readers of a new instance can reach this section
        /// without a null check.
        /// </summary>
        public RangeDiagParameters RangeDiagParameters { get; set; } = new RangeDiagParameters();
        /// <summary>
        /// All six range flags start as false. A new instance therefore controls none of the flow,
        /// pressure or temperature limits.
        /// </summary>
        public MetrologicalRangeDiagParameters MetrologicalRange { get; set; } = new MetrologicalRangeDiagParameters();
        /// <summary>
        /// Created here, but its NightLeakDiag and WaterDischarge members have no initializer and
        /// stay null until assigned. Once created, WaterDischarge defaults to a value of 3 with
        /// SkipHolidays false.
        /// </summary>
        public LeaksDiagParameters Leaks { get; set; } = new LeaksDiagParameters();
        /// <summary>
        /// Only the boolean flags of this section default to false. WorkTimeDiag, MassBalanceDiag,
        /// FlowMeterMalfunctionDiag, the two substitution settings, ReactivePowerExceedDiag and
        /// HourImbalanceOverrunDiag are null on a fresh instance. Their defaults apply only after
        /// they are created: 1440 minutes, 2% and 3%, 3 days, and a threshold of 2 over 7 days.
        /// FlowMeterMalfunctionDiag.IsEnabled has no initializer and starts as null rather than
        /// false.
        /// </summary>
        public ExploitationModeDiagParameters Exploitation { get; set; } = new ExploitationModeDiagParameters();
        /// <summary>
        /// The three per-pipe settings inside are null until assigned. When created, each pipe
        /// setting is disabled with a threshold of 5.0. The supply and return-overheat settings
        /// also start with an empty list of temperature modes.
        /// </summary>
        public TemperatureChartDiagParameters TemperatureChart { get; set; } = new TemperatureChartDiagParameters();
        /// <summary>
        /// Holds only two flags, both false, with no nested objects. A new instance is usable as
        /// is.
        /// </summary>
        public ContractLoadDiagParameters ContractLoad { get; set; } = new ContractLoadDiagParameters();
        /// <summary>
        /// PollStatusDiag and TimeDifferenceDiag are null until assigned. The database, battery and
        /// hardware-error flags start as false.
        /// </summary>
        public DeviceDiagParameters Device { get; set; } = new DeviceDiagParameters();
    }

    /// <summary>
    /// Параметры диагностики для СИ
    /// </summary>
    public class MetrologicalRangeDiagParameters
    {
        /// <summary>
        /// Признак контроля верхнего значения диапазона расхода, V(t)-Vmax > 0,
        /// где V(t) - текущее значение приведенного с учетом ТО объемного расхода
        /// </summary>
        public bool? VMax { get; set; } = false;

        /// <summary>
        /// Признак контроля значения расхода ниже минимального, Vmin-V(t) > 0
        /// </summary>
        public bool? VMin { get; set; } = false;

        /// <summary>
        /// Признак контроля превышения верхнего предельного значения диапазона измерения давления, P(t)-Pmax > 0,
        /// где P(t) - текущее значение давления
        /// </summary>
        public bool? PMax { get; set; } = false;

        /// <summary>
        /// Признак контроля превышения нижнего предельного значения диапазона измерения давления, Pmin-P(t) > 0
        /// </summary>
        public bool? PMin { get; set; } = false;

        /// <summary>
        /// Признак контроля температур, выходящих за пределы диапазонов измерений
        /// </summary>
        public bool? TMax { get; set; } = false;

        /// <summary>
        /// Признак контроля температур, ниже нижнего предельного значения диапазона измерений
        /// </summary>
        public bool? TMin { get; set; } = false;
    }

    /// <summary>
    /// Параметры диагностик точек учета для сезонных систем
    /// </summary>
    public class MultiSeasonSystemDiagParameters
    {
        /// <summary>
        /// Диагностики для Зимнего сезона
        /// </summary>
        public MeasurePointSeasonDiagParameters WinterDiagParameters { get; set; }

        /// <summary>
        /// Диагностики для Летнего сезона
        /// </summary>
        public MeasurePointSeasonDiagParameters SummerDiagParameters { get; set; }
    }

    /// <summary>
    /// Параметры диагностик точек учета для систем без сезонов
    /// </summary>
    public class SeasonLessSystemDiagParameters
    {
        /// <summary>
        /// Параметры диагностик
        /// </summary>
        public MeasurePointSeasonDiagParameters DiagParameters { get; set; }
    }

    /// <summary>
    /// Параметры диагностии кривой температур для отдельного трубопровода
    /// </summary>
    public class TemperatureChartDiagForPipe
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Порговое значение для диагностики
        /// </summary>
        public float Threshold { get; set; } = 5.0f;
    }

    /// <summary>
    /// Параметры диагностии кривой температур для отдельного трубопровода с указанием режимов температуры для диагностики
    /// </summary>
    public class TemperatureChartDiagForPipeWithTypes: TemperatureChartDiagForPipe
    {
        /// <summary>
        /// Режимы температуры для диагностики ОТКЛОНЕНИЕ ТЕМПЕРАТУРЫ ВО ВРЕМЯ НИЖЕ ТЕМПЕРАТУРНОГО ГРАФИКА
        /// </summary>
        public SupplyTemperatureMode[] TempOutOfRangeTypes { get; set; } = new SupplyTemperatureMode[] { };
    }

    /// <summary>
    /// Параметры диагностик кривой температур
    /// </summary>
    public class TemperatureChartDiagParameters
    {
        /// <summary>
        /// Отклонение от температурной кондиции. ОТКЛОНЕНИЕ ТЕМПЕРАТУРЫ ВО ВРЕМЯ НИЖЕ ТЕМПЕРАТУРНОГО ГРАФИКА
        /// </summary>
        public TemperatureChartDiagForPipeWithTypes SupplyTempOutOfRangeDiag { get; set; }

        /// <summary>
        /// Перегрев обратки. ПЕРЕГРЕВ ОБРАТКИ
        /// </summary>
        public TemperatureChartDiagForPipeWithTypes ReturnOverheatDiag { get; set; }
        
        /// <summary>
        /// Недогрев обратки. НИЖЕ ТЕМПЕРАТУРНОГО ГРАФИКА
        /// </summary>
        public TemperatureChartDiagForPipe ReturnUnderheatDiag { get; set; }
    }

    /// <summary>
    /// Параметры диагностики сбросов воды
    /// </summary>
    public class WaterDischargeDiagParameters
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Значение отбора
        /// </summary>
        public uint Value { get; set; } = 3;

        /// <summary>
        /// Пропускать праздники и выходные при подсчете
        /// </summary>
        public bool SkipHolidays { get; set; }
    }

    /// <summary>
    /// Параметры диагностики наработки прибора за сутки
    /// </summary>
    public class WorkTimeDiagParameters
    {
        /// <summary>
        /// Признак включения диагностики
        /// </summary>
        public bool? IsEnabled { get; set; } = false;

        /// <summary>
        /// Приемлемое время работы прибора. В минутах
        /// </summary>
        [Range(0, 1440, ErrorMessage = "Время работы прибора может находится в диапазоне от 0 до 1440.")]
        public uint WorkTimeMinutes { get; set; } = 1440;
    }
}
