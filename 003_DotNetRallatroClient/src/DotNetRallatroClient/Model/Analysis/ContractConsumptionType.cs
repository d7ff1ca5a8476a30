/*
 * Byte-backed consumption kind: Contract is 0, Limit 1, EnergoContract 2.
 */
namespace Rallatro.Analysis
{
    public enum ContractConsumptionType : byte
    {
        Contract = 0,
        Limit,
        EnergoContract
    }
}
