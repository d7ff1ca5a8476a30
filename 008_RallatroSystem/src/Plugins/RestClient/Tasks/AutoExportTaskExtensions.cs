/*
 * Calls the automatic export task endpoints: get by id, list, create, update and delete. Routes
 * come from a base-route helper that creates a new builder per call. The model type is fully
 * qualified as Models.ExportTask.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http.Tasks
{
    public static class AutoExportTaskExtensions
    {
        private static ApiRouteBuilder GetBaseRoute()
        {
            // A method instead of a cached field, so each call appends to its own builder.
            return ApiRouteBuilder.CreateDefault("Tasks/AutoExport");
        }

        public static Task<Models.ExportTask> GetTasByIdk(this RestClient client, EntityIdentifier id)
        {
            // The lookup appends id.Value as the only segment after the base route.
            var builder = GetBaseRoute().AddRoute(id.Value);
            return client.GetAsync<Models.ExportTask>(builder.ToString());
        }

        public static Task<Models.ExportTask[]> GetTasksList(this RestClient client)
        {
            return client.GetAsync<Models.ExportTask[]>(GetBaseRoute().ToString());
        }

        public static Task<BaseSaveResponseParameters> CreateTask(this RestClient client, Models.ExportTask task)
        {
            // Null tasks are rejected by name before a request is built.
            if (task == null)
                throw new ArgumentNullException("task");
            return client.PostAsync<BaseSaveResponseParameters>(GetBaseRoute().ToString(), task);
        }

        public static Task<BaseSaveResponseParameters> UpdateTask(this RestClient client, Models.ExportTask task)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            // The route id is read from the nested Task property, so a null task.Task throws
            // NullReferenceException here.
            var builder = GetBaseRoute().AddRoute(task.Task.Id);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), task);
        }

        public static Task DeleteTask(this RestClient client, EntityIdentifier id)
        {
            var builder = GetBaseRoute().AddRoute(id.Value);
            // Delete uses the same base-plus-id route as the lookup, without a force parameter.
            return client.DeleteAsync(builder.ToString());
        }
    }
}
