/*
 * Editable record for a servicing status: setters validate, write into Model and call SetModified,
 * and each refuses to run once the record is deleted. Saving and deleting both check the manager's
 * IsEditAllowed first and throw PermissionDeniedException before any request; saving then calls
 * create or update according to IsNewRecord, and for a new record the Id from the response is
 * copied into the model.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Core.ServicingStatus;
using Rallatro.Http.Core;
using Rallatro.Models;

namespace Rallatro.Core.ServicingStatus
{
    public sealed class ServicingStatus : EditableRecord
    {
        public const int MaxTitleLength = 100;

        /// <summary>
        /// Public properties read and write this model directly, and SaveCore sends it as the
        /// request body.
        /// </summary>
        internal readonly Models.ServicingStatus Model;

        /// <summary>
        /// Получает или задает наименование режима обслуживания
        /// </summary>
        /// <remarks>
        /// Длина наименования не может превышать 100 символов
        /// </remarks>
        public string Title
        {
            get => Model.Title;
            set
            {
                EnsureNotDeleted();
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Checks run in order null, empty, too long. With MaxTitleLength 100, a
                // 100-character title is accepted and a 101-character one throws
                // ArgumentException.
                if (value.Length == 0)
                {
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                }

                if (value.Length > MaxTitleLength)
                {
                    throw new ArgumentException(
                        $"Длина наименования не может превышать {MaxTitleLength} символов.", nameof(value));
                }

                Model.Title = value;
                SetModified(nameof(Title));
            }
        }

        /// <summary>
        /// Получает или задает состояние точки учета
        /// </summary>
        public MeasurePointState State
        {
            get => Model.State;
            set
            {
                EnsureNotDeleted();
                Model.State = value;
                SetModified(nameof(State));
            }
        }

        /// <summary>
        /// Получает или задает флаг приостановки опроса
        /// </summary>
        public bool DisableAutoPoll
        {
            get => Model.DisableAutoPoll;
            set
            {
                EnsureNotDeleted();
                Model.DisableAutoPoll = value;
                SetModified(nameof(DisableAutoPoll));
            }
        }

        /// <summary>
        /// Получает или задает флаг игнорирования РД
        /// </summary>
        public bool DisableDiag
        {
            get => Model.DisableDiag;
            set
            {
                EnsureNotDeleted();
                Model.DisableDiag = value;
                SetModified(nameof(DisableDiag));
            }
        }

        /// <summary>
        /// Получает признак системного режима обслуживания
        /// </summary>
        public bool IsSystem => Model.IsSystem;

        /// <summary>
        /// Only null is rejected here; the title goes straight into the model, not through the
        /// Title setter. SetModified marks the new record as changed.
        /// </summary>
        internal ServicingStatus(string title, RallatroServer server) :
            base(server)
        {
            if (title == null)
            {
                throw new ArgumentNullException(nameof(title));
            }

            Model = new Models.ServicingStatus
            {
                Title = title
            };
            SetModified();
        }

        /// <summary>
        /// Wraps a model received from the server; the record is not marked modified.
        /// </summary>
        internal ServicingStatus(Models.ServicingStatus model, RallatroServer server) :
            base(model.Id, server)
        {
            Model = model;
        }

        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // Checked on every save, so a user without the edit right can still change properties
            // locally but cannot persist them.
            if (Server.ServicingStatus.IsEditAllowed == false)
            {
                throw new PermissionDeniedException("Редактирование режимов обслуживания запрещено для текущего пользователя.");
            }

            return IsNewRecord ?
                Client.CreateServicingStatus(Model) :
                Client.UpdateServicingStatus(Model);
        }

        protected internal override void ProcessSaveResponseData(Interop.BaseSaveResponseParameters response)
        {
            // Existing records already carry their Id, so only a record still counting as new
            // takes the Id assigned by the server.
            if (IsNewRecord == false)
            {
                return;
            }

            Model.Id = response.Id;
        }

        protected override Task DeleteCore(bool force)
        {
            if (Server.ServicingStatus.IsEditAllowed == false)
            {
                throw new PermissionDeniedException("Редактирование режимов обслуживания запрещено для текущего пользователя.");
            }

            return Client.DeleteServicingStatus(Id.ToId());
        }

        public override string ToString() => Title;
    }
}
