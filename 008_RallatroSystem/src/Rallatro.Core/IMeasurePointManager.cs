using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Менеджер точек учета сервера.
    /// </summary>
    public interface IMeasurePointManager
    {
        /// <summary>
        /// Получает точку учета по идентификатору.
        /// </summary>
        Task<IMeasurePoint> GetByIdAsync(int id);

        /// <summary>
        /// Получает точку учета по идентификатору с указанной дополнительной информацией.
        /// </summary>
        Task<IMeasurePoint> GetByIdAsync(int measurePointId, MeasurePointInfoFlags flags);

        /// <summary>
        /// Получает список точек учета.
        /// </summary>
        Task<IMeasurePoint[]> GetListAsync();

        /// <summary>
        /// Получает список точек учета указанного типа.
        /// </summary>
        Task<IMeasurePoint[]> GetListAsync(MeasurePointType type, MeasurePointInfoFlags flags);
    }
}
