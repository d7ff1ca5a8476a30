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
    /// Клиент REST API для работы с потребителями.
    /// </summary>
    public class CustomersClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public CustomersClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Получает потребителя.
        /// </summary>
        public Task<Models.Customer> GetCustomerAsync(int id)
        {
            return GetJsonAsync<Models.Customer>(Route("Inventory/Customers").AddRoute(id));
        }
    }
}
