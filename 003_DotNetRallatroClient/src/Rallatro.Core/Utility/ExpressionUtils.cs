/*
 * Pulls measure-point references out of a formula string. References are bracketed tokens: a
 * numeric measure-point id, a dot, and then either any letters, digits, dots and underscores
 * (first pattern) or a numeric parameter id (second pattern). For example, "[12.5] + [12.Voltage]"
 * yields the set {12} from the first pattern and the pair (12, 5) from the second.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rallatro.Data;

namespace Rallatro.Utils
{
    public class ExpressionUtils
    {
		private static readonly Regex _measurePointRegex = new Regex(@"\[(?<measurePointId>[0-9]+)\.[0-9a-zA-Z\._]+\]");
	    private static readonly Regex _measurePointParamRegex = new Regex(@"\[(?<measurePointId>[0-9]+)\.(?<dataParamId>[0-9]+)\]");

	    /// <summary>
		/// Выделяет уникальные идентификаторы точек учета из формулы выражения.
		/// </summary>
		/// <param name="expression">Выражение</param>
		/// <returns></returns>
		public static HashSet<int> EnumerateMeasurePoints(string expression)
	    {
		    var matches = _measurePointRegex.Matches(expression).Cast<Match>().ToList();
		    var measurePointIds = new HashSet<int>();
		    foreach (var match in matches)
		    {
			    // A digit run too long for an int makes int.Parse throw OverflowException.
			    var measurePointId = int.Parse(match.Groups["measurePointId"].Value);
			    measurePointIds.Add(measurePointId);
		    }

		    return measurePointIds;
        }

	    /// <summary>
	    /// Выделяет уникальные идентификаторы параметров точек учета из формулы выражения.
	    /// </summary>
	    /// <param name="expression">Выражение</param>
	    /// <returns></returns>
	    public static IEnumerable<(int measurePointId, DataParameter parameterId)> EnumerateMeasurePointParameters(string expression)
	    {
		    var matches = _measurePointParamRegex.Matches(expression).Cast<Match>().ToList();
		    foreach (var match in matches)
		    {
			    var measurePointId = int.Parse(match.Groups["measurePointId"].Value);
				var parameterId = (DataParameter)int.Parse(match.Groups["dataParamId"].Value);
				// Numbers that are not defined members of DataParameter are skipped instead of
				// being returned as out-of-range enum values.
				if (!System.Enum.IsDefined(typeof(DataParameter), parameterId))
				{
					continue;
				}
				yield return (measurePointId, parameterId);
		    }
	    }
    }
}
