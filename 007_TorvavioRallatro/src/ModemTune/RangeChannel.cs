namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Диапазон частот канала базовой станции.
	/// </summary>
	public enum RangeChannel
	{
		/// <summary> Диапазон неизвестен. </summary>
		Unknown,
		/// <summary> GSM-900. </summary>
		GSM900,
		/// <summary> GSM-1800. </summary>
		GSM1800
	}
}
