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
    /// Клиент REST API для работы с учетными записями.
    /// </summary>
    public class AccountsClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public AccountsClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Создает учетную запись.
        /// </summary>
        public Task<BaseSaveResponseParameters> CreateAsync(AccountEditRequestParameters request)
        {
            return PostJsonAsync<BaseSaveResponseParameters>(Route("Admin/Accounts"), request);
        }

        /// <summary>
        /// Изменяет учетную запись.
        /// </summary>
        public Task<BaseSaveResponseParameters> UpdateAsync(int id, AccountEditRequestParameters request)
        {
            return PutJsonAsync<BaseSaveResponseParameters>(Route("Admin/Accounts").AddRoute(id), request);
        }

        /// <summary>
        /// Удаляет учетную запись.
        /// </summary>
        public Task DeleteAsync(int id)
        {
            return DeleteJsonAsync(Route("Admin/Accounts").AddRoute(id));
        }

        /// <summary>
        /// Получает сохраненные сеансы учетной записи.
        /// </summary>
        public Task<ICollection<StoredUserSession>> GetStoredSessionsAsync(int id)
        {
            return GetJsonAsync<ICollection<StoredUserSession>>(Route("Admin/Accounts").AddRoute(id).AddRoute("Sessions"));
        }

        /// <summary>
        /// Изменяет пароль учетной записи, выполняющей запрос.
        /// </summary>
        public Task ChangeOwnPasswordAsync(ChangePasswordRequestParameters request)
        {
            return PutJsonAsync(Route("Admin/Accounts/Password"), request);
        }
    }
}
