/*
 * Editable account group wrapping a Models.AccountGroup, together with its member collection,
 * extended permissions and allowed entities. IsModified combines the record's own changes with
 * those of the allowed entities and the member list. SaveCore checks the edit right, then builds
 * one request from the model, the converted permissions, the member ids and, only if changed, the
 * allowed entities, and sends a create or an update. DeleteCore makes the same right check before
 * asking the server to delete.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Divisions;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Security;

namespace Rallatro.Administration
{
    /// <summary>
    /// Группа учетных записей
    /// </summary>
    public class AccountGroup : EditableRecord, IDivisionMember
    {
        /// <summary>
        /// Максимальная длина наименования группы
        /// </summary>
        public const int MaxTitleLength = 100;

        /// <summary>
        /// Assigned only in the constructors; property setters write straight into it.
        /// </summary>
        internal Models.AccountGroup Model { get; private set; }
        /// <summary>
        /// Возвращает признак системной группы
        /// </summary>
        public bool IsSystem => Model.IsSystem;

        /// <summary>
        /// Идентификатор подразделения, ассоциированный с этой группой.
        /// </summary>
        public int? DivisionId => Model.DivisionId;

        /// <summary>
        /// Идентификатор треста
        /// </summary>
        public int TrusteeId => Model.TrusteeId;

        /// <summary>
        /// Возвращает или задает наименование группы.
        /// </summary>
        public string Title
        {
            get { return Model.Title; }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length == 0)
                {
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                }

                if (value.Length > MaxTitleLength)
                {
                    throw new ArgumentException(string.Format("Длина наименования не может превышать {0} символов.", MaxTitleLength), nameof(value));
                }

                // Validation runs before the system check, so an invalid title throws an argument
                // error even for a system group. With no early return for an unchanged value, even
                // reassigning a system group's current title throws.
                if (IsSystem)
                {
                    throw new NotSupportedException("Не разрешено изменять наименование системной группы учетных записей.");
                }

                Model.Title = value;
                SetModified(nameof(Title));
            }
        }
        /// <summary>
        /// Возвращает или задает доменное имя, привязанное к группе через шлюз доступа. Если доменное имя не привязано, возвращает пустую строку.
        /// </summary>
        public string DomainName
        {
            get { return Model.DomainName; }
            // No validation, so null or any length is accepted and the record is always marked
            // modified.
            set
            {
                Model.DomainName = value;
                SetModified(nameof(DomainName));
            }
        }

        /// <summary>
        /// Возвращает расширенные привилегии группы учетных записей.
        /// </summary>
        public PermissionInfoExCollection PermissionsEx { get; private set; }

        AccountCollection _accounts;
        /// <summary>
        /// Возвращает коллекцию учетных записей группы
        /// </summary>
        public AccountCollection Accounts
        {
            get { return _accounts; }
            // Rejects null, so once set the collection stays non-null, which IsModified and
            // SaveCore rely on.
            internal set { _accounts = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Получает значение, указывающее, есть ли несохраненные изменения в атрибутах записи
        /// </summary>
        public override bool IsModified
        {
            get
            {
                // True if the record fields, the allowed entities or the member list changed. A
                // null AllowedEntities counts as unchanged, so with no other changes the member
                // list decides.
                if (!base.IsModified)
                {
                    if (!(AllowedEntities?.IsModified ?? false))
                    {
                        return Accounts.IsModified;
                    }
                    else

                        return true;
                }
                else

                    return true;
            }
        }

        /// <summary>
        /// Возвращает разрешенные объекты учетной записи
        /// </summary>
        public Security.TrusteeAllowedEntities AllowedEntities { get; internal set; }

        internal AccountGroup(string title, bool isSystem, RallatroServer server)
            : base(server)
        {
            Model = new Models.AccountGroup { Title = title, IsSystem = isSystem };
            // Only new groups get allowed entities here; the other constructor leaves them null.
            AllowedEntities = new Security.TrusteeAllowedEntities(Model, new Interop.TrusteeAllowedEntities());
            _accounts = new AccountCollection(server);
            SetModified();
        }

        internal AccountGroup(Models.AccountGroup model, RallatroServer server)
            : base(model.Id, server)
        {
            // The base call has already read model.Id before this check runs.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (model.Title == null)
            {
                throw new ArgumentNullException(nameof(AccountGroup.Title));
            }

            if (model.Title.Length == 0)
            {
                ThrowHelper.ThrowEmptyValueException(nameof(Title));
            }

            Model = model;

            // Members start empty; AllowedEntities stays null here, so IsModified and SaveCore
            // treat it as unchanged.
            _accounts = new AccountCollection(server);
        }

        /// <summary>
        /// Устанавливает расширенные разрешения группы учетных записей.
        /// </summary>
        /// <param name="permissionsEx">Расширенные разрешения группы</param>
        public void SetPermissions(PermissionInfoExCollection permissionsEx)
        {
            // Replaces the whole collection and marks the record modified; it is converted and
            // sent on the next save.
            PermissionsEx = permissionsEx;
            SetModified(nameof(permissionsEx));
        }

        /// <summary>
        /// Возвращает представление учетной записи в виде строки.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }

        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // The permission check comes first, so a denied user gets an exception before the
            // model is touched.
            if (!Server.Accounts.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование группы учетных записей запрещено для текущего пользователя.");
            }

            // The update request has no separate id argument, so the id travels inside the model.
            Model.Id = Id;
            var requestParameters = new AccountGroupEditRequestParameters
            {
                Group = Model,
                Permissions = AccountManager.PermissionInfoExCollectionToPermissionInfoExObjectArray(PermissionsEx)
            };

            if (Accounts != null)
            {
                // Members go as ids in collection order; for accounts 5 and 9 the request carries
                // [5, 9].
                requestParameters.Members = Accounts.Select(x => x.Id).ToArray();
            }

            if (AllowedEntities?.IsModified == true)
            {
                // Unchanged or absent allowed entities leave this request field unset.
                requestParameters.AllowedEntities = AllowedEntities.Model;
            }

            // A new record is created; otherwise the existing group is updated.
            return IsNewRecord 
                ? Client.CreateAccountGroup(requestParameters) 
                : Client.UpdateAccountGroup(requestParameters);
        }

        protected override Task DeleteCore(bool force)
        {
            if (!Server.Accounts.IsEditAllowed)
            {
                throw new PermissionDeniedException("Удаление группы учетных записей запрещено для текущего пользователя.");
            }

            // The force flag plays no part in this request.
            return Client.DeleteAccountGroup(Id.ToId());
        }
    }
}
