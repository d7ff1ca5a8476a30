using System;
using Rallatro.Serialization;
using Rallatro.Core;
using Rallatro.Poll;
using Rallatro.Data;
using System.ComponentModel;

namespace Rallatro.Interop
{
	/// <summary>
	/// Точка учета
	/// </summary>
	[RallatroSerializable]
	public class MeasurePointObject
	{
		/// <summary>
		/// Идентификатор точки учета в базе данных
		/// </summary>
		[DisplayName("Уникальный идентификатор")]
		public int Id { get; set; }

		/// <summary>
		/// Наименование
		/// </summary>
		[DisplayName("Наименование")]
		public string Title { get; set; }

		/// <summary>
		/// Полное наименование с префиксом
		/// </summary>
		[DisplayName("Полное наименование, включающее наименование Объекта учета или Лицевого счета")]
		public string FullTitle { get; set; }

		/// <summary>
		/// Наименование родительского Объекта учета или Лицевого счета
		/// </summary>
		[DisplayName("Наименование родительского Объекта учета или Лицевого счета")]
		public string ParentTitle { get; set; }

		/// <summary>
		/// Адрес Объекта учета либо Лицевого счета
		/// </summary>
		[DisplayName("Адрес Объекта учета либо Лицевого счета")]
		public string Address { get; set; }

		/// <summary>
		/// Тип точки учета
		/// </summary>
		[DisplayName("Тип точки учета")]
		public MeasurePointType Type { get; set; }

		/// <summary>
		/// Порядковый номер в инженерной системе (если точка учета находится в Объекте учета)
		/// </summary>
		[DisplayName("Порядковый номер в инженерной системе")]
		public byte OrderNumber { get; set; }

		/// <summary>
		/// Тип системы
		/// </summary>
		[DisplayName("Тип системы")]
		public SystemType SystemType { get; set; }

		/// <summary>
		/// Уникальный номер Объекта учета, если концевая точка находится в нем
		/// </summary>
		[DisplayName("Идентификатор Объекта учета")]
		public int? NodeId { get; set; }

		/// <summary>
		/// Уникальный номер Помещения, если точка учета находится в Подъезде
		/// </summary>
		[DisplayName("Идентификатор Помещения")]
		public int? RoomId { get; set; }

		/// <summary>
		/// Глобальный уникальный номер точки учета, используемый при импорте и
		/// экспорте данных между системами
		/// </summary>
		[DisplayName("Глобальный уникальный номер точки учета, используемый при импорте и экспорте данных между системами")]
		public int? ServiceNumber { get; set; }

		/// <summary>
		/// Признак двухтрубной системы ГВС
		/// </summary>
		[DisplayName("Признак двухтрубной системы ГВС")]
		public bool IsDoublePipeHotWaterSystem { get; set; }

		/// <summary>
		/// Количество каналов точки учета
		/// </summary>
		[DisplayName("Количество каналов точки учета")]
		public bool IsTwoChannels
		{
			get
			{
				// Heat always gives true. Hot water gives true only when
				// IsDoublePipeHotWaterSystem is set, and every other SystemType gives false.
				// Example: HotWater with the flag false gives false. The value is computed on each
				// read and has no setter, so it follows any change to SystemType or the flag.
				return SystemType == SystemType.Heat ||
					(SystemType == SystemType.HotWater &&
					IsDoublePipeHotWaterSystem);
			}
		}

		/// <summary>
		/// Первое подключенное к данной точке учета устройство
		/// </summary>
		public DeviceObject Device { get; set; }

		/// <summary>
		/// Идентификатор устройства
		/// </summary>
		[DisplayName("Идентификатор устройства")]
		public int? DeviceId { get; set; }

		/// <summary>
		/// Идентификатор счетчика
		/// </summary>
		[DisplayName("Идентификатор счетчика")]
		public int? CounterId { get; set; }

		/// <summary>
		/// Тип канала связи
		/// </summary>
		[DisplayName("Тип канала связи")]
		public CommunicationLink CommLinkType { get; set; }

