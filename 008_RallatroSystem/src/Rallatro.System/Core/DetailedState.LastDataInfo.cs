using Rallatro.Data;
using Rallatro.Interop;
using System;

namespace Rallatro.Core
{
	/// <summary>
	/// Последние данные по точке учета.
	/// </summary>
	public class LastMeasurePointDataInfo
	{
		/// <summary>
		/// Объект данных состояния.
		/// </summary>
		private readonly MeasurePointStateResponseParameters state;

		/// <summary>
		/// Дата и время получения последних данных, содержащихся в БД для точки учета.
		/// </summary>
		public DateTime DateTime
		{
			// Relies on the owner creating this object only when LastDataDate has a value;
			// otherwise reading .Value would throw InvalidOperationException.
			get { return state.LastDataDate.Value; }
		}

		/// <summary>
		/// Тип последних данных, содержащихся в БД для точки учета.
		/// </summary>
		public DeviceDataType DataType
		{
			get { return state.LastDataType.Value; }
		}

		internal LastMeasurePointDataInfo(MeasurePointStateResponseParameters state)
		{
			this.state = state;
		}
	}
}
