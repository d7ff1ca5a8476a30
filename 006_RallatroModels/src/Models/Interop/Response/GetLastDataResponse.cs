/*
 * Wraps the latest data per measure point. The list starts empty, not null.
 */
using System.Collections.Generic;
using Rallatro.Models.Data;

namespace Rallatro.Interop {
    public class GetLastDataResponse {
        public List<MeasurePointLastData> LastData { get; set; } = new ();
    }
}
