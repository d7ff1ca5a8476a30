using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Менеджер оборудования сервера.
    /// </summary>
    public interface IEquipmentManager
    {
        /// <summary>
        /// Получает оборудование по идентификатору.
        /// </summary>
        Task<IEquipment> GetByIdAsync(int id);

        /// <summary>
        /// Получает оборудование по идентификатору с указанной дополнительной информацией.
        /// </summary>
        Task<IEquipment> GetByIdAsync(int id, EquipmentInfo info);

        /// <summary>
        /// Получает список оборудования.
        /// </summary>
        Task<IEquipment[]> GetListAsync();
    }
}
