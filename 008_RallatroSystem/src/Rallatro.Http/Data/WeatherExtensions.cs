/*
 * Reads outdoor temperature data for all territories with a GET, and deletes a territory's data
 * over given date intervals with a PUT.
 */
using Rallatro.Interop;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
	public static class WeatherExtensions
	{
		#region Outdoor temperatures. GET: Data/Territories/Weather
		public static Task<GetOutdoorTemperatureResponseParameters[]> GetOutdoorTemperatures(
			this RestClient client)
		{
			var path = ApiRouteBuilder
				.CreateDefault("Data/Territories/Weather");

			return client.GetAsync<GetOutdoorTemperatureResponseParameters[]>(path.ToString());
		}
		#endregion

		#region DeleteOutdoorTemperatures. PUT: /Data/Territories/{territoryid}/Weather/Delete
		/// <summary>
		/// The territory id is interpolated into the path, and deleteIntervals is passed straight
		/// through as the PUT body without a null check here.
		/// </summary>
		public static Task DeleteOutdoorTemperatures(
			this RestClient client,
			EntityIdentifier territoryId,
			IEnumerable<DateIntervalObject> deleteIntervals)
		{
			var path = ApiRouteBuilder.CreateDefault($"Data/Territories/{territoryId}/Weather/Delete");

			return client.PutAsync(path.ToString(), deleteIntervals);
		}
		#endregion
	}
}
