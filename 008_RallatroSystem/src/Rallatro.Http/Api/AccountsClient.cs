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

        /// <summary>
        /// Задает пароль учетной записи.
        /// </summary>
        public Task SetAccountPasswordAsync(int id, SetAccountPasswordRequestParameters request)
        {
            return PutJsonAsync(Route("Admin/Accounts").AddRoute(id).AddRoute("Password"), request);
        }

        /// <summary>
        /// Задает настройки уведомлений своей учетной записи.
        /// </summary>
        public Task SetAccountNotificationSettingsAsync(EditOwnNotificationSettingsRequestParameters request)
        {
            return PutJsonAsync(Route("Admin/Accounts/Own/Notifications"), request);
        }

        /// <summary>
        /// Получает настройки уведомлений своей учетной записи.
        /// </summary>
        public Task<AccountNotificationSettingsResponseParameters> GetOwnNotificationSettingsAsync()
        {
            return GetJsonAsync<AccountNotificationSettingsResponseParameters>(Route("Admin/Accounts/Own/Notifications"));
        }

        /// <summary>
        /// Получает учетную запись.
        /// </summary>
        public Task<AccountGetResponseParameters> GetByIdAsync(int id, bool withAdditionalInfo)
        {
            return GetJsonAsync<AccountGetResponseParameters>(Route("Admin/Accounts").AddRoute(id).AddParameter("withAdditionalInfo", withAdditionalInfo));
        }

        /// <summary>
        /// Получает учетные записи (группы пользователей, если задана).
        /// </summary>
        public Task<ICollection<Models.Account>> GetListAsync(int? accountGroupId = null)
        {
            return GetJsonAsync<ICollection<Models.Account>>(AddOptional(Route("Admin/Accounts"), "accountGroupId", accountGroupId));
        }

        /// <summary>
        /// Получает общедоступные сведения об учетных записях (с доступом к объекту учета, если задан).
        /// </summary>
        public Task<ICollection<PublicAccount>> GetPublicListAsync(int? nodeId = null)
        {
            return GetJsonAsync<ICollection<PublicAccount>>(AddOptional(Route("Admin/Accounts/Public"), "nodeId", nodeId));
        }

        /// <summary>
        /// Получает учетные записи с доступом к объекту учета через группы.
        /// </summary>
        public Task<ICollection<PublicAccount>> GetPublicListWithAccessToNodeViaGroupsAsync(int nodeId)
        {
            return GetJsonAsync<ICollection<PublicAccount>>(Route("Admin/Accounts/Public/NodeViaGroups").AddRoute(nodeId));
        }
    }
}
