/*
 * Shared base for account records, holding a PublicAccount model. DisplayName and Description
 * validate their input before writing it to the model and marking the record modified. Saving and
 * deleting throw here, so a subclass must override both. Account, for example, overrides them to
 * send requests to the server.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Models;
using Rallatro.Interop;

namespace Rallatro.Administration
{
    /// <summary>
    /// Базовый класс для учетных записей
    /// </summary>
    public class AccountBase : EditableRecord
    {
        /// <summary>
        /// Максимальная длина отображаемого имени
        /// </summary>
        public const int MaxDisplayNameLength = 50;

        /// <summary>
        /// Максимальная длина описания учетной записи
        /// </summary>
        public const int MaxDescripionLength = 100;

        /// <summary>
        /// Идентификатор треста
        /// </summary>
        public int TrusteeId => Model.TrusteeId;

        /// <summary>
        /// Null after the server-only constructor until a subclass assigns it; Account's new-record
        /// constructor sets it. Every property here reads it, so touching them before that throws
        /// NullReferenceException.
        /// </summary>
        internal PublicAccount Model { get; set; }
        /// <summary>
        /// Возвращает признак системной группы
        /// </summary>
        public bool IsSystem
        {
            get { return Model.IsSystem; }
            private set { Model.IsSystem = value; }
        }

        /// <summary>
        /// Возвращает или задает выводимое имя учетной записи
        /// </summary>
        public string DisplayName
        {
            get { return Model.DisplayName; }
            set
            {
                EnsureNotDeleted();

                // An unchanged value returns before any check, so even a system account accepts
                // its current name and stays unmodified.
                if (Model.DisplayName == value)
                {
                    return;
                }

                // The system check runs before the null check, so assigning null to a system
                // account throws NotSupportedException, not ArgumentNullException.
                if (IsSystem)
                {
                    throw new NotSupportedException("Не разрешено изменять системную учетную запись.");
                }

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length == 0)
                {
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                }

                // Allowed length is 1 to 50 characters; a 51-character name throws
                // ArgumentException.
                if (value.Length > MaxDisplayNameLength)
                {
                    throw new ArgumentException(string.Format("Длина отображаемого имени не может превышать {0} символов.", MaxDisplayNameLength), nameof(value));
                }

                Model.DisplayName = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает описание
        /// </summary>
        public string Description
        {
            get { return Model.Description; }

            set
            {
                EnsureNotDeleted();

                if (Model.Description == value)
                {
                    return;
                }

                // As with DisplayName, the system check comes after the early return for an
                // unchanged value.
                if (IsSystem)
                {
                    throw new NotSupportedException("Не разрешено изменять системную учетную запись.");
                }

                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // No empty check here, so an empty description is allowed; anything over 100
                // characters throws.
                if (value.Length > MaxDescripionLength)
                {
                    throw new ArgumentException(string.Format("Длина описания учетной записи не может превышать {0} символов.", MaxDescripionLength), nameof(value));
                }

                Model.Description = value;
                SetModified();
            }
        }

        internal AccountBase(RallatroServer server)
            : base(server)
        {
            // A record built this way counts as unsaved at once, so it reports IsModified even if
            // no property is ever set.
            SetModified();
        }

        internal AccountBase(int id, PublicAccount accountModel, RallatroServer server)
            : base(id, server)
        {
            Model = accountModel;
        }

        /// <summary>
        /// Throws so that only subclasses that override this can save.
        /// </summary>
        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            throw new NotSupportedException();
        }

        protected override Task DeleteCore(bool force)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Возвращает представление учетной записи в виде строки.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
