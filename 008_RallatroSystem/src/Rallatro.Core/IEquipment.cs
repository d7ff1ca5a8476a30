using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Оборудование объекта учета.
    /// </summary>
    public interface IEquipment
    {
        /// <summary>
        /// Идентификатор оборудования.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Данные оборудования.
        /// </summary>
        IEquipmentData Data { get; }

        /// <summary>
        /// Получает точки учета, связанные с оборудованием.
        /// </summary>
        Task<IMeasurePoint[]> GetRelatedMeasurePointsAsync();

        /// <summary>
        /// Получает точки учета, связанные с оборудованием, с указанной дополнительной информацией.
        /// </summary>
        Task<IMeasurePoint[]> GetRelatedMeasurePointsAsync(MeasurePointInfoFlags measurePointFlags);
    }
}
