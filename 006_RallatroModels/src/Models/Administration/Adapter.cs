using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Адаптер
    /// </summary>
    [DocIgnore]
    public class Adapter
    {
        /// <summary>
        /// Id адаптера
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Id модели оборудования
        /// </summary>
        public int EquipmentModelId { get; set; }
        /// <summary>
        /// Наименование адаптера
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Для работы с адаптером требуется указание адреса
        /// </summary>
        public bool IsAddressRequired { get; set; }

        /// <summary>
        /// Title has no initial value, so ToString returns null for an adapter whose Title was
        /// never set.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
