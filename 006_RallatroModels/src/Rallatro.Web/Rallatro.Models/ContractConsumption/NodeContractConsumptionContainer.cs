/*
 * Holds optional node-level contract, limit and energy-contract trees; each can be null.
 */
namespace Rallatro.Models
{
    public class NodeContractConsumptionContainer
    {
        public NodeContractConsumption? Contract { get; set; }
        public NodeContractConsumption? Limit { get; set; }
        public NodeContractConsumption? EnergoContract { get; set; }
    }
}
