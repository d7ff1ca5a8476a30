using System;
using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	/// <summary>
	/// Параметры АОИ
	/// </summary>
	[RallatroSerializable]
	public class AutoPollParameters
	{
		/// <summary>
		/// Field initializers still run with this empty constructor, so PollConnectionIndex starts
		/// at -1. That is not a valid array index, so a new instance refers to no entry in
		/// PollConnectionParameters.
		/// </summary>
		public AutoPollParameters()
		{

		}

		/// <summary>
		/// Флаг, определяющий выполнять ли автоматический опросик.
		/// </summary>
		public Boolean IsEnabled;

		/// <summary>
		/// Дата начала АОИ.
		/// </summary>
		public DateTime StartAutoPollDate;

		/// <summary>
		/// Индекс подключения в массиве PollConnectionParameters,
		/// описывающего параметры подключения к точке учета.
		/// </summary>
		public Int32 PollConnectionIndex = -1;

		/// <summary>
		/// Тип запрашиваемых данных при автоматическом опросе
		/// </summary>
		public DeviceDataType RequestedDataMask;

		/// <summary>
		/// Расписание автоперезапуска задачи опроса
		/// </summary>
		public UpdatePollTaskScheduleRequestParameters TaskSchedule;

		/// <summary>
		/// Флаг, определяющий что запуск автоматического опроса осуществляется
		/// Шлюзовым контроллером
		/// </summary>
		public Boolean IsGprsControllerStartedTask;

		/// <summary>
		/// Максимальное количество сессий на один Gprs порт
		/// </summary>
		public Byte MaxGprsSessionCount;
	}
}