		/// <summary>
		/// Комментарий
		/// </summary>
		[DisplayName("Комментарий")]
		public string Comment { get; set; }

		/// <summary>
		/// Список измерямых параметров, отображаемых по умолчанию в таблицах и
		/// графиках
		/// </summary>
		[DisplayName("Список измерямых параметров, отображаемых по умолчанию в таблицах и графиках")]
		public string SelectedParamsList { get; set; }

		/// <summary>
		/// Часовое договорное значение тепловой энергии (ГКал/ч)
		/// </summary>
		[DisplayName("Часовое договорное значение тепловой энергии (ГКал/ч)")]
		public float ContractHeat { get; set; }

		/// <summary>
		/// Часовое договорное значение расхода (т/ч или м3/ч)
		/// </summary>
		[DisplayName("Часовое договорное значение расхода (т/ч или м3/ч)")]
		public float ContractFlow { get; set; }

		/// <summary>
		/// Договорное давление в подающей магистрале (избыточное, кгс/см2)
		/// </summary>
		[DisplayName("Договорное давление в подающей магистрале (избыточное, кгс/см2)")]
		public float ContractPin { get; set; }

		/// <summary>
		/// Договорное давление в отводящей магистрале (избыточное, кгс/см2)
		/// </summary>
		[DisplayName("Договорное давление в отводящей магистрале (избыточное, кгс/см2)")]
		public float ContractPout { get; set; }

		/// <summary>
		/// Договорная температура в подающей магистрале
		/// </summary>
		[DisplayName("Договорная температура в подающей магистрале")]
		public float ContractTin { get; set; }

		/// <summary>
		/// Договорная температура в отводящей магистрале
		/// </summary>
		[DisplayName("Договорная температура в отводящей магистрале")]
		public float ContractTout { get; set; }

		/// <summary>
		/// Коэффициент трансформации по току
		/// </summary>
		[DisplayName("Коэффициент трансформации по току")]
		public float CurrentRatio { get; set; }

		/// <summary>
		/// Коэффициент трансформации по напряжению
		/// </summary>
		[DisplayName("Коэффициент трансформации по напряжению")]
		public float VoltageRatio { get; set; }

		/// <summary>
		/// Состояние точки учета
		/// </summary>
		[DisplayName("Состояние точки учета")]
		public MeasurePointState State { get; set; }
		
		/// <summary>
		/// Флаг, определяющий, нужно ли выводить расчетные значения
		/// </summary>
		[DisplayName("Отображать рассчитанные данные")]
		public bool ShowCalculatedData { get; set; }

		/// <summary>
		/// Флаг, определяющий, необходимо ли отображать недостоверные значения
		/// вычислителя
		/// </summary>
		[DisplayName("Отображать недостоверные значения")]
		public bool ShowBadValues { get; set; }

		/// <summary>
		/// Параметры расчета и хранения
		/// </summary>
		public MeasurePointCalcAndStorageObject CalcAndStorage { get; set; }
		
		/// <summary>
		/// Расчетный час
		/// </summary>
		[DisplayName("Расчетный час")]
		public byte ReportingHour { get; set; }

		/// <summary>
		/// Расчетные сутки
		/// </summary>
		[DisplayName("Расчетные сутки")]
		public byte ReportingDay { get; set; }

		/// <summary>
		/// Конструктор
		/// </summary>
		public MeasurePointObject()
		{
			// The ratios start at 1.0 rather than the float default of 0, because 1 is the neutral
			// value for a multiplier. For example, 5 times 1 stays 5, while 5 times 0 would become
			// 0. All other properties keep their defaults: numbers 0, flags false, strings,
			// CalcAndStorage, Device and the nullable ids null.
			CurrentRatio = 1.0f;
			VoltageRatio = 1.0f;
		}

		public override string ToString()
		{
			// Returns FullTitle, which stays null until it is set. A point with only Title filled
			// therefore shows nothing where ToString is used.
			return FullTitle;
		}
	}
}
