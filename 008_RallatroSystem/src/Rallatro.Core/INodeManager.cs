using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Менеджер объектов учета сервера.
    /// </summary>
    public interface INodeManager
    {
        /// <summary>
        /// Получает объект учета по идентификатору.
        /// </summary>
        Task<INode> GetByIdAsync(int id);
    }
}
