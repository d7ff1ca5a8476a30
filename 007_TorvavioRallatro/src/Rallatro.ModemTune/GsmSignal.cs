namespace Rallatro.Tools.ModemTune {
    /// <summary>
    /// Представляет уровень принимаемого сигнала базовой станции.
    /// </summary>
    internal class GsmSignal {
        /// <summary>
        /// Raw level in the 0–63 scale, where 99 means unknown.
        /// </summary>
        public float Level;
        private float? dBmLevelInternal = null;

        /// <summary>
        /// Получает уровень сигнала в процентах (%).
        /// </summary>
        public float PersentLevel {
            get {
                // A set dBm value always wins over Level. -82 dBm gives (31/62)*100 = 50%, clamped
                // to 0 at -113 and 100 at -51.
                if( this.dBmLevelInternal != null ) {
                    if( this.dBmLevelInternal.Value <= -113 )
                        return 0;
                    if( this.dBmLevelInternal.Value >= -51 )
                        return 100;
                    return ( ( this.dBmLevelInternal.Value + 113 ) / 62 ) * 100;
                }

                if( this.Level == 99 )
                    return 0;

                // Level 31 gives 31/63*100 ≈ 49.2%.
                return this.Level / 63 * 100;
            }
        }

        /// <summary>
        /// Получает или задает уровень сигнала в децибело мВт (dBm).
        /// </summary>
        public float dBmLevel {
            get {
                if( this.dBmLevelInternal != null )
                    return this.dBmLevelInternal.Value;

                if( this.Level == 99 )
                    return -113;

                // Each step is 2 dB from -113: level 0 gives -113 and level 31 gives -51.
                return 2 * this.Level - 113;
            }

            // Once set, Level is ignored by both getters, and the setter cannot restore null.
            set { this.dBmLevelInternal = value; }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="GsmSignal"/>.
        /// </summary>
        /// <param name="level">Уровень сигнала.</param>
        /// <param name="dBmLevel">Действительное значение уровня сигнала.</param>
        public GsmSignal( float level, float? dBmLevel ) {
            this.dBmLevelInternal = dBmLevel;
            this.Level = level;
        }

        /// <summary>
        /// Выводит уровень сигнала в децибело мВт (dBm) и процентах.
        /// </summary>
        public override string ToString() {
            // The percent is truncated, not rounded, so 49.2 prints as 49.
            return string.Format( "{0} dBm ({1}%)", this.dBmLevel, (int)this.PersentLevel );
        }
    }
}
