using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Data;
using Rallatro.Interop;

namespace Rallatro.Http
{
    /// <summary>
    /// RestClient requests for announcements (operational messages).
    /// </summary>
    public static class AnnouncementExtensions
    {
        /// <summary>
        /// Выполняет асинхронный запрос на возврат оперативных сообщений (объявлений), для указанного аккаунта.
        /// </summary>
        /// <param name="id">Идентификатор сообщения.</param>
        /// <param name="getAccounts">Получать ли идентификаторы аккаунтов - получателей сообщения.</param>
        public static Task<AnnouncementGetResponseParameters> GetAnnouncement(this RestClient client, EntityIdentifier id, bool getAccounts)
        {
            // The id is placed in the route through its string form.
            var route = ApiRouteBuilder.CreateDefault(
                    $"Announcements/{id}")
                .AddParameter("getAccounts", getAccounts);

            return client.GetAsync<AnnouncementGetResponseParameters>(route.ToString());
        }

		public static Task<Models.Notification[]> GetAnnouncements(this RestClient client)
		{
			var route = ApiRouteBuilder.CreateDefault("Announcements");
			return client.GetAsync<Models.Notification[]>(route.ToString());
		}

		/// <summary>
		/// Passes false as the third argument, the slot that DivisionExtensions uses for its force
		/// flag.
		/// </summary>
		public static Task DeleteAnnouncement(this RestClient client, int id)
			=> client.DeleteByIdAsync("Announcements", id, false);
	}
}
