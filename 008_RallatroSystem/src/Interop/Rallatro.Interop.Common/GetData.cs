using Rallatro.Serialization;

namespace Rallatro.Interop
{
    #region AccountGroupMembership

    /// <summary>
    /// Представляет накладку, описывающую отношение группы пользователей к пользователю. 
    /// </summary>
    [RallatroSerializable()]
    public class AccountGroupMembershipObject
    {
        /// <summary>
        /// Получает или задает идентификатор пользователя.
        /// </summary>
        public int AccountId { get; set; }
        /// <summary>
        /// Получает или задает идентификатор группы пользователей.
        /// </summary>
        public int AccountGroupId { get; set; }
    }

    #endregion AccountGroupMembership


    #region Announcement

    /// <summary>
    /// Определяет параметры запроса к серверу для получения объявления.
    /// </summary>
    [RallatroSerializable()]
    public class AnnouncementGetRequestParameters
    {
        /// <summary>
        /// Получает или задает идентификатор объявления.
        /// </summary>
        public int Id;
        /// <summary>
        /// Получает или задает, нужно ли получить получателей объявления.
        /// </summary>
        public bool GetAccounts;
    }

    /// <summary>
    /// Определяет параметры ответа сервера на запрос объявления.
    /// </summary>
    [RallatroSerializable()]
    public class AnnouncementGetResponseParameters
    {
        /// <summary>
        /// Объявление.
        /// </summary>
        public NotificationObject Announcement;
        /// <summary>
        /// Пользователи, для которых предназначено объявление.
        /// </summary>
        public AccountBaseObject[] Accounts;
    }

    #endregion Announcement


}
