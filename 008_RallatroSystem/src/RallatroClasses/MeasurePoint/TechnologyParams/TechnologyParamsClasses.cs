using Rallatro.Data;
using System;
using Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет расписание опроса для установки и получения опрашиваемых данных по энергоресурсам.
    /// </summary>
    public sealed class Schedule
    {
        /// <summary>
        /// Setters write into this model directly. A schedule built from a server model therefore
        /// changes that same object.
        /// </summary>
        internal Rallatro.Models.Schedule Model { get; private set; }

        /// <summary>
        /// Возвращает <c>true</c>, если какие-либо значения <see cref="Schedule"/> были изменены и отличаются
        /// от значений на сервере.
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Получает или задает признак включения опроса датчика по расписанию.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return Model.Enabled;
            }
            set
            {
                Model.Enabled = value;
                // IsModified is set on every assignment, even when the value is unchanged.
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает способ задания расписания.
        /// </summary>
        public FrequencyType FrequencyType
        {
            get
            {
                return Model.FreqType;
            }
            set
            {
                Model.FreqType = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает частоту или интервал опроса в соответствии с <see cref="FrequencyType"/>.
        /// </summary>
        public int FrequencyInterval
        {
            get
            {
                return Model.FreqInterval;
            }
            set
            {
                Model.FreqInterval = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает время, с которого можно начинать опрос датчика.
        /// </summary>
        public short StartTime
        {
            get
            {
                return Model.StartTime;
            }
            set
            {
                // Only negative values are rejected for the three times. The order of start and
                // end is not checked.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                Model.StartTime = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает интервал попыток опроса датчика.
        /// </summary>
        public short RetryInterval
        {
            get
            {
                return Model.RetryInterval;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                Model.RetryInterval = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает время окончания опроса датчика.
        /// </summary>
        public short EndTime
        {
            get
            {
                return Model.EndTime;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                Model.EndTime = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Wraps the server model without copying. IsModified starts false.
        /// </summary>
        internal Schedule(Rallatro.Models.Schedule schedule)
        {
            if (schedule == null)
                throw new ArgumentNullException("schedule");
            Model = schedule;
        }

        /// <summary>
        /// Инициализирует новый экземпляр параметров расписания со значениями по умолчанию.
        /// </summary>
        public Schedule()
        {
            // Times are minutes from midnight. For example, 30 is 00:30 and 1439 is 23·60 + 59,
            // that is, 23:59. A schedule made here also starts with IsModified false.
            Model = new Rallatro.Models.Schedule()
            {
                Enabled = true,
                FreqType = FrequencyType.EveryDay,
                FreqInterval = 1,
                StartTime = 30, // 00:30
                RetryInterval = 0,
                EndTime = 1439  // 23:59
            };
        }

        /// <summary>
        /// Called once the current values match the server.
        /// </summary>
        internal void SetUnmodified()
        {
            IsModified = false;
        }

        /// <summary>
        /// Возвращает строковое представление текущего параметра получения опрашиваемых данных датчика.
        /// </summary>
        /// <returns>Строковое представление текущего параметра получения опрашиваемых данных датчика.</returns>
        public override string ToString()
        {
            // Returns null if there is no model.
            return Model?.ToString();
        }

        /// <summary>
        /// Both obsolete members expose or wrap the same model object, with no copy.
        /// </summary>
        [Obsolete("Метод будет удалён в одном из ближайших обновлений.")]
        public static Schedule __FromModel(Rallatro.Models.Schedule schedule)
        {
            return new Schedule(schedule);
        }

        [Obsolete("Метод будет удалён в одном из ближайших обновлений.")]
        public Rallatro.Models.Schedule GetModel()
        {
            return Model;
        }
    }

    /// <summary>
    /// Задает параметры получения опрашиваемых данных с датчика (отправки запроса).
    /// </summary>
    public class ScheduleForcedPollOptions
    {
        /// <summary>
        /// Опрашивать только отсутствующие данные. По умолчанию - нет.
        /// </summary>
        public bool AbsentDataOnly { get; set; }

        /// <summary>
        /// Количество повторных попыток получения опрашиваемых данных с датчика.
        /// </summary>
        public Int32 RetryCount { get; set; }

        /// <summary>
        /// Интервал повторных попыток получения опрашиваемых данных с датчика. По умолчанию - <see cref="TimeSpan.Zero"/>.
        /// </summary>
        public TimeSpan RetryDelay { get; set; }
    }
}
