using System.Threading.Tasks;

namespace Rallatro.Communal
{
    /// <summary>
    /// Менеджер помещений сервера.
    /// </summary>
    public interface IRoomManager
    {
        /// <summary>
        /// Получает помещение по идентификатору.
        /// </summary>
        Task<IRoom> GetByIdAsync(int id);

        /// <summary>
        /// Получает помещение по идентификатору с указанной дополнительной информацией.
        /// </summary>
        Task<IRoom> GetByIdAsync(int id, RoomInfoFlags flags);
    }
}
