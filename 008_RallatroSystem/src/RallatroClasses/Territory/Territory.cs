using System;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Http.Api;
using System.Threading.Tasks;
using Rallatro.Http;
using Models = Rallatro.Models;
using Interop = Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет объект локальной территории в иерархии территорий системы.
    /// </summary>
    /// <remarks>
    /// У класса <b>Territory</b> нет средств автоматического обновления свойств объекта, если
    /// данные о нем на сервере изменились. Для обновления используется метод <see cref="RefreshAsync"/>.
    /// </remarks>
    public class Territory : EditableRecord
    {
        /// <summary>
        /// Not readonly, because RefreshAsync replaces it with a freshly loaded model.
        /// </summary>
        private Models.Territory _model;

        /// <summary>
        /// Возвращает или задает имя локальной территории.
        /// </summary>
        public string Name
        {
            get
            {
                return _model.Name;
            }
            set
            {
                // The name is stored without null or length checks.
                _model.Name = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает вышестоящую территорию для текущей. Если вышестоящая территория отсутствует, возвращает значение <b>null</b>.
        /// </summary>
        public Territory Parent { get; internal set; }

        /// <summary>
        /// Возвращает или задает часовой пояс, в котором находится локальная территория.
        /// </summary>
        public RallatroTimeZone TimeZone
        {
            get
            {
                return timeZone;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // The zone is looked up again by offset, and the server's instance is stored, not
                // the object passed in. An unknown offset throws and leaves the current zone in
                // place.
                RallatroTimeZone tz = Server.TimeZones.GetByOffset(value.Offset);
                if (tz == null)
                    throw new ArgumentException("Часовой пояс не существует на сервере.", "value");
                timeZone = tz;
                _model.TimeZoneOffset = tz.Offset;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор точки учета, данные которой будут использованы при копировании параметров в данной территории.
        /// </summary>
        public int? CopyMeasurePointId
        {
            get
            {
                return _model.CopyMeasurePointId;
            }
            set
            {
                _model.CopyMeasurePointId = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или устанавливает нормативную температуру по месяцам.
        /// </summary>
        public float[] MonthStdTemperature
        {

            get
            {
                // The model's own array is returned. Changing its elements does not call
                // SetModified; only assigning a new array does.
                return _model.MonthStdTemperature;
            }
            set
            {
                _model.MonthStdTemperature = value;
                SetModified();
            }
        }

        /// <summary>
        /// Builds a root territory: ParentId is always null here.
        /// </summary>
        internal Territory(int id, string name, short timeZoneOffset, int? copyMeasurePointId, RallatroServer server)
            : this(new Models.Territory { Id = id, Name = name, TimeZoneOffset = timeZoneOffset, CopyMeasurePointId = copyMeasurePointId, ParentId = null }, server) { }

        internal Territory(Models.Territory territoryObject, RallatroServer server)
            : base(territoryObject.Id, server)
        {
            if (territoryObject == null)
                throw new ArgumentNullException("territoryObject");
            // A territory whose offset has no matching zone on the server cannot be built. The
            // constructor throws ArgumentException.
            RallatroTimeZone tz = server.TimeZones.GetByOffset(territoryObject.TimeZoneOffset);
            if (tz == null)
                throw new ArgumentException(string.Format("Часовой пояс со смещением {0} не существует.", territoryObject.TimeZoneOffset), "territoryObject");
            _model = territoryObject;
            timeZone = tz;
        }

        public Territory(string territoryName, short offset, RallatroServer server)
            : base(server)
        {
            _model = new Models.Territory
            {
                Name = territoryName,
                TimeZoneOffset = offset
            };
            // Unlike the constructor for server data, an unknown offset here is not rejected and
            // leaves the zone as returned by the lookup.
            timeZone = server.TimeZones.GetByOffset(offset);
        }

        public override string ToString()
        {
            return Name;
        }

        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // A deleted record cannot be saved. The model Id is refreshed before choosing create
            // or update.
            EnsureNotDeleted();
            _model.Id = Id;
            if (IsNewRecord)
                return Client.CreateTerritory(_model);
            return Client.UpdateTerritory(_model);
        }

        protected override Task DeleteCore(bool force)
        {
            return Client.DeleteTerritory(Id);
        }

        /// <summary>
        /// Обновляет данные об этой территории
        /// </summary>
        public async Task RefreshAsync()
        {
            // Reloads by Id and takes over the model and zone. Local unsaved edits are replaced,
            // and Parent is left as it was.
            Territory t = await Server.Territories.GetByIdAsync(Id).ConfigureAwait(false);
            _model = t._model;
            timeZone = t.timeZone;
        }

        protected Rallatro.RallatroTimeZone timeZone;
    }

    /// <summary>
    /// Обеспечивает доступ к территориям в системе.
    /// </summary>
    /// <remarks>
    /// Территории в системе представлены классом <b>Territory</b>.
    /// <para/>При создании новых территорий необходимо использовать метод <see cref="NewTerritory"/>.
    /// </remarks>
    public class TerritoryManager : ServerObject
    {
        /// <summary>
        /// Обеспечивает доступ к территории по умолчанию.
        /// </summary>
        public Territory DefaultTerritory { get; internal set; }

        internal TerritoryManager(RallatroServer server)
            : base(server)
        {

        }

        /// <summary>
        /// Возвращает список всех территорий
        /// </summary>
        /// <returns>Массив территорий.</returns>
        public async Task<Territory[]> GetListAsync()
        {
            // ConfigureAwait(false), so the conversion below may run off the caller's context.
            var tmp = await new TerritoriesClient(Client).GetListAsync().ConfigureAwait(false);
            return TerritoryObjectArrayToTerritoryArray(tmp);
        }

        internal Territory[] TerritoryObjectArrayToTerritoryArray(IEnumerable<Models.Territory> territoryObjectArray)
        {
            List<Territory> tl = new List<Territory>();
            // Each item goes through the constructor that checks the offset, so one unknown offset
            // fails the whole list.
            foreach (Models.Territory tt in territoryObjectArray)
            {
                tl.Add(new Territory(tt, Server));
            }
            return tl.ToArray();
        }

        /// <summary>
        /// Создает новую территорию, не помещая её в базу данных.
        /// </summary>
        /// <param name="territoryName">Наименование создаваемой территории.</param>
        /// <param name="timeZone">Часовой пояс создаваемой территории.</param>
        /// <returns>Созданный и готовый для редактирования объект.</returns>
        public Territory NewTerritory(string territoryName, Rallatro.RallatroTimeZone timeZone)
        {
            // Only the offset of the given zone is used. The territory resolves its own zone
            // object from the server list.
            return new Territory(territoryName, timeZone.Offset, Server);
        }

        /// <summary>
        /// Возвращает территорию с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор территории.</param>
        /// <returns>Объект территории.</returns>
        public async Task<Territory> GetByIdAsync(int id)
        {
            Models.Territory tobj = await Client.GetTerritoryById(id).ConfigureAwait(false);
            Territory territory = new Territory(tobj, Server);
            return territory;
        }
    }
}
