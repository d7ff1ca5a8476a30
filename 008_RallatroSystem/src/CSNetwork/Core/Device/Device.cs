/*
 * Device objects move between client-side edits and server requests. A Device is built in one of
 * two ways: from a type and a serial number as a new unsaved record, or from a server
 * DeviceObject. Its setters validate each value against the current DeviceType and mark the record
 * modified, and SaveCore turns the fields into an EditDeviceRequestParameters request.
 * DeviceConfigData and DeviceEventsData belong to one host device and use its Id and Server to
 * fetch configs and events. DeviceManager checks permissions, loads devices by id or list, and
 * wraps each asynchronous call in a typed operation; the synchronous variants simply end that
 * operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Serialization;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет объект устройства.
    /// </summary>
    public class Device : EditableRecord
    {
        /// <summary>
        /// Определяет максимальное допустимое количество символов в поле "Серийный номер".
        /// </summary>
        public const int MaxSerialNumberLength = 20;

        /// <summary>
        /// Определяет максимальное допустимое количество символов в поле "Пароль".
        /// </summary>
        public const int MaxPasswordLength = 20;

        /// <summary>
        /// Holds the model that the protocol and adapter are checked against, so it has to be set
        /// before Protocol, Adapter or AdapterAddress.
        /// </summary>
        private DeviceType deviceType;
        private string serialNumber;
        private string networkAddress;
        /// <summary>
        /// Starts as an empty string, and no path shown here stores null: the setter rejects null
        /// and the loading constructor keeps "" when the server sends no password.
        /// </summary>
        private string password = "";
        private short responseDelay;
        private Protocol protocol;
        /// <summary>
        /// A null value means the device is in no network; a value set through the setter is always
        /// positive.
        /// </summary>
        private int? networkId;
        private Adapter adapter;
        /// <summary>
        /// Zero means no address; it is reset to zero whenever the adapter is cleared.
        /// </summary>
        private int adapterAddress;
        private DateTime? lastCalibrationDate;
        private DateTime? scheduledCalibrationDate;
        /// <summary>
        /// Stays null unless the device was loaded or refreshed with DeviceInfoFlags.Connections.
        /// </summary>
        private PollConnectionParameters[] connections;

        /// <summary>
        /// Builds a new, unsaved record. It assigns through the property setters, so the serial
        /// number length limit and the deleted check apply. Protocol and adapter are still null at
        /// this point, so the DeviceType setter has nothing to reset.
        /// </summary>
        internal Device(DeviceType deviceType, string serialNumber, RallatroServer server)
            : base(server)
        {
            // These checks repeat some of what the setters do, but they report the constructor's
            // own parameter names instead of "value".
            if (deviceType == null)
                throw new ArgumentNullException("deviceType");
            if (serialNumber == null)
                throw new ArgumentNullException("serialNumber");
            if (serialNumber.Length == 0)
                throw new ArgumentException("Серийный номер не может быть пустым.", "serialNumber");

            DeviceType = deviceType;
            SerialNumber = serialNumber;
            ConfigData = new DeviceConfigData(this);
            EventsData = new DeviceEventsData(this);
            // The setters already mark the record modified; this call keeps a new record modified
            // even if later steps change, so a first save has something to send.
            SetModified();
        }

        /// <summary>
        /// Builds a record from server data. It writes the fields directly, so the setter checks
        /// (such as length limits) and SetModified are skipped and the loaded object does not start
        /// out marked as edited.
        /// </summary>
        internal Device(int id, DeviceObject deviceObject, PollConnectionParameters[] connections, DeviceInfoFlags flags,
            RallatroServer server)
            : base(id, server)
        {
            if (deviceObject == null)
                throw new ArgumentNullException("deviceObject");

            // The model number from the server is resolved against the server's known device
            // types; an unknown model makes the whole load fail.
            DeviceType dt = Server.DeviceTypes.GetByModel(deviceObject.Model);
            if (dt == null)
            {
                throw new ArgumentException("Модель устройства не существует.", "deviceObject.Model");
            }

            Protocol p = null;
            // A null ProtocolTypeId means the protocol is unknown and leaves the protocol null; a
            // non-null id must belong to the resolved model.
            if (deviceObject.ProtocolTypeId != null)
            {
                p = dt.GetProtocolById(deviceObject.ProtocolTypeId.Value);
                if (p == null)
                {
                    throw new ArgumentException("Протокол не существует у данной модели устройства.", 
                        "deviceObject.ProtocolTypeId");
                }
            }

            Adapter a = null;
            // A null AdapterModel means no adapter is used; a non-null model must be one the
            // device type supports.
            if (deviceObject.AdapterModel != null)
            {
                a = dt.GetAdapterByModel(deviceObject.AdapterModel.Value);
                if (a == null)
                {
                    throw new ArgumentException("Адаптер не существует у данной модели устройства.", 
                        "deviceObject.AdapterModel");
                }
            }

            ConfigData = new DeviceConfigData(this);
            EventsData = new DeviceEventsData(this);

            deviceType = dt;
            serialNumber = deviceObject.SerialNumber;
            networkAddress = deviceObject.NetworkAddress;
            // If the server sends no password, the field keeps its initial empty string.
            if (deviceObject.Password != null)
                password = deviceObject.Password;
            responseDelay = deviceObject.ResponseDelay;
            protocol = p;
            networkId = deviceObject.NetworkId;
            adapter = a;
            adapterAddress = deviceObject.AdapterAddress;
            lastCalibrationDate = deviceObject.LastCalibrationDate;
            scheduledCalibrationDate = deviceObject.ScheduledCalibrationDate;
            // List calls pass null here, so devices from a list have no connection parameters.
            if (connections != null)
            {
                this.connections = connections;
            }
            // Records what was loaded; Refresh() with no arguments reloads the same set of
            // information.
            AvailableInfo = flags;
        }

        /// <summary>
        /// Возвращает или задает тип устройства.
        /// </summary>
        public DeviceType DeviceType
        {
            get
            {
                return deviceType;
            }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                // After the type changes, a protocol or adapter that the new type does not support
                // is dropped. For example, with protocol id 3 set and a new type that has no
                // protocol 3, protocol becomes null.
                deviceType = value;

                if (protocol != null && deviceType.GetProtocolById(protocol.Id) == null)
                    protocol = null;

                // Clearing an unsupported adapter also resets its address to 0, which keeps
                // AdapterAddress consistent with its own rule that a non-zero address needs an
                // adapter.
                if (adapter != null && deviceType.GetAdapterByModel(adapter.Model) == null)
                {
                    adapter = null;
                    adapterAddress = 0;
                }

                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает серийный номер устройства.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }

            set
            {
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                // Valid serial numbers have 1 to MaxSerialNumberLength (20) characters; a
                // 21-character value throws and the old value stays.
                if (value.Length == 0)
                {
                    throw new ArgumentException("Серийный номер не может быть пустым.", "value");
                }

                if (value.Length > MaxSerialNumberLength)
                {
                    throw new ArgumentException(String.Format(
                        "Длина серийного номера не может превышать {0} символов.", MaxSerialNumberLength), "value");
                }

                serialNumber = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает сетевой адрес устройства.
        /// </summary>
        public string NetworkAddress
        {
            get
            {
                return networkAddress;
            }

            set
            {
                EnsureNotDeleted();

                // Null is accepted and means no address. Otherwise the limit is 20 characters,
                // written here as a literal rather than a constant.
                if (value != null && value.Length > 20)
                {
                    throw new ArgumentException("Длина сетевого адреса не может превышать 20 символов.", "value");
                }

                networkAddress = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает пароль доступа к устройству.
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                EnsureNotDeleted();

                // Null is rejected but an empty string is accepted; empty is also the initial
                // value.
                if (value == null)
                    throw new ArgumentNullException("value");

                if (value.Length > MaxPasswordLength)
                {
                    throw new ArgumentException(String.Format(
                        "Длина пароля не может превышать {0} символов.", MaxPasswordLength), 
                        "value");
                }

                password = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает задержку ответа устройства в миллисекундах.
        /// </summary>
        public short ResponseDelay
        {
            get
            {
                return responseDelay;
            }
            set
            {
                EnsureNotDeleted();

                // Because the type is short, the accepted range is 0 to 32767 milliseconds.
                if (value < 0)
                    throw new ArgumentException("Задержка ответа не может быть отрицательным числом.", "value");

                responseDelay = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает протокол устройства. Если протокол устройства неизвестен, следует задать null.
        /// </summary>
        public Protocol Protocol
        {
            get
            {
                return protocol;
            }
            set
            {
                EnsureNotDeleted();

                // Null clears the protocol. A non-null protocol is checked against the current
                // DeviceType by id, so change DeviceType before assigning a protocol of the new
                // model.
                if (value != null)
                {
                    if (DeviceType.GetProtocolById(value.Id) == null)
                    {
                        throw new ArgumentException("Протокол не пренадлежит текущей модели устройства.",
                            "value");
                    }
                }

                protocol = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор сети устройств, в которой находится данное устройство.
        /// </summary>
        public int? NetworkId
        {
            get
            {
                return networkId;
            }

            set
            {
                EnsureNotDeleted();

                // Null removes the device from any network; zero or a negative id throws.
                if (value != null && value <= 0)
                {
                    throw new ArgumentException("Идентификатор сети устройств задан неверно.", "value");
                }

                networkId = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает адаптер. Если адаптер не используется, следует задать null.
        /// </summary>
        public Adapter Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                EnsureNotDeleted();

                // The adapter is matched to the current DeviceType by its model; null is always
                // accepted.
                if (value != null && DeviceType.GetAdapterByModel(value.Model) == null)
                {
                    throw new ArgumentException("Адаптер не пренадлежит текущей модели устройства.",
                        "value");
                }

                // A switch from one non-null adapter to another leaves adapterAddress as it was;
                // only null resets it.
                adapter = value;

                // если адаптер - null, сбросить его адрес
                if (adapter == null)
                    adapterAddress = 0;

                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает адрес адаптера.
        /// Этот параметр требуется только для адаптеров с протоколом Modbus ASCII или Modbus RTU.
        /// </summary>
        public int AdapterAddress
        {
            get
            {
                return adapterAddress;
            }
            set
            {
                EnsureNotDeleted();

                // Zero is always accepted because it means no address. A non-zero value needs an
                // adapter to be set first and that adapter must have IsAddressRequired. For
                // example, with no adapter, 5 throws, but 0 is stored.
                if (value < 0)
                {
                    throw new ArgumentException("Адрес адаптера не может быть отрицательным числом.", "value");
                }

                if(value != 0 && adapter == null)
                {
                    throw new ArgumentException("Перед заданием адреса адаптера необходимо задать адаптер.");
                }

                // The adapter == null case has already thrown above for non-zero values, so
                // adapter is not null when this line reads it.
                if (value != 0 && !adapter.IsAddressRequired)
                {
                    throw new ArgumentException("Данная модель адаптера не поддерживает задание адреса.");
                }
                
                adapterAddress = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает дату метрологической поверки.
        /// </summary>
        public DateTime? LastCalibrationDate
        {
            get
            {
                return lastCalibrationDate;
            }
            set
            {
                EnsureNotDeleted();

                // No check ties this date to ScheduledCalibrationDate; any value, including null,
                // is stored.
                lastCalibrationDate = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает дату планового метрологического поверки.
        /// </summary>
        public DateTime? ScheduledCalibrationDate
        {
            get
            {
                return scheduledCalibrationDate;
            }
            set
            {
                EnsureNotDeleted();
                scheduledCalibrationDate = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает объект, определающий работу с конфигами устройства.
        /// </summary>
        public DeviceConfigData ConfigData { get; private set; }

        /// <summary>
        /// Возвращает объект, определающий работу с событиями устройства.
        /// </summary>
        public DeviceEventsData EventsData { get; private set; }

        /// <summary>
        /// Возвращает флаги, указывающие, какая информация доступна в данном объекте.
        /// </summary>
        public DeviceInfoFlags AvailableInfo { get; private set; }

        /// <summary>
        /// Возвращает копию массива параметров подключения устройства.
        /// </summary>
        public PollConnectionParameters[] Connections
        {
            get
            {
                // Array.Clone makes a shallow copy, so a caller can replace array slots without
                // affecting the device, while the elements themselves are shared. Null means
                // connections were not loaded.
                if (connections != null)
                    return (PollConnectionParameters[])connections.Clone();
                return null;
            }
        }
        
        /// <summary>
        /// Checks the create or edit permission that matches whether the record is new, fills a
        /// request from the current values, and sends it under the Device operation. The returned
        /// operation completes through DefaultSaveCallback.
        /// </summary>
        protected override SaveAsyncOperation SaveCore(AsyncOperationCallback callback, object userState)
        {
            EnsureNotDeleted();

            // The permission is checked on the client before any request is built, so a denied
            // user gets PermissionDeniedException synchronously instead of through the operation.
            if (IsNewRecord)
            {
                if (!Server.Devices.IsNewAllowed)
                {
                    throw new PermissionDeniedException("Создание устройства запрещено для текущего пользователя.");
                }
            }
            else
            {
                if (!Server.Devices.IsEditAllowed)
                {
                    throw new PermissionDeniedException("Изменение устройства запрещено для текущего пользователя.");
                }
            }

            EditDeviceRequestParameters request = new EditDeviceRequestParameters();
            
            // A new record sends CreateNew without an Id; an existing one sends UpdateExisting
            // with its Id.
            if (IsNewRecord)
                request.Action = EditAction.CreateNew;
            else
            {
                request.Action = EditAction.UpdateExisting;
                request.Id = Id;
            }

            request.DeviceModel = DeviceType.Model;
            request.SerialNumber = SerialNumber;
            request.ResponseDelay = ResponseDelay;
            request.NetworkId = NetworkId;
            request.NetworkAddress = networkAddress;
            request.Password = Password;
            request.LastCalibrationDate = LastCalibrationDate;
            request.ScheduledCalibrationDate = ScheduledCalibrationDate;
            // The calibration interval comes from the device type and is not a field of this
            // device.
            request.CalibrationInterval = DeviceType.CalibrationInterval;

            // A null protocol leaves ProtocolTypeId unset in the request.
            if (Protocol != null)
                request.ProtocolTypeId = Protocol.Id;
            if (Adapter != null)
            {
                request.AdapterModel = Adapter.Model;
                // The address is sent only when the adapter model requires one, so a stored
                // address for another adapter is not sent.
                if (Adapter.IsAddressRequired)
                    request.AdapterAddress = AdapterAddress;
            }

            // The operation uses the server's SynchronizeInvoke, and it is created before sending
            // so it can be passed as the state that the save callback completes.
            SaveAsyncOperation asyncOperation =
                new SaveAsyncOperation(callback, userState, Server.SynchronizeInvoke);

            try
            {
                Server.ExecuteRequestAsyncInternal((int)RallatroOperation.Device,
                    SerializationHelper.ToPropertyBag(request),
                    DefaultSaveCallback, asyncOperation); 
            }
            catch
            {
                // If sending fails at once, the operation is cleaned up and the exception is
                // rethrown, so the caller gets the error instead of an operation that would never
                // complete.
                asyncOperation.Cleanup();
                throw;
            }

            return asyncOperation;
        }

        /// <summary>
        /// Получает с сервера и возвращает описания каналов устройства.
        /// </summary>
        /// <returns>Массив объектов DeviceCell.</returns>
        public DeviceCell[] GetCells()
        {
            // Sends a synchronous DeviceGet request with only GetCells set, so the response
            // carries cells and the measure points they refer to.
            DeviceGetRequestParameters request = new DeviceGetRequestParameters();
            request.Id = Id;
            request.GetCells = true;

            PropertyBag responseBag = Server.ExecuteRequest((int)RallatroOperation.DeviceGet,
                SerializationHelper.ToPropertyBag(request));
            DeviceGetResponseParameters response = (DeviceGetResponseParameters)
                SerializationHelper.FromPropertyBag(responseBag);

            // The cache makes each distinct measure point be converted once. For cells with
            // measure point ids 5, 5 and 7, only two MeasurePoint objects are made, and the two
            // cells for 5 share one.
            DeviceCell[] cells = new DeviceCell[response.Cells.Length];
            Dictionary<int, MeasurePoint> measurePointCache = new Dictionary<int, MeasurePoint>();

            for (int i = 0; i < response.Cells.Length; ++i)
            {
                // The cell description is looked up in the device's current DeviceType by the cell
                // id from the server.
                Cell cell = DeviceType.GetCellById(response.Cells[i].CellId);
                if (!measurePointCache.ContainsKey(response.Cells[i].MeasurePointId))
                {
                    MeasurePointObject mp = null;
                    foreach (MeasurePointObject m in response.MeasurePoints)
                    {
                        if (m.Id == response.Cells[i].MeasurePointId)
                        {
                            mp = m;
                            break;
                        }
                    }

                    // Every cell's measure point must be in the response; a missing one stops the
                    // whole call with DataException.
                    if (mp == null)
                    {
                        throw new DataException(String.Format(
                            "Точка учета с идентификатором {0} не была возвращена сервером.", 
                            response.Cells[i].MeasurePointId));
                    }

                    MeasurePoint newMp = Server.MeasurePoints.CreateMeasurePointFromInteropObject(mp);
                    // The entry is stored under the converted point's Id while the lookup below
                    // uses the id from the cell, so the two must be equal for the lookup to find
                    // it.
                    measurePointCache.Add(newMp.Id, newMp);
                }

                MeasurePoint mpp = measurePointCache[response.Cells[i].MeasurePointId];
                // A null UnitId becomes Unit.None; any other value is cast straight to Unit.
                cells[i] = new DeviceCell(cell, mpp, response.Cells[i].Parameter, response.Cells[i].PulseRatio,
                    response.Cells[i].UnitId == null ? Unit.None : (Unit)response.Cells[i].UnitId.Value);
            }

            return cells;
        }

        /// <summary>
        /// Получает с сервера и возвращает описания каналов устройства.
        /// </summary>
        /// <returns>Массив объектов DeviceChannel.</returns>
        public DeviceChannel[] GetChannels()
        {
            // Sends the same DeviceGet request as GetCells but with GetChannels set, and resolves
            // measure points the same way.
            DeviceGetRequestParameters request = new DeviceGetRequestParameters();
            request.Id = Id;
            request.GetChannels = true;

            PropertyBag responseBag = Server.ExecuteRequest((int)RallatroOperation.DeviceGet,
                SerializationHelper.ToPropertyBag(request));
            DeviceGetResponseParameters response = (DeviceGetResponseParameters)
                SerializationHelper.FromPropertyBag(responseBag);

            DeviceChannel[] cells = new DeviceChannel[response.Channels.Length];
            Dictionary<int, MeasurePoint> measurePointCache = new Dictionary<int, MeasurePoint>();

            for (int i = 0; i < response.Channels.Length; ++i)
            {
                if (!measurePointCache.ContainsKey(response.Channels[i].MeasurePointId))
                {
                    MeasurePointObject mp = null;
                    foreach (MeasurePointObject m in response.MeasurePoints)
                    {
                        if (m.Id == response.Channels[i].MeasurePointId)
                        {
                            mp = m;
                            break;
                        }
                    }

                    if (mp == null)
                    {
                        throw new DataException(String.Format(
                            "Точка учета с идентификатором {0} не была возвращена сервером.",
                            response.Channels[i].MeasurePointId));
                    }

                    MeasurePoint newMp = Server.MeasurePoints.CreateMeasurePointFromInteropObject(mp);
                    measurePointCache.Add(newMp.Id, newMp);
                }

                MeasurePoint mpp = measurePointCache[response.Channels[i].MeasurePointId];
                // Each channel gets its heat lead-in, channel number, supply flag and the shared
                // MeasurePoint for its id.
                cells[i] = new DeviceChannel(response.Channels[i].HeatLeadIn,
                    response.Channels[i].ChannelNumber, response.Channels[i].IsSupply, mpp);
            }

            return cells;
        }
        
        /// <summary>
        /// Обновляет информацию в текущем объект устройства.
        /// </summary>
        public void Refresh()
        {
            // Reloads with the flags this object was last loaded with, so a device loaded without
            // connections is refreshed without them.
            Refresh(AvailableInfo);
        }

        /// <summary>
        /// Обновляет информацию в текущем объект устройства.
        /// </summary>
        /// <param name="flags">Флаги, указывающие, какую информацию необходимо обновить.</param>
        public void Refresh(DeviceInfoFlags flags)
        {
            EnsureNotDeleted();
            // A new record has no server Id yet, so it must be saved before it can be refreshed.
            EnsureCreated();

            // This is a synchronous server call; GetById gives null when the server returns no
            // device, which is turned into InvalidOperationException here.
            Device d = Server.Devices.GetById(Id, flags);
            if (d == null)
            {
                throw new InvalidOperationException("Устройство удалено или больше недоступно для данной учетной записи.");
            }

            // The fields are copied directly from the fresh copy, so unsaved local edits are
            // overwritten without validation or SetModified. ConfigData and EventsData keep
            // pointing at this object.
            deviceType = d.deviceType;
            serialNumber = d.serialNumber;
            networkAddress = d.networkAddress;
            password = d.password;
            responseDelay = d.responseDelay;
            protocol = d.protocol;
            networkId = d.networkId;
            adapter = d.adapter;
            adapterAddress = d.adapterAddress;
            lastCalibrationDate = d.lastCalibrationDate;
            scheduledCalibrationDate = d.scheduledCalibrationDate;

            // Connections are replaced only when they were requested; otherwise the earlier array
            // stays.
            if (flags.HasFlag(DeviceInfoFlags.Connections))
                connections = d.connections;
        }

        /// <summary>
        /// Возвращает текстовое представление текущего устройства.
        /// </summary>
        /// <returns>Тип устройства и серийный номер.</returns>
        public override string ToString()
        {
            // For a type titled "X" and serial number "123" this gives "X, #123".
            return String.Format("{0}, #{1}", DeviceType.Title, SerialNumber);
        }
    }

    /// <summary>
    /// Представляет класс, обеспечивающий работу с конфигами устройства.
    /// </summary>
    public class DeviceConfigData
    {
        /// <summary>
        /// The device whose Id and Server every request here uses.
        /// </summary>
        private Device hostDevice;

        internal DeviceConfigData(Device hostDevice)
        {
            if (hostDevice == null)
                throw new ArgumentNullException("hostDevice");

            this.hostDevice = hostDevice;
        }

        /// <summary>
        /// Синхронно получает данные конфигов за указанный период.
        /// </summary>
        /// <param name="startDate">Начальная дата периода (если указана минимальная дата, конфиги получаются
        /// за весь период).</param>
        /// <param name="endDate">Конечная дата периода (если указана минимальная дата, конфиги получаются
        /// за весь период).</param>
        /// <returns>Массив объектов конфигов устройства.</returns>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        /// <exception cref="System.ArgumentException">Не указана точка учета для устройства.</exception>
        public DeviceConfigRecord[] GetData(DateTime startDate, DateTime endDate)
        {
            // Starts the asynchronous request with no callback and waits on EndGetData, so errors
            // from the request or from the callback are thrown here.
            GetDeviceConfigDataAsyncOperation asyncOperation = GetDataAsyncInternal(false, startDate, 
                endDate, null, null);
            return asyncOperation.EndGetData();
        }

        /// <summary>
        /// Асинхронно получает данные конфигов за указанный период.
        /// </summary>
        /// <param name="startDate">Начальная дата периода (если указана минимальная дата, конфиги получаются
        /// за весь период).</param>
        /// <param name="endDate">Конечная дата периода (если указана минимальная дата, конфиги получаются
        /// за весь период).</param>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="Rallatro.Networking.ConnectionException">
        /// Невозможно создать соединение с сервером.
        /// </exception>
        /// <exception cref="System.ArgumentException">Не указана точка учета для устройства.</exception>
        public GetDeviceConfigDataAsyncOperation GetDataAsync(DateTime startDate, DateTime endDate,
            AsyncOperationCallback callback, object userState)
        {
            return GetDataAsyncInternal(false, startDate, endDate, callback, userState);
        }

        /// <summary>
        /// Синхронно получает последние данные конфигов.
        /// </summary>
        /// <exception cref="System.ArgumentException">Не указана точка учета для устройства.</exception>
        public DeviceConfigRecord[] GetLatestData()
        {
            // Latest data is requested by the GetLatestData flag; the two DateTime.MinValue dates
            // are only there to fill the request.
            GetDeviceConfigDataAsyncOperation asyncOperation = GetDataAsyncInternal(true,
                DateTime.MinValue, DateTime.MinValue, null, null);
            return asyncOperation.EndGetData();
        }

        /// <summary>
        /// Асинхронно получает последние данные конфигов.
        /// </summary>
        public GetDeviceConfigDataAsyncOperation GetLatestDataAsync(
            AsyncOperationCallback callback, object userState)
        {
            return GetDataAsyncInternal(true, DateTime.MinValue, DateTime.MinValue, callback, userState);
        }
        
        /// <summary>
        /// Builds the request from the host device's Id and the given dates, creates the typed
        /// operation and sends GetDeviceConfig with the callback below. If the send throws at once,
        /// the operation is cleaned up and the exception is rethrown.
        /// </summary>
        private GetDeviceConfigDataAsyncOperation GetDataAsyncInternal(bool getLatestData,
            DateTime startDate, DateTime endDate, AsyncOperationCallback callback, object userState)
        {
            GetDeviceConfigRequestParameters request = new GetDeviceConfigRequestParameters();
            request.DeviceId = hostDevice.Id;
            request.GetLatestData = getLatestData;
            request.StartDate = startDate;
            request.EndDate = endDate;

            GetDeviceConfigDataAsyncOperation asyncOperation =
                new GetDeviceConfigDataAsyncOperation(callback, userState, hostDevice.Server.SynchronizeInvoke);

            try
            {
                hostDevice.Server.ExecuteRequestAsyncInternal((int)RallatroOperation.GetDeviceConfig,
                    SerializationHelper.ToPropertyBag(request), GetDataAsyncInternalCallback, asyncOperation);
            }
            catch
            {
                asyncOperation.Cleanup();
                throw;
            }

            return asyncOperation;
        }

        /// <summary>
        /// The typed operation arrives as UserState because it was passed as the state of the send
        /// call above. Any error from ending the request, deserializing it or building the records
        /// completes that operation with the exception instead of escaping.
        /// </summary>
        private void GetDataAsyncInternalCallback(AsyncOperation asyncOperation)
        {
            GetDeviceConfigDataAsyncOperation concreteAsyncOperation =
                (GetDeviceConfigDataAsyncOperation)asyncOperation.UserState;

            DeviceConfigRecord[] records;

            try
            {
                PropertyBag responseBag = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                GetDeviceConfigResponseParameters response =
                    (GetDeviceConfigResponseParameters)SerializationHelper.FromPropertyBag(responseBag);

                records = new DeviceConfigRecord[response.ParamValues.Length];
                for (int i = 0; i < response.ParamValues.Length; ++i)
                {
                    // Each value's parameter is looked up in the host device's current DeviceType
                    // by its id; the record pairs the date, that parameter and the raw value.
                    DeviceConfigParam configParam = hostDevice.DeviceType.GetConfigParamById(
                        response.ParamValues[i].ParamId);
                    records[i] = new DeviceConfigRecord(response.ParamValues[i].ParamDate,
                        configParam, response.ParamValues[i].ParamValue);
                }
            }
            catch (Exception ex)
            {
                concreteAsyncOperation.SetCompleted(ex, null);
                return;
            }

            // This completion is outside the try block, so an exception from it is not caught and
            // reported a second time.
            concreteAsyncOperation.SetCompleted(null, records);
        }
    }

    /// <summary>
    /// Представляет класс, обеспечивающий работу с событиями устройства.
    /// </summary>
    public class DeviceEventsData
    {
        /// <summary>
        /// The device whose Id and Server the event requests use.
        /// </summary>
        private Device hostDevice;

        internal DeviceEventsData(Device hostDevice)
        {
            if (hostDevice == null)
                throw new ArgumentNullException("hostDevice");

            this.hostDevice = hostDevice;
        }

        /// <summary>
        /// Синхронно получает архив событий устройства за указанный период.
        /// </summary>
        /// <param name="startDate">Начальная дата периода.</param>
        /// <param name="endDate">Конечная дата периода.</param>
        /// <exception cref="Rallatro.Networking.ConnectionException">
        /// Невозможно создать соединение с сервером.
        /// </exception>
        /// <exception cref="Rallatro.Administration.PermissionDeniedException">
        /// Текущий пользователь не обладает необходимым правом доступа.
        /// </exception>
        /// <exception cref="System.ArgumentException">Не указана точка учета для устройства.</exception>
        public DeviceEventRecord[] GetEvents(DateTime startDate, DateTime endDate)
        {
            // Runs the asynchronous path with no callback and waits for its result, so the
            // permission check and request errors surface here.
            GetDeviceEventsAsyncOperation asyncOperation = GetEventsAsyncInternal(startDate,
                endDate, null, null);
            return asyncOperation.EndGetEvents();
        }

        /// <summary>
        /// Асинхронно получает архив событий устройства за указанный период.
        /// </summary>
        /// <param name="startDate">Начальная дата периода.</param>
        /// <param name="endDate">Конечная дата периода.</param>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        /// <exception cref="Rallatro.Administration.PermissionDeniedException">Текущий пользователь не обладает необходимым правом доступа.</exception>
        /// <exception cref="System.ArgumentException">Не указана точка учета для устройства.</exception>
        public GetDeviceEventsAsyncOperation GetEventsAsync(DateTime startDate, DateTime endDate,
            AsyncOperationCallback callback, object userState)
        {
            return GetEventsAsyncInternal(startDate, endDate, callback, userState);
        }

        private GetDeviceEventsAsyncOperation GetEventsAsyncInternal(DateTime startDate, DateTime endDate,
            AsyncOperationCallback callback, object userState)
        {
            // The ViewDeviceEvents right is checked before anything is sent, so even the
            // asynchronous method throws PermissionDeniedException directly instead of through the
            // operation.
            if(!hostDevice.Server.IsPermissionGranted(AccessRight.ViewDeviceEvents))
            {
                throw new PermissionDeniedException(
                    "Просмотр архива событий устройства запрещен для текущего пользователя.");
            }

            GetDeviceEventsRequestParameters request = new GetDeviceEventsRequestParameters();
            request.DeviceId = hostDevice.Id;
            request.StartDate = startDate;
            request.EndDate = endDate;

            GetDeviceEventsAsyncOperation asyncOperation =
                new GetDeviceEventsAsyncOperation(callback, userState, hostDevice.Server.SynchronizeInvoke);

            try
            {
                // If sending throws at once, the operation is cleaned up before the exception is
                // rethrown.
                hostDevice.Server.ExecuteRequestAsyncInternal((int)RallatroOperation.GetDeviceEvents,
                    SerializationHelper.ToPropertyBag(request), GetEventsAsyncInternalCallback, asyncOperation);
            }
            catch
            {
                asyncOperation.Cleanup();
                throw;
            }

            return asyncOperation;
        }

        /// <summary>
        /// Ends the raw request, turns every event in the response into a DeviceEventRecord in the
        /// same order, and completes the typed operation with the array or with the first
        /// exception.
        /// </summary>
        private void GetEventsAsyncInternalCallback(AsyncOperation asyncOperation)
        {
            GetDeviceEventsAsyncOperation concreteAsyncOperation =
                (GetDeviceEventsAsyncOperation)asyncOperation.UserState;

            DeviceEventRecord[] records;

            try
            {
                PropertyBag responseBag = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                GetDeviceEventsResponseParameters response =
                    (GetDeviceEventsResponseParameters)SerializationHelper.FromPropertyBag(responseBag);

                records = new DeviceEventRecord[response.DeviceEvents.Length];
                for (int i = 0; i < response.DeviceEvents.Length; ++i)
                {
                    // The record keeps the event time, code and description, whether it marks a
                    // start, its duration, heat lead-in number, archive type and channel number.
                    records[i] = new DeviceEventRecord(response.DeviceEvents[i].DateTime, 
                        response.DeviceEvents[i].EventCode, response.DeviceEvents[i].EventDesc, 
                        response.DeviceEvents[i].IsStart, response.DeviceEvents[i].Duration,
                        response.DeviceEvents[i].HeatLeadInNum, response.DeviceEvents[i].ArchiveType,
                        response.DeviceEvents[i].ChannelNum);
                }
            }
            catch (Exception ex)
            {
                concreteAsyncOperation.SetCompleted(ex, null);
                return;
            }

            concreteAsyncOperation.SetCompleted(null, records);
        }
    }

    /// <summary>
    /// Представляет набор методов для работы с объектами устройств.
    /// </summary>
    public class DeviceManager : ServerObject
    {
        internal DeviceManager(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Возвращает, является ли текущий пользователь обладателем прав, необходимых для получения данных об устройствах.
        /// </summary>
        public bool IsGetAllowed
        {
            get
            {
                // Read access is decided by whether the DeviceGet operation is allowed, while
                // create, edit and delete all depend on the single EditEquipment right.
                return Server.IsOperationAllowed((int)RallatroOperation.DeviceGet);
            }
        }

        /// <summary>
        /// Возвращает, является ли текущий пользователь обладателем прав, необходимых для создания новых записей об устройствах.
        /// </summary>
        public bool IsNewAllowed
        {
            get
            {
                return Server.IsPermissionGranted(AccessRight.EditEquipment);
            }
        }

        /// <summary>
        /// Возвращает, является ли текущий пользователь обладателем прав, необходимых для изменения записей об устройствах.
        /// </summary>
        public bool IsEditAllowed
        {
            get
            {
                return Server.IsPermissionGranted(AccessRight.EditEquipment);
            }
        }

        /// <summary>
        /// Возвращает, является ли текущий пользователь обладателем прав, необходимых для удаления записей об устройствах.
        /// </summary>
        public bool IsDeleteAllowed
        {
            get
            {
                return Server.IsPermissionGranted(AccessRight.EditEquipment);
            }
        }

        /// <summary>
        /// Создает новый экземпляр класса устройства и возвращает ссылку на него.
        /// </summary>
        /// <param name="deviceType">Тип создаваемого устройства.</param>
        /// <param name="serialNumber">Серийный номер устройства.</param>
        /// <returns>Сгенерированный объект устройства.</returns>
        public Device NewDevice(DeviceType deviceType, string serialNumber)
        {
            // No permission is checked here; IsNewAllowed is checked when the new device is saved.
            return new Device(deviceType, serialNumber, Server);
        }

        /// <summary>
        /// Синхронно возвращает объект устройства с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <returns>Устройство.</returns>
        /// <exception cref="System.ArgumentException">Указан неверный идентификатор.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public Device GetById(int id)
        {
            // Uses DeviceInfoFlags.None, so the device comes without connection parameters.
            GetDeviceAsyncOperation asyncOperation = GetByIdAsync(id, null, null);
            return asyncOperation.EndGet();
        }

        /// <summary>
        /// Синхронно возвращает объект устройства с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <param name="flags">Флаги, указывающие, какие данные устройства необходимо
        /// получить с сервера.</param>
        /// <returns>Устройство.</returns>
        /// <exception cref="System.ArgumentException">Указан неверный идентификатор.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public Device GetById(int id, DeviceInfoFlags flags)
        {
            GetDeviceAsyncOperation asyncOperation = GetByIdAsync(id, flags, null, null);
            return asyncOperation.EndGet();
        }

        /// <summary>
        /// Асинхронно возвращает объект устройства с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="System.ArgumentException">Указан неверный идентификатор.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public GetDeviceAsyncOperation GetByIdAsync(int id, AsyncOperationCallback callback, object userState)
        {
            // Without flags the request asks only for the basic device data.
            return GetByIdAsync(id, DeviceInfoFlags.None, callback, userState);
        }

        /// <summary>
        /// Асинхронно возвращает объект устройства с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор.</param>
        /// <param name="flags">Флаги, указывающие, какие данные устройства необходимо
        /// получить с сервера.</param>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="System.ArgumentException">Указан неверный идентификатор.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public GetDeviceAsyncOperation GetByIdAsync(int id, DeviceInfoFlags flags,
            AsyncOperationCallback callback, object userState)
        {
            // The id is checked before any request, so zero or a negative id throws synchronously.
            if (id <= 0)
                throw new ArgumentException("Идентификатор устройства задан неверно.", "id");

            DeviceGetRequestParameters r = new DeviceGetRequestParameters();
            r.Id = id;
            // Connections are requested only when the Connections flag is set.
            r.GetConnections = flags.HasFlag(DeviceInfoFlags.Connections);

            // The flags are kept on the operation so the callback can pass them to the Device
            // constructor as AvailableInfo.
            GetDeviceAsyncOperation asyncOperation = 
                new GetDeviceAsyncOperation(flags, callback, userState, Server.SynchronizeInvoke);

            try
            {
                Server.ExecuteRequestAsyncInternal((int)RallatroOperation.DeviceGet,
                    SerializationHelper.ToPropertyBag(r), GetByIdAsyncCallback, asyncOperation);
            }
            catch
            {
                asyncOperation.Cleanup();
                throw;
            }

            return asyncOperation;
        }

        private void GetByIdAsyncCallback(AsyncOperation asyncOperation)
        {
            // The typed operation comes back as UserState of the raw request operation.
            GetDeviceAsyncOperation concreteAsyncOperation = (GetDeviceAsyncOperation)asyncOperation.UserState;
            Device device = null;

            try
            {
                PropertyBag responseBag = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                DeviceGetResponseParameters response =
                    (DeviceGetResponseParameters)SerializationHelper.FromPropertyBag(responseBag);

                // When the server returns no device, the operation completes with a null result
                // instead of an error; Refresh depends on this to detect a removed device.
                if (response.Device != null)
                {
                    // An unknown model, protocol or adapter in the server data makes the Device
                    // constructor throw, and the catch below turns that into a failed operation.
                    device = new Device(response.Device.Id, response.Device, response.Connections, 
                        concreteAsyncOperation.Flags, Server);
                }
            }
            catch (Exception ex)
            {
                concreteAsyncOperation.SetCompleted(ex, null);
                return;
            }

            concreteAsyncOperation.SetCompleted(null, device);
        }
        
        /// <summary>
        /// Синхронно получает список объектов устройств.
        /// </summary>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public Device[] GetList()
        {
            GetDeviceListAsyncOperation asyncOperation = GetListAsync(null, null);
            return asyncOperation.EndGetList();
        }

        /// <summary>
        /// Асинхронно получает список объектов устройств.
        /// </summary>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public GetDeviceListAsyncOperation GetListAsync(AsyncOperationCallback callback, object userState)
        {
            // A null network id means the request is not limited to one network.
            return GetListInternal(null, callback, userState);
        }

        /// <summary>
        /// Синхронно возвращает список устройств из указанной сети устройств.
        /// </summary>
        /// <param name="networkId">Идентификатор сети устройств.</param>
        /// <returns>Список полученных устройств.</returns>
        /// <exception cref="System.ArgumentException">Идентификатор сети устройств задан неверно.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        public Device[] GetListByNetworkId(int networkId)
        {
            GetDeviceListAsyncOperation asyncOperation = GetListByNetworkIdAsync(networkId, null, null);
            return asyncOperation.EndGetList();
        }

        /// <summary>
        /// Асинхронно возвращает список устройств из указанной сети устройств.
        /// </summary>
        /// <param name="networkId">Идентификатор сети устройств.</param>
        /// <exception cref="System.ArgumentException">Идентификатор сети устройств задан неверно.</exception>
        /// <exception cref="Rallatro.Networking.ConnectionException">Невозможно создать соединение с сервером.</exception>
        /// <returns>Асинхронная операция.</returns>
        public GetDeviceListAsyncOperation GetListByNetworkIdAsync(int networkId,
            AsyncOperationCallback callback, object userState)
        {
            return GetListInternal(networkId, callback, userState);
        }

        private GetDeviceListAsyncOperation GetListInternal(int? networkId,
            AsyncOperationCallback callback, object userState)
        {
            GetDeviceListRequestParameters r = new GetDeviceListRequestParameters();
            // This is the only filter sent; null asks for the whole list and a value asks for one
            // network's devices.
            r.NetworkId = networkId;

            GetDeviceListAsyncOperation asyncOperation =
                new GetDeviceListAsyncOperation(callback, userState, Server.SynchronizeInvoke);

            try
            {
                // If the send fails at once, the operation is cleaned up and the exception is
                // rethrown to the caller.
                Server.ExecuteRequestAsyncInternal((int)RallatroOperation.GetDeviceList,
                    SerializationHelper.ToPropertyBag(r), GetListInternalCallback, asyncOperation);
            }
            catch
            {
                asyncOperation.Cleanup();
                throw;
            }

            return asyncOperation;
        }

        private void GetListInternalCallback(AsyncOperation asyncOperation)
        {
            // The list callback follows the same pattern as the others: end the raw request, build
            // the result, and complete the typed operation with either the result or the
            // exception.
            GetDeviceListAsyncOperation concreteAsyncOperation = (GetDeviceListAsyncOperation)asyncOperation.UserState;
            Device[] devices;

            try
            {
                PropertyBag responseBag = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                GetDeviceListResponseParameters response =
                    (GetDeviceListResponseParameters)SerializationHelper.FromPropertyBag(responseBag);

                devices = new Device[response.DeviceList.Length];
                for (int i = 0; i < response.DeviceList.Length; ++i)
                {
                    // Devices from a list are built without connections and with
                    // DeviceInfoFlags.None, so Refresh() on them reloads basic data only.
                    devices[i] = new Device(response.DeviceList[i].Id, response.DeviceList[i],
                       null, DeviceInfoFlags.None, Server);
                }
            }
            catch (Exception ex)
            {
                concreteAsyncOperation.SetCompleted(ex, null);
                return;
            }

            concreteAsyncOperation.SetCompleted(null, devices);
        }

        /// <summary>
        /// Создает и возвращает массив устройств из указанного массива объектов устройств.
        /// </summary>
        /// <param name="deviceObjects">Массив объектов устройств.</param>
        /// <returns>Массив устройств.</returns>
        [CLSCompliant(false)]
        [Obsolete("Метод предназначен для внутреннего использования и будет удален в одной из следующих версий.")]
        public Device[] __CreateDeviceArrayInternal(DeviceObject[] deviceObjects)
        {
            // Each object is converted with its own Id, in input order, without connections; the
            // first object that fails to convert stops the whole call.
            List<Device> devices = new List<Device>(deviceObjects.Length);
            foreach (DeviceObject deviceObject in deviceObjects)
            {
                devices.Add(new Device(deviceObject.Id, deviceObject, null, DeviceInfoFlags.None, Server));
            }

            return devices.ToArray();
        }
    }
}
