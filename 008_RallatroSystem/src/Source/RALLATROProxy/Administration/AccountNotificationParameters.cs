using System.Collections;
using System.Collections.Generic;
using Rallatro.Diag;
using Rallatro.Models;

namespace Rallatro.Administration
{
	/// <summary>
	/// Предоставляет способ доступа к параметрам оповещения учетной записи.
	/// </summary>
	public class AccountNotificationParameters : IEnumerable<NotificationTypeParameters>
	{
		/// <summary>
		/// Keyed by notification type, so there is at most one parameter set per type.
		/// </summary>
		private Dictionary<NotificationType, NotificationTypeParameters> parameters =
			new Dictionary<NotificationType, NotificationTypeParameters>();

		/// <summary>
		/// Создает новый экземпляр объекта <see cref="AccountNotificationParameters"/>.
		/// </summary>
		/// <param name="list">
		/// Параметры.
		/// </param>
		/// <exception cref="System.ArgumentException"><paramref name="list"/> содержит недопустимые значения.</exception>
		public AccountNotificationParameters(NotificationTypeParameters[] list)
		{
			// If the same Type appears more than once, the later entry replaces the earlier one. A
			// null list throws.
			foreach (var param in list)
				parameters[param.Type] = param;
		}

		/// <summary>
		/// Возвращает итерирующий в цикле объект.
		/// </summary>
		public IEnumerator<NotificationTypeParameters> GetEnumerator()
		{
			// Values come out in Dictionary order, which is not guaranteed to match the order of
			// the constructor's list.
			return parameters.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return parameters.Values.GetEnumerator();
		}

		/// <summary>
		/// Удаляет все параметры.
		/// </summary>
		public void Clear()
		{
			parameters.Clear();
		}

		/// <summary>
		/// Возвращает параметры для заданного типа оповещения.
		/// </summary>
		/// <param name="type">Тип оповещения.</param>
		/// <returns>Параметры для заданного типа оповещения.</returns>
		public NotificationTypeParameters GetParameters(NotificationType type)
		{
			NotificationTypeParameters pars = null;

			// A missing type returns null, not defaults. Use GetDefaultNotificationParams to get a
			// fallback.
			if (!parameters.TryGetValue(type, out pars))
			{
				pars = null;
			}

			return pars;
		}

		/// <summary>
		/// Возвращает параметры по умолчанию для указанного типа оповещения.
		/// </summary>
		/// <param name="type">Тип оповещения.</param>
		/// <returns>Параметры по умолчанию для указанного типа оповещения.</returns>
		public static NotificationTypeParameters GetDefaultNotificationParams(NotificationType type)
		{
			var result = new NotificationTypeParameters() { Type = type, Method = NotificationMethod.None };

			// Method is combined as flags. Email is added on top of None for these two types.
			if (type == NotificationType.CompletedJobReceived || type == NotificationType.Incident)
				result.Method |= NotificationMethod.Email;

			// This is an assignment, not |=, so NodeJobAssigned ends up with Popup only.
			if (type == NotificationType.NodeJobAssigned)
				result.Method = NotificationMethod.Popup;

			return result;
		}
	}
}
