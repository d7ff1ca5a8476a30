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
    /// Клиент REST API для работы с входом в систему.
    /// </summary>
    public class LoginClient : ApiClientBase
    {
        /// <summary>
        /// Инициализирует клиента для указанного HTTP-клиента сервера.
        /// </summary>
        /// <param name="client">HTTP-клиент сервера.</param>
        public LoginClient(RestClientBase client)
            : base(client)
        {
        }

        /// <summary>
        /// Выполняет вход по имени и паролю.
        /// </summary>
        public Task<LoginResponseParameters> LoginPlainAsync(bool requireElevation, AuthenticatePlainRequestParameters request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The credentials travel in the JSON body, while requireElevation goes as a query
            // parameter. It is sent whether it is true or false. Of the calls in this file, only
            // this one passes the caller's cancellation token through.
            return PostJsonAsync<LoginResponseParameters>(Route("Login").AddParameter("requireElevation", requireElevation), request, cancellationToken);
        }

        /// <summary>
        /// Получает учетную запись, группы и права текущего пользователя.
        /// </summary>
        public Task<CurrentLoginInfo> GetCurrentLoginAsync(string clientVersion)
        {
            // The client version is sent as a query parameter on every request for the current
            // login. A null version is handed to AddParameter unchanged.
            return GetJsonAsync<CurrentLoginInfo>(Route("Login/Current").AddParameter("clientVersion", clientVersion));
        }

        /// <summary>
        /// Получает дополнительные сведения для входа: лицензию, часовые пояса, территорию по умолчанию.
        /// </summary>
        public Task<LoginExtraInfo> GetLoginExtraInfoAsync()
        {
            return GetJsonAsync<LoginExtraInfo>(Route("Login/ExtraInfo"));
        }
    }
}
