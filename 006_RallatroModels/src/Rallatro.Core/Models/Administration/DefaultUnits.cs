using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using System.Collections.Generic;

namespace Rallatro.Models
{
    /// <summary>
    /// Единицы измерения по умолчанию для системы учета
    /// </summary>
    [DocIgnore]
    public class DisplaySupplySystemTypeUnits
    {
        /// <summary>
        /// Единицы измерения по умолчанию для категории параметров 
        /// </summary>
        public Dictionary<DataParameterCategory, Unit> DataParameterUnits { get; set; }
    }

    /// <summary>
    /// Единицы измерения по умолчанию для отчетных систем.
    /// </summary>
    /// <remarks>
    /// Отображается в интерфейсе пользователя при работе в режиме таблицы.
    /// </remarks>
    [DocIgnore]
    public class SupplySystemsDefaultDisplayUnits
    {
        /// <summary>
        /// Единицы измерения по умолчанию для категории параметров
        /// </summary>
        public Dictionary<SystemType, DisplaySupplySystemTypeUnits> SystemsDefaultDisplayUnits;
    }

}
