using Rallatro.Data;
using Rallatro.Http.Api;
using Rallatro.Models.Analysis;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Rallatro.Analysis
{
	/// <summary>
	/// Методы анализа соответствия договорным объёмам.
	/// </summary>
	internal class ContractAnalysis : ServerObject
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ContractAnalysis"/>
		/// </summary>
		/// <param name="server">Экземпляр сервера <see cref="RallatroServer"/>.</param>
		internal ContractAnalysis(RallatroServer server)
			: base(server)
		{
		}

		/// <summary>
		/// Возвращает данные для анализа договорных объёмов для точки учёта.
		/// </summary>
		/// <param name="measurePoint">Точка учёта.</param>
		/// <param name="deviceDataType">Тип данных.</param>
		/// <param name="startDate">Дата начала периода.</param>
		/// <param name="endDate">Дата конца периода.</param>
		/// <param name="includeSummer"><see langword="true"/>, если данные за летний сезон включаются; в противном случае — <see langword="false"/>.</param>
		/// <returns></returns>
		internal async Task<ContractAnalysisDataRecord[]> GetDataForMeasurePoint(Core.MeasurePoint measurePoint, DeviceDataType deviceDataType, DateTime startDate, DateTime endDate, bool includeSummer = false)
		{
			// Argument checks run before the request is built, so an invalid call never reaches
			// the server.
			if (measurePoint == null)
			{
				throw new ArgumentNullException(nameof(measurePoint));
			}

			// Equal dates are allowed and give a one-day period.
			if (startDate > endDate)
			{
				ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
			}

			var client = new ContractConsumptionClient(Client);
			// Time of day is dropped from both bounds, so a morning-to-evening range within one
			// day becomes that single day. ConfigureAwait(false) means the mapping below does not
			// return to the caller's synchronization context.
			ICollection<ContractAnalysisDataObject> results = await client.AnalyseMeasurePointContractAsync(measurePoint.Id, deviceDataType, startDate.Date, endDate.Date, includeSummer).ConfigureAwait(false);
			// Sized from the response count so the list never grows while filling.
			var data = new List<ContractAnalysisDataRecord>(results.Count);

			foreach (var item in results)
			{
				// The record constructor takes the date before the parameter, unlike the response
				// field order.
				data.Add(new ContractAnalysisDataRecord(item.Date, item.Parameter, item.Contract, item.Limit, item.EnergoContract, item.Consumption, item.T_outdoor));
			}

			// An empty response yields an empty array, never null.
			return data.ToArray();
		}

		/// <summary>
		/// Возвращает данные для анализа договорных объёмов для узла.
		/// </summary>
		/// <param name="node">Узел учёта.</param>
		/// <param name="deviceDataType">Тип данных.</param>
		/// <param name="startDate">Дата начала периода.</param>
		/// <param name="endDate">Дата конца периода.</param>
		/// <param name="includeSummer"><see langword="true"/>, если данные за летний сезон включаются; в противном случае — <see langword="false"/>.</param>
		internal async Task<Nodes.NodeContractAnalysis> GetDataForNode(Core.Node node, DeviceDataType deviceDataType, DateTime startDate, DateTime endDate, bool includeSummer)
		{
			if (node == null)
			{
				throw new ArgumentNullException(nameof(node));
			}

			if (startDate > endDate)
			{
				ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
			}

			var client = new ContractConsumptionClient(Client);
			// Dates are truncated the same way as for a measure point.
			var nodeContractAnalysisData = await client.GetNodeContractAnalyseAsync(node.Id, deviceDataType, startDate.Date, endDate.Date, includeSummer).ConfigureAwait(false);
			// This constructor throws ArgumentNullException if the response or its
			// SystemContractAnalysis map is null.
			return new Nodes.NodeContractAnalysis(nodeContractAnalysisData);
		}
	}

	/// <summary>
	/// Запись статистики анализа потребления договорных объёмов.
	/// </summary>
	public class ContractAnalysisDataRecord
	{
		/// <summary>
		/// Тип определяющий набор данных, по котормоу расчитывается статистика.
		/// </summary>
		public DataParameter ContractConsumptionParameter { get; private set; }

		/// <summary>
		/// Дата.
		/// </summary>
		public DateTime Date { get; private set; }

		/// <summary>
		/// Договорной объём для точки учёта.
		/// [Объём для шифра 988 (объем, потребленный в нормальных условиях) пересчитывается до объем/(температура сетевой воды за трубопроводе подачи - температура наружного воздуха)]
		/// [Пересчёт договорного объёма, энергодоговора и лимита энегргии на день]
		/// </summary>
		public float? Contract { get; private set; }

		/// <summary>
		/// Лимит энергии для точки учёта.
		/// </summary>
		public float? Limit { get; private set; }

		/// <summary>
		///  Договорной объём (для энергодоговора).
		/// </summary>
		public float? EnergoContract { get; private set; }

		/// <summary>
		/// Потребление за период.
		/// </summary>
		public float? Consumption { get; private set; }

		/// <summary>
		/// Температура наружного воздуха, для которой запрошена статистика анализа.
		/// </summary>
		public float? T_outdoor { get; private set; }

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ContractAnalysisDataRecord"/>.
		/// </summary>
		/// <param name="date">Дата.</param>
		/// <param name="dataParameter">Тип данных.</param>
		/// <param name="contract">договорной уровень потребления.</param>
		/// <param name="limit">лимит энергии.</param>
		/// <param name="energoContract">договор с энергоснабжающей организацией.</param>
		/// <param name="consumption">потребление.</param>
		/// <param name="t_outdoor">Температура наружного воздуха.</param>
		internal ContractAnalysisDataRecord(DateTime date, DataParameter dataParameter, float? contract, float? limit, float? energoContract, float? consumption, float? t_outdoor)
		{
			Date = date;
			ContractConsumptionParameter = dataParameter;
			Contract = contract;
			Limit = limit;
			EnergoContract = energoContract;
			Consumption = consumption;
			T_outdoor = t_outdoor;
		}
	}
}
