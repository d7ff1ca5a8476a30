using Rallatro.Interop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
	/// <summary>
	/// Delete and save calls for electric power records of a measure point.
	/// </summary>
	public static class MeasurePointElectricPowerExtensions
	{
		#region Delete. PUT: Data/MeasurePointElectricPower/{id}/Delete
		/// <summary>
		/// Deletion is a PUT to the Delete sub-route with the intervals as the body. timeout counts
		/// seconds, so 45 becomes a 45-second TimeSpan. Null uses the overload without a timeout.
		/// </summary>
		public static Task DeleteMeasurePointElectricPower(
			this RestClient client,
			EntityIdentifier id,
			IEnumerable<DateIntervalObject> deleteIntervals,
			int? timeout = null)
		{
			var path = ApiRouteBuilder.CreateDefault($"Data/MeasurePointElectricPower/{id}/Delete");

			if (timeout.HasValue)
				return client.PutAsync(path.ToString(), deleteIntervals, TimeSpan.FromSeconds(timeout.Value));
			else
				return client.PutAsync(path.ToString(), deleteIntervals);
		}
		#endregion


		#region SaveElectricPower. PUT: Data/MeasurePointElectricPower/{id}
		/// <summary>
		/// Сохраняет электроэнергию точки учета.
		/// </summary>
		/// <param name="mpId">Идентификатор точки учета.</param>
		/// <param name="electricPowers">Данные для сохранения.</param>
		/// <param name="overwriteExistingRecords">
		/// true - при сохранении новых данных существующие записи в базе данных будут переписаны;<br/>
		/// false - новые данные не перезапишут существующие записи, а будут объединены.
		/// </param>
		/// <remarks>
		/// <b>PUT: Data/MeasurePointElectricPower/{id}?overwriteExistingRecords=bool</b>| <br/><br/>
		/// 
		/// <b>Name</b>	overwriteExistingRecords<br/>
		/// <b>Type</b>	boolean<br/><br/>
		/// 
		///	true - при сохранении новых данных существующие записи в базе данных будут переписаны.<br/>
		///	false - новые данные не перезапишут существующие записи, а будут объединены.<br/>
		///	
		/// При этом следует обратить внимание на разные размерности получаемых и сохраняемых данных. <br/>
		///	В БД данные сохраняются b 1 минутной размерности <br/>
		///	Если подпериод больше минуты, тогда существующая запись будет просто перезаписана, а не объединена.
		/// <br/><br/>
		/// Тело запроса содержит массив данных для сохранения
		/// </remarks>
		public static Task SaveElectricPower(
			   this RestClient client,
			   EntityIdentifier mpId,
			   IEnumerable<ElectricPowerRecordObject> electricPowers,
			   bool overwriteExistingRecords = false,
			   int? timeout = null)
		{
			// overwriteExistingRecords always appears in the query and is false by default, so the
			// merge mode described above applies unless the caller asks to overwrite.
			var path = ApiRouteBuilder.CreateDefault($"Data/MeasurePointElectricPower/{mpId}")
				.AddParameter("overwriteExistingRecords", overwriteExistingRecords);

			// The records are the PUT body. timeout is converted from seconds only when it is
			// given.
			if (timeout.HasValue)
				return client.PutAsync(path.ToString(), electricPowers, TimeSpan.FromSeconds(timeout.Value));
			else
				return client.PutAsync(path.ToString(), electricPowers);
		}
		#endregion
	}
}
