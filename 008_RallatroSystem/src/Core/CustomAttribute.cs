/*
 * Wraps a server-side custom attribute model in an editable record. Each property setter runs the
 * deletion check and validates the value, then writes to Model and calls SetModified. Of the two
 * internal constructors, one wraps a loaded model after checking Title, Code and Comment and hands
 * its id to the base; the other builds a fresh model from arguments. SaveAsync forwards options to
 * the base class. SaveCore checks edit permission, copies Id into Model and chooses create or
 * update by IsNewRecord, while DeleteCore checks the same permission before deleting by Id.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Serialization.Extensions;
using Rallatro.Http.Inventory;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет пользовательский атрибут.
	/// </summary>
	public class CustomAttribute : EditableRecord
    {
        /// <summary>
        /// Максимальная длина наименования атрибута.
        /// </summary>
        public const int MaxTitleLength = 100;

        /// <summary>
        /// Максимальная длина кода атрибута.
        /// </summary>
        public const int MaxCodeLength = 36;

        /// <summary>
        /// Максимальная длина описания атрибута.
        /// </summary>
        public const int MaxCommentLength = 500;

        /// <summary>
        /// Model is the only store of property values: getters read it directly and SaveCore sends
        /// it as is, so writing to it outside the setters skips both validation and SetModified.
        /// </summary>
        public Models.CustomAttribute Model { get; }

		/// <summary>
		/// Возвращает или задает наименование пользовательского атрибута.
		/// </summary>
		public string Title
        {
            get
            {
                return Model.Title;
			}
			set
			{
				// The deletion check comes before value validation, so its exception takes
				// precedence over argument errors.
				EnsureNotDeleted();

				if (value == null) throw new ArgumentNullException("value");
				if (value.Length == 0) ThrowHelper.ThrowEmptyValueException("value");

				// At most 100 characters: a 101-character title throws and Model.Title keeps its
				// previous value.
				if (value.Length > MaxTitleLength)
				{
					throw new ArgumentException(string.Format("Длина наименования атрибута не может превышать {0} символов.",
						MaxTitleLength),"value");
				}

                Model.Title = value;

				// SetModified runs only after the value is stored, so a rejected value leaves the
				// modified state as it was.
				SetModified();
			}
        }

        /// <summary>
        /// Возвращает или задает код пользовательского атрибута.
        /// </summary>
        public string Code
        {
            get { return Model.Code; }
			set
			{
				EnsureNotDeleted();

				if (value == null) throw new ArgumentNullException("value");
				if (value.Length == 0) ThrowHelper.ThrowEmptyValueException("value");

				// At most 36 characters: a 36-character code passes, while 37 throws.
				if (value.Length > MaxCodeLength)
				{
					throw new ArgumentException(string.Format("Длина кода атрибута не может превышать {0} символов.",
						MaxCodeLength),"value");
				}

				Model.Code = value;

				SetModified();
			}
        }

        /// <summary>
        /// Возвращает или задает описание пользовательского атрибута.
        /// </summary>
        public string Comment
        {
            get { return Model.Comment; }
			set
			{
				EnsureNotDeleted();

				// Unlike Title and Code, an empty comment is accepted; only null and lengths over
				// 500 are rejected.
				if(value == null) throw new ArgumentNullException("value");				
				if(value.Length > MaxCommentLength)
				{
					throw new ArgumentException(string.Format("Длина описания атрибута не может превышать {0} символов.",
						MaxCommentLength),"value");
				}

				Model.Comment = value;

				SetModified();
			}
        }

        /// <summary>
        /// Возвращает или задает маску сущностей, к которым присоединяется атрибут.
        /// </summary>
        public AttributeEntities Entities
        {
            get { return Model.Entities; }
			set
			{
				EnsureNotDeleted();

                // Any flag combination is stored without further validation.
                Model.Entities = value;

				SetModified();
			}
        }

        /// <summary>
        /// Loads an existing attribute, applying the setters' Title and Code rules plus the Comment
        /// length limit. It passes model.Id to the base, and Model is assigned only after every
        /// check passes.
        /// </summary>
        internal CustomAttribute(Models.CustomAttribute model, RallatroServer server) : base(model.Id, server)
        {
            if (model.Title == null)
                throw new ArgumentNullException(nameof(model.Title));
            if (model.Title.Length == 0)
                ThrowHelper.ThrowEmptyValueException(nameof(model.Title));
            if (model.Title.Length > MaxTitleLength)
            {
                throw new ArgumentException(string.Format("Длина наименования атрибута не может превышать {0} символов.",
                     MaxTitleLength), nameof(model.Title));
            }
            if (model.Code == null)
                throw new ArgumentNullException(nameof(model.Code));
            if (model.Code.Length == 0)
                ThrowHelper.ThrowEmptyValueException(nameof(model.Code));
            if (model.Code.Length > MaxCodeLength)
            {
                throw new ArgumentException(string.Format("Длина кода атрибута не может превышать {0} символов.", MaxCodeLength),
                    nameof(model.Code));
            }
            if (model.Comment.Length > MaxCommentLength)
            {
                throw new ArgumentException(string.Format("Длина описания атрибута не может превышать {0} символов.", MaxCommentLength),
                    nameof(model.Comment));
            }

            this.Model = model;
        }

        internal CustomAttribute(string title, string code, string comment, AttributeEntities entities,
		    RallatroServer server) : base(server)
		{
            // Builds a fresh model straight from the arguments, and SetModified then flags the
            // not-yet-saved attribute as changed.
            this.Model = new Models.CustomAttribute
            {
                Title = title,
                Code = code,
                Comment = comment,
                Entities = entities
            };
            SetModified();
        }

        /// <summary>
        /// Сохраняет атрибут
        /// </summary>
        /// <param name="updateReportTemplates">Необходимо ли заполнить шаблоны отчетов по умолчанию</param>
        /// <exception cref="PermissionDeniedException">
        /// Если текущий пользователь не имеет прав на изменение атрибутов.
        /// </exception>
        [Obsolete("Данный метод является устаревшим и будет удалён в одном из следующих обновлений. " + 
            "Вместо него используйте метод, принимающий CustomAttributeSaveOptions.")]
        public Task SaveAsync(bool updateReportTemplates)
        {
            // The obsolete overload only maps the boolean into CustomAttributeSaveOptions and
            // forwards to the current overload.
            var options = new CustomAttributeSaveOptions()
            {
                UpdateReportTemplates = updateReportTemplates
            };
            return SaveAsync(options);
        }

        /// <summary>
        /// Сохраняет атрибут.
        /// </summary>
        /// <param name="options">Параметры сохранения.</param>
        /// <exception cref="PermissionDeniedException">
        /// Если текущий пользователь не имеет прав на изменение атрибутов.
        /// </exception>
        public Task SaveAsync(CustomAttributeSaveOptions options)
        {
            // Null options are rejected here, so this path always hands a
            // CustomAttributeSaveOptions to the base.
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            return base.SaveAsync(options);
        }

        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			// Permission is checked at save time through the server's attribute manager, so an
			// attribute can be built and edited without the right but fails once saved.
			if (Server.CustomAttributes.IsEditAllowed == false)
			{
				throw new PermissionDeniedException("Редактирование атрибутов запрещено для текущего пользователя.");
			}

			EnsureNotDeleted();

            // Copies the record's Id into the model so that the client call carries it.
            Model.Id = Id;
            // A non-null options value must be a CustomAttributeSaveOptions for this cast.
            // Templates are reset only for existing records: a new attribute with
            // UpdateReportTemplates true is simply created.
            bool resetReportTemplates = options != null && ((CustomAttributeSaveOptions)options).UpdateReportTemplates &&
                !IsNewRecord;

            return IsNewRecord ? this.Client.CreateCustomAttribute(Model) :
            this.Client.UpdateCustomAttribute(Model, resetReportTemplates);
        }

		protected override Task DeleteCore(bool force)
		{
			if (Server.CustomAttributes.IsEditAllowed == false)
			{
				throw new PermissionDeniedException("Редактирование атрибутов запрещено для текущего пользователя.");
			}

			// Only edit permission is checked before the delete request is sent with the Id.
			return this.Client.DeleteCustomAttribute(Id);
		}

		/// <summary>
		/// Возвращает объект в строковом представлении.
		/// </summary>
		public override string ToString()
        {
			return Title;
        }		
	}
}
