/*
 * Holds one balance formula of a node: a symbol bound to an expression, with the seasons it
 * applies to. It maps to the NodeBalance table.
 */
#nullable enable
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Interop {
    [Table ("NodeBalance")]
    public class NodeBalanceFormulaObject {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public string Symbol { get; set; } = null!;
        public string Expression { get; set; } = null!;
        public Season Seasons { get; set; }

        public NodeBalanceFormulaObject() {
        }

        /// <summary>
        /// Leaves Id and NodeId at 0, so the caller must assign them.
        /// </summary>
        public NodeBalanceFormulaObject(string symbol, string expression, Season seasons) {
            this.Symbol = symbol;
            this.Expression = expression;
            this.Seasons = seasons;
        }

        /// <summary>
        /// Symbol "Q" and expression "A+B" give "[Q] = A+B".
        /// </summary>
        public override string ToString () => $"[{Symbol}] = {Expression}";
    }
}
