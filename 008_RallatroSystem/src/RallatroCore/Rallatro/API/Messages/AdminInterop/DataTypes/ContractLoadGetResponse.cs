/*
 * Response payload that groups monthly contract consumption records by measure point.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class ContractLoadGetResponse
	{
		public MeasurePointContractConsumption[] MeasurePointContractConsumption;
	}
}
