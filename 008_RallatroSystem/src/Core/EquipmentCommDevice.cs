using Rallatro.Poll;
using System;
using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Communication settings of one equipment record. Its changes are tracked by IsModified, which
    /// Equipment.IsModified includes.
    /// </summary>
    public sealed class EquipmentCommDevice
    {
        private string identifier;
        private int? pollPort;

        private bool enableKeepAlive;
        private Equipment equipment;

        /// <summary>
        /// Возвращает или задает идентификатор устройства для GSM-сетей.
        /// </summary>
        /// <remarks>
        /// Длина идентификатора не может превышать <see cref="Equipment.MaxIdentifierLength"/> символов. 
        /// </remarks>
        /// <value>
        /// Идентификатор устройства в GSM-сетях или <see langword="null"/>, если идентификатор в GSM-сетях не задан.
        /// </value>
        /// <exception cref="ArgumentException">Длина идентификатора превышает <see cref="Equipment.MaxIdentifierLength"/>.</exception>
        public string Identifier
        {
            get { return identifier; }
            set
            {
                // Null is allowed and clears the identifier. Otherwise 32 characters pass and 33
                // throw.
                if (value != null && value.Length > Equipment.MaxIdentifierLength)
                {
                    throw new ArgumentException($"Длина идентификатора не может превышать {Equipment.MaxIdentifierLength} символов.", nameof(value));
                }

                // The stored value is sent on save only for GSM or NB-IoT models.
                identifier = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает идентификатор порта опроса подключенного к прибору GPRS-модема.
        /// </summary>
        /// <value>
        /// Идентификатор порт опроса подключенного к прибору GPRS-модема или <see langword="null"/>, если идентификатор порта опроса подключенного к прибору GPRS-модема не задан.
        /// </value>
        public int? GprsPollPortId
        {
            get { return pollPort; }
            set
            {
                pollPort = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает значение, указывающее, выполняет ли GPRS-модем подключение с сервер без указания временных интервалов.
        /// </summary>
        /// <value>
        /// <see langword="true"/>, если GPRS-модем выполняет подключение с сервер без указания временных интервалов, в противном случае <see langword="false"/>.
        /// </value>
        public bool EnableKeepAlive
        {
            get { return enableKeepAlive; }
            set
            {
                enableKeepAlive = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает IMEI GPRS-модема в устройстве.
        /// </summary>
        /// <value>
        /// IMEI GPRS-модема или <see langword="null"/>, если тип каналов связи устройства отличен от GPRS или нет данных IMEI.
        /// </value>
        public string Imei { get; internal set; }

        /// <summary>
        /// Возвращает значение, указывающее, подключен ли модем в данный момент.
        /// </summary>
        /// <value>
        /// <see langword="true"/>, если модем подключен, в противном случае <see langword="false"/>.
        /// </value>
        public bool IsOnline { get; internal set; }

        /// <summary>
        /// Any setter sets this, even when the value does not change. Only SetUnmodified clears it.
        /// </summary>
        public bool IsModified { get; private set; }

        internal EquipmentCommDevice(Equipment equipment)
        {
            // Null is reported as ArgumentException, not ArgumentNullException.
            if (equipment == null)
            {
                throw new ArgumentException();
            }
            this.equipment = equipment;
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }

        #region GPRS

        /// <summary>
        /// Возвращает GPRS-сессии трафика GSM-модема за указанный период.
        /// </summary>
        /// <param name="startDate">Дата начала сессий.</param>
        /// <param name="endDate">Дата окончания сессий.</param>
        /// <returns>Массив сессий.</returns>
        public async Task<GprsModemSession[]> GetGprsSessions(DateTime startDate, DateTime endDate)
        {
            return await GetGprsSessionsAsync(startDate, endDate);
        }

        /// <summary>
        /// Асинхронно возвращает GPRS-сессии трафика GSM-модема за указанный период.
        /// </summary>
        /// <param name="startDate">Дата начала сессий.</param>
        /// <param name="endDate">Дата окончания сессий.</param>
        /// <returns>Массив сессий.</returns>
        public Task<GprsModemSession[]> GetGprsSessionsAsync(DateTime startDate, DateTime endDate)
        {
            return equipment.Server.Equipment.GetGprsSessionsAsync(equipment.Id, startDate, endDate);
        }

        public async Task GprsCall()
        {
            await GprsCallAsync();
        }

        public Task GprsCallAsync()
        {
            // Checks run in this order: GSM link, supported call types, then IsOnline. IsOnline is
            // the last value set internally and is not queried again here.
            if (equipment.Model.SupportedCommLinks.HasFlag(CommunicationLink.Gsm) == false)
            {
                throw new NotSupportedException("Вызов возможен только для GPRS-модемов.");
            }

            if (equipment.Model.SupportedCallTypes == GsmCallType.None)
            {
                throw new NotSupportedException("Модем не поддерживает вызов.");
            }

            // Calling a modem already marked online throws instead of calling it a second time.
            if (IsOnline)
            {
                throw new InvalidOperationException("Модем уже подключен.");
            }

            return equipment.Server.Equipment.GprsCallAsync(equipment.Id);
        }

        public Task GprsDisconnectAsync()
        {
            // Unlike calling, disconnecting does not look at supported call types; it needs only a
            // GSM link and a modem marked online.
            if (equipment.Model.SupportedCommLinks.HasFlag(CommunicationLink.Gsm) == false)
            {
                throw new NotSupportedException("Отключение возможно только для GPRS-модемов.");
            }

            if (IsOnline == false)
            {
                throw new InvalidOperationException("Модем сейчас не подключен.");
            }

            return equipment.Server.Equipment.GprsDisconnectAsync(equipment.Id);
        }

        #endregion
    }
}
