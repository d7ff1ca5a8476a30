/*
 * Calls the inventory file endpoints: get one file, update, delete, and read tags. Callers pass
 * EntityIdentifier values, and only their Value is appended as the path segment. Update validates
 * the whole request object before it reads the file id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rallatro;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Models.Inventory.Files;
using Rallatro.Models.ServerInterop.Inventory.Files;

namespace Rallatro.Http.Inventory
{
    public static class FileExtensions
    {
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Inventory/Files");

        public static Task<GetFilesResponseParameters> GetFileById(this RestClient client, EntityIdentifier id)
        {
            // The route segment is id.Value; for example, Value 12 gives a path ending in
            // Files/12.
            var builder = BaseRoute.AddRoute(id.Value);
            return client.GetAsync<GetFilesResponseParameters>(builder.ToString());
        }

        public static Task<BaseSaveResponseParameters> UpdateFile(this RestClient client, UpdateFileRequestParameters param)
        {
            // All three checks run before param.File.Id is read below, so a missing File gives
            // ArgumentNullException instead of NullReferenceException; the names passed are plain
            // literals.
            if (param == null)
                throw new ArgumentNullException("param");
            if (param.File == null)
                throw new ArgumentNullException("File");
            if (param.Tags == null)
                throw new ArgumentNullException("Tags");
            // The file id in the path comes from the nested File, while the whole parameter
            // object, tags included, is sent as the body.
            var builder = BaseRoute.AddRoute(param.File.Id);
            return client.PutAsync<BaseSaveResponseParameters>(builder.ToString(), param);
        }

        public static Task DeleteFile(this RestClient client, EntityIdentifier id, bool force)
        {
           // The force flag is added to the query by chaining AddParameter onto the route builder.
           return client.DeleteAsync(BaseRoute.AddRoute(id.Value).AddParameter("force", force).ToString());
        }

        public static Task<IList<FileTag>> GetFileTags(this RestClient client, EntityIdentifier id)
        {
            // The Tags segment precedes the id, giving a path ending in Tags/{id}, as opposed to
            // GetFilesTags, which stops at Tags.
            var builder = BaseRoute.AddRoute("Tags").AddRoute(id.Value);
            return client.GetAsync<IList<FileTag>>(builder.ToString());
        }

        public static Task<GetFilesTagsResponseParameters> GetFilesTags(this RestClient client)
        {
            // The same Tags path as above but with no id, answered with a response-parameters
            // object instead of a tag list.
            var builder = BaseRoute.AddRoute("Tags");
            return client.GetAsync<GetFilesTagsResponseParameters>(builder.ToString());
        }
    }
}
