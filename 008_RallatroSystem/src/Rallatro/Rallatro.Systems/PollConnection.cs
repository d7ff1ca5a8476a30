using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using PollConnectionModel = Rallatro.Models.PollConnection;

namespace Rallatro.Poll {
    /// <summary>
    /// Таблица состояний.
    /// </summary>
    public class PollConnection : ServerObject {

        private Core.Equipment commDevice;
        private CommDevicePort commDevicePort;
        private CommDevicePortSettings commPortSettings;

        internal PollConnectionModel Model { get; set; }

        /// <summary>
        /// Уникальный идентификатор таблицы состояний.
        /// </summary>
        public int Id {
            get { return Model.Id; }
        }

        /// <summary>
        /// Тип канала связи.
        /// </summary>
        public CommunicationLink CommLinkType {
            get => Model.CommLinkType;
            set => Model.CommLinkType = value;
        }

        /// <summary>
        /// Номер, по которому устанавливается связь.
        /// </summary>
        public string DialNumber {
            get => Model.DialNumber;
            set => Model.DialNumber = value;
        }

        /// <summary>
        /// Тайм-аут установления соединения.
        /// </summary>
        public int ConnectionTimeout {
            get => Model.ConnectionTimeout;
            set => Model.ConnectionTimeout = value;
        }

        /// <summary>
        /// Признак имитации работы модема.
        /// </summary>
        public bool ImitateModem {
            get => Model.ImitateModem;
        }

        /// <summary>
        /// Максимальная скорость COM-порта.
        /// </summary>
        public int PortSpeed {
            get => Model.PortSpeed;
            set => Model.PortSpeed = value;
        }

        /// <summary>
        /// Контроль потока данных.
        /// </summary>
        public FlowControl FlowControl {
            get => Model.FlowControl;
            set => Model.FlowControl = value;
        }

        /// <summary>
        /// Протокол.
        /// </summary>
        public byte Protocol {
            get => Model.Protocol;
            set => Model.Protocol = value;
        }

        /// <summary>
        /// Тип соединения по GPRS.
        /// </summary>
        public GsmCallType GprsCallType {
            get => Model.GprsCallType;
            set => Model.GprsCallType = value;
        }

        /// <summary>
        /// Закрывать соединение OM81 после окончания цикла опроса.
        /// </summary>
        public bool GprsAutoDisconnect {
            get => Model.GprsAutoDisconnect;
            set => Model.GprsAutoDisconnect = value;
        }

        /// <summary>
        /// Оборудования подключения.
        /// </summary>
        public Core.Equipment CommDevice {
            // Only the id is kept in the model, and a null device clears it. The object itself
            // lives in the field, which the constructors never fill from the model.
            get => commDevice;
            set {
                commDevice = value;
                Model.CommDeviceEquipmentId = value?.Id;
            }
        }

        /// <summary>
        /// Коммуникационное устройство.
        /// </summary>
        public CommDevicePort CommDevicePort {
            get => commDevicePort;
            // The setter is internal, so callers outside the assembly can read the port but not
            // replace it. The port id in the model follows the same rule as CommDevice.
            internal set {
                commDevicePort = value;
                Model.CommDevicePortId = value?.Id;
            }
        }

        /// <summary>
        /// Параметры порта коммуникационного устройства.
        /// </summary>
        public CommDevicePortSettings CommDevicePortSettings {
            get => commPortSettings;
            internal set {
                commPortSettings = value;
                Model.CommDevicePortSettingsId = value?.Id;
            }
        }

        /// <summary>
        /// Признак того, что таблица состояния устанавливает связь по глобальной сети.
        /// </summary>
        public bool IsNetwork {
            get => Model.IsNetwork;
        }

        /// <summary>
        /// IP адрес или имя хоста.
        /// </summary>
        public string InternetHost {
            get => Model.InternetHost;
            set => Model.InternetHost = value;
        }

        /// <summary>
        /// Порт.
        /// </summary>
        public ushort InternetPort {
            get => Model.InternetPort;
            set => Model.InternetPort = value;
        }

        /// <summary>
        /// Идентификатор точки подключения с протоколом Ethernet для соединения по GSM.
        /// </summary>
        public int? PollPortId {
            get => Model.PollPortId;
            set => Model.PollPortId = value;
        }

        /// <summary>
        /// Идентификатор группы точек Ethernet для соединения по GSM.
        /// </summary>
        public int? PollPortGroupId {
            get => Model.PollPortGroupId;
            set => Model.PollPortGroupId = value;
        }

        /// <summary>
        /// Имя.
        /// </summary>
        public string Title {
            get => Model.Title;
            set => Model.Title = value;
        }

        /// <summary>
        /// Wraps an existing model as is, without copying it. A null model throws at once, so Model
        /// is never null afterwards.
        /// </summary>
        internal PollConnection(PollConnectionModel conn, RallatroServer server) : base(server) {
            Model = conn ?? throw new ArgumentNullException(nameof(conn));
        }

        /// <summary>
        /// A new connection gets a 60 connection timeout. Id stays at the model's default until the
        /// server assigns one.
        /// </summary>
        internal PollConnection(CommunicationLink linkType, string title, RallatroServer server) : base(server) {
            Model = new PollConnectionModel {
                Title = title,
                CommLinkType = linkType,
                ConnectionTimeout = 60
            };
        }

        /// <summary>
        /// Возвращает строку, представляющую текущий объект.
        /// </summary>
        /// <returns>Строка, представляющая текущий объект.</returns>
        public override string ToString() => Title;

        /// <summary>
        /// Replaces the whole equipment id list, keeping order and duplicates. A null sequence
        /// makes Select throw ArgumentNullException.
        /// </summary>
        public void SetEquipmentList(IEnumerable<Core.Equipment> equipmentList) {
            Model.EquipmentIdList = equipmentList.Select(x => x.Id).ToArray();
        }

        /// <summary>
        /// Finds the connection of the auto-poll task that is marked default for this measure
        /// point. Returns null when no task is default or no connection in the array has that
        /// task's id.
        /// </summary>
        public static async Task<PollConnection> GetAutoPollConnection(EntityIdentifier measurePointId, PollConnection[] connections, RallatroServer server) {
            var apiRoute = ApiRouteBuilder.CreateDefault($"Poll/PollTasks/MeasurePoint/{measurePointId}").AddParameter("autoPollOnly", true);
            var parameters = await server.RestClient.GetAsync<GetPollTaskResponseParameters[]>(apiRoute.ToString());
            // First throws InvalidOperationException if a returned task does not list this measure
            // point.
            var defaultTask = parameters.FirstOrDefault(x => x.PollTask.MeasurePoints.First(mp => mp.MeasurePointId == measurePointId.Value).IsDefault);

            if (defaultTask != null) {
                return connections.FirstOrDefault(x => x.Id == defaultTask.PollTask.PollConnectionId);
            }

            return null;
        }

        /// <summary>
        /// Returns the live model, so edits to it change this connection too.
        /// </summary>
        [Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
        public PollConnectionModel __GetModel() => Model;

        [Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
        public static PollConnection __FromModel(PollConnectionModel pc, RallatroServer server) => new PollConnection(pc, server);
    }
}
