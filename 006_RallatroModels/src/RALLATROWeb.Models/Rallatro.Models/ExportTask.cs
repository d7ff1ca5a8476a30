/*
 * Pairs a scheduled server task with the export settings it runs with.
 */
namespace Rallatro.Models
{
    public class ExportTask
    {
        public ServerTask Task { get; set; }

        public ExportTaskSettings Settings { get; set; }
    }
}
