using System;
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro.Http
{
	/// <summary>
	/// Содержат методы для работы с событиями, происходящими на приборе учета.
	/// </summary>
	public static class DeviceEventsExtensions
	{
		/// <summary>
		/// Запрашивает события прибора <paramref name="deviceId"/> за интервал даты <paramref name="start"/> - <paramref name="end"/>.
		/// </summary>
		/// <param name="deviceId">Идентификатор прибора учета</param>
		/// <param name="start">Начало периода запроса</param>
		/// <param name="end">Окончание периода запроса</param>
		public static Task<DeviceEventObjectClient[]> GetDeviceEvents(this RestClient client, int deviceId, DateTime start, DateTime end)
		{
			// Start and end become two separate route segments after the device id.
			var apiRoute = ApiRouteBuilder.CreateDefault($"Data/DeviceEvents/{deviceId}")
				.AddRoute(start)
				.AddRoute(end);
			return client.GetAsync<DeviceEventObjectClient[]>(apiRoute.ToString());
		}

		/// <summary>
		/// Удаляет события прибора учета <paramref name="deviceId"/> за интервал даты <paramref name="start"/> - <paramref name="end"/>.
		/// </summary>
		/// <param name="deviceId">Идентификатор прибора учета</param>
		/// <param name="start">Начало периода удаления</param>
		/// <param name="end">Окончание периода удаления</param>
		public static async Task DeleteDeviceEvents(this RestClient client, int deviceId, DateTime start, DateTime end, TimeSpan? timeout = null)
		{
			var apiRoute = ApiRouteBuilder.CreateDefault($"Data/DeviceEvents/{deviceId}")
				.AddRoute(start)
				.AddRoute(end);
			// A copy is used so that a custom timeout never changes the caller's client. A null
			// timeout keeps the copy's own timeout.
			using (var clientCopy = client.CreateCopy())
			{
				if (timeout != null)
					clientCopy.Timeout = timeout.Value;
				// Awaited inside the using block so the copy is not disposed while the delete is
				// still running.
				await clientCopy.DeleteAsync(apiRoute.ToString()).ConfigureAwait(false);
			}
		}
	}
}
