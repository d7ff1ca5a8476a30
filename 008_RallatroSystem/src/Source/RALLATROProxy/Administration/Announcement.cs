using System;

using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;

namespace Rallatro.Administration
{
	/// <summary>
	/// Представляет объявление.
	/// </summary>
	public class Announcement : EditableRecord
	{
		private string message;
		private DateTime? expiredDate;
		private AccountCollection accounts;

		/// <summary>
		/// Создает новый экземпляр объекта <see cref="Announcement"/>.
		/// </summary>
		/// <param name="message">Текст объявления.</param>
		/// <param name="expiredDate">Срок действия объявления. Если равно null, то срок действия не ограничен.</param>
		/// <param name="server">Объект сервера, к которому относится данный счетчик.</param>
		internal Announcement(string message, DateTime? expiredDate, RallatroServer server)
			: base(server)
		{
			// A new record goes through the property setters, so a null message throws.
			// SetModified marks the record as needing a save.
			this.Message = message;
			this.ExpiredDate = expiredDate;
			this.accounts = new AccountCollection(server);
			this.SetModified();
		}

		/// <summary>
		/// Создает новый экземпляр объекта <see cref="Announcement"/>.
		/// </summary>
		/// <param name="id">Идентификатор объявления.</param>
		/// <param name="message">Текст объявления.</param>
		/// <param name="dateTime">Дата и время регистрации объявления.</param>
		/// <param name="expiredDate">Срок действия объявления. Если равно null, то срок действия не ограничен.</param>
		/// <param name="server">Объект сервера, к которому относится данный счетчик.</param>
		internal Announcement(int id, string message, DateTime dateTime, DateTime? expiredDate, RallatroServer server)
			: base(id, server)
		{
			// Fields are written directly, so a record loaded from the server is not marked
			// modified. A null message is not rejected here.
			this.message = message;
			this.DateTime = dateTime;
			this.expiredDate = expiredDate;
			this.accounts = new AccountCollection(server);
		}

		/// <summary>
		/// Возвращает дату и время регистрации объявления.
		/// </summary>
		public DateTime DateTime { get; protected set; }

		/// <summary>
		/// Возвращает текст объявления.
		/// </summary>
		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				message = value;
				SetModified();
			}
		}

		/// <summary>
		/// Возвращает или задает срок действия объявления. Если равно null, то срок действия не ограничен.
		/// </summary>
		public DateTime? ExpiredDate
		{
			get
			{
				return expiredDate;
			}
			set
			{
				EnsureNotDeleted();
				expiredDate = value;
				SetModified();
			}
		}

		/// <summary>
		/// Список учетных записей, имеющих доступ к данному объявлению.
		/// </summary>
		public AccountCollection Accounts
		{
			get
			{
				return accounts;
			}
			internal set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));

				accounts = value;
				// Setting this records that the account list is loaded. The parameterless Refresh
				// uses that to request it again.
				AvailableInfo |= AnnouncementInfoFlags.Accounts;
			}
		}

		/// <summary>
		/// Флаги, указывающие, какие данные запрашивались при создании объекта путем запроса к серверу и какие данные доступны для получения.
		/// </summary>
		public AnnouncementInfoFlags AvailableInfo { get; private set; }

		/// <summary>
		/// Сохраняет информацию об объявлении в базе данных.
		/// </summary>
		protected override System.Threading.Tasks.Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			EditAnnouncementParameters param = new EditAnnouncementParameters
			{
				Announcement = new Rallatro.Models.Notification
				{
					DateTime = this.DateTime,
					ExpiredDate = this.ExpiredDate,
					Message = this.Message,
					Type = NotificationType.Announcement,
					Importance = Importance.Info,
				}
			};

			// AccountIds is filled only when the collection changed. Otherwise it stays unset in
			// the request.
			if (Accounts.IsModified)
			{
				System.Collections.Generic.List<int> idList = new System.Collections.Generic.List<int>();
				foreach (var acc in Accounts)
				{
					idList.Add(acc.Id);
				}
				param.AccountIds = idList.ToArray();
			}

			var client = new AnnouncementsClient(this.Client);

			// IsNewRecord alone decides between create and update.
			if (!this.IsNewRecord)
				return client.UpdateAnnouncementAsync(Id, param);
			else
				return client.CreateAnnouncementAsync(param);
		}

		/// <summary>
		/// Обновляет идентификатор сохраненного объекта, дату и время последнего сохранения и т.д.
		/// </summary>
		/// <param name="responseParam">Данные ответа сервера.</param>
		protected internal override void ProcessSaveResponseData(BaseSaveResponseParameters responseParam)
		{
			if (IsNewRecord)
			{
				// Only a new record takes its registration time from the server. Value throws if
				// the response has no DateTime.
				this.DateTime = responseParam.DateTime.Value;
			}
		}

		/// <summary>
		/// Удаляет объявление с сервера.
		/// </summary>
		/// <param name="force">Не используется.</param>
		protected override System.Threading.Tasks.Task DeleteCore(bool force)
		{
			// The force argument is ignored.
			return Client.DeleteAnnouncement(this.Id);
		}

		/// <summary>
		/// Обновляет информацию об объявлении.
		/// </summary>
		public void Refresh()
		{
			// Requests only the data that was loaded before, as recorded in AvailableInfo.
			Refresh(AvailableInfo);
		}

		/// <summary>
		/// Обновляет информацию об объявлении.
		/// </summary>
		/// <param name="flags">Флаги, указывающие, какие данные необходимо запросить.</param>
		public void Refresh(AnnouncementInfoFlags flags)
		{
			EnsureNotDeleted();
			EnsureCreated();
			// This blocks the calling thread until GetById returns.
			var announcement = this.Server.Announcements.GetById(this.Id, flags);
			if (announcement == null)
				throw new InvalidOperationException("Объявление удалено или больше недоступно для данной учетной записи.");

			this.DateTime = announcement.DateTime;
			this.expiredDate = announcement.expiredDate;
			this.Message = announcement.Message;

			// Without the Accounts flag, the current collection, including unsaved changes, is
			// kept.
			if (flags.HasFlag(AnnouncementInfoFlags.Accounts))
				this.accounts = announcement.accounts;
		}
	}
}
