using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры хранения данных (число хранимых часов, дней, месяцев и этапов расчета текущих данных).
    /// </summary>
    public class SystemParametersStorageDataTime
    {
        internal Models.SystemParametersStorageDataTime Model { get; private set; }

        /// <summary>
        /// Происходит при изменении параметров.
        /// </summary>
        public event EventHandler Modified;

        internal SystemParametersStorageDataTime(Models.SystemParametersStorageDataTime model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Инициализирует параметры хранения со значениями по умолчанию.
        /// </summary>
        public SystemParametersStorageDataTime()
        {
            Model = new Models.SystemParametersStorageDataTime();
        }

        /// <summary>
        /// Кол-во хранимых этапов расчета для текущих данных
        /// </summary>
        public short Current
        {
            get => Model.Current;
            set { Model.Current = value; OnModified(); }
        }

        /// <summary>
        /// Кол-во хранимых месяцев
        /// </summary>
        public byte Month
        {
            get => Model.Month;
            set { Model.Month = value; OnModified(); }
        }

        /// <summary>
        /// Кол-во хранимых дней
        /// </summary>
        public byte Day
        {
            get => Model.Day;
            set { Model.Day = value; OnModified(); }
        }

        /// <summary>
        /// Кол-во хранимых часов
        /// </summary>
        public byte Hour
        {
            get => Model.Hour;
            set { Model.Hour = value; OnModified(); }
        }

        private void OnModified()
        {
            Modified?.Invoke(this, EventArgs.Empty);
        }
    }
}
