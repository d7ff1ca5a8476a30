using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Сигнал.
    /// </summary>
    public class SignalView
    {
        /// <summary>
        /// Описание сигнала.
        /// </summary>
        public SignalDescription Description { get; set; }

        /// <summary>
        /// Состояние сигнала, <c>true</c> = активен.
        /// </summary>
        public bool IsSet { get; set; }

        /// <summary>
        /// Модель сигнализации УСПД.
        /// </summary>
        public NodeSignaling NodeSignal { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="description">Описание сигнала.</param>
        public SignalView(SignalDescription description)
        {
            // Only Description is set here. IsSet starts false and NodeSignal null until assigned,
            // and there is no parameterless constructor.
            this.Description = description;
        }
    }
}
