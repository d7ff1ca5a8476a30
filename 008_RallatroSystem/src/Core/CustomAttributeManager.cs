using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Serialization.Extensions;
using Rallatro.Administration;
using Rallatro.Http.Api;
using Rallatro.Http.Inventory;

namespace Rallatro.Core
{
	/// <summary>
	/// Предоставляет доступ к управлению пользовательскими атрибутами.
	/// </summary>
	public class CustomAttributeManager : ServerObject
    {
		/// <summary>
		/// Built once in the constructor. The public event forwards add and remove to it.
		/// </summary>
		EntityChangedEventHandler<EntityChangedEventArgs<CustomAttribute>> _attributeChanged;

		/// <summary>
		/// Возникает при изменении списка пользовательских атрибутов. 
		/// </summary>
		public event EventHandler<EntityChangedEventArgs<CustomAttribute>> CustomAttributeChanged
		{
			add => _attributeChanged.AddEventHandler(value);
			remove => _attributeChanged.RemoveEventHandler(value);
		}

        /// <summary>
        /// Возвращает значение, определяющее, поддерживает ли система создание и редактирование атрибутов.
        /// Когда возвращается <b>False</b>, создание новых атрибутов, изменение существующих,
        /// подключение и отключения атрибутов к объектам системы невозможно.
        /// </summary>
        public bool IsEditAllowed => Server.IsPermissionGranted(AccessRight.EditCustomAttributes);

        internal CustomAttributeManager(RallatroServer server) : base(server)
		{
            // Notifications for EntityType.CustomAttribute are turned into event arguments by
            // OnCustomAttributeChanged.
            _attributeChanged = new EntityChangedEventHandler<EntityChangedEventArgs<CustomAttribute>>
            (
                server,
                Interop.EntityType.CustomAttribute,
                OnCustomAttributeChanged,
                this
            );
        }

        /// <summary>
        /// Возвращает новый объект <see cref="CustomAttribute"/>.
        /// </summary>
        /// <param name="title">Наименование нового атрибута.</param>
        /// <param name="code">Код нового атрибута.</param>
        /// <param name="comment">Описание нового атрибута.</param>
        /// <param name="entities">Маска сущностей, к которым присоединяется атрибут.</param>
        public CustomAttribute NewCustomAttribute(string title, string code, string comment,
            AttributeEntities entities)
		{
            // Values are not validated here. The returned attribute is new and already marked
            // modified.
            return new CustomAttribute(title, code, comment, entities, Server);
		}
		
		/// <summary>
        /// Возвращает массив объектов <see cref="CustomAttribute"/> , представляющих
        /// пользовательские атрибуты системы
        /// </summary>        
		public async Task<CustomAttribute[]> GetListAsync()
		{
			var client = new CustomAttributesClient(Client);
			var customAttributes = await client.GetCustomAttributesAsync().ConfigureAwait(false);
			// Each model goes through the validating CustomAttribute constructor, so a single
			// out-of-range item fails the whole list.
			return customAttributes.Select(x => new CustomAttribute(x, Server)).ToArray();
		}

		/// <summary>
        /// Возвращает пользовательский атрибут по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор запрошенного пользовательского атрибута.</param>
        /// <returns>Объект <see cref="CustomAttribute"/> , представляющий запрошенный
        /// пользовательский атрибут.</returns>
        public async Task<CustomAttribute> GetByIdAsync(int id)
		{
            // Ids of zero or less are rejected before any request is made.
            if (id <= 0)
                throw new ArgumentException("Идентификатор атрибута задан неверно.", nameof(id));
            var customAttributeObject = await this.Client.GetCustomAttribute(id).ConfigureAwait(false);
            return CustomAttributeObjectToCustomAttribute(customAttributeObject);
        }

        /// <summary>
        /// Внутренний метод, преобразующий массив объектов <see cref="Rallatro.Models.CustomAttribute"/> 
        /// в массив объектов <see cref="CustomAttribute"/> .
        /// </summary>
        [Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
		public CustomAttribute[] __CustomAttributeObjectArrayToCustomAttributeArray(Models.CustomAttribute[] customAttributeObjects)
		{
			return CustomAttributeObjectArrayToCustomAttributeArray(customAttributeObjects);
		}

		internal CustomAttribute[] CustomAttributeObjectArrayToCustomAttributeArray(
            Models.CustomAttribute[] customAttributeObjects)
		{
			// An empty array gives an empty array. A null element throws ArgumentNullException
			// from the single-item conversion.
			if(customAttributeObjects == null) throw new ArgumentNullException("customAttributeObjects");
			var arr = new CustomAttribute[customAttributeObjects.Length];

			for(int i=0; i<customAttributeObjects.Length; i++)
				arr[i]=CustomAttributeObjectToCustomAttribute(customAttributeObjects[i]);

            return arr;
		}

		internal CustomAttribute CustomAttributeObjectToCustomAttribute(Rallatro.Models.CustomAttribute customAttributeObject)
		{
			if(customAttributeObject == null) throw new ArgumentNullException("customAttributeObject");
			return new CustomAttribute(customAttributeObject, Server);
		}

        /// <summary>
        /// For a deletion the entity payload is not read, and the arguments carry only the id and a
        /// null attribute.
        /// </summary>
        private EntityChangedEventArgs<CustomAttribute> OnCustomAttributeChanged(Interop.EntityChangedNotifyParameters notifyData)
        {
            if (notifyData.Operation == Common.EntityOperationType.Deleted)
                return EntityChangedEventArgs.Create<CustomAttribute>(notifyData.Operation, notifyData.EntityId, null);
            // Other operations deserialize the payload and pass it through the validating
            // constructor, which throws on an invalid title, code or comment length.
            var customAttribute = new CustomAttribute(notifyData.Entity.Deserialize<Models.CustomAttribute>(), Server);
            return EntityChangedEventArgs.Create(notifyData.Operation, notifyData.EntityId, customAttribute);
        }
    }
}
