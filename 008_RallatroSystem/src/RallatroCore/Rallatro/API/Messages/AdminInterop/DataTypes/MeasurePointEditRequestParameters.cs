using System;
using Rallatro.Serialization;
using Rallatro.Data;

namespace Rallatro.Interop
{
	/// <summary>
	/// AutoPoll.PollConnectionIndex is described as an index into an array of
	/// PollConnectionParameters, and PollConnections is such an array. Reordering PollConnections
	/// can therefore change which entry that index points to.
	/// </summary>
	[RallatroSerializable]
	public class MeasurePointEditRequestParameters
	{
		/// <summary>
		/// Save creates or updates a point. GetProperties reads an existing point along with its
		/// edit parameters.
		/// </summary>
		public enum ActionType
		{
			/// <summary>
			/// Сохранить точку учета (создать или обновить)
			/// </summary>
			Save,

			/// <summary>
			/// Получить существующую точку учета и параметры
			/// редактирования
			/// </summary>
			GetProperties
		}

		/// <summary>
		/// Save is member 0, so an Action left unset means Save.
		/// </summary>
		public ActionType Action;

		/// <summary>
		/// Field initializers still run, so PollConnectionsToDelete starts as an empty array and
		/// ReportId as null.
		/// </summary>
		public MeasurePointEditRequestParameters()
		{

		}

		/// <summary>
		/// Точка учета
		/// </summary>
		public MeasurePointObject MeasurePointObject;

		/// <summary>
		/// Идентификатор точки учета
		/// </summary>
		public Int32 Id { get; set; }

		/// <summary>
		/// Флаг, определяющий генерировать ли новый номер автоматически
		/// </summary>
		public Boolean AutoGenerateNumber;

		/// <summary>
		/// Интеграторы по договорной месячной нагрузке
		/// </summary>
		public MonthContractConsumptionObject[] ContractConsumption;

		/// <summary>
		/// Интеграторы по лимитной месячной нагрузке
		/// </summary>
		public MonthContractConsumptionObject[] ContractConsumptionLimit;

		/// <summary>
		/// Объект, описывающий потери теплоносителя
		/// </summary>
		public HeatLossObject[] HeatLoss;

		/// <summary>
		/// Параметры диагностики для зимнего периода
		/// </summary>
		public DiagParam[] DiagWinterParams;

		/// <summary>
		/// Параметры диагностики для летнего периода
		/// </summary>
		public DiagParam[] DiagSummerParams;

		/// <summary>
		/// Привязки датчиков
		/// </summary>
		public SensorObject[] SensorList;
				
		/// <summary>
		/// Флаг, определяющий нужно ли обновлять информацию об устройстве
		/// </summary>
		public Boolean SetDevice;

		/// <summary>
		/// Информация об устройстве, привязываемом к данной точке учета
		/// </summary>
		public DeviceMeasurePointLink Device;

		/// <summary>
		/// Связи точки учета с портами и их настройки
		/// </summary>
		public PollConnectionParameters[] PollConnections;

		/// <summary>
		/// Идентификаторы связей точек учета с портами для удаления
		/// </summary>
		public Int32[] PollConnectionsToDelete = new Int32[0];

		// Идентификатор назначения отчетов
		public Int32? ReportId = null;

		/// <summary>
		/// Параметры АОИ
		/// </summary>
		public AutoPollParameters AutoPoll;

		#region Отчеты и Объекты учета

		/// <summary>
		/// Отчеты по точке учета
		/// </summary>
		public MeasurePointReport[] MeasurePointReports;
		
		#endregion

		#region Параметры расчета и хранения

		/// <summary>
		/// Параметры расчета и хранения
		/// </summary>
		public MeasurePointCalcAndStorageObject CalcAndStorage;

		#endregion
	}
}
