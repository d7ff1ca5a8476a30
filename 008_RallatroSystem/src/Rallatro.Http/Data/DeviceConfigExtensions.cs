/*
 * Reads and imports device configuration parameter values for equipment under Data/DeviceConfig.
 * The two reads put the equipment id into the route by string interpolation, so they rely on
 * EntityIdentifier's ToString. The import posts the values with no id in the path.
 */
using Rallatro.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Rallatro.Http.Data
{
	public static class DeviceConfigExtensions
	{
		public static Task<DeviceConfigParameterValue[]> GetLatestDeviceConfig(this RestClient client, EntityIdentifier equipmentId)
		{
			var path = ApiRouteBuilder.CreateDefault($"Data/DeviceConfig/{equipmentId}");

			return client.GetAsync<DeviceConfigParameterValue[]>(path.ToString());
		}


		/// <summary>
		/// After the id, start and then end are appended as two more route segments. Their text
		/// form is whatever AddRoute produces for DateTime.
		/// </summary>
		public static Task<DeviceConfigParameterValue[]> GetDeviceConfig(this RestClient client, EntityIdentifier equipmentId, DateTime start, DateTime end)
		{
			var path = ApiRouteBuilder.CreateDefault($"Data/DeviceConfig/{equipmentId}")
				.AddRoute(start)
				.AddRoute(end);

			return client.GetAsync<DeviceConfigParameterValue[]>(path.ToString());
		}

		/// <summary>
		/// The whole sequence is sent as a single POST body to the route without an id.
		/// </summary>
		public static Task ImportDeviceConfig(this RestClient client, IEnumerable<DeviceConfigParameterValue> values)
		{
			var path = ApiRouteBuilder.CreateDefault("Data/DeviceConfig");

			return client.PostAsync(path.ToString(), values);
		}	
	}
}
