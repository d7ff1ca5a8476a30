using System;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// One catalog entry: a root record plus the records listed under it.
    /// </summary>
    public class CatalogElement
    {
        public CatalogRootRecord RootRecord { get; set; }

        /// <summary>
        /// A public field, not a property, so it can be null if the producer never sets it.
        /// </summary>
        public CatalogRecord[] Records;
    }

    /// <summary>
    /// Запись из корневого каталога
    /// </summary>
    public class CatalogRootRecord
    {
        #region Поля
        /// <summary>
        /// Номер счетчика
        /// </summary>
        public string CounterNumber { get; set; }

        /// <summary>
        /// Конфигурация счетчика
        /// </summary>
        public byte CounterConfiguration;

        /// <summary>
        /// Дата и время записи в удаленном устройстве структуры
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Начальный адрес записи в памяти счетчика.
        /// </summary>
        public short DataStartAddress;

        /// <summary>
        /// Конечный адрес записи в памяти счетчика
        /// </summary>
        public short DataEndAddress;

        /// <summary>
        /// Начальный сегмент записи в памяти счетчика 
        /// </summary>
        public byte DataStartSegmentNumber;
        #endregion
    }
}
