using System;
using System.Collections.Generic;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Запись архива: дата и значения параметров.
    /// </summary>
    public class ArchiveDataRecord
    {
        /// <summary>
        /// Дата записи.
        /// </summary>
        public DateTime DateTime;

        /// <summary>
        /// Значения параметров.
        /// </summary>
        public List<double?> Params;
    }
}
