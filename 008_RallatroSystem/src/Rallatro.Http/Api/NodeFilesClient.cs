using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Models;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Клиент REST API для работы с файлами объектов учета.
    /// </summary>
    public class NodeFilesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public NodeFilesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Загружает файл объекта учета на сервер.
        /// </summary>
        public Task<NodeFile> UploadAsync(int nodeId, int? nodeJobId, string fileName, DateTime lastWriteTime, bool isPublic,
            FileParameter file, CancellationToken cancellationToken = default(CancellationToken))
        {
            var fields = new Dictionary<string, string>
            {
                ["nodeJobId"] = nodeJobId?.ToString(CultureInfo.InvariantCulture),
                ["fileName"] = fileName,
                ["lastWriteTime"] = lastWriteTime.ToString("o", CultureInfo.InvariantCulture),
                ["isPublic"] = isPublic ? "true" : "false",
            };
            return PostFileAsync<NodeFile>(Route("Core/NodeFiles/Node").AddRoute(nodeId), file, fields, cancellationToken);
        }
    }
}
