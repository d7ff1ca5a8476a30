using System;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Запись каталога
    /// </summary>
    public class CatalogRecord
    {
        /// <summary>
        /// Тип архива
        /// </summary>
        public Rallatro.Data.DeviceDataType Type;

        /// <summary>
        /// Дата записи в памяти счетчика
        /// </summary>
        public DateTime Date;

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
    }
}
