using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Http.Api;
using Rallatro.Models.Diagrams;

namespace Rallatro.Http
{
    /// <summary>
    /// Содержат расширяющие методы для работы с мнемосхемами.
    /// </summary>
    public static class DiagramExtension
    {
        /// <summary>
        /// Возвращает мнемосхемы, которые не являются общими и не привязаны к объекту.
        /// </summary>
        /// <param name="diagramsClient">Клиент для работы с мнемосхемами.</param>
        public static async Task<IEnumerable<Diagram>> GetAssignableDiagrams(this DiagramsClient diagramsClient)
        {
            var diagrams = await diagramsClient.GetDiagramsAsync().ConfigureAwait(false);
            // Keeps diagrams that are neither public nor bound to a node. The filter is lazy and
            // runs again each time the result is enumerated.
            return diagrams.Where(x => !x.IsPublic && !x.NodeId.HasValue);
        }
    }
}
