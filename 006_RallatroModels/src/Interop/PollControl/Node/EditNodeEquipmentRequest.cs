using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Запрос сохранения списка оборудования, привязанного к узлу учета  
    /// </summary>
    public class EditNodeEquipmentRequest
    {
        /// <summary>
        /// Список кодов оборудования.
        /// </summary>
        public Int32[] Equipment { get; set; }
    }
}
