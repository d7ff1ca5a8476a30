namespace Rallatro.Core
{
    using Data;

    /// <summary>
    /// Представляет договорное потребление по месяцам года для одного параметра.
    /// </summary>
    public sealed class ContractConsumption
    {
        /// <summary>
        /// Twelve slots, where index 0 is January and 11 is December. Null means no value for that
        /// month. SetValue(3, x) writes index 2, the same slot Mar uses.
        /// </summary>
        private float?[] valueArray = new float?[12];

        #region Properties

        /// <summary>
        /// Возвращает или задает параметр данных, с которым связано договорное потребление.
        /// </summary>
        public DataParameter ContractDataParameter { get; set; } = DataParameter.None;

        /// <summary>
        /// Возвращает или задает год.
        /// </summary>
        public int Year { get; set; } = 0;

        /// <summary>
        /// Возвращает или задает договорное потребление за январь.
        /// </summary>
        public float? Jan
        {
            get
            {
                return this.valueArray[0];
            }
            set
            {
                // Every month setter marks the object modified, even when the new value equals the
                // old one.
                this.valueArray[0] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за февраль.
        /// </summary>
        public float? Feb
        {
            get
            {
                return this.valueArray[1];
            }
            set
            {
                this.valueArray[1] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за март.
        /// </summary>
        public float? Mar
        {
            get
            {
                return this.valueArray[2];
            }
            set
            {
                this.valueArray[2] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за апрель.
        /// </summary>
        public float? Apr
        {
            get
            {
                return this.valueArray[3];
            }
            set
            {
                this.valueArray[3] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за май.
        /// </summary>
        public float? May
        {
            get
            {
                return this.valueArray[4];
            }
            set
            {
                this.valueArray[4] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за июнь.
        /// </summary>
        public float? Jun
        {
            get
            {
                return this.valueArray[5];
            }
            set
            {
                this.valueArray[5] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за июль.
        /// </summary>
        public float? Jul
        {
            get
            {
                return this.valueArray[6];
            }
            set
            {
                this.valueArray[6] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за август.
        /// </summary>
        public float? Aug
        {
            get
            {
                return this.valueArray[7];
            }
            set
            {
                this.valueArray[7] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за сентябрь.
        /// </summary>
        public float? Sep
        {
            get
            {
                return this.valueArray[8];
            }
            set
            {
                this.valueArray[8] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за октябрь.
        /// </summary>
        public float? Oct
        {
            get
            {
                return this.valueArray[9];
            }
            set
            {
                this.valueArray[9] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за ноябрь.
        /// </summary>
        public float? Nov
        {
            get
            {
                return this.valueArray[10];
            }
            set
            {
                this.valueArray[10] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает договорное потребление за декабрь.
        /// </summary>
        public float? Dec
        {
            get
            {
                return this.valueArray[11];
            }
            set
            {
                this.valueArray[11] = value;
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Возвращает значение, указывающее, было ли изменено договорное потребление после последнего сохранения.
        /// </summary>
        public bool IsModified { get; private set; } = false;

        #endregion

        /// <summary>
        /// Clears only the flag; the values stay. Year and ContractDataParameter never set the
        /// flag.
        /// </summary>
        internal void SetUnmodified()
        {
            this.IsModified = false;
        }

        /// <summary>
        /// Возвращает договорное потребление за указанный месяц. 
        /// </summary>
        /// <param name="month">
        /// Месяц (1 - январь, ..., 12 - декабрь).
        /// </param>
        public float? GetValue(int month)
        {
            // Valid months are 1 to 12. The check runs before indexing, so a bad month is reported
            // by name rather than as an array index error.
            if (month < 1 || month > 12)
            {
                throw new System.ArgumentOutOfRangeException(nameof(month), month, "Месяц задан неверно.");
            }

            // Converts the 1-based month to the 0-based slot, so 1 gives 0 and 12 gives 11.
            return this.valueArray[month - 1];
        }

        /// <summary>
        /// Задает договорное потребление за указанный месяц.
        /// </summary>
        /// <param name="month">
        /// Месяц (1 - январь, ..., 12 - декабрь).
        /// </param>
        /// <param name="value">
        /// Новое значение договорного потребления.
        /// </param>
        public void SetValue(int month, float? value)
        {
            if (month < 1 || month > 12)
            {
                throw new System.ArgumentOutOfRangeException(nameof(month), month, "Месяц задан неверно.");
            }

            // Writes the same slot as the named property, so SetValue(12, v) is the same as Dec =
            // v.
            this.valueArray[month - 1] = value;
            this.IsModified = true;
        }
    }
}
