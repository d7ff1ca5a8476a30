namespace Rallatro.Core
{
    using Interop;

    /// <summary>
    /// Предоставляет статистику по сеансам и сообщениям для устройства связи.
    /// </summary>
    public sealed class CommDeviceStatistics
    {
        #region Properties

        /// <summary>
        /// Возвращает данные об устройстве связи.
        /// </summary>
        public EquipmentView Equipment { get; private set; }

        /// <summary>
        /// Возвращает данные о последнем сеансе (для GPRS-устройств).
        /// </summary>
        public GprsModemSession LastGprsSession { get; internal set; }

        /// <summary>
        /// Возвращает статистику сеансов и сообщений (для GPRS-устройств).
        /// </summary>
        public GprsModemStatistics Statistics { get; internal set; }

        /// <summary>
        /// Возвращает строку с информацией о текущем подключении.
        /// </summary>
        public string CallInfo { get; }

        #endregion

        #region Constructors & destructor

        /// <summary>
        /// LastGprsSession and Statistics may be null, as in CreateEmpty. CallInfo is fixed here,
        /// while the other two keep internal setters.
        /// </summary>
        internal CommDeviceStatistics(EquipmentView equipment, GprsModemSession lastGprsSession, GprsModemStatistics statistics, string callInfo)
        {
            Equipment = equipment;
            this.Statistics = statistics;
            this.CallInfo = callInfo;
            this.LastGprsSession = lastGprsSession;
        }

        /// <summary>
        /// Returns a default EquipmentView with no session, no statistics and an empty CallInfo.
        /// </summary>
        [System.Obsolete("Do not use! Will be removed in next version!")]
        public static CommDeviceStatistics CreateEmpty()
        {
            return new CommDeviceStatistics(new EquipmentView(), null, null, string.Empty);
        }

        #endregion
    }
}
