using Rallatro.Diag;
using Rallatro.Models;

namespace Rallatro.Administration
{
	/// <summary>
	/// Параметры оповещения заданного типа.
	/// </summary>
	public class NotificationTypeParameters
	{
		/// <summary>
		/// Every property reads and writes this model directly. EditOwnNotificationSettingsAsync
		/// sends it as is, so changes made here are what reach the server.
		/// </summary>
		internal readonly NotificationTypeModel Model;

		/// <summary>
		/// Создает новый экземпляр объекта <see cref="NotificationTypeParameters"/>.
		/// </summary>
		public NotificationTypeParameters()
		{
			Model = new NotificationTypeModel();
		}

		/// <summary>
		/// The model is wrapped without copying, so setters change the caller's model.
		/// </summary>
		internal NotificationTypeParameters(NotificationTypeModel model)
		{
			Model = model;
		}

		/// <summary>
		/// Тип оповещения.
		/// </summary>
		public NotificationType Type
		{
			get { return Model.Type; }
			set { Model.Type = value; }
		}

		/// <summary>
		/// Способ оповещения.
		/// </summary>
		public NotificationMethod Method
		{
			get { return Model.Method; }
			set { Model.Method = value; }
		}

		/// <summary>
		/// Типы нештатных ситуаций.
		/// </summary>
		public IncidentType[] IncidentTypes
		{
			get { return Model.IncidentTypes; }
			set { Model.IncidentTypes = value; }
		}

		/// <summary>
		/// Типы работ.
		/// </summary>
		public int[] JobTypes
		{
			// JobTypes is stored in the model's NodeJobTypes field.
			get { return Model.NodeJobTypes; }
			set { Model.NodeJobTypes = value; }
		}

		/// <summary>
		/// Идентификаторы объектов учета.
		/// </summary>
		public int[] NodeIds
		{
			get { return Model.Nodes; }
			set { Model.Nodes = value; }
		}
	}
}
