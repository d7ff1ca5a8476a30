using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Models;
using System.Threading.Tasks;
using NodeJob = Rallatro.Models.NodeJob;

namespace Rallatro.Http.Core
{
	/// <summary>
	/// Create, update and delete calls for Core/NodeJobs.
	/// </summary>
	public static class NodeJobExtensions
	{
		#region DELETE /api/Core/NodeJobs/{id}
		/// <summary>
		/// Удаляет задание учета
		/// </summary>
		/// <param name="id">Идентификатор задания учета на удаление</param>
		/// <exception cref="ObjectNotFoundException"/>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task DeleteNodeJob(this RestClient client, EntityIdentifier id)
		{
			// Deletion goes through the shared DeleteByIdAsync helper with the base path and the
			// int id.
			return client.DeleteByIdAsync("Core/NodeJobs", id.Value);
		}
		#endregion

		#region POST /api/Core/NodeJobs
		/// <summary>
		/// Создает новое задание учета
		/// </summary>
		/// <param name="request">Параметры на запись нового задания учета</param>
		/// <returns>Идентификатор созданного задания на учет</returns>
		/// <exception cref="ObjectNotFoundException"/>
		/// <exception cref="BadRequestException"/>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task<BaseSaveResponseParameters> CreateNodeJob(this RestClient client, NodeJob request)
		{
			// Create posts to the collection route, which has no id.
			var uri = ApiRouteBuilder.CreateDefault("Core/NodeJobs");

			return client.PostAsync<BaseSaveResponseParameters>(uri.ToString(), request);
		}
		#endregion

		#region PUT /api/Core/NodeJobs/{id}
		/// <summary>
		/// Меняет параметры указанного задания учета на переданные
		/// </summary>
		/// <returns>Идентификатор задания учета</returns>
		/// <exception cref="ObjectNotFoundException"/>
		/// <exception cref="BadRequestException"/>
		/// <exception cref="AccessDeniedException"/>
		/// <exception cref="DefaultRallatroException"/>
		/// <exception cref="NetworkException"/>
		public static Task<BaseSaveResponseParameters> UpdateNodeJob(this RestClient client, NodeJob request)
		{
			// The route id is taken from request.Id, so the path and the body cannot name
			// different jobs.
			var uri = ApiRouteBuilder.CreateDefault($"Core/NodeJobs/{request.Id}");

			return client.PutAsync<BaseSaveResponseParameters>(uri.ToString(), request);
		}
		#endregion
	}
}
