using System.Collections.Generic;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Информация о данных и связанных с ними точках учета
    /// </summary>
    public class GetImportDataPreviewResponse
    {
        public List<MeasurePointImportDataPreview> DataCollection { get; set; }

        /// <summary>
        /// Starts with an empty list, so a new response holds an empty rather than a null
        /// collection.
        /// </summary>
        public GetImportDataPreviewResponse()
        {
            DataCollection = new List<MeasurePointImportDataPreview>();
        }
    }
}
