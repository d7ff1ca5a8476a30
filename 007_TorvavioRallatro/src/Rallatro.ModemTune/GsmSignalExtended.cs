namespace Rallatro.Tools.ModemTune {
    /// <summary>
    /// Представляет действительное значение уровня принимаемого сигнала базовой станции.
    /// </summary>
    class GsmSignalExtended : GsmSignal {
        public int ChannelNumber;

        private string stationCode;
        /// <summary>
        /// Получает код базовой станции.
        /// </summary>
        public string StationCode {
            get { return stationCode; }
        }

        /// <summary>
        /// Определяет диапазон канала.
        /// </summary>
        public RangeChannel RangeChannel {
            get {
                // Bounds are exclusive: 1–124 is GSM900 and 513–855 is GSM1800. Channels 0, 125,
                // 512 and 856 fall to Unknown, which is drawn light grey.
                if( ChannelNumber > 0 && ChannelNumber < 125 )
                    return RangeChannel.GSM900;

                if( ChannelNumber > 512 && ChannelNumber < 856 )
                    return RangeChannel.GSM1800;

                return RangeChannel.Unknown;

            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="GsmSignalExtended"/>.
        /// </summary>
        /// <param name="level">Уровень сигнала.</param>
        ///  <param name="dBmLevel">Действительное значение уровня сигнала.</param>
        /// <param name="stationCode">Код базовой станции.</param>
        /// <param name="channelNumber">Номер канала.</param>
        public GsmSignalExtended( float level, float? dBmLevel, string stationCode, int channelNumber )
            : base( level, dBmLevel ) {
                ChannelNumber = channelNumber;
                // The station code is fixed at construction and has no setter.
                this.stationCode = stationCode;
        }
    }
}
