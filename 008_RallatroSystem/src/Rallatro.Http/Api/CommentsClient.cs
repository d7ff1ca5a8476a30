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
    /// Клиент REST API для работы с комментариями.
    /// </summary>
    public class CommentsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public CommentsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Добавляет комментарий к работе.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateNodeJobCommentAsync(int nodeJobId, InsNodeJobCommentRequestParameters request)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Core/Comments/NodeJob").AddRoute(nodeJobId), request);
        }
    }
}
