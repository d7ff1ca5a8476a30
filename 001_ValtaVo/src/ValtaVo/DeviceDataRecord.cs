using System;
using System.Collections.Generic;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Запись данных прибора: дата и значения по кодам ячеек.
    /// </summary>
    internal class DeviceDataRecord
    {
        /// <summary>
        /// Дата записи.
        /// </summary>
        internal DateTime DateTime;

        /// <summary>
        /// Значения по кодам ячеек прибора.
        /// </summary>
        internal Dictionary<string, double?> Values = new Dictionary<string, double?>();
    }
}
