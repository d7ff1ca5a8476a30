using System;
using Rallatro.Common;

namespace Rallatro.Core
{
	/// <summary>
	/// Одиночный параметр для события NodeJobChanged.
	/// </summary>
	public class NodeJobChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Тип операции, по которой сработало событие.
		/// </summary>
		public EntityOperationType Operation { get; private set; }

		/// <summary>
		/// Идентификатор измененной работы для оборудования.
		/// </summary>
		public int NodeJobId { get; private set; }

		/// <summary>
		/// NodeJob is null for a Deleted operation. NodeJobId is always set, so handlers should key
		/// on it.
		/// </summary>
		internal NodeJobChangedEventArgs(EntityOperationType operation, int nodeJobId, Rallatro.Core.NodeJob nodeJob)
		{
			Operation = operation;
			NodeJob = nodeJob;
			NodeJobId = nodeJobId;
		}

		/// <summary>
		/// Объект работы для оборудования, сразу готовый к работе. Содержит клиент-серверную связь.
		/// </summary>
		public Core.NodeJob NodeJob { get; private set; }
	}
}
