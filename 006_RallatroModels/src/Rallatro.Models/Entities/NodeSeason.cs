using System;
using Rallatro.Core;

namespace Rallatro.Models
{
	/// <summary>
	/// Границы отопительного и неотопительного сезона
	/// </summary>
    public class NodeSeason
    {
        public DateTime StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Показывает, отопительный сезон или не отопительный
        /// </summary>
        public bool IsHeatingSeason
        {
            get;
            set;
        }

        /// <summary>
        /// Тип сезона отопительный или не отопительный
        /// </summary>
        public Season Season
        {
            get
            {
                // Derived only from IsHeatingSeason: true maps to Winter and false to Summer.
                // There is no setter.
                return IsHeatingSeason ? Season.Winter : Season.Summer;
            }
        }
    }
}
