using System;
using Rallatro.Serialization;
using Rallatro.Core;
using System.ComponentModel;

namespace Rallatro.Interop
{
	/// <summary>
	/// Описание Объекта учета
	/// </summary>
	[RallatroSerializable]
	public class NodeObject
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public NodeObject()
		{
		}

		/// <summary>
		/// Уникальный номер Объекта учета
		/// </summary>
		[DisplayName("Идентификатор объекта учета")]
		public Int32 Id { get; set; }

		/// <summary>
		/// Наименование Объекта учета
		/// </summary>
		[DisplayName("Наименование")]
		public String Title { get; set; }

		/// <summary>
		/// Номер (код) Объекта учета
		/// </summary>
		[DisplayName("Номер объекта учета")]
		public Int32? Number { get; set; }

		/// <summary>
		/// Почтовый адрес Объекта учета
		/// </summary>
		[DisplayName("Адрес объекта учета")]
		public String Address { get; set; }

		/// <summary>
		/// Произвольный комментарий к Объекту учета
		/// </summary>
		[DisplayName("Комментарий")]
		public String Comment { get; set; }

		/// <summary>
		/// Уникальный номер потребителя тепла или воды,
		/// его находит диспетчер в общем списке или прописывает
		/// каждый раз заново. Автоматическое заполнение этого
		/// поля невозможно.
		/// </summary>
		[DisplayName("Идентификатор потребителя")]
		public Int32? CustomerId { get; set; }

		/// <summary>
		/// ФИО Ответственного лица на Объекте учета
		/// </summary>
		[DisplayName("Ответственное лицо")]
		public String ResponsibleName { get; set; }

		/// <summary>
		/// Телефон Ответственного лица на Объекте учета
		/// </summary>
		[DisplayName("Телефон ответственного лица")]
		public String ResponsiblePhone { get; set; }

		/// <summary>
		/// Указатель на обслуживающего инженера
		/// </summary>
		[DisplayName("Идентификатор обслуживающиего инженера")]
		public Int32? ServicemanId { get; set; }

		/// <summary>
		/// Указатель на обслуживающую организацию
		/// </summary>
		[DisplayName("Идентификатор обслуживающей организации")]
		public Int32? ServiceCompanyId { get; set; }

		/// <summary>
		/// Состояние объекта
		/// </summary>
		[DisplayName("Состояние объекта")]
		public NodeState State { get; set; }

		/// <summary>
		/// Смещение по отношению к Гринвичу (числа от 0
		/// до 24) в часах.
		/// </summary>
		[DisplayName("Разница между временем в часовом поясе объекта учета и временем в формате UTC (в часах)")]
		public Int16 TimeZoneOffset { get; set; }

		/// <summary>
		/// Тип объекта (индивидуальные, групповые или локальные)
		/// </summary>
		[DisplayName("Тип объекта учета")]
		public NodeType Type { get; set; }

		/// <summary>
		/// Норматив потребления холодной воды (м3 на человека)
		/// </summary>
		[DisplayName("Норматив потребления холодной воды (м3 на человека)")]
		public Single NormColdWater { get; set; }

		/// <summary>
		/// Норматив потребления горячей воды (м3 на человека)
		/// </summary>
		[DisplayName("Норматив потребления горячей воды (м3 на человека)")]
		public Single NormHotWater { get; set; }

		/// <summary>
		/// Норматив потребления тепла (ГКал/м2)
		/// Одноставочный
		/// </summary>
		[DisplayName("Норматив потребления тепла (ГКал/м2)")]
		public Single NormHeat { get; set; }

		/// <summary>
		/// Норматив потребления электроэнергии (КВт*ч на человека).
		/// Одноставочный
		/// </summary>
		[DisplayName("Норматив потребления электроэнергии (КВт*ч на человека)")]
		public Single NormElectricity { get; set; }

		/// <summary>
		/// Норматив потребления газа на человека в месяц (м3)
		/// Одноставочный
		/// </summary>
		[DisplayName("Норматив потребления газа на человека в месяц (м3)")]
		public Single NormGas { get; set; }

		/// <summary>
		/// Общедомовой поквартирный опрос для датчиков влажности и температуры.
		/// </summary>
		[DisplayName("Признак включения поквартирного опроса")]
		public Boolean IsCommunalPollEnabled { get; set; }

		/// <summary>
		/// Расчетные формулы для межотопительного периода
		/// </summary>
		[DisplayName("Расчетные формулы для межотопительного периода")]
		public String ReportFormulaSummer { get; set; }

		/// <summary>
		/// Расчетные формулы для отопительного периода
		/// </summary>
		[DisplayName("Расчетные формулы для отопительного периода")]
		public String ReportFormulaWinter { get; set; }

		/// <summary>
		/// Температура холодной воды
		/// </summary>
		[DisplayName("Температура холодной воды")]
		public Single ColdWaterTemp { get; set; }

		/// <summary>
		/// Количество используемых в объекте учета лицензий
		/// </summary>
		[DisplayName("Количество используемых в объекте учета лицензий")]
		public Byte LicenseCount { get; set; }

		/// <summary>
		/// Определяет, включен ли отопительный сезон на этом объекте учета
		/// </summary>
		[DisplayName("Определяет, включен ли отопительный сезон на этом объекте учета")]
		public Boolean IsHeatingSeason { get; set; }

		/// <summary>
		/// Переопределяет метод ToString
		/// </summary>
		/// <returns>Наименование Объекта учета</returns>
		public override string ToString()
		{
			// Title stays null until it is set, so ToString can return null. No property has an
			// initializer: Number, CustomerId, ServicemanId and ServiceCompanyId start null, the
			// norms, ColdWaterTemp, TimeZoneOffset and LicenseCount start at 0, and the flags
			// start false.
			return Title;
		}
	}
}
