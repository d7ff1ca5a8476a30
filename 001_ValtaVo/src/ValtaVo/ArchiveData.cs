using System;
using System.Collections.Generic;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Данные архива для импорта: записи и системные имена параметров.
    /// </summary>
    public class ArchiveData
    {
        /// <summary>
        /// Записи архива.
        /// </summary>
        public ArchiveDataRecord[] Data;

        /// <summary>
        /// Системные имена параметров (по порядку значений записи).
        /// </summary>
        public string[] paramNames;
    }
}
