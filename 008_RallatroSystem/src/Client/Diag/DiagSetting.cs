using System;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет параметры диагностики для некоторого типа нештатной ситуации.
    /// </summary>
    public class DiagSetting
    {
        /// <summary>
        /// The incident type is fixed at construction and has no setter.
        /// </summary>
        private IncidentType incidentType;
        private bool isEnabled;
        private float value1;
        private float value2;

        /// <summary>
        /// Set only by the public setters; the constructors write the fields directly, so a new
        /// instance starts unmodified.
        /// </summary>
        internal bool IsModified { get; private set; }

        /// <summary>
        /// Получает тип нештатной ситуации.
        /// </summary>
        public IncidentType IncidentType
        {
            get { return incidentType; }
        }

        /// <summary>
        /// Получает или задает значение, показывающее, включена ли диагностика для заданного типа нештатной ситуации.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает значение параметра диагностики #1.
        /// </summary>
        public float Value1
        {
            get { return value1; }
            set
            {
                // Stored without range or NaN checks.
                value1 = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает значение параметра диагностики #2.
        /// </summary>
        public float Value2
        {
            get { return value2; }
            set
            {
                value2 = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DiagSetting"/>, используя заданный тип нештатной ситуации.
        /// </summary>
        /// <param name="incidentType">Тип нештатной ситуации.</param>
        /// <exception cref="ArgumentException"><paramref name="incidentType"/> указывает некорректное значение.</exception>
        public DiagSetting(IncidentType incidentType)
        {
            // Если incidentType имеет значение None или задано некорректное, генерируем исключение.
            if (incidentType <= IncidentType.None || !Enum.IsDefined(typeof(IncidentType), incidentType))
                throw new ArgumentException("Тип нештатной ситуации задан неверно.", nameof(incidentType));

            // Reached only for a defined value other than None, so IncidentType is always a valid
            // non-None member.
            this.incidentType = incidentType;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DiagSetting"/>, используя заданные параметры диагностики.
        /// </summary>
        /// <param name="incidentType">Тип нештатной ситуации.</param>
        /// <param name="isEnabled">Значение, указывающее, включена ли диагностика для заданного типа нештатной ситуации.</param>
        /// <param name="value1">Значение параметра диагностики #1.</param>
        /// <param name="value2">Значение параметра диагностики #2.</param>
        /// <exception cref="ArgumentException"><paramref name="incidentType"/> указывает некорректное значение.</exception>
        public DiagSetting(IncidentType incidentType, bool isEnabled, float value1, float value2)
            : this(incidentType)
        {
            // Fields are assigned directly, not through the properties, so IsModified stays false
            // after construction; incidentType was already checked by the chained constructor.
            this.isEnabled = isEnabled;
            this.value1 = value1;
            this.value2 = value2;
        }

        /// <summary>
        /// Clears the modified mark; only a later property assignment sets it again.
        /// </summary>
        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
