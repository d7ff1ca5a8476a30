using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Models;
using Rallatro.Models.Analysis;
using Rallatro.Models.Analysis.Nodes.ContractAnalysis;
using Rallatro.Models.Diagrams;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Клиент REST API для работы с файлами.
    /// </summary>
    public class FilesClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public FilesClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает список файлов.
        /// </summary>
        public Task<GetFilesResponseParameters> GetFilesListAsync()
        {
            return GetJsonAsync<GetFilesResponseParameters>(Route("Inventory/Files"));
        }

        /// <summary>
        /// Получает ключ загрузки файла.
        /// </summary>
        public Task<DownloadFileResponseParameters> DownloadAsync(int id)
        {
            return GetJsonAsync<DownloadFileResponseParameters>(Route("Inventory/Files").AddRoute(id).AddRoute("Download"));
        }
    }
}
