/*
 * One balance analysis row: a title, an address, consumption data, and room and node ids that may
 * be null.
 */
namespace Rallatro.Analysis
{
	public class BalanceGroupRecord
	{
		public string Title { get; internal set; }
		public string Address { get; internal set; }
		public Rallatro.Models.BalanceAnalysisItem Data { get; internal set; }
		public int? RoomId { get; internal set; }
		public int? NodeId { get; internal set; }
	}
}
