using System.Collections.ObjectModel;
using Rallatro.Administration;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Serialization;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет порт УСПД.
    /// </summary>
    public class ControllerPort
    {
        /// <summary>
        /// Null until the constructor runs. After that it always holds a wrapper, because the
        /// constructor is the only place that assigns it.
        /// </summary>
        private ReadOnlyCollection<ControllerPortSettings> settings = null;

        /// <summary>
        /// Возвращает идентификатор порта УСПД.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Возвращает наименование порта УСПД.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Возвращает коллекцию параметров порта УСПД.
        /// </summary>
        public ReadOnlyCollection<ControllerPortSettings> Settings
        {
            get
            {
                return settings;
            }
        }

        internal ControllerPort(int id, string title, ControllerPortSettings[] settings)
        {
            Id = id;
            Title = title;
            // ReadOnlyCollection wraps the passed array without copying it. Changes made through
            // the creator's reference to that array therefore show through Settings. A null array
            // throws ArgumentNullException here.
            this.settings = new ReadOnlyCollection<ControllerPortSettings>(settings);
        }

        /// <summary>
        /// Возвращает наименование порта УСПД.
        /// </summary>
        public override string ToString()
        {
            // Returns Title as the display text. This is null if the port was built with a null
            // title.
            return Title;
        }
    }

    /// <summary>
    /// Представляет параметры порта УСПД.
    /// </summary>
    public class ControllerPortSettings
    {
        /// <summary>
        /// Возвращает идентификатор параметра порта УСПД.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Возвращает наименование параметра порта УСПД.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Neither value is validated. Id and Title are fixed once this constructor runs.
        /// </summary>
        internal ControllerPortSettings(int id, string title)
        {
            Id = id;
            Title = title;
        }

        /// <summary>
        /// Возвращает наименование параметра порта УСПД.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
