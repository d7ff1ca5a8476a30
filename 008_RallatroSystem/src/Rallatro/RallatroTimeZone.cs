namespace Rallatro
{
    /// <summary>
    /// Представляет информацию о часовом поясе.
    /// </summary>
    public class RallatroTimeZone
    {
        /// <summary>Возвращает смещение от UTC в часах.</summary>
        public short Offset { get; private set; }

        /// <summary>Возвращает название или описание часового пояса.</summary>
        public string Title { get; private set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroTimeZone"/>.
        /// </summary>
        /// <param name="offset"><see cref="Offset"/>.</param>
        /// <param name="title"><see cref="Title"/>.</param>
        internal RallatroTimeZone(short offset, string title)
        {
            // The offset is a whole number of hours. PollServiceClient turns it into a TimeSpan of
            // that many hours.
            Offset = offset;
            Title = title;
        }

        /// <summary>
        /// Возвращает строку, которая представляет текущий объект.
        /// </summary>
        public override string ToString()
        {
            // Lists and bindings that call ToString show the zone by its Title.
            return Title;
        }
    }
}
