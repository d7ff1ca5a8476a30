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
    /// Клиент REST API для работы с импортом данных.
    /// </summary>
    public class ImportClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public ImportClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Импортирует данные на сервер.
        /// </summary>
        public Task<ImportDataResponseParameters> ImportAsync(bool overwriteExisting, ImportDataRequestParameters request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return PostJsonAsync<ImportDataResponseParameters>(Route("Data/Import").AddParameter("overwriteExisting", overwriteExisting), request, cancellationToken);
        }

        /// <summary>
        /// Получает предварительный просмотр импортируемых данных.
        /// </summary>
        public Task<GetImportDataPreviewResponse> PreviewAsync(ImportDataRequestParameters request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return PostJsonAsync<GetImportDataPreviewResponse>(Route("Data/Import/Preview"), request, cancellationToken);
        }
    }
}
