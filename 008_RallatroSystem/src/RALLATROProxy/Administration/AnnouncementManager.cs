using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Interop;

namespace Rallatro.Administration
{
	/// <summary>
	/// Предоставляет методы для управления объявлениями.
	/// </summary>
	public class AnnouncementManager : ServerObject
	{
		internal AnnouncementManager(RallatroServer server) : base(server)
		{
		}

		/// <summary>
		/// Возвращает информацию о объявлении.
		/// </summary>
		/// <param name="id">Идентификатор объявления.</param>
		/// <param name="flags">Флаги, указывающие, какая информацию необходимо запросить.</param>
		/// <returns>Объект, содержащий информацию об объявлении.</returns>
		public Announcement GetById(int id, AnnouncementInfoFlags flags)
		{
			// Blocks the calling thread until the request finishes. The async path uses
			// ConfigureAwait(false), so its continuations do not need the caller's context.
			return GetByIdAsync(id, flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает информацию о объявлении.
		/// </summary>
		/// <param name="id">Идентификатор объявления.</param>
		/// <param name="flags">Флаги, указывающие, какая информацию необходимо запросить.</param>
		/// <returns>Объект, содержащий информацию об объявлении.</returns>
		public async Task<Announcement> GetByIdAsync(int id, AnnouncementInfoFlags flags)
		{
			// Only positive ids are accepted. Zero or a negative id is rejected before any request
			// is sent.
			if (id <= 0)
				throw new System.ArgumentException("Идентификатор объявления задан неверно.", nameof(id));

			var response = await Client.GetAnnouncement(id.ToId(), flags.HasFlag(AnnouncementInfoFlags.Accounts)).ConfigureAwait(false);

			Announcement p = null;
			// If the response has no announcement, the method returns null instead of throwing.
			// Refresh relies on this to detect an announcement that is gone or no longer visible.
			if (response.Announcement != null)
			{
				p = this.NotificationObjectToAnnouncement(response.Announcement);
				// Accounts are converted only when requested. Otherwise Accounts stays the empty
				// collection from the constructor, and AvailableInfo does not get the Accounts
				// flag.
				if (flags.HasFlag(AnnouncementInfoFlags.Accounts))
				{
					Rallatro.Administration.AccountBase[] accounts = Server.Accounts.AccountBaseObjectArrayToAccountBaseArray(response.Accounts);
					p.Accounts = new AccountCollection(this.Server, accounts);
				}
			}
			return p;
		}

		/// <summary>
		/// Возвращает список объявлений.
		/// </summary>
		public Announcement[] GetList()
		{
			return GetListAsync().GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает список объявлений.
		/// </summary>
		public async Task<Announcement[]> GetListAsync()
		{
			var response = await Client.GetAnnouncements().ConfigureAwait(false);
			return this.NotificationObjectArrayToAnnouncementArray(response);
		}

		/// <summary>
		/// Возвращает новое объявление.
		/// </summary>
		/// <param name="message">Текст объявления.</param>
		/// <param name="exparedDate">Срок действия объявления. Если равно null, то срок действия не ограничен.</param>
		/// <returns>Новое объявлениее.</returns>
		public Announcement NewAnnouncement(string message, System.DateTime? exparedDate)
		{
			return new Announcement(message, exparedDate, this.Server);
		}

		private Announcement[] NotificationObjectArrayToAnnouncementArray(Rallatro.Models.Notification[] notifications)
		{
			// The result keeps the input's order and length. A null array throws.
			Announcement[] result = new Announcement[notifications.Length];

			for (int i = 0; i < result.Length; i++)
				result[i] = NotificationObjectToAnnouncement(notifications[i]);

			return result;
		}

		private Announcement NotificationObjectToAnnouncement(Rallatro.Models.Notification notification)
		{
			return new Announcement(notification.Id, notification.Message, notification.DateTime, notification.ExpiredDate, Server);
		}
	}
}
