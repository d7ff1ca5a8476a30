using Rallatro.Core;

namespace Rallatro.Interop
{
    /// <summary>
    /// Модель оборудования.
    /// </summary>
    public class EquipmentModelView : IUniqueObject
    {
        /// <summary>
        /// Код.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Наименование.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Системное ли оборудование.
        /// </summary>
        public bool IsSystem { get; set; }

        /// <summary>
        /// Управляющее ли оборудование.
        /// </summary>
        public bool IsGauge { get; set; }

        /// <summary>
        /// Коммуникационное ли оборудование.
        /// </summary>
        public bool IsCommunicationDevice { get; set; }

        /// <summary>
        /// Регулировочное ли оборудование.
        /// </summary>
        public bool IsRegulator { get; set; }

        /// <summary>
        /// Сигнализирующее ли оборудование.
        /// </summary>
        public bool IsSignaling { get; set; }

        /// <summary>
        /// ДЦТ ли.
        /// </summary>
        public bool IsDct { get; set; }

        /// <summary>
        /// Интервал между обязательными калибровками, лет.
        /// 
        /// Например, для СПТВ - 6 или 8 лет в зависимости от модели.
        /// </summary>
        public int CalibrationInterval { get; set; }

        /// <summary>
        /// Количество сухих контактоорв устройства сбора данных.
        /// </summary>
        public int DryContactCount { get; set; }

        /// <summary>
        /// Признак поддержки GPRS устройством сбора данных.
        /// </summary>
        public bool SupportsGprs { get; set; }

        /// <summary>
        /// Признак поддержки устройством сбора данных дозвона.
        /// </summary>
        public bool SupportsCall { get; set; }

        /// <summary>
        /// Признак поддержки драйвера.
        /// </summary>
        public bool HasDriverInterface { get; set; }
    }
}
