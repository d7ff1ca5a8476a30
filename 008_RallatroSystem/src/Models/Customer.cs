/*
 * Wraps a customer model as an editable record. Each setter calls EnsureNotDeleted, validates the
 * value, writes it into the private model and calls SetModified. Title is checked for null, empty
 * and more than 255 characters, while the contact fields only reject null. One constructor builds
 * a new customer from a title, and the other wraps a loaded model together with its id. SaveCore
 * and DeleteCore check the Customers manager's edit permission, then ask the client to create,
 * update or delete.
 */
using System;

using Rallatro.Http.Api;
using Rallatro.Http.Inventory;
using Rallatro.Administration;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет потребителя.
	/// </summary>
	public class Customer : EditableRecord
    {
        /// <summary>
        /// The Title setter throws for any title of 256 characters or more.
        /// </summary>
        public const int MaxTitleLength = 255;

        /// <summary>
        /// Holds every property value and is sent to the client unchanged on save.
        /// </summary>
        private readonly Models.Customer model;

        /// <summary>
        /// Возвращает или задает наименование потребителя.
        /// </summary>
        public string Title
        {
            get
            {
                return model.Title;
            }
            set
            {
                EnsureNotDeleted();
			
				if (value == null) throw new ArgumentNullException("value");
				// Empty titles are rejected, but whitespace-only strings pass because only Length
				// is tested.
				if (value.Length == 0) ThrowHelper.ThrowEmptyValueException("value");
				if(value.Length > MaxTitleLength)
				{
					throw new ArgumentException(string.Format("Длина наименования не может превышать {0} символов.",
						MaxTitleLength), "value");
				}

                model.Title = value;
				SetModified();
			}
        }

		/// <summary>
		/// Возвращает или задает значение, определяющее, является ли потребитель физическим лицом.
		/// </summary>
		public bool IsNaturalPerson
		{
			get { return model.IsNaturalPerson; }
			set
			{
				EnsureNotDeleted();

                // No validation beyond the deletion check; any bool is stored.
                model.IsNaturalPerson = value;
                SetModified();
			}
		}

        /// <summary>
        /// Возвращает или задает ИНН потребителя.
        /// </summary>
        public string VatId
        {
            get { return model.VatId; }
            set
            {
                EnsureNotDeleted();

                // Only null is rejected; an empty string or any format is stored as given.
                model.VatId = value ?? throw new ArgumentNullException(nameof(value));
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает адрес электронной почты потребителя.
        /// </summary>
        public string EMail
        {
            get { return model.EMail; }
            set
            {
                EnsureNotDeleted();

                model.EMail = value ?? throw new ArgumentNullException(nameof(value));
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает номер телефона потребителя.
        /// </summary>
        public string Phone
        {
            get { return model.Phone; }
            set
            {
                EnsureNotDeleted();

                model.Phone = value ?? throw new ArgumentNullException(nameof(value));
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает ФИО ответственного лица
        /// от потребителя (сотрудника).
        /// </summary>
        public string ExecutiveName
        {
            get { return model.ExecutiveName; }
            set
            {
                EnsureNotDeleted();

                model.ExecutiveName = value ?? throw new ArgumentNullException(nameof(value));
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает должность ответственного лица
        /// от потребителя (сотрудника).
        /// </summary>
        public string ExecutivePosition
        {
            get { return model.ExecutivePosition; }
            set
            {
                EnsureNotDeleted();

                model.ExecutivePosition = value ?? throw new ArgumentNullException(nameof(value));
                SetModified();
            }
        }

        internal Customer(string title, RallatroServer server) : base(server)
        {
            // The title is stored without the setter's checks, and SetModified flags the new
            // customer as changed.
            model = new Models.Customer { Title = title };
			SetModified();
		}

        /// <summary>
        /// The base receives the id of the loaded model.
        /// </summary>
        internal Customer(Models.Customer model, RallatroServer server) : base(model.Id, server)
        {
            this.model = model;
        }
        
       	protected override System.Threading.Tasks.Task<Rallatro.Interop.BaseSaveResponseParameters> SaveCore(
            Rallatro.SaveOptions options)
		{
			// Permission is checked through the server's Customers manager at save time, before
			// the deletion check.
			if (Server.Customers.IsEditAllowed == false)
			{
				throw new PermissionDeniedException("Редактирование потребителей запрещено для текущего пользователя.");
			}
				       
            EnsureNotDeleted();

            // Copies the record Id into the model, after which IsNewRecord picks CreateCustomer or
            // UpdateCustomer.
            model.Id = Id;
            if (IsNewRecord)
                return Client.CreateCustomer(model);
            return Client.UpdateCustomer(model);
		}

		protected override System.Threading.Tasks.Task DeleteCore(bool force)
		{
			if (Server.Customers.IsEditAllowed == false)
			{
				throw new PermissionDeniedException("Редактирование потребителей запрещено для текущего пользователя.");
			}

			// The delete request carries only the Id.
			return this.Client.DeleteCustomer(Id);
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
