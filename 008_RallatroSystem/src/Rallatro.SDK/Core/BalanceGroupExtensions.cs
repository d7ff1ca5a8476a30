using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Rallatro.Http.Core
{
	/// <summary>
	/// Create, read, update and delete calls on Core/BalanceGroups, plus a data read for each
	/// group.
	/// </summary>
	public static class BalanceGroupExtensions
	{
		#region GET /api/Core/BalanceGroups/
		/// <summary>
		/// Возвращает список групп балансов
		/// </summary>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task<GetBalanceGroupListResponseParameters> GetBalanceGroups(this RestClient client)
		{
			var uri = ApiRouteBuilder.CreateDefault("Core/BalanceGroups");

			return client.GetAsync<GetBalanceGroupListResponseParameters>(uri.ToString().ToString());
		}
		#endregion

		#region DELETE /api/Core/BalanceGroups/{id}
		/// <summary>
		/// Удаляет группу балансов
		/// </summary>
		/// <param name="id">Идентификатор группы балансов на удаление</param>
		/// <exception cref="ObjectNotFoundException"/>
		/// <exception cref="ObjectHasChildObjectsException"/>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task DeleteBalanceGroup(this RestClient client, EntityIdentifier id)
		{
			// The id enters the path through its string form.
			var uri = ApiRouteBuilder.CreateDefault($"Core/BalanceGroups/{id}");

			return client.DeleteAsync(uri.ToString());
		}
		#endregion

		#region POST /api/Core/BalanceGroups/
		/// <summary>
		/// Создает новую группу балансов
		/// </summary>
		/// <exception cref="ObjectNotFoundException"/>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task<BaseSaveResponseParameters> CreateBalanceGroup(this RestClient client, BalanceGroup group)
		{
			// Create posts to the collection route, which has no id.
			var uri = ApiRouteBuilder.CreateDefault("Core/BalanceGroups");

			return client.PostAsync<BaseSaveResponseParameters>(uri.ToString().ToString(), group);
		}
		#endregion

		#region PUT /api/Core/BalanceGroups/{id}
		/// <summary>
		/// Меняет параметры указанной группы балансов на переданные
		/// </summary>
		/// <exception cref="ObjectNotFoundException"/>
		/// <exception cref="BadRequestException"/>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task<BaseSaveResponseParameters> UpdateBalanceGroup(this RestClient client, BalanceGroup group)
		{
			// The route id comes from group.Id, so the path and the body always describe the same
			// group.
			var uri = ApiRouteBuilder.CreateDefault($"Core/BalanceGroups/{group.Id}");

			return client.PutAsync<BaseSaveResponseParameters>(uri.ToString().ToString(), group);
		}
		#endregion

		#region GET Core/BalanceGroups/{groupId}/Data/{type}
		/// <summary>
		/// Возвращает данные группы балансов
		/// </summary>
		public static Task<GetBalanceGroupDataResponseParameters> GetBalanceGroupData(this RestClient client, EntityIdentifier groupId, DeviceDataType dataType, DateTime start, DateTime end)
		{
			// dataType becomes a path segment through its string form, and the date interval is
			// appended after it.
			var uri = ApiRouteBuilder
				.CreateDefault($"Core/BalanceGroups/{groupId}/Data/{dataType}")
				.AddDateInterval(start, end);

			return client.GetAsync<GetBalanceGroupDataResponseParameters>(uri.ToString());
		}
		#endregion
	}
}
