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
    /// Клиент REST API для работы с журналом учетных записей.
    /// </summary>
    public class AccountLogClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public AccountLogClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает журнал действий учетных записей за период.
        /// </summary>
        public Task<ICollection<AccountLog>> GetAccountLogAsync(DateTime startDate, DateTime endDate, IEnumerable<int> accountIds)
        {
            return GetJsonAsync<ICollection<AccountLog>>(Route("Admin/AccountLog").AddDateInterval(startDate, endDate).AddParameter("accountId", accountIds ?? Enumerable.Empty<int>()));
        }
    }
}
