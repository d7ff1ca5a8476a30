using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    /// <summary>
    /// Запрос на установку параметров опроса по расписанию.
    /// </summary>
    public class SetMeasurePointAutoPollRequest
    {
        /// <summary>
        /// Расписания опроса.
        /// </summary>
        [Required]
        public AutoPollParameters[] Schedules { get; set; }

        /// <summary>
        /// Запасной опрос.
        /// </summary>
        public BackupPollSettings Backup { get; set; }
    }
}
