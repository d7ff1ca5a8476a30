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
    /// Клиент REST API для работы с резервным копированием базы данных.
    /// </summary>
    public class BackupDatabaseClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public BackupDatabaseClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Запускает создание резервной копии базы данных.
        /// </summary>
        public Task<BackupDatabaseResponseParameters> RunBackupCreateAsync(BackupDatabaseRequestParameters request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return PostJsonAsync<BackupDatabaseResponseParameters>(Route("Admin/BackupDatabase"), request, cancellationToken);
        }
    }
}
