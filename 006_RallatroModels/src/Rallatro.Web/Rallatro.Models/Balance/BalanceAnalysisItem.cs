/*
 * Pairs balance figures with contract, limit and energy-contract figures, each held as a
 * BalanceItem.
 */
#nullable enable


namespace Rallatro.Models;  

public class BalanceAnalysisItem
{
    /// <summary>
    /// Each of the four parts is initialized with new(), so a fresh object has no null parts.
    /// </summary>
    public BalanceItem Balance { get; set; } = new();

    public BalanceItem Contracts { get; set; } = new();
    
    public BalanceItem Limits { get; set; } = new();
    
    public BalanceItem EnergoContracts { get; set; } = new();
}

public class BalanceAverageConsumptionRecord
{
    public int? NodeId { get; set; }
    
    public int? RoomId { get; set; }

    public BalanceItem Consumtion { get; set; }
}
