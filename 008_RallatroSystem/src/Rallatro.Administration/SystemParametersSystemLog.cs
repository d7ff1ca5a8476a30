using System;
using Rallatro.Logging;

namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры системного журнала событий.
    /// </summary>
    public class SystemParametersSystemLog
    {
        internal Models.SystemParametersSystemLog Model { get; private set; }

        /// <summary>
        /// Происходит при изменении параметров.
        /// </summary>
        public event EventHandler Modified;

        internal SystemParametersSystemLog(Models.SystemParametersSystemLog model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Идентификаторы событий, которые не требуется записывать в журнал
        /// </summary>
        public SystemLogEventId[] DisabledEvents
        {
            get => Model.DisabledEvents;
            set
            {
                Model.DisabledEvents = value;
                Modified?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
