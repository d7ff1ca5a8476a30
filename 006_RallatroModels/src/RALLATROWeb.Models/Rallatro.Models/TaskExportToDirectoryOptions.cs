/*
 * Settings for saving task output to a directory: an on/off switch, the path and an overwrite
 * flag.
 */
namespace Rallatro.Models
{
    public class TaskExportToDirectoryOptions
    {
        public bool Enabled { get; set; }
        public string Directory { get; set; }
        public bool OverwriteExisting { get; set; }
    }
}
