using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Http
{
    /// <summary>
    /// Методы расширения для <see cref="RestClient"/>, содержащие методы для работы с группами пользователей.
    /// </summary>
    public static class AccountGroupExtensions
    {
        /// <summary>
        /// Запрашивает информацию о группе с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор группы.</param>
        /// <param name="getMembers">Возвращает признак необходимости получения списка участников.</param>
        /// <param name="getPermissions">Возвращает признак необходимости получения списка разрешений.</param>
        /// <param name="getAllowedEntities">Возвращает признак необходимости получения списка объектов, к которых получен явный доступ.</param>
        public static Task<GetAccountGroupResponseParameters> GetAccountGroupById(this RestClient client, int id, bool getMembers, bool getPermissions, bool getAllowedEntities)
        {
            // With the default version and id 5 this gives
            // "api/v0.1/Admin/AccountGroups/5?getMembers=True&getPermissions=False&getAllowedEntities=False".
            // Booleans are written as "True" or "False".
            var apiRoute = ApiRouteBuilder.CreateDefault($"Admin/AccountGroups/{id}")
                .AddParameter("getMembers", getMembers)
                .AddParameter("getPermissions", getPermissions)
                .AddParameter("getAllowedEntities", getAllowedEntities);
            return client.GetAsync<GetAccountGroupResponseParameters>(apiRoute.ToString());
        }

        /// <summary>
        /// Создает группу с заданными параметрами.
        /// </summary>
        public static Task<BaseSaveResponseParameters> CreateAccountGroup(this RestClient client, AccountGroupEditRequestParameters request)
        {
            // Creation posts to the collection route, with no id in the path.
            var apiRoute = ApiRouteBuilder.CreateDefault("Admin/AccountGroups");
            return client.PostAsync<BaseSaveResponseParameters>(apiRoute.ToString(), request);
        }

        /// <summary>
        /// Обновляет параметры группы.
        /// </summary>
        public static Task<BaseSaveResponseParameters> UpdateAccountGroup(this RestClient client, AccountGroupEditRequestParameters request)
        {
            // The target id is read from request.Group, so Group must be set before this is
            // called.
            var apiRoute = ApiRouteBuilder.CreateDefault($"Admin/AccountGroups/{request.Group.Id}");
            return client.PutAsync<BaseSaveResponseParameters>(apiRoute.ToString(), request);
        }
        
        /// <summary>
        /// Удаляет группу пользователей по указанному идентификатору.
        /// </summary>
        /// <param name="groupId">Идентификатор группы пользователей.</param>
        public static Task DeleteAccountGroup(this RestClient client, EntityIdentifier groupId)
            => client.DeleteByIdAsync(
                "Admin/AccountGroups",
                groupId.Value);
    }

}
