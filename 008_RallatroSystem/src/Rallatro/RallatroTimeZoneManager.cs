using System;
using System.Linq;
using Rallatro.Interop;

namespace Rallatro
{
    /// <summary>
    /// Предостовляет доступ к иормации о часовых поясах сервера.
    /// </summary>
    public class RallatroTimeZoneManager : ServerObject
    {
        /// <summary>
        /// The list starts as an empty collection rather than null. So before SetTimeZones, List is
        /// empty and GetByOffset returns null; only after Clear do they throw
        /// NoConnectionException. local starts as null, so Local throws until SetLocal succeeds.
        /// </summary>
        private RallatroTimeZoneCollection list = new RallatroTimeZoneCollection();
        private RallatroTimeZone local;
        private object syncObject = new object();

        /// <summary>
        /// Возвращает список часовых поясов.
        /// </summary>
        /// <exception cref="NoConnectionException">Отсуствует соединение с сервером.</exception>
        public RallatroTimeZoneCollection List
        {
            get
            {
                lock (syncObject)
                {
                    return list ?? throw new NoConnectionException();
                }
            }
        }

        /// <summary>
        /// Возвращает локальную таймзону сервера.
        /// </summary>
        /// <exception cref="NoConnectionException">Отсуствует соединение с сервером.</exception>
        public RallatroTimeZone Local
        {
            get
            {
                lock (syncObject)
                {
                    return local ?? throw new NoConnectionException();
                }
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroTimeZoneManager"/>.
        /// </summary>
        /// <param name="server"></param>
        internal RallatroTimeZoneManager(RallatroServer server) : base(server) { }

        /// <summary>
        /// Возвращает таймзону с указанным смещением.
        /// </summary>
        /// <param name="offset">Смещение в часах от UTC.</param>
        /// <exception cref="NoConnectionException">Отсуствует соединение с сервером.</exception>
        public RallatroTimeZone GetByOffset(short offset)
        {
            lock (syncObject)
            {
                if (list == null)
                {
                    throw new NoConnectionException();
                }

                // This returns the first zone with that offset, or null when none matches.
                return list.FirstOrDefault(x => x.Offset == offset);
            }
        }

        internal void SetTimeZones(RallatroTimeZone[] timeZones)
        {
            if (timeZones == null)
            {
                throw new ArgumentNullException(nameof(timeZones));
            }

            lock (syncObject)
            {
                list = new RallatroTimeZoneCollection(timeZones);
            }
        }

        internal void SetLocal(short localOffset)
        {
            // After Clear, this throws NoConnectionException before the offset is checked. An
            // unknown offset leaves the previous local zone in place.
            var instance = GetByOffset(localOffset);
            if (instance == null)
            {
                throw new ArgumentOutOfRangeException(nameof(localOffset), localOffset, "Такого часового пояса не существует.");
            }

            lock (syncObject)
            {
                local = instance;
            }
        }

        internal void Clear()
        {
            lock (syncObject)
            {
                // Both fields go back to null together, so every getter reports
                // NoConnectionException until the zones are set again.
                list = null;
                local = null;
            }
        }
    }
}
