/*
 * Holds optional monthly arrays for contract, limit and energy-contract consumption; any of the
 * three may be null.
 */
#nullable enable

namespace Rallatro.Models;

public class ContractConsumptionContainer
{
    public MonthContractConsumption[]? Contract { get; set; }
    public MonthContractConsumption[]? Limit { get; set; }
    public MonthContractConsumption[]? EnergoContract { get; set; }
}
