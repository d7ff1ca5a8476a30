using Rallatro.Core;
using Rallatro.Core.ServicingStatus;
using Rallatro.Data;
using Rallatro.Http.Api;
using Rallatro.Interop;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Rallatro.Analysis
{
	/// <summary>
	/// Методы получения данных анализа.
	/// </summary>
	internal class TemperatureChart : ServerObject
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="TemperatureChart"/>
		/// </summary>
		/// <param name="server">Экземпляр сервера <see cref="RallatroServer"/>.</param>
		internal TemperatureChart(RallatroServer server)
			: base(server)
		{
		}

		/// <summary>
		/// Возвращает данные анализа соответствия температурного графика для точки учёта.
		/// </summary>
		/// <param name="measurePoint">Точка учёта.</param>
		/// <param name="startDate">Дата начала.</param>
		/// <param name="endDate">Дата окончания.</param>
		/// <param name="dataType">Тип данных.</param>
		internal Task<TemperatureChartData> GetDataForMeasurePoint(MeasurePoint measurePoint, DeviceDataType dataType, DateTime startDate, DateTime endDate)
		{
			if (measurePoint == null)
			{
				throw new ArgumentNullException(nameof(measurePoint));
			}

			// Exactly one identifier is passed; GetDataInternal requires that.
			return GetDataInternal(measurePoint.Id, null, dataType, startDate, endDate);
		}

		/// <summary>
		/// Возвращает данные анализа соответствия температурного графика для узла.
		/// </summary>
		/// <param name="node">Узел.</param>
		/// <param name="startDate">Дата начала.</param>
		/// <param name="endDate">Дата окончания.</param>
		/// <param name="dataType">Тип данных.</param>
		internal async Task<TemperatureChartDataNode> GetDataForNode(Node node, DeviceDataType dataType, DateTime startDate, DateTime endDate)
		{
			if (node == null)
			{
				throw new ArgumentNullException(nameof(node));
			}

			// The cast succeeds only when the response carries a measure point; without one
			// GetDataInternal returns the base type and the cast throws InvalidCastException.
			return (TemperatureChartDataNode)(await GetDataInternal(null, node.Id, dataType, startDate, endDate).ConfigureAwait(false));
		}

		private async Task<TemperatureChartData> GetDataInternal(int? measurePointId, int? nodeId, DeviceDataType dataType, DateTime startDate, DateTime endDate)
		{
			// Exactly one of the two identifiers must be set; passing both or neither throws.
			if (((measurePointId == null) && (nodeId == null)) || ((measurePointId != null) && (nodeId != null)))
			{
				throw new ArgumentException("Должен быть задан один из аргументов measurePointId или NodeId");
			}

			// Equal dates are allowed and give a one-day period.
			if (startDate > endDate)
			{
				ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
			}

			// The request is started in one of the branches and awaited once below, so both
			// branches share the same mapping code.
			Task<TemperatureChartResponseParameters> response = null;

			var client = new TemperatureChartClient(Client);

			if (measurePointId != null)
			{
				// The cast cannot fail here because this branch runs only when the value is set.
				response = client.GetTemperatureChartForMeasurePointAsync((int)measurePointId, dataType, startDate.Date, endDate.Date);
			}
			else
			{
				response = client.GetTemperatureChartForNodeAsync((int)nodeId, dataType, startDate.Date, endDate.Date);
			}

			var temperatureChartResponseParameters = await response.ConfigureAwait(false);

			// Records keep the server's order, index for index, in an array of exactly the
			// response length.
			TemperatureChartDataRecord[] data = new TemperatureChartDataRecord[temperatureChartResponseParameters.Data.Length];

			for (int i = 0; i < temperatureChartResponseParameters.Data.Length; i++)
			{
				var item = temperatureChartResponseParameters.Data[i];

				data[i] = new TemperatureChartDataRecord(item.Date, item.T_outdoor, item.T_in, item.T_out, item.T_in_calc, item.T_out_calc, item.T_in_deviation, item.T_out_deviation);
			}

			// The presence of a measure point in the response decides the result type, whichever
			// of the two identifiers was used.
			if (temperatureChartResponseParameters.MeasurePoint != null)
			{
				// The servicing status is fetched first because building the measure point needs
				// it.
				ServicingStatus servicingStatus = await Server.ServicingStatus.GetByIdAsync(temperatureChartResponseParameters.MeasurePoint.ServicingStatusId);
				var measurePoint = Server.MeasurePoints.CreateMeasurePointFromInteropObject(temperatureChartResponseParameters.MeasurePoint, servicingStatus);
				return new TemperatureChartDataNode(measurePoint, temperatureChartResponseParameters.NormT1, temperatureChartResponseParameters.NormT2, temperatureChartResponseParameters.NormToutdoor, data);
			}

			return new TemperatureChartData(temperatureChartResponseParameters.NormT1, temperatureChartResponseParameters.NormT2, temperatureChartResponseParameters.NormToutdoor, data);
		}
	}

	/// <summary>
	/// Данные анализа соответствия температурного графика.
	/// </summary>
	public class TemperatureChartData
	{
		/// <summary>
		/// Нормативный температурный график (T1).
		/// </summary>
		public float NormT1 { get; private set; }

		/// <summary>
		/// Нормативный температурный график (T2).
		/// </summary>
		public float NormT2 { get; private set; }

		/// <summary>
		/// Нормативное значение температуры наружного воздуха.
		/// </summary>
		public float NormToutdoor { get; private set; }

		/// <summary>
		/// Данные анализа соответствия температурного графика.
		/// </summary>
		public ReadOnlyCollection<TemperatureChartDataRecord> Data { get; private set; }

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="TemperatureChartData"/>.
		/// </summary>
		/// <param name="normT1">>Нормативный температурный график (T1).</param>
		/// <param name="normT2">>Нормативный температурный график (T2).</param>
		/// <param name="normToutdoor">Нормативное значение температуры наружного воздуха.</param>
		/// <param name="data">Данные анализа соответствия температурного графика.</param>
		internal TemperatureChartData(float normT1, float normT2, float normToutdoor, TemperatureChartDataRecord[] data)
		{
			NormT1 = normT1;
			NormT2 = normT2;
			NormToutdoor = normToutdoor;
			// ReadOnlyCollection wraps the array without copying it; callers cannot change it
			// through Data.
			Data = new ReadOnlyCollection<TemperatureChartDataRecord>(data);
		}
	}

	/// <summary>
	/// Данные анализа соответствия температурного графика для точки учёта.
	/// </summary>
	public class TemperatureChartDataNode : TemperatureChartData
	{
		/// <summary>
		/// Точка учёта с наибольшим за период отклонением по T1, %.
		/// </summary>
		public MeasurePoint MeasurePoint { get; private set; }

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="TemperatureChartDataNode"/>.
		/// </summary>
		/// <param name="measurePoint">Точка учёта с наибольшим за период отклонением по T1, %.</param>
		/// <param name="normT1">Нормативный температурный график (T1).</param>
		/// <param name="normT2">Нормативный температурный график (T2).</param>
		/// <param name="normToutdoor">Нормативное значение температуры наружного воздуха.</param>
		/// <param name="data">Данные анализа соответствия температурного графика.</param>
		internal TemperatureChartDataNode(MeasurePoint measurePoint, float normT1, float normT2, float normToutdoor, TemperatureChartDataRecord[] data)
			: base(normT1, normT2, normToutdoor, data)
		{
			// Stored as received; this constructor does not check it for null.
			MeasurePoint = measurePoint;
		}
	}

	/// <summary>
	/// Запись статистики анализа соответствия температурного графика.
	/// </summary>
	public class TemperatureChartDataRecord
	{
		/// <summary>
		/// Дата.
		/// </summary>
		public DateTime Date { get; private set; }

		/// <summary>
		/// Температура наружного воздуха, для которой запрошена статистика анализа.
		/// </summary>
		public float? T_outdoor { get; private set; }

		/// <summary>
		/// Температура воды в трубопроводе подачи.
		/// </summary>
		public float? T_in { get; private set; }

		/// <summary>
		/// Температура воды в трубопроводе обратки.
		/// </summary>
		public float? T_out { get; private set; }

		/// <summary>
		/// Нормативная температура воды в трубопроводе подачи.
		/// </summary>
		public float? T_in_calc { get; private set; }

		/// <summary>
		/// Нормативная температура воды в трубопроводе обратки.
		/// </summary>
		public float? T_out_calc { get; private set; }

		/// <summary>
		/// Разница между температурой воды в трубопроводе подачи и температурой воды в трубопроводе подачи для нормативных условий.
		/// </summary>
		public float? T_in_delta { get; private set; }

		/// <summary>
		/// Разница между температурой воды в трубопроводе обратки и температурой воды в трубопроводе обратки для нормативных условий.
		/// </summary>
		public float? T_out_delta { get; private set; }

		/// <summary>
		/// Отклонение в процентах температуры воды в трубопроводе подачи от температуры воды в трубопроводе подачи для нормативных условий.
		/// </summary>
		public float? T_in_deviation { get; private set; }

		/// <summary>
		/// Отклонение в процентах температуры воды в трубопроводе обратки от температуры воды в трубопроводе обратки для нормативных условий.
		/// </summary>
		public float? T_out_deviation { get; private set; }

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="TemperatureChartDataRecord"/>.
		/// </summary>
		/// <param name="date">Дата.</param>
		/// <param name="t_outdoor">Температура наружного воздуха.</param>
		/// <param name="t_in">Температура воды в трубопроводе подачи.</param>
		/// <param name="t_out">Температура воды в трубопроводе обратки.</param>
		/// <param name="t_in_calc">Нормативная температура воды в трубопроводе подачи.</param>
		/// <param name="t_out_calc">Нормативная температура воды в трубопроводе обратки.</param>
		/// <param name="t_in_deviation">Отклонение температуры в трубопроводе подачи.</param>
		/// <param name="t_out_deviation">Отклонение температуры в трубопроводе обратки</param>
		internal TemperatureChartDataRecord(DateTime date, float? t_outdoor, float? t_in, float? t_out, float? t_in_calc, float? t_out_calc, float? t_in_deviation, float? t_out_deviation)
		{
			Date = date;
			T_outdoor = t_outdoor;
			T_in = t_in;
			T_out = t_out;
			T_in_calc = t_in_calc;
			T_out_calc = t_out_calc;
			// Deviations are taken from the server as they are, not derived from the deltas below.
			T_in_deviation = t_in_deviation;
			T_out_deviation = t_out_deviation;

			// A delta is computed only when the measured value is present. If the normative value
			// is null, the lifted subtraction gives null. Example: T_in 95.5 and T_in_calc 90 give
			// T_in_delta 5.5.
			if (T_in != null)
			{
				T_in_delta = T_in - T_in_calc;
			}

			if (T_out != null)
			{
				T_out_delta = T_out - T_out_calc;
			}
		}
	}
}
