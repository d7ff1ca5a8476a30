/*
 * Turns server change notifications for tariff schedules into typed events. The manager's
 * constructor creates an EntityChangedEventHandler bound to the server and
 * EntityType.TariffSchedule, and passes it TariffScheduleChangedCallback, which converts each
 * notification into TariffScheduleChangedEventArgs. Subscriptions to TariffChanged go to that
 * handler.
 */
using System;
using Rallatro.Common;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization;
using Rallatro.Serialization.Extensions;

namespace Rallatro.Data
{
	public class TariffScheduleChangedEventArgs : EventArgs
	{
		public EntityOperationType Operation
		{
			get;
		}

		public int EntityId
		{
			get;
		}

		public TariffSchedule Schedule
		{
			get;
		}

		internal TariffScheduleChangedEventArgs( EntityOperationType operation, int entityId, TariffSchedule schedule )
		{
			Operation = operation;
			EntityId = entityId;
			Schedule = schedule;
		}
	}

	/// <summary>
	/// Предоставляет методы и события для получения объектов тарифного расписания и уведомления об их изменениях.
	/// </summary>
	public class TariffScheduleManager
	{
		#region Public events ..........................................................................................

		/// <summary>
		/// Событие, возникающее при изменении состояния тарифного расписания.
		/// </summary>
		public event EventHandler<TariffScheduleChangedEventArgs> TariffChanged
		{
			// Adding or removing a handler goes straight to the shared handler object, so the
			// event has no delegate field of its own.
			add => _tariffScheduleChanged.AddEventHandler( value );
			remove => _tariffScheduleChanged.RemoveEventHandler( value );
		}

		#endregion

		private readonly EntityChangedEventHandler<TariffScheduleChangedEventArgs> _tariffScheduleChanged;

		#region Constructors ...........................................................................................

		internal TariffScheduleManager( RallatroServer server )
		{
			_tariffScheduleChanged = new EntityChangedEventHandler<TariffScheduleChangedEventArgs>
			(
				server, EntityType.TariffSchedule, TariffScheduleChangedCallback,
				this
			);
		}

		private TariffScheduleChangedEventArgs TariffScheduleChangedCallback( EntityChangedNotifyParameters notifyData )
		{
			TariffSchedule schedule = null;
			// Deleted notifications are not deserialized, so Schedule stays null for them and
			// subscribers have only Operation and EntityId to identify the removed schedule.
			if( notifyData.Operation != EntityOperationType.Deleted )
			{
				schedule = notifyData.Entity.Deserialize<TariffSchedule>();
			}
			return new TariffScheduleChangedEventArgs( notifyData.Operation, notifyData.EntityId, schedule );
		}

		#endregion
	}
}
