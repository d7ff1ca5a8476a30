/*
 * Carries three lists together: diagnostic parameters, user diagnostic parameters and node balance
 * formulas.
 */
using Rallatro.Interop;
using System.Collections.Generic;

namespace Rallatro.Models
{
    public class EditNodeDiagParameters
    {
        public IList<DiagParam> DiagParams { get; set; }

        public IList<UserDiagParam> UserDiagParams { get; set; }

        public IList<NodeBalanceFormulaObject> BalanceFormulas { get; set; }

        /// <summary>
        /// Sets no list, so all three stay null until the caller assigns them.
        /// </summary>
        public EditNodeDiagParameters() { }
    }
}
