using System.ComponentModel;

namespace Rallatro.SelfUpdate
{
	/// <summary>
	/// Код выхода установщика самообновления (Rallatro.SelfUpdate.XXXX.exe).
	/// </summary>
	public enum SelfUpdateExitCode
	{
		/// <summary>
		/// Самообновление установлено.
		/// </summary>
		[Description("Успешно")]
		Success = 0,
	}
}
