/*
 * Serializable pair made of a balance symbol and the expression assigned to it.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeBalanceFormulaObject
    {
        public String Symbol;
        public String Expression;

        public NodeBalanceFormulaObject()
        {
        }

        public NodeBalanceFormulaObject(String symbol, String expression)
        {
            Symbol = symbol;
            Expression = expression;
        }

        public override string ToString()
        {
            // Formats the symbol in brackets, then an equals sign, then the expression; symbol Q
            // with expression A+B gives "[Q] = A+B".
            return String.Format("[{0}] = {1}", Symbol, Expression);
        }

    }
}
