/*
 * Requests a recalculation of a measure point's data over a date range with a PUT to
 * Data/MeasurePoints/{id}/Recalc/{start}/{end}, whose body is null.
 */
using System;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
	public static class MeasurePointRecalcDataExtensions
	{
		#region RecalcData. PUT: Data/MeasurePoints/{pointid}/Recalc/{start}/{end}
		public static Task RecalcDataMeasurePointData(this RestClient client, EntityIdentifier id, DateTime start, DateTime end, int? timeout = null)
		{
			var path = ApiRouteBuilder.CreateDefault($"Data/MeasurePoints/{id}/Recalc")
				.AddRoute(start)
				.AddRoute(end);

			// A timeout value counts seconds; without one, the PutAsync overload without a timeout
			// argument is used.
			if (timeout.HasValue)
				return client.PutAsync(path.ToString(), null, TimeSpan.FromSeconds(timeout.Value));
			else
				return client.PutAsync(path.ToString(), null);
		}
		#endregion
	}
}
