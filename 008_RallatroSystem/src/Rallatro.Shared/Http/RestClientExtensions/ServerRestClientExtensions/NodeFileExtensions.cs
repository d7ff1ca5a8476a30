using Rallatro.Data;
using Rallatro.Interop;
using System.Threading;
using System.Threading.Tasks;

namespace Rallatro.Http
{
    /// <summary>
    /// Содержат расширяющие методы для <see cref="RestClient"/>, содержащие методы для работы с файлами объектов.
    /// </summary>
    public static class NodeFileExtensions
    {
        /// <summary>
        /// This is a property, not a field, so every access returns a new builder; a shared builder
        /// would keep the segments added by earlier calls. For example, CopyFile yields
        /// "api/v0.1/Core/NodeFiles/Copy/{fileId}" and sends the node id as the request body.
        /// </summary>
        private static ApiRouteBuilder BaseRoute => ApiRouteBuilder.CreateDefault("Core/NodeFiles");

        /// <summary>
        /// Запрашивает информацию о файлах списка объектов по идентификатору.
        /// </summary>
        /// <param name="nodeId">Идентификатор объекта.</param>
        /// <param name="getThumbnails">Возвращает или задает признак необходимости возврата миниатюр файлов.</param>
        public static Task<GetNodeFileListResponseParameters> GetNodeFiles(this RestClient client, int nodeId, bool getThumbnails)
        {
            // Built from its own path rather than BaseRoute. The thumbnail flag goes in the query
            // as "True" or "False".
            var request = ApiRouteBuilder
                .CreateDefault($"Core/NodeFiles/Node/{nodeId}")
                .AddParameter("getThumbnails", getThumbnails);
            return client.GetAsync<GetNodeFileListResponseParameters>(request.ToString());
        }

        /// <summary>
        /// Выполняет асинхронный запрос для удаления файла по указанному идентификатору.
        /// </summary>
        /// <param name="fileId">Идентификатор файла.</param>
        public static Task DeleteNodeFile(this RestClient client, int fileId)
            => client.DeleteByIdAsync("Core/NodeFiles", fileId);
        
        /// <summary>
        /// Выполняет асинхронный запрос для копирования файла по указанному идентификатору в объект с указанным идентификатором.
        /// </summary>
        /// <param name="fileId">Идентификатор файла.</param>
        /// <param name="nodeId">Идентификатор объекта.</param>
        /// <param name="cancellationToken">Токен, позволяющий отменить операцию.</param>
        public static Task CopyFile(this RestClient client, EntityIdentifier fileId, EntityIdentifier nodeId, CancellationToken cancellationToken)
            => client.PostAsync(
                BaseRoute.AddRoute("Copy").AddRoute(fileId.Value).ToString(),
                nodeId.Value,
                cancellationToken);
    }
}
