using Rallatro.Core;
using System;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет математическую формулу для расчета баланса.
    /// </summary>
    public class BalanceFormula
    {
        /// <summary>
        /// Указывает максимальную длину обозначения формулы для расчета баланса.
        /// </summary>
        public const int MaxNameLength = 10;

        /// <summary>
        /// Name and Expression change only through their setters, so each stored value has passed
        /// the checks below and marked the formula modified.
        /// </summary>
        private string name;
        private string expression;
        private Season _seasons;

        public bool IsModified { get; private set; }

        /// <summary>
        /// Получает или задает обозначение формулы.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                // Name must be non-null, non-empty and at most MaxNameLength characters: 10
                // characters is accepted, 11 throws.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException(nameof(value));

                if (value.Length > MaxNameLength)
                    throw new ArgumentException(string.Format("Длина обозначения не может превышать {0} символов.", MaxNameLength), nameof(value));

                name = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает выражение для формулы.
        /// </summary>
        public string Expression
        {
            get { return expression; }
            set
            {
                // Only null and empty are rejected; the expression text is not parsed or checked
                // here.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException(nameof(value));

                expression = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Получает или задает сезоны, в которые применяется формула.
        /// </summary>
        public Season Seasons
        {
            get { return _seasons; }
            set
            {
                // Any Season value is stored without a check; only the modified mark changes.
                _seasons = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="BalanceFormula"/>, используя обозначение, выражение и сезоны формулы.
        /// </summary>
        /// <param name="name">Обозначение формулы.</param>
        /// <param name="expression">Выражение для формулы.</param>
        /// <param name="seasons">Сезоны формулы.</param>
        public BalanceFormula(string name, string expression, Season seasons)
        {
            // The constructor goes through the same setters, so invalid arguments throw here just
            // as later edits would.
            Name = name;
            Expression = expression;
            Seasons = seasons;
            // Reset last because each setter above marks the instance modified; a new formula
            // counts as unmodified.
            IsModified = false;
        }

        public override string ToString()
        {
            return string.Format("{0} = {1} ({2})", Name, Expression, Seasons);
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
