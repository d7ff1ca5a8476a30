/*
 * Serializable request and response for report template editing. The request's action selects an
 * operation, ranging from fetching parameters, template info, data sources and lists to insert,
 * update and delete. It also carries an id, the type, the entity, a template and node ids. The
 * response carries back the action with template, report, usage and node lists, plus an error
 * message text.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Data;
using Rallatro.Reports;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ReportEditRequestParameters
    {
        /// <summary>
        /// The values are set explicitly, and None is zero, so a new request whose action is never
        /// set asks for nothing.
        /// </summary>
        public enum ActionType
        {
            None = 0,
            GetParameters = 1,
            GetTemplateInfo = 2,
            Insert = 3,
            Update = 4,
            Delete = 5,
            GetDataSource = 6,
            GetTemplate = 7,
            GetList = 8,
            GetReportUsingObjectList = 9
        }

        public int Id;
        public ActionType Action;
        public ReportType ReportType;
        public ReportEntity ReportEntity;
        public ReportTemplateObject ReportTemplateObject;
        public bool UpdateReportTitleAndComment;
        public int[] NodeIdList;
    }

    [RallatroSerializable]
    public class ReportEditResponse
    {
        public ReportEditRequestParameters.ActionType Action;
        public ReportTemplateObject ReportTemplate;
        public ReportTemplateObject[] ReportTemplateList;
        public ReportObject[] ReportList;
        public ReportTemplateObjectUsing[] ReportUsingObjectList;
        public NodeObject[] NodeObjectList;
        public string ErrorMessage;
    }
}
