using Rallatro.Data;
using Rallatro.Poll;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет настройки коммуникационного порта.
    /// </summary>
    public class CommDevicePortSettings
    {
        /// <summary>
        /// Возвращает идентификатор набора настроек.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Возвращает наименование набора настроек.
        /// </summary>
        public string Title { get; private set; }

        internal CommDevicePortSettings(int id,string title)
        {
            // Id and Title are stored without checks. ToString returns Title as is, so a null
            // title gives a null string.
            this.Id = id;
            this.Title = title;
        }

        /// <summary>
        /// Представляет объект в строковом представлении.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
