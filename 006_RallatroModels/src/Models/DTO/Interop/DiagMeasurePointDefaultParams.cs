using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// One entry per system. Heat, hot water, gas and control use the multi-season parameter type.
    /// Cold water, steam, electricity and sewage use the season-less one. Any entry stays null
    /// unless set.
    /// </summary>
    public class DiagMeasurePointDefaultParams
    {
        /// <summary>
        /// Диагностика теплопотребления
        /// </summary>
        public Rallatro.Models.MultiSeasonSystemDiagParameters Heat { get;  set; }

        /// <summary>
        /// Диагностика горячего водоснабжения
        /// </summary>
        public Rallatro.Models.MultiSeasonSystemDiagParameters HotWater { get;  set; }

        /// <summary>
        /// Диагностика холодного водоснабжения
        /// </summary>
        public Rallatro.Models.SeasonLessSystemDiagParameters ColdWater { get;  set; }

        /// <summary>
        /// Диагностика пара
        /// </summary>
        public Rallatro.Models.SeasonLessSystemDiagParameters Steam { get;  set; }

        /// <summary>
        /// Диагностика системы газоснабжения
        /// </summary>
        public Rallatro.Models.MultiSeasonSystemDiagParameters Gas { get;  set; }

        /// <summary>
        /// Диагностика электроснабжения
        /// </summary>
        public Rallatro.Models.SeasonLessSystemDiagParameters Electricity { get;  set; }

        /// <summary>
        /// Диагностика системы водоотведения
        /// </summary>
        public Rallatro.Models.SeasonLessSystemDiagParameters Sewage { get;  set; }

        /// <summary>
        /// Диагностика системы регулирования
        /// </summary>
        public Rallatro.Models.MultiSeasonSystemDiagParameters Control { get; set; }

    }
}
