namespace Rallatro.Core
{
    /// <summary>
    /// Представляет протокол.
    /// </summary>
    public class Protocol : ServerUniqueObject
    {
        /// <summary>
        /// Номер протокола.
        /// </summary>
        public byte Number { get; private set; }

        /// <summary>
        /// Название протокола.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Both values are fixed at construction because their setters are private.
        /// </summary>
        internal Protocol(int id, string title, byte number, RallatroServer server)
            : base(id, server)
        {
            Title = title;
            Number = number;
        }


        /// <summary>
        /// Текстовое представление протокола.
        /// </summary>
        public override string ToString()
        {
            // Shows only the title. Number is not part of the text.
            return Title;
        }
    }
}
