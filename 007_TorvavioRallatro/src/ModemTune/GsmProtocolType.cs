namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Протокол передачи данных по сети GSM (команда AT+CBST).
	/// </summary>
	public enum GsmProtocolType
	{
		/// <summary> V.32, 9600 бит/с (AT+CBST=7,0,1). </summary>
		v32,
		/// <summary> V.110, 9600 бит/с (AT+CBST=71,0,1). </summary>
		v110,
		/// <summary> Автоматический выбор (AT+CBST=0,0,1). </summary>
		Auto
	}
}
