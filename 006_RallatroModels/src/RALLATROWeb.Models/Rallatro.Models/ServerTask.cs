using Rallatro.Common;
using Rallatro.Core;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Defines server task.
    /// </summary>
    [Table("Task")]
    public class ServerTask : IUniqueObject
    {
        /// <summary>
        /// Length limit for LastResultErrorMessage. The property itself carries no attribute
        /// applying it.
        /// </summary>
        public const int LastResultErrorMessageLength = 500;

        /// <summary>
        /// Gets or sets ID of the current <see cref="ServerTask"/>.
        /// </summary>
        public int Id { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Gets or sets <see cref="TaskType">Task type ID</see>.
        /// </summary>
        public TaskType Type { get; set; }

        /// <summary>
        /// Gets or sets period that is used to schedule the current <see cref="ServerTask"/>.
        /// </summary>
        public Schedule Schedule { get; set; }

        public DateTime? LastRunTime { get; set; }

        /// <summary>
        /// Gets or sets result of the task last execution or NULL if the task has not yet been executed.
        /// </summary>
        public bool? LastResult { get; set; }

        /// <summary>
        /// Gets or sets the error message of the latest task execution.
        /// </summary>
        public string LastResultErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the date of the task first scheduled execution.
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// Gets or sets XML-serialized object passed to runner (depending on task type).
        /// </summary>
        public string Settings { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether this task is currently running.
        /// </summary>
        public bool IsRunning { get; set; }

        public TaskPeriodSettings Period { get; set; }

        public ReportingTask ReportingTask { get; set; }

        /// <summary>
        /// Returns the string representation of the value of this instance.
        /// </summary>
        /// <returns>A string representation.</returns>
        public override string ToString()
        {
            // Title has no Required attribute or default, so this may return null.
            return Title;
        }

        public SignatureSettings Signature { get; set; }
    }
}
