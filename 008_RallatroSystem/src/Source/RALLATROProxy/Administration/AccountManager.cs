/*
 * Wraps the server's account API and turns its model objects into Account, AccountBase and
 * AccountGroup objects bound to Server. Most calls build a fresh AccountsClient over the shared
 * Client, await the response, then convert it. The current account is stored through SetCurrent,
 * and Current throws NoConnectionException until that has happened. Entity change notifications
 * reach subscribers through an EntityChangedEventHandler, which calls AccountChangedCallback to
 * build the event arguments. The additional-info methods start several list requests at once,
 * await them all, and build one AccountAdditionalInfo in which missing response fields become
 * empty arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;
using Node = Rallatro.Core.Node;

namespace Rallatro.Administration
{
	/// <summary>
	/// Предоставляет методы для управления учетными записями пользователей.
	/// </summary>
	public class AccountManager : ServerObject
	{
		/// <summary>
		/// Holds the subscription for Account entity changes; the AccountChanged add and remove
		/// accessors forward to it, and it builds event arguments through AccountChangedCallback.
		/// </summary>
		private EntityChangedEventHandler<AccountChangedEventArgs> _accountChanged;
		/// <summary>
		/// Stays null until SetCurrent is called; the Current getter treats null as having no
		/// connection.
		/// </summary>
		private Account current;

		internal AccountManager(RallatroServer server)
			: base(server)
		{
			AccountLog = new AccountLogManager(server);

			// Registers for EntityType.Account notifications, with AccountChangedCallback turning
			// each notification into AccountChangedEventArgs.
			_accountChanged = new EntityChangedEventHandler<AccountChangedEventArgs>(
				server, Interop.EntityType.Account, AccountChangedCallback, this);
		}

		/// <summary>
		/// Журнал учетных записей.
		/// </summary>
		public AccountLogManager AccountLog { get; private set; }

		/// <summary>
		/// Текущая учетная запись.
		/// </summary>
		public Account Current
		{
			get
			{
				// Throws instead of returning null, so callers never receive a missing current
				// account.
				if (current == null)
					throw new NoConnectionException();

				return current;
			}
		}

		/// <summary>
		/// Возвращает значение, определяющее, разрешены ли действия создания, изменения и удаления учетных записей для текущей учетной записи.
		/// </summary>
		public bool IsEditAllowed
		{
			// The server checks the EditAccount right on every read; the result is not cached
			// here.
			get { return Server.IsPermissionGranted(Rallatro.Administration.AccessRight.EditAccount); }
		}

		/// <summary>
		/// Возникает при изменении учетной записи.
		/// </summary>
		public event EventHandler<AccountChangedEventArgs> AccountChanged
		{
			add { _accountChanged.AddEventHandler(value); }
			remove { _accountChanged.RemoveEventHandler(value); }
		}

		private AccountChangedEventArgs AccountChangedCallback(EntityChangedNotifyParameters notifyData)
		{
			Account account;

			// For Deleted operations the entity payload is not deserialized and the args carry a
			// null account, so handlers must identify the removed account by EntityId.
			if (notifyData.Operation == Common.EntityOperationType.Deleted)
				account = null;
			else
				account = new Account(notifyData.Entity.Deserialize<Rallatro.Models.Account>(), Server);

			return new AccountChangedEventArgs(notifyData.Operation, notifyData.EntityId, account);
		}

		/// <summary>
		/// Replaces the value returned by Current; passing null makes Current throw again.
		/// </summary>
		internal void SetCurrent(Account account)
		{
			current = account;
		}

		/// <summary>
		/// Изменяет пароль учетной записи, производящей запрос.
		/// </summary>
		/// <param name="login">Логин учетной записи.</param>
		/// <param name="currentPassword">Текущий пароль учетной записи.</param>
		/// <param name="newPassword">Новый пароль учетной записи.</param>
		/// <returns>Waitable-объект.</returns>
		public Task ChangeOwnPasswordAsync(string login, string currentPassword, string newPassword)
		{
			// The request also carries the server's ApplicationName; the client task is returned
			// directly rather than awaited here.
			return CreateClient().ChangeOwnPasswordAsync(new ChangePasswordRequestParameters
			{
				Application = Server.ApplicationName,
				Login = login,
				CurrentPassword = currentPassword,
				NewPassword = newPassword
			});
		}

		/// <summary>
		/// Устанавливает указанный пароль для указанной учетной записи.
		/// </summary>
		/// <param name="accountId">Учетная запись.</param>
		/// <param name="password">Пароль.</param>
		/// <returns>Waitable-объект.</returns>
		public Task SetPasswordAsync(int accountId, string password)
		{
			// The account is addressed only by id; the request body holds just the new password.
			return CreateClient().SetAccountPasswordAsync(accountId, new SetAccountPasswordRequestParameters
			{
				NewPassword = password
			});
		}

		/// <summary>
		/// Сохраняет настройки текущей учетной записи о получении уведомления.
		/// </summary>
		/// <param name="notifyParam">Массив настроек о получении уведомлений.</param>
		/// <returns>Waitable-объект.</returns>
		public Task EditOwnNotificationSettingsAsync(NotificationTypeParameters[] notifyParam)
		{
			// Each wrapper contributes its underlying Model, so edits made through the wrappers
			// are what is sent; a null array throws ArgumentNullException from Select.
			return CreateClient().SetAccountNotificationSettingsAsync(new EditOwnNotificationSettingsRequestParameters
			{
				NotificationParameters = notifyParam.Select(x => x.Model).ToArray()
			});
		}

		/// <summary>
		/// Возвращает информацию об учетной записи по ее идентификатору.
		/// </summary>
		/// <param name="accountId">Идентификатор учетной записи.</param>
		/// <returns>Найденная учетная запись.</returns>
		public async Task<Account> GetAccountAsync(int accountId)
		{
			// Passes false where GetAccountAdditionalInfoAsync passes true, and only
			// response.Account is used from the reply.
			AccountGetResponseParameters response = await CreateClient()
				.GetByIdAsync(accountId, false).ConfigureAwait(false);

			// Throws ArgumentNullException if the response carries no account.
			return AccountObjectToAccount(response.Account);
		}

		/// <summary>
		/// Получает дополнительную информацию для указанного объекта <see cref="Account"/>.
		/// </summary>
		/// <param name="account">Учетная запись.</param>
		/// <returns>Объект, содержащий дополнительную информацию для указанного объекта <see cref="Account"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="account"/> равен null.</exception>
		public async Task<AccountAdditionalInfo> GetAccountAdditionalInfoAsync(Account account)
		{
			if (account == null)
				throw new ArgumentNullException(nameof(account));

			// The true flag asks for the extended data; AllowedEntities from it is written onto
			// the passed account, so the caller's object changes as a side effect.
			AccountGetResponseParameters response = await CreateClient().GetByIdAsync(account.Id, true);

			account.AllowedEntities = new Rallatro.Security.TrusteeAllowedEntities(
				account.Model, response.AllowedEntities);

			// The customer request starts before AdditionalInfoFromResponse so both run at the
			// same time; it is awaited only after the info is built.
			var getCustomersTask = Server.Customers.GetListAsync();
			var result = await AdditionalInfoFromResponse(response);
			// Customers are keyed by Id; duplicate ids would make ToDictionary throw
			// ArgumentException.
			var customers = (await getCustomersTask).ToDictionary(x => x.Id);

			// Only nodes with a CustomerId are linked; an id not found among the customers is
			// skipped, leaving that node without a customer.
			var nodesHavingCustomers = result.NodeList
				.Where(n => n.CustomerId.HasValue);

			foreach (var node in nodesHavingCustomers)
			{
				if (customers.TryGetValue(node.CustomerId.Value, out var customer))
				{
					node.SetCustomerInternal(customer);
				}
			}

			return result;
		}

		/// <summary>
		/// Возвращает дополнительную информацию для создания учетной записи.
		/// </summary>
		/// <returns>Объект, содержащий необходимую информацию.</returns>
		public Task<AccountAdditionalInfo> GetCreateAccountAdditionalInfoAsync()
		{
			// An empty response makes every response-derived field fall back to its empty default,
			// while the server-wide lists are still loaded.
			return AdditionalInfoFromResponse(new AccountGetResponseParameters());
		}

		private async Task<AccountAdditionalInfo> AdditionalInfoFromResponse(AccountGetResponseParameters response)
		{
			// Diagrams are fetched through the server's RestClient rather than through Client.
			var diagClient = new DiagramsClient(this.Server.RestClient);

			// All six requests start before any await so they run concurrently. The awaits below
			// run in a fixed order, so a fault surfaces at its own await and any tasks after it
			// are left unobserved.
			var getAcl = Client.GetAccessRightsAsync();
			var getNodes = Server.Nodes.GetListAsync();
			var getMeasurePoints = Server.MeasurePoints.GetListAsync();
			var getGroups = Server.Accounts.GetAccountGroupListAsync();
			var getRooms = Server.Rooms.GetListAsync();
			var getDiagrams = diagClient.GetAssignableDiagrams();

			var accessRights = await getAcl;
			var measurePoints = await getMeasurePoints;
			var nodes = await getNodes;
			var groups = await getGroups;
			var rooms = await getRooms;
			var diagrams = await getDiagrams;

			// Each null response field is replaced with an empty array or an empty
			// TrusteeAllowedEntities, so consumers can enumerate without null checks; for example,
			// a null AllowedRooms becomes an empty int array.
			var result = new AccountAdditionalInfo
			{
				AccessRights = AccessRightObjectArrayToPermissionsEntryCollection(accessRights ?? Array.Empty<AccessRightObject>()),
				PermissionsEx = PermissionInfoExObjectArrayToPermissionInfoExCollection(response.Permissions),
				InheritedPermissionsEx = PermissionInfoExObjectArrayToPermissionInfoExCollection(response.InheritedPermissions),
				MeasurePointList = measurePoints,
				RoomList = rooms,
				AllowedRooms = response.AllowedRooms ?? new int[0],
				AllowedEntities = response.AllowedEntities ?? new TrusteeAllowedEntities
				{
					Diagrams = Array.Empty<int>(),
					Reports = Array.Empty<int>(),
					NodeGroups = Array.Empty<TrusteeAllowedNodeGroup>(),
					MeasurePoints = Array.Empty<int>(),
					Nodes = Array.Empty<AccountNode>()
				},
				NodeList = nodes,
				MapList = diagrams.ToArray(),
				AccountGroupMembership = response.AccountGroupMembership ?? new AccountGroupMembership[0],
				AccountGroups = groups,
				IpAddressList = response.IpAddressList ?? new AccountIpAddress[0],
				NotificationParameters = new AccountNotificationParameters(
					AccountNotificationParametersObjectToNotificationParameters(response.NotificationParameters))
			};

			return result;
		}

		/// <summary>
		/// Возвращает массив доступных оповещений учетной записи.
		/// </summary>
		public async Task<AccountAdditionalInfo> GetOwnNotificationSettingsAsync()
		{
			AccountNotificationSettingsResponseParameters response = await CreateClient()
				.GetOwnNotificationSettingsAsync()
				.ConfigureAwait(false);

			return AccountOwnNotificationInfoFromResponse(response);
		}

		private AccountAdditionalInfo AccountOwnNotificationInfoFromResponse(AccountNotificationSettingsResponseParameters response)
		{
			// Only NodeList and NotificationParameters are filled; the other AccountAdditionalInfo
			// members keep their defaults, and null Nodes gives an empty array.
			var result = new AccountAdditionalInfo
			{
				NodeList = response.Nodes != null ? Server.Nodes.NodeObjectArrayToNodeArray(response.Nodes) : new Node[0],
			};

			var param = AccountNotificationParametersObjectToNotificationParameters(response.NotificationParameters);
			result.NotificationParameters = new AccountNotificationParameters(param);
			return result;
		}

		private NotificationTypeParameters[] AccountNotificationParametersObjectToNotificationParameters(
			NotificationTypeModel[] notificationParameters)
		{
			// Returns an empty array rather than null because the AccountNotificationParameters
			// constructor iterates its input.
			if (notificationParameters == null)
				return new NotificationTypeParameters[0];

			var result = new NotificationTypeParameters[notificationParameters.Length];

			// Each wrapper stores the model instance itself rather than a copy, so later changes
			// through the wrapper alter that model.
			for (int i = 0; i < result.Length; i++)
				result[i] = new NotificationTypeParameters(notificationParameters[i]);

			return result;
		}

		/// <summary>
		/// Возвращает информацию о группе учетных записей.
		/// </summary>
		public async Task<AccountGroup> GetAccountGroupByIdAsync(int groupId)
		{
			// The group is converted first; permissions, allowed entities and members are attached
			// to it afterwards.
			var response = await Client.GetAccountGroupById(groupId, true, true, true).ConfigureAwait(false);
			var result = AccountGroupObjectToAccountGroup(response.AccountGroup);
			result.SetPermissions(PermissionInfoExObjectArrayToPermissionInfoExCollection(response.Permissions));

			result.AllowedEntities = new Rallatro.Security.TrusteeAllowedEntities(result.Model, response.AllowedEntities);

			// Yield wraps the single group so that the shared SetAccounts routine can fill its
			// Accounts from response.Members.
			SetAccounts(Rallatro.Utils.EnumerableExtensions.Yield(result), response.Members);

			return result;
		}

		/// <summary>
		/// Возвращает объект, содержащий дополнительную информацию для группы учетных записей.
		/// </summary>
		/// <returns>Объект, содержащий необходимую информацию.</returns>
		public async Task<AccessRightInfoCollection> GetAccountGroupAdditionalInfoAsync()
		{
			// A null access-rights reply becomes an empty array before conversion.
			return AccessRightObjectArrayToPermissionsEntryCollection(
				await Client.GetAccessRightsAsync().ConfigureAwait(false) ?? Array.Empty<AccessRightObject>());
		}

		private PermissionInfoExCollection PermissionInfoExObjectArrayToPermissionInfoExCollection(PermissionInfoExObject[] infoObjects)
		{
			// A null array yields an empty collection, never null.
			if (infoObjects == null)
				return new PermissionInfoExCollection(new PermissionInfoEx[0]);

			PermissionInfoEx[] temp = new PermissionInfoEx[infoObjects.Length];
			// Only AccessRight and IsDenied are copied from each object.
			for (int i = 0; i < temp.Length; i++)
				temp[i] = new PermissionInfoEx(infoObjects[i].AccessRight,
					infoObjects[i].IsDenied);

			return new PermissionInfoExCollection(temp);
		}

		/// <summary>
		/// Возвращает списк групп учетных записей.
		/// </summary>
		/// <returns>Список групп учетных записей.</returns>
		public async Task<AccountGroupCollection> GetAccountGroupListAsync()
		{
			Rallatro.Http.Api.AccountGroupsClient client = new Rallatro.Http.Api.AccountGroupsClient(this.Client);

			// The response's Members are then used by SetAccounts to fill every group in the
			// collection.
			GetAccountGroupListResponseParameters response = await client.GetListAsync(true).ConfigureAwait(false);

			AccountGroupCollection result = AccountGroupObjectArrayToAccountGroupCollection(response.AccountGroups);
			SetAccounts(result, response.Members);

			return result;
		}

		/// <summary>
		/// For each group, membership records are joined to the accounts by AccountId and filtered
		/// by AccountGroupId. For example, memberships (account 5, group 1) and (account 7, group
		/// 2) with accounts 5 and 7 give group 1 only account 5. The same AccountBase instances are
		/// shared across groups.
		/// </summary>
		private void SetAccounts(IEnumerable<AccountGroup> accountGroups, AccountGroupMembers members)
		{
			// With no member data, the groups keep whatever Accounts they already had.
			if (members == null)
				return;

			var allAccounts = AccountBaseObjectArrayToAccountBaseArray(members.Accounts);

			foreach (var accountGroup in accountGroups)
			{
				// This is an inner join, so a membership whose AccountId is missing from
				// members.Accounts is dropped. The join is repeated for every group.
				var newGroupAccounts = members.AccountGroupMembership
					.Join(allAccounts, m => m.AccountId, a => a.Id, (m, a) => new { m, a })
					.Where(a => a.m.AccountGroupId == accountGroup.Id)
					.Select(a => a.a)
					.ToArray();

				// Replaces the group's collection instead of merging into it.
				accountGroup.Accounts = new AccountCollection(this.Server, newGroupAccounts);
			}
		}

		/// <summary>
		/// Возвращает список учетных записей.
		/// </summary>
		/// <returns>Список учетных записей.</returns>
		public async Task<Account[]> GetListAsync()
		{
			var accounts = await CreateClient().GetListAsync().ConfigureAwait(false);
			return this.AccountModelArrayToAccountArray(accounts.ToArray());
		}

		/// <summary>
		/// Возвращает список учетных записей указанной группы пользователей.
		/// </summary>
		/// <returns>Список учетных записей.</returns>
		public async Task<Account[]> GetListByAccountGroupAsync(int accountGroupId)
		{
			var accounts = await CreateClient().GetListAsync(accountGroupId).ConfigureAwait(false);
			return this.AccountModelArrayToAccountArray(accounts.ToArray());
		}

		/// <summary>
		/// Возвращает список учетных записей по указанному фильтру.
		/// </summary>
		/// <returns>Список учетных записей.</returns>
		public Task<AccountBase[]> GetListLimitedAsync()
		{
			// The public overload applies no node filter.
			return GetListLimitedAsyncInternal();
		}
		/// <summary>
		/// The optional nodeId is passed to the public list request; null means the request has no
		/// node filter.
		/// </summary>
		internal async Task<AccountBase[]> GetListLimitedAsyncInternal(int? nodeId = null)
		{
			var accounts = await CreateClient()
				.GetPublicListAsync(nodeId)
				.ConfigureAwait(false);

			return AccountBaseObjectArrayToAccountBaseArray(accounts.ToArray());
		}
		internal async Task<AccountBase[]> GetNodeGrantedAccountsThroughGroups(INode node)
		{
			if (node == null)
				throw new ArgumentNullException(nameof(node));

			var accounts = await CreateClient()
				.GetPublicListWithAccessToNodeViaGroupsAsync(node.Id)
				.ConfigureAwait(false);

			return AccountBaseObjectArrayToAccountBaseArray(accounts.ToArray());
		}

		/// <summary>
		/// Возвращает новую учетную запись.
		/// </summary>
		/// <returns>Новая учетная запись.</returns>
		public Account NewAccount(string login, string displayName)
		{
			return new Account(login, displayName, Server);
		}

		/// <summary>
		/// Возвращает новую группу учетных записей.
		/// </summary>
		/// <returns>Новая группа учетных записей.</returns>
		public AccountGroup NewAccountGroup(string title, bool isSystem)
		{
			return new AccountGroup(title, isSystem, Server);
		}

		/// <summary>
		/// A null element makes AccountObjectToAccount throw ArgumentNullException partway through
		/// the conversion.
		/// </summary>
		internal Account[] AccountModelArrayToAccountArray(Rallatro.Models.Account[] accounts)
		{
			var result = new Account[accounts.Length];

			for (int i = 0; i < accounts.Length; i++)
				result[i] = AccountObjectToAccount(accounts[i]);

			return result;
		}

		internal Account AccountObjectToAccount(Rallatro.Models.Account accountModel)
		{
			if (accountModel == null)
				throw new ArgumentNullException(nameof(accountModel));

			// Changes the incoming model in place so that both dates carry the local offset;
			// repeating the conversion leaves the same instant.
			accountModel.PasswordSetDate = accountModel.PasswordSetDate.LocalDateTime;
			accountModel.DisablingDate = accountModel.DisablingDate?.LocalDateTime;

			Account.AccountIpAddress[] tempIpList;

			// IP ranges are copied field by field into Account.AccountIpAddress; a null list
			// becomes an empty array.
			if (accountModel.IpList != null)
			{
				tempIpList = new Account.AccountIpAddress[accountModel.IpList.Length];
				for (int i = 0; i < tempIpList.Length; i++)
				{
					tempIpList[i] = new Account.AccountIpAddress
					{
						AccountId = accountModel.IpList[i].AccountId,
						EndIP = accountModel.IpList[i].EndIP,
						StartIP = accountModel.IpList[i].StartIP
					};
				}
			}
			else
			{
				tempIpList = new Account.AccountIpAddress[0];
			}

			return new Account(accountModel, tempIpList, Server);
		}

		internal AccountBase AccountBaseObjectToAccountBase(Rallatro.Models.PublicAccount account)
		{
			// The id is passed separately alongside the whole model.
			return new AccountBase(account.Id, account, Server);
		}

		internal AccountBase[] AccountBaseObjectArrayToAccountBaseArray(Rallatro.Models.PublicAccount[] accounts)
		{
			var result = new AccountBase[accounts.Length];

			for (int i = 0; i < accounts.Length; i++)
				result[i] = AccountBaseObjectToAccountBase(accounts[i]);

			return result;
		}

		internal AccountGroup AccountGroupObjectToAccountGroup(Rallatro.Models.AccountGroup accountGroup)
		{
			return new AccountGroup(accountGroup, Server);
		}

		/// <summary>
		/// Groups are added to the collection in input order.
		/// </summary>
		internal AccountGroupCollection AccountGroupObjectArrayToAccountGroupCollection(Rallatro.Models.AccountGroup[] accountGroups)
		{
			var result = new AccountGroupCollection();

			for (int i = 0; i < accountGroups.Length; i++)
				result.Add(AccountGroupObjectToAccountGroup(accountGroups[i]));

			return result;
		}

		/// <summary>
		/// [Не следует использовать]
		/// </summary>
		[Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
		public AccountBase[] __CreateAccountBaseObjectArrayToAccountBaseArrayInternal(Rallatro.Models.PublicAccount[] accounts)
		{
			// Unlike the internal conversion, this method rejects a null array up front with
			// ArgumentNullException.
			if (accounts == null)
				throw new ArgumentNullException("Account");

			return AccountBaseObjectArrayToAccountBaseArray(accounts);
		}

		/// <summary>
		/// [Не следует использовать]
		/// </summary>
		public static PermissionInfoExObject[] PermissionInfoExCollectionToPermissionInfoExObjectArray(PermissionInfoExCollection infoObjects)
		{
			// Returns null for a null collection, whereas the inverse conversion returns an empty
			// collection.
			if (infoObjects == null) return null;

			PermissionInfoExObject[] temp = new PermissionInfoExObject[infoObjects.Count];
			for (int i = 0; i < temp.Length; i++)
				temp[i] = new PermissionInfoExObject(infoObjects[i].AccessRight,
					infoObjects[i].IsDenied);

			return temp;
		}

		/// <summary>
		/// [Не следует использовать]
		/// </summary>
		public static AccessRightInfoCollection AccessRightObjectArrayToPermissionsEntryCollection(AccessRightObject[] infoObjects)
		{
			// A null array gives an empty collection; only Id and GroupTitle are kept from each
			// entry.
			if (infoObjects == null)
				return new AccessRightInfoCollection(new AccessRightInfo[0]);

			AccessRightInfo[] temp = new AccessRightInfo[infoObjects.Length];
			for (int i = 0; i < temp.Length; i++)
				temp[i] = new AccessRightInfo(
					infoObjects[i].Id,
					infoObjects[i].GroupTitle);

			return new AccessRightInfoCollection(temp);
		}

		private AccountsClient CreateClient()
		{
			// A new AccountsClient is built over the shared Client on every call, so no client
			// state carries over between calls.
			return new AccountsClient(this.Client);
		}
	}
}
