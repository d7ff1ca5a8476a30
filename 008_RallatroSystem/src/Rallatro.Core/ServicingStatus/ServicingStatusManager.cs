/*
 * Serves servicing statuses from one cached array of models loaded through the client. Server
 * change notifications for the ServicingStatus entity type are turned into
 * ServicingStatusChangedEventArgs by OnServicingStatusChanged, and the manager subscribes to its
 * own event so that every create, update or delete drops the cache; the next read reloads it.
 * Returned objects are built on fresh models, so editing them leaves the cache untouched.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core.ServicingStatus;
using Rallatro.Administration;
using Rallatro.Http.Core;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;

namespace Rallatro.Core.ServicingStatus
{
    public sealed class ServicingStatusManager : ServerObject, ICaching, IDisposable
    {
        /// <summary>
        /// Holds the subscribers and is given OnServicingStatusChanged as the factory for event
        /// arguments.
        /// </summary>
        private EntityChangedEventHandler<ServicingStatusChangedEventArgs> _servicingStatusChanged;

        /// <summary>
        /// Null means not loaded or invalidated; readers reload when they see null.
        /// </summary>
        private Models.ServicingStatus[] _cachedServicingStatuses;

        private bool _isDisposed;

        /// <summary>
        /// Происходит после создания, обновления или удаления режима обслуживания
        /// </summary>
        public event EventHandler<ServicingStatusChangedEventArgs> ServicingStatusChanged
        {
            add { _servicingStatusChanged.AddEventHandler(value); }
            remove { _servicingStatusChanged.RemoveEventHandler(value); }
        }

        private ServicingStatusChangedEventArgs OnServicingStatusChanged(EntityChangedNotifyParameters notifyData)
        {
            ServicingStatus serviceCompany;
            // For a deletion only the Id is passed on and the status in the arguments is null;
            // other operations deserialize the entity into a new status object.
            if (notifyData.Operation == Common.EntityOperationType.Deleted)
            {
                // В случае удаления, notifyData.Entity == null, т.к. в БД таблица записей, соответствующих этой сущности, будет пуста.
                serviceCompany = null;
            }
            else
            {
                serviceCompany = new ServicingStatus(notifyData.Entity.Deserialize<Models.ServicingStatus>(), Server);
            }

            var args = new ServicingStatusChangedEventArgs(notifyData.Operation, notifyData.EntityId, serviceCompany);
            return args;
        }

        /// <summary>
        /// Удаляет из кэша режимы обслуживания
        /// </summary>
        public void ClearCache()
        {
            _cachedServicingStatuses = null;
        }

        private void ServicingStatusManager_ServicingStatusChanged(object sender, ServicingStatusChangedEventArgs e)
        {
            _cachedServicingStatuses = null;
        }

        public void Dispose()
        {
            // Repeated calls do nothing. After disposal the cache is empty and reads that call
            // CheckDisposed throw ObjectDisposedException.
            if (_isDisposed)
            {
                return;
            }

            ServicingStatusChanged -= ServicingStatusManager_ServicingStatusChanged;
            _cachedServicingStatuses = null;
            _isDisposed = true;
        }

        private void CheckDisposed()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(nameof(ServicingStatusManager));
            }
        }

        /// <summary>
        /// Возвращает значение, показывающее, что текущему пользователю разрешено создавать и редактировать режимы обслуживания
        /// </summary>
        public Boolean IsEditAllowed => Server.IsPermissionGranted(AccessRight.EditServicingStatuses);

        internal ServicingStatusManager(RallatroServer server) :
            base(server)
        {
            _servicingStatusChanged = new EntityChangedEventHandler<ServicingStatusChangedEventArgs>
                (server, EntityType.ServicingStatus, OnServicingStatusChanged, this);

            // Own subscription that clears the cache on any change; Dispose removes it.
            ServicingStatusChanged += ServicingStatusManager_ServicingStatusChanged;
        }

        public ServicingStatus NewServicingStatus(string title) =>
            new ServicingStatus(title, Server);

        /// <summary>
        /// Возвращает режим обслуживания по его идентификатору.
        /// </summary>
        public async Task<ServicingStatus> GetByIdAsync(int id)
        {
            CheckDisposed();
            if (id <= 0)
            {
                throw new ArgumentException("Идентификатор режима обслуживания задан неверно.", nameof(id));
            }

            if (_cachedServicingStatuses == null)
            {
                await LoadServicingStatuses();
            }

            var servicingStatusModel = _cachedServicingStatuses.FirstOrDefault(x => x.Id == id);

            // A miss can mean the status was created after the cache was filled, so the list is
            // reloaded once. Example: id 7 absent from the cache but present after reload is
            // returned; absent both times, RallatroException is thrown.
            if (servicingStatusModel == null)
            {
                await LoadServicingStatuses();
                servicingStatusModel = _cachedServicingStatuses.FirstOrDefault(x => x.Id == id);
                if (servicingStatusModel == null)
                {
                    throw new RallatroException($"Режим обслуживания с идентификатором {id} не найден.");
                }
            }

            return ServicingStatusObjectToServicingStatus(servicingStatusModel);
        }

        private async Task LoadServicingStatuses() =>
            _cachedServicingStatuses = await Client.GetServicingStatusList();

        public async Task<ServicingStatus[]> GetListAsync()
        {
            CheckDisposed();
            if (_cachedServicingStatuses == null)
            {
                // Loads only when no cache is held; otherwise the cached models are mapped without
                // a request.
                Models.ServicingStatus[] models = await Client.GetServicingStatusList().ConfigureAwait(false);
                _cachedServicingStatuses = models;
            }

            return _cachedServicingStatuses.Select(x => ServicingStatusObjectToServicingStatus(x)).ToArray();
        }

        internal ServicingStatus ServicingStatusObjectToServicingStatus(Models.ServicingStatus status)
        {
            if (status == null)
            {
                throw new ArgumentNullException(nameof(status));
            }

            // A new model is filled from Id, Title, State and both flags instead of reusing the
            // cached instance, so changes made through the returned object do not reach the cache.
            return new ServicingStatus(new Models.ServicingStatus { Id = status.Id, Title = status.Title, State = status.State, DisableAutoPoll = status.DisableAutoPoll, DisableDiag = status.DisableDiag }, Server);
        }
    }
}
