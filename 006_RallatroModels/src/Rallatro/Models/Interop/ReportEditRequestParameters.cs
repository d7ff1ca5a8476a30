/*
 * Report template edit request: an action, the template, and a flag for whether to update its
 * title and comment.
 */
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class ReportEditRequestParameters
    {
        /// <summary>
        /// The values skip 1 and 2; None is 0, which is the default when the action is unset.
        /// </summary>
        public enum ActionType
        {
            None = 0,

            Insert = 3,

            Update = 4,
        }

        public ActionType Action { get; set; }
        public ReportTemplate ReportTemplate { get; set; }

        /// <summary>Обновить заголовок и комментарии шаблона отчёта</summary>
        public bool UpdateReportTitleAndComment { get; set; }
    }
}
